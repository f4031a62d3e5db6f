/*
 * Reads and writes values in a Windows INI file through kernel32 profile-string calls, all aimed
 * at the path in inifile, which callers set through IniFileName first. The two readers differ: one
 * uses a StringBuilder and checks that the file exists, the other reads UTF-16 bytes and trims the
 * result.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace IniFiles
{
    public class IniFiles
    {
        private string inifile;

        // 写操作
        [DllImport("kernel32")]//返回0表示失败，非0为成功
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        // 读取字符串
        [DllImport("kernel32")]//返回取得字符串缓冲区的长度
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        // 读Unicode字符串
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, byte[] retVal, int size, string filePath);

        // Ini文件路径
        public string IniFileName
        {
            get { return inifile; }
            set { inifile = value; }
        }

        // 写字符串
        public void WriteStrValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, inifile);
        }

        /*
         * 读字符串
         * 
         * Section : 要在哪个section查询
         * Key : 查询的key名
         * DefauleValue : 读不到时要返回的默认字符串   
         */
        public string ReadStrValue(string Section, string Key, string DefauleValue)
        {
            // Only this reader checks for the file; if it is missing, a dialog is shown and the
            // default is returned without calling the API.
            if (!File.Exists(inifile))
            {
                MessageBox.Show("没找到文件");
                return DefauleValue;
            }
            StringBuilder temp = new StringBuilder(5 * 1024);
            int i = GetPrivateProfileString(Section, Key, "", temp, temp.Capacity, inifile);

            // Because "" is passed as the API default, an empty value and a missing key both end
            // up here.
            if (temp.ToString() == "")
            {
                return DefauleValue;
            }
            else
                return temp.ToString();
        }

        // 读Unicode字符串
        public string ReadStrValue_Unicode(string Section, string Key, string DefauleValue)
        {
            byte[] buffer = new byte[65535];

            // The size argument counts UTF-16 characters, so the 65535-byte buffer allows 32767
            // characters.
            int bufLen = GetPrivateProfileString(Section, Key, "", buffer, buffer.Length / 2, inifile);
            string s = Encoding.GetEncoding("Unicode").GetString(buffer);
            // bufLen counts the characters copied, not the terminator, so this cuts off the zero
            // characters that fill the rest of the buffer.
            s = s.Substring(0, bufLen);
            // An empty result, found empty or not found alike, falls back to DefauleValue.
            if (s == string.Empty)
                s = DefauleValue;
            return s.Trim();
        }
    }
}
