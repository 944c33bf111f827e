using System;
using System.IO;

namespace LoggerCs
{
    /// <summary>
    /// Plain file logger for the WMI helper: each line is appended to the log file named by the
    /// host, with a time stamp and the level.
    /// </summary>
    public class LoggerCS
    {
        private readonly string _fileName;
        private readonly object _sync = new object();

        private LoggerCS(string fileName)
        {
            _fileName = fileName;
        }

        public static LoggerCS Create(string fileName)
        {
            return new LoggerCS(fileName);
        }

        public void DebugFormat(string format, params object[] args)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} DEBUG {1}{2}", DateTime.Now, string.Format(format, args), Environment.NewLine);
            lock (_sync)
            {
                File.AppendAllText(_fileName, line);
            }
        }
    }
}
