/*
 * Wraps a single SQL Server or Access (OLE DB) connection, chosen by a kind code given to the
 * constructor, and runs text commands, queries and binary-file commands through it. Every public
 * operation first calls Connection, which builds a connection string and opens the matching
 * connection only if it is not already open. For SQL Server the settings are read from the sys.cfg
 * INI file; for Access a fixed ConfigData.mdb under MdbPath is used. Each operation then closes
 * the connection in a finally block, so the next call opens it again. The file upload and download
 * methods attach their command to the SQL Server connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using IniFiles;

//数据库类，可以针对Access及SQLServer数据库访问，文件存储转换利用查询参数生成生成查询命令
namespace Database
{
    public class DatabaseTool
    {
        public enum DatabaseKind{
            Access=1,
            SqlServer=2
        }

        /// <summary>
        /// Holds a DatabaseKind value as an int. The default 0 matches neither kind, so Connection
        /// returns true without opening anything, ExecuteSql does nothing and GetTable returns
        /// null.
        /// </summary>
        int _databasekind = 0;

        /// <summary>
        /// The file names "sys.cfg" and "ConfigData.mdb" are appended to this value with no
        /// separator, so a replacement value must end with one. It is public, so it can be changed
        /// before the first Connection call.
        /// </summary>
        public string MdbPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

        
        //数据库连接
        SqlConnection SqlConn = new SqlConnection();
        //数据库连接字符串
        string ip = "";
        string uid = "";
        string pwd = "";
        string database = "";

        OleDbConnection oleDbConnection = new OleDbConnection();
        /// <summary>
        /// Pass (int)DatabaseKind.Access or (int)DatabaseKind.SqlServer. Any other number turns
        /// every operation into a no-op.
        /// </summary>
        public DatabaseTool(int databasekind)
        {
            _databasekind = databasekind;
        }

        /// <summary>
        /// Returns false only when opening throws, and returns true when the connection was already
        /// open. For SQL Server the INI values are read again on every call, even when no reconnect
        /// is needed.
        /// </summary>
        public bool Connection()
        {
            if (_databasekind == (int)DatabaseKind.SqlServer)
            {
                IniFiles.IniFiles myIni = new IniFiles.IniFiles();
                myIni.IniFileName = MdbPath + "sys.cfg";
                ip = myIni.ReadStrValue("Database", "IP", "");
                database = myIni.ReadStrValue("Database", "DataBaseName", "");
                uid = myIni.ReadStrValue("Database", "UserName", "");
                pwd = myIni.ReadStrValue("Database", "Password", "");
                string conn = "server=" + ip + ";uid=" + uid + ";pwd=" + pwd + ";database=" + database + ";";
                try
                {
                    // A connection string can only be assigned while the connection is closed,
                    // which is why the assignment sits inside this state check.
                    if (SqlConn.State != ConnectionState.Open)
                    {
                        SqlConn.ConnectionString = conn;
                        SqlConn.Open();
                    }
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else if (_databasekind == (int)DatabaseKind.Access)
            {
                string conn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + MdbPath + "ConfigData.mdb;Jet OLEDB:Database Password=YOUR_ACCESS_PASSWORD";

                try
                {
                    if (oleDbConnection.State != ConnectionState.Open)
                    {
                        oleDbConnection.ConnectionString = conn;
                        oleDbConnection.Open();
                    }
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 执行SQL命令
        /// </summary>
        /// <param name="sqlString">SQL文本</param>
        public void ExecuteSql(string sqlString)
        {
            // A failed connection is ignored silently. An exception thrown by the command still
            // propagates, but only after the finally block has closed the connection.
            if (!Connection())
            {
                return;
            }
            if (_databasekind == (int)DatabaseKind.SqlServer)
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = SqlConn;
                sqlCommand.CommandText = sqlString;
                try
                {
                    sqlCommand.ExecuteNonQuery();
                }
                finally
                {
                    SqlConn.Close();
                }
            }
            else if (_databasekind == (int)DatabaseKind.Access)
            {
                OleDbCommand oleDbCommand = new OleDbCommand();
                oleDbCommand.Connection = oleDbConnection;
                oleDbCommand.CommandText = sqlString;
                try
                {
                    oleDbCommand.ExecuteNonQuery();
                }
                finally
                {
                    oleDbConnection.Close();
                }
            }
        }

        /// <summary>
        /// 取得查询命令得到的数据表
        /// </summary>
        /// <param name="sqlString">SQL文本</param>
        /// <returns></returns>
        public DataTable GetTable(string sqlString)
        {
            // Returns only the first result set. For example, "SELECT 1; SELECT 2" yields the
            // table for SELECT 1. It returns null on a failed connection, on an unknown kind, or
            // when no rowset is produced.
            DataSet dataSet = new DataSet();
            if (!Connection())
            {
                return null;
            }
            if (_databasekind == (int)DatabaseKind.SqlServer)
            {
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlString, SqlConn);
                try
                {
                    sqlDataAdapter.Fill(dataSet);
                    // A statement that returns no rowset, such as an UPDATE, leaves Tables empty,
                    // so the method reports null instead of an empty table.
                    if (dataSet.Tables.Count == 0)
                    {
                        return null;
                    }
                    return dataSet.Tables[0];
                }
                finally
                {
                    sqlDataAdapter.Dispose();
                    SqlConn.Close();
                }
            }
            else if (_databasekind == (int)DatabaseKind.Access)
            {
                OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(sqlString, oleDbConnection);
                try
                {
                    oleDbDataAdapter.Fill(dataSet);
                    if (dataSet.Tables.Count == 0)
                    {
                        return null;
                    }
                    return dataSet.Tables[0];
                }
                finally
                {
                    oleDbDataAdapter.Dispose();
                    oleDbConnection.Close();
                }
            }
            return null;
        }
         
        /// <summary>
        /// sqlserver数据库存储Binary格式文件
        /// </summary>
        /// <param name="sqlcmd"></param>
        /// <returns></returns>
        public bool FileUpLoadToDatabase(SqlCommand sqlcmd)
        {
            if (!Connection())
            {
                return false;
            }
            // The caller builds the command text and parameters, for example a binary parameter
            // holding the file bytes. This method only supplies the connection and runs the
            // command.
            sqlcmd.Connection = SqlConn;
            try
            {
                sqlcmd.ExecuteNonQuery();
                //上传完成后返回真

                return true;

            }
            catch
            {
                //上传失败
                return false;
            }
            finally
            {
                SqlConn.Close();
            }
        }
        /// <summary>
        /// 数据库文件下载
        /// </summary>
        /// <param name="sqlcmd"></param>
        /// <returns></returns>
        public byte[] FileDownLoadFromDatabase(SqlCommand sqlcmd)
        {
            if (!Connection())
            {
                return null;
            }
            sqlcmd.Connection = SqlConn;
            try
            {
                // The method returns the first column of the first row as the file's bytes.
                SqlDataReader reader = null;
                //执行查询
                reader = sqlcmd.ExecuteReader();
                //如果读取器为空，返回一个空值
                if (reader == null)
                    return null;
                //字节数组的初始值为空值
                byte[] destFile = null;
                //如果读到行
                if (reader.Read())
                {
                    //将查询结果中第一个字段保存到字节数组中
                    destFile = (byte[])reader[0];
                    // If the first column is DBNull or not binary, the cast throws. The catch
                    // below turns that into a null result.
                    return destFile;
                }
                // No matching row also returns null, so callers cannot tell a missing file from a
                // failed query.
                return null;
                
            }
            catch
            {
                //下载失败
                return null;
            }
            finally
            {
                SqlConn.Close();
            }
        }
    }
}
