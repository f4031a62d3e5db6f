/*
 * Starts the program by signing in as the administrator and showing the connection dialog. If the
 * dialog reports a connection, it reads the meter kind from sys.cfg and runs the matching main
 * window; otherwise the program ends.
 */
using System;
using System.Windows.Forms;

namespace PRIRALIO
{
    static class Program
    {
        /// <summary>
        /// Connects to a meter, then runs the main window of the meter kind that FormConnect found.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Sets the sign-in state before the connection dialog or any main window is created.
            Login.flag = Login.UserLevel.admin;
            Login._operator = "admin";
            Login.bVerifyByKey = false;

            FormConnect connect = new FormConnect();
            // Blocks until the dialog closes, and startup goes on only if bConnected is set.
            connect.ShowDialog();
            if (!connect.bConnected)
                return;

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // The meter kind is read only after the dialog has closed. An empty or unknown kind
            // gives null, and the program exits without a window.
            Form main = CreateMainWindow(ini.ReadStrValue("Config", "MeterKind", ""));
            if (main != null)
                Application.Run(main);
        }

        /// <summary>
        /// The main window of a meter kind written by FormConnect.
        /// </summary>
        public static Form CreateMainWindow(string meterKind)
        {
            // Matching is exact and case-sensitive, so "bh10005" falls to the default case.
            switch (meterKind)
            {
                case "CN8N403": return new CN8N403.Main_CN8N403();
                case "CN8N503": return new CN8N503.Main_CN8N503();
                case "VALRARA": return new VALRARA.Main_VALRARA();
                case "ZALDEREX": return new ZALDEREX.Main_ZALDEREX();
                case "SELTEVIA": return new PRIRALIO.SELTEVIA.PRIRALIO_SELTEVIA();
                case "BH10005": return new PRIRALIO.jallavik.Main_jallavik();
                case "MT302": return new SinglePhaseBasic.Main_SinglePhaseBasic();
                case "BN90001": return new BRADENOR.Main_BN90001();
                default:
                    return null;
            }
        }
    }
}
