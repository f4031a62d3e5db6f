using System.Windows.Forms;

namespace PRIRALIO
{
    /// <summary>
    /// Texts of the user interface, read from the language file named by Config/Language
    /// ("Language\&lt;name&gt;.ini", section [Language]). A key with no text comes back as itself.
    /// </summary>
    public class Language
    {
        private IniFiles.IniFiles file = new IniFiles.IniFiles();

        public Language()
        {
            IniFiles.IniFiles cfg = new IniFiles.IniFiles();
            cfg.IniFileName = Application.StartupPath + "\\sys.cfg";
            file.IniFileName = Application.StartupPath + "\\Language\\" + cfg.ReadStrValue("Config", "Language", "English") + ".ini";
        }

        public string GetLanguage(string key)
        {
            return file.ReadStrValue_Unicode("Language", key, key);
        }
    }
}
