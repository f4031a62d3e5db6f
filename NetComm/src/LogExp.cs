/*
 * Second static line logger, with its own writer, file name and lock. WriteLog appends through an
 * already open writer, flushing after each line, or else opens and closes the file around the
 * single write. CreateFile points this class at a per-day file under a Log folder, then closes and
 * reopens the Log class's writer.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace NetComm {
	public class LogExp {
		private static System.IO.StreamWriter	LogWrite = null;
        public static string LogFileName = "exp.log";
        public static bool IsOpen = false;
        public static object oLock = new object();

        /// <summary>
        /// Returns whether a writer is open; if AppendText throws, IsOpen is set false and the
        /// result is false.
        /// </summary>
        public static bool Open()
        {
            try
            {
                if (!IsOpen)
                {
                    LogWrite = File.AppendText(LogFileName);
                    IsOpen = true;
                }
            }
            catch (Exception )
            {
                IsOpen = false;
            }

            return IsOpen;
        }

        public static void Close()
        {
            lock (oLock)
            {
                if (LogWrite != null)
                    LogWrite.Close();
                IsOpen = false;
            }
        }

		/// <summary>
		/// Writes one line through the writer from Open when one is held, else opens, writes and
		/// closes on each call, so it works without Open; errors are
		/// dropped.
		/// </summary>
		public static void WriteLog(string msg) {
            lock (oLock)
            try
            {
                if (IsOpen)
                {
                    LogWrite.WriteLine(msg);
                    LogWrite.Flush();
                    return;
                }

                // The writer opened here is not recorded in IsOpen, so the next call opens the
                // file again.
                LogWrite = File.AppendText(LogFileName);

                LogWrite.WriteLine(msg);

                LogWrite.Close();
            }
            catch (Exception ) { }
        }

        /// <summary>
        /// Appends to the named file with a private writer, leaving the shared writer and IsOpen
        /// unchanged.
        /// </summary>
        public static void WriteLog(string FileName, string SQL)
        {
            try
            {
                System.IO.StreamWriter sqlWrite = File.AppendText(FileName);

                sqlWrite.WriteLine(SQL);

                sqlWrite.Close();
            }
            catch (Exception ) { }
        }

        public static void CreateFile()
        {
            lock (oLock)
            {
                try
                {
                    string path = System.IO.Directory.GetCurrentDirectory() + "\\Log";

                    if (!System.IO.Directory.Exists(path))
                        System.IO.Directory.CreateDirectory(path);

                    string file = "Log" + System.DateTime.Now.ToString("yyyyMMdd") + ".log";
                    if (!System.IO.File.Exists(path + "\\" + file))
                        System.IO.File.CreateText(path + "\\" + file).Close();

                    // Only the file name changes here; a LogExp writer that is already open keeps
                    // writing to the file it was opened on.
                    LogFileName = path + "\\" + file;

                    Log.Close();
                    Log.Open();
                }
                catch (Exception ) { }
            }
        }
    }
}
