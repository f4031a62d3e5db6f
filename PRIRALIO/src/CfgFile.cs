using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace PRIRALIO
{
    /// <summary>
    /// The meter description of the connection, and the command file that the parameter screens
    /// save instead of writing to the meter.
    /// </summary>
    public class CfgFile
    {
        public static string MeterKindDesc = "";

        /// <summary>
        /// Unit of the load-profile capture period of a BH10005 meter: 0 minutes, 1 seconds.
        /// </summary>
        public static int iIntervalUnit = 0;

        /// <summary>
        /// Writes the lines to a command file that the user picks.
        /// </summary>
        public void Save(ArrayList lines)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Config files (*.cfg)|*.cfg|All files (*.*)|*.*";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            Save(lines, dlg.FileName);
            new MyDlg().InfoDlg(new Language().GetLanguage("SaveSuccess"));
        }

        public static void Save(ArrayList lines, string fileName)
        {
            File.WriteAllLines(fileName, (string[])lines.ToArray(typeof(string)));
        }
    }
}
