// Many files name DatabaseFunc/DatabaseTool and UsbKey bare without these usings.
global using Database;
global using UsbKeyApp;
