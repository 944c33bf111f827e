/*
 * Wraps System.IO.Directory behind an interface so callers can check, create and list directories;
 * listing returns full paths of top-level files only.
 */
using System.IO;
using Solbetia.Common.Utils.Interfaces;

namespace Solbetia.Common.Utils
{
    public class DirectoryUtils : IDirectoryUtils
    {
        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        public DirectoryInfo CreateDirectory(string path)
        {
            return Directory.CreateDirectory(path);
        }

        public string[] GetFiles(string path)
        {
            return Directory.GetFiles(path);
        }
    }
}
