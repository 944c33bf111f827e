/*
 * Contract for checking, creating and listing the files of directories.
 */
using System.IO;

namespace Solbetia.Common.Utils.Interfaces
{
    public interface IDirectoryUtils
    {
        bool Exists(string path);
        DirectoryInfo CreateDirectory(string path);
        string[] GetFiles(string path);
    }
}
