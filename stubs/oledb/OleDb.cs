// Stands in for the Jet OLE DB provider (System.Data.OleDb, which Mono does not implement): the
// members Database/src/DatabaseTool.cs calls, compiled into the Database assembly and handing
// on to SQLite through Mono.Data.Sqlite. The file named by the connection string's Data Source is
// built from the .sql text of the same name beside it when it does not exist yet or the .sql is
// newer (so that a changed ConfigData.sql takes effect in a built program's folder); the password
// and provider parts of the connection string are ignored.
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection
    {
        internal SqliteConnection Sqlite;

        public string ConnectionString { get; set; }

        public ConnectionState State => Sqlite?.State ?? ConnectionState.Closed;

        public void Open()
        {
            string path = Regex.Match(ConnectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
            string sqlFile = Path.ChangeExtension(path, ".sql");
            if (!File.Exists(path) || File.GetLastWriteTimeUtc(sqlFile) > File.GetLastWriteTimeUtc(path))
            {
                string sql = File.ReadAllText(sqlFile);
                string building = path + ".building";
                File.Delete(building);
                using (var db = new SqliteConnection("Data Source=" + building))
                using (var cmd = new SqliteCommand("PRAGMA synchronous=OFF;\n" + sql, db))
                {
                    db.Open();
                    cmd.ExecuteNonQuery();
                }
                File.Delete(path);
                File.Move(building, path);
            }
            Sqlite?.Dispose();
            Sqlite = new SqliteConnection("Data Source=" + path);
            Sqlite.Open();
        }

        public void Close() => Sqlite?.Close();
    }

    internal class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        public int ExecuteNonQuery()
        {
            using (var cmd = new SqliteCommand(CommandText, Connection.Sqlite))
                return cmd.ExecuteNonQuery();
        }
    }

    internal class OleDbDataAdapter : IDisposable
    {
        readonly SqliteDataAdapter adapter;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            adapter = new SqliteDataAdapter(selectCommandText, selectConnection.Sqlite);
        }

        public int Fill(DataSet dataSet) => adapter.Fill(dataSet);

        public void Dispose() => adapter.Dispose();
    }
}
