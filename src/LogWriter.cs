/*
 * Appends timestamped, pipe-separated lines to a daily log file for each module under the
 * application's Logs folder, using one lock to serialize writes within the process.
 */
using System;
using System.IO;
using System.Web;

namespace FT
{
    public static class LogWriter
    {
        static readonly object fileLock = new object();

        public static void WriteLog(string page, string method, string message, string module)
        {
            DateTime now = DateTime.Now;
            string folder = Path.Combine(HttpRuntime.AppDomainAppPath, "Logs");
            // CreateDirectory does nothing if the folder already exists, so calling it on every
            // write is harmless.
            Directory.CreateDirectory(folder);
            lock (fileLock)
                File.AppendAllText(Path.Combine(folder, module + "_" + now.ToString("yyyyMMdd") + ".log"),
                    now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + page + " | " + method + " | " + message + Environment.NewLine);
        }
    }
}
