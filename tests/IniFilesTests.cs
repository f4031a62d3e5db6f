/*
 * Checks that values written to a temporary INI file read back whatever the case of section and
 * key names, that missing keys give the default, and that a write differing only in case replaces
 * the earlier value.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class IniFilesTests
    {
        [Fact]
        public void ValuesWrittenReadBackWhateverTheCaseAndMissingOnesGiveTheDefault()
        {
            string file = Path.GetTempFileName();
            var ini = new IniFiles.IniFiles { IniFileName = file };
            ini.WriteStrValue("Config", "MeterKind", "CN8N403");
            ini.WriteStrValue("COM", "BaudRate", "1200");
            // Same section and key as the first write apart from case, so it must overwrite
            // "CN8N403"; the check on the file's text below confirms the old value is gone.
            ini.WriteStrValue("CONFIG", "meterkind", "VALRARA");
            ini.WriteStrValue("Language", "Title", " Счётчик ");

            Assert.Equal("VALRARA", ini.ReadStrValue("config", "METERKIND", "x"));
            Assert.Equal("1200", ini.ReadStrValue("Com", "baudrate", "x"));
            Assert.Equal("COM1", ini.ReadStrValue("COM", "COM", "COM1"));
            // The stored value has a space on each side, but the Unicode read returns it without
            // them.
            Assert.Equal("Счётчик", ini.ReadStrValue_Unicode("language", "TITLE", ""));
            Assert.Equal("Fallback", ini.ReadStrValue_Unicode("Language", "Missing", "Fallback"));
            Assert.DoesNotContain("CN8N403", File.ReadAllText(file));
            File.Delete(file);
        }
    }
}
