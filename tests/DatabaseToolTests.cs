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
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "ConfigData.sql",
                "CREATE TABLE View_MeterProtocol (MeterType TEXT, Hide INTEGER, orderno INTEGER);\n" +
                "INSERT INTO View_MeterProtocol VALUES ('BH10005', 0, 2), ('HIDDEN', 1, 0), ('MT302', 0, 1);\n" +
                "CREATE TABLE View_MeterProfileItems (MeterType TEXT, \"Index\" INTEGER, Item INTEGER);\n" +
                "INSERT INTO View_MeterProfileItems VALUES ('BH10005', 2, 20), ('BH10005', 1, 10);\n");
            var db = new DatabaseTool((int)DatabaseTool.DatabaseKind.Access) { MdbPath = dir };

            DataTable kinds = db.GetTable("Select * From View_MeterProtocol Where Hide=False order by orderno asc");
            DataTable items = db.GetTable("Select * From View_MeterProfileItems Where MeterType='BH10005' Order By Index");

            Assert.Equal(new[] { "MT302", "BH10005" }, kinds.Rows.Cast<DataRow>().Select(r => r["MeterType"].ToString()));
            Assert.Equal(new[] { "10", "20" }, items.Rows.Cast<DataRow>().Select(r => r["Item"].ToString()));
            Assert.True(File.Exists(dir + "ConfigData.mdb"));
            Directory.Delete(dir, true);
        }
    }
}
