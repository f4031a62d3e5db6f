/*
 * Checks that DatabaseTool, given only a ConfigData.sql script in MdbPath, builds ConfigData.mdb
 * beside it and answers an Access-style query from the rows that script inserts.
 */
using System.Data;
using System.IO;
using System.Linq;
using Database;
using Xunit;

namespace Tests
{
    public class DatabaseToolTests
    {
        [Fact]
        public void GetTableBuildsTheAccessFileFromTheSqlBesideIt()
        {
            // dir ends in a slash because the file names below are appended to it by plain string
            // concatenation.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "ConfigData.sql",
                "CREATE TABLE View_MeterProtocol (MeterType TEXT, Hide INTEGER, orderno INTEGER);\n" +
                "INSERT INTO View_MeterProtocol VALUES ('BH10005', 0, 2), ('HIDDEN', 1, 0), ('MT302', 0, 1);\n");
            var db = new DatabaseTool((int)DatabaseTool.DatabaseKind.Access) { MdbPath = dir };

            DataTable kinds = db.GetTable("Select * From View_MeterProtocol Where Hide=False order by orderno asc");

            // Hide=False drops HIDDEN, and orderno puts MT302 (1) before BH10005 (2).
            Assert.Equal(new[] { "MT302", "BH10005" }, kinds.Rows.Cast<DataRow>().Select(r => r["MeterType"].ToString()));
            Assert.True(File.Exists(dir + "ConfigData.mdb"));
            Directory.Delete(dir, true);
        }
    }
}
