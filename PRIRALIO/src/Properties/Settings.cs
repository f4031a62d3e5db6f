using System.Configuration;

namespace PRIRALIO.Properties
{
    /// <summary>
    /// Build settings: bGerman selects the German variant (stripped menus, 14-digit meter
    /// numbers); strComma is the decimal separator the phasor diagram parses with.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool bGerman
        {
            get { return (bool)this["bGerman"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue(".")]
        public string strComma
        {
            get { return (string)this["strComma"]; }
        }
    }
}
