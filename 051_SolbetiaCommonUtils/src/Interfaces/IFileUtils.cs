/*
 * Contract for deleting files, testing existence and getting size in megabytes.
 */
namespace Solbetia.Common.Utils.Interfaces
{
    public interface IFileUtils
    {
        void Delete(string path);
        bool Exists(string path);
        long GetFileSize(string filePath);
    }
}
