using System;
using System.IO;
using System.Web;

namespace FT
{
    public static class LogWriter
    {
        public static void WriteLog(string page, string method, string message, string module)
        {
            string folder = Path.Combine(HttpRuntime.AppDomainAppPath, "Logs");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, module + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + page + " | " + method + " | " + message + Environment.NewLine);
        }
    }
}
