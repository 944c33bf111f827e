/*
 * Deletes files, checks whether they exist and reports file size in whole megabytes. One shared
 * instance is created lazily under a lock, and ZipHelper uses it to measure finished archives.
 */
using System;
using System.IO;
using Solbetia.Common.Utils.Interfaces;

namespace Solbetia.Common.Utils
{
    public class FileUtils : IFileUtils
    {
        private static IFileUtils Me;
        private static readonly object _lock = new object();

        public FileUtils()
        {
        }

        public static IFileUtils Instance
        {
            get
            {
                lock (_lock)
                {
                    if (Me == null) Me = new FileUtils();
                    return Me;
                }
            }
        }

        public void Delete(string path)
        {
            File.Delete(path);
        }

        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public long GetFileSize(string filePath)
        {
            if (!File.Exists(filePath))
                return 0L;

            var fi = new FileInfo(filePath);
            var size = Convert.ToDouble(fi.Length);
            // Bytes become megabytes rounded to two places, then the nearest integer with ties to
            // even. For example, 1,572,864 bytes is 1.5 and returns 2, and a missing file returns
            // 0.
            return Convert.ToInt64(Math.Round(size / Math.Pow(1024, 2), 2));
        }
    }
}
