/*
 * Compresses a folder with DotNetZip, then checks the saved archive's size against a megabyte
 * limit. The private constructor means only the lazily created Instance exists. The archive is
 * written before the check, so an oversized zip stays on disk when false is returned.
 */
using System;
using System.IO;
using Ionic.Zip;
using Solbetia.Common.Utils.Interfaces;

namespace Solbetia.Common.Utils
{
    public class ZipHelper : IZipHelper
    {
        public enum ZipErrorCode
        {
            Success = 0,
            Unknow,
            ZipFileTotalSizeExceedConfigMaxFileSize
        }

        /// <summary>
        /// Format for the archive comment, filled with local time in the current culture's general
        /// "G" form.
        /// </summary>
        private string IDS_ZIP_FILE_CREATION_DATE = "This zip was created at {0}";
        private static IZipHelper Me = null;
        private static readonly object Lock = new object();

        private ZipHelper()
        {
        }

        public static IZipHelper Instance
        {
            get
            {
                lock (Lock)
                {
                    if (Me == null)
                    {
                        Me = new ZipHelper();
                    }
                    return Me;
                }
            }
        }

        public bool ZipFolder(string zipFileName, string folderPath, int zipMaxLength, ref ZipErrorCode errorCode)
        {
            using (var zip = new ZipFile())
            {
                string strZipCreationDate = string.Format(IDS_ZIP_FILE_CREATION_DATE, DateTime.Now.ToString("G"));

                zip.Comment = strZipCreationDate;
                // Entry names and the comment fall back to UTF-8 only when the default code page
                // cannot encode them.
                zip.AlternateEncodingUsage = ZipOption.AsNecessary;
                zip.AlternateEncoding = System.Text.Encoding.UTF8;

                var filePaths = Directory.GetFiles(folderPath);
                zip.AddDirectory(folderPath);
                zip.Save(zipFileName);

                // Because GetFileSize returns megabytes, zipMaxLength counts whole megabytes.
                // errorCode is written only on failure, so on success it keeps the caller's value.
                if (FileUtils.Instance.GetFileSize(zipFileName) > zipMaxLength)
                {
                    errorCode = ZipErrorCode.ZipFileTotalSizeExceedConfigMaxFileSize;
                    return false;
                }
                return true;
            }
        }
    }
}
