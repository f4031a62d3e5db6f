// Many files name DatabaseFunc/DatabaseTool and UsbKey bare without these usings.
global using Database;
global using UsbKeyApp;
// Screens hold meter values in their boxes' range with ClampToRange, named bare.
global using static PRIRALIO.Utils.NumericUpDownUtils;
