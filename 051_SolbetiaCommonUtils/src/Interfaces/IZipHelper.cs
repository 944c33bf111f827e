/*
 * Contract for zipping a folder, with failure reported through a ZipErrorCode.
 */
namespace Solbetia.Common.Utils.Interfaces
{
    public interface IZipHelper
    {
        bool ZipFolder(string zipFileName, string folderPath, int zipMaxLength, ref ZipHelper.ZipErrorCode errorCode);
    }
}
