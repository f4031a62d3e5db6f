/*
 * Appends text lines to a log file through one shared static writer guarded by oLock. CreateFile
 * picks a per-day file under a Log folder in the current directory and opens it. WriteLog opens on
 * demand, writes one line and closes again, so each message reaches disk before the call returns.
 * Errors in opening or writing are swallowed, leaving IsOpen false.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace NetComm {
	public class Log {
		private static System.IO.StreamWriter	LogWrite = null;
        public static string LogFileName = "log.log";
        public static bool IsOpen = false;
        public static object oLock = new object();

        /// <summary>
        /// Returns true when the writer is open; a failed AppendText sets IsOpen false and leaves
        /// the previous writer reference in place.
        /// </summary>
        public static bool Open()
        {
            lock (oLock)
            {
                try
                {
                    if (!IsOpen)
                    {
                        LogWrite = File.AppendText(LogFileName);

                        IsOpen = true;
                    }
                }
                catch (Exception)
                {
                    IsOpen = false;
                }
            }

            return IsOpen;
        }

        public static void Close()
        {
            if (LogWrite == null)
            {
                IsOpen = false;
                return;
            }

            lock (oLock)
            {
                LogWrite.Close();

                IsOpen = false;
            }
        }

        /// <summary>
        /// Open and Close both take oLock again, which works because a C# lock is reentrant for the
        /// thread that already holds it.
        /// </summary>
        public static void WriteLog(string msg)
        {
            lock (oLock)
            {
                try
                {
                    if (!IsOpen) Open();

                    LogWrite.WriteLine(msg);
                }
                catch (Exception )
                {
                }
                Close();
            }
        }

        /// <summary>
        /// Uses its own short-lived writer on the given file, so it neither needs nor touches the
        /// shared writer or the lock.
        /// </summary>
        public static void WriteLog(string FileName, string SQL)
        {
            try
            {
                System.IO.StreamWriter sqlWrite = File.AppendText(FileName);

                sqlWrite.WriteLine(SQL);

                sqlWrite.Close();
            }
            catch (Exception )
            {
            }
        }

        public static void CreateFile()
        {
            if (IsOpen)
            {
                Close();
            }

            try
            {
                string path = System.IO.Directory.GetCurrentDirectory() + "\\Log";

                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);

                // The yyyyMMdd pattern gives an eight-digit date, so each calendar day maps to its
                // own file.
                string file = "Log" + System.DateTime.Now.ToString("yyyyMMdd") + ".log";
                if (!System.IO.File.Exists(path + "\\" + file))
                {
                    FileStream fs = System.IO.File.Create(path + "\\" + file);
                    fs.Close();
                }
                LogFileName = path + "\\" + file;

                Open();
            }
            catch (Exception )
            {
            }

        }
	}
}
