using System;
using System.IO;
using System.Reflection;
using JalreTix;

namespace ZenraFen
{
    /// <summary>
    /// Helpers around Aspose (licence set-up) and the report files it writes: temp folder, file
    /// attributes, sizes and timing messages.
    /// </summary>
    public partial class AsposeWrapper
    {
        private const string LicenseFileName = "Aspose.Total.lic";
        private static bool _licenseSet;

        /// <summary>
        /// Sets the Aspose licence once, from the licence file beside this assembly. Without a
        /// licence Aspose keeps running in its evaluation mode; the failure is logged.
        /// </summary>
        public static void SetLicense()
        {
            if (_licenseSet)
                return;
            _licenseSet = true;

            string licenseFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), LicenseFileName);
            try
            {
                new Aspose.Cells.License().SetLicense(licenseFile);
                new Aspose.Words.License().SetLicense(licenseFile);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger?.WriteWarning("Aspose licence not set: " + ex.Message);
            }
        }

        public static void SetFileReadOnly(string filePath, bool bReadOnly)
        {
            DXUtils.SetFileReadOnly(filePath, bReadOnly);
        }

        /// <summary>The user's temp folder, without a trailing separator.</summary>
        public static void GetTempFolder(ref string tempFolderPath)
        {
            tempFolderPath = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        public static void DeleteFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                return;
            SetFileReadOnly(filePath, false);
            File.Delete(filePath);
        }

        public static void DeleteDirectory(string directoryPath)
        {
            DXUtils.DeleteDirectory(directoryPath);
        }

        /// <summary>The file's size in megabytes; 0 when the file is missing.</summary>
        public static void GetFileSize(string filePath, ref float fileSize)
        {
            fileSize = File.Exists(filePath) ? new FileInfo(filePath).Length / (1024f * 1024f) : 0;
        }

        /// <summary>A log line naming the step and the time elapsed since startTime.</summary>
        public static void GetLogTimeMsg(string title, DateTime startTime, out string timeMsg)
        {
            timeMsg = string.Format("{0}: {1:0.000} seconds", title, (DateTime.Now - startTime).TotalSeconds);
        }

        /// <summary>How long the report process may run, in milliseconds.</summary>
        private const int ReportProcessTimeOut = 10 * 60 * 1000;

        /// <summary>
        /// Makes the report of the template into the output file in the report process: the data is
        /// serialised beside the program and the process is run on it. False when the data cannot be
        /// written or the process fails or times out.
        /// </summary>
        public static bool GenerateReportSeparatedProcess(string templateName, string templateFolderName, System.Collections.Generic.Dictionary<string, string> templateMap,
            System.Collections.Generic.List<string> reportList, bool openIt, bool saveAsPdf, string destinationFileName)
        {
            ReportDataSerializationExcel data = ReportDataSerializationExcel.GetInstance;
            data.Init(templateName, templateFolderName, templateMap, reportList, openIt, saveAsPdf, destinationFileName);
            return ReportDataSerialization.SerializeReportData(data) && data.RunProcess(ReportProcessTimeOut, ProceeRunType.EXCEL);
        }
    }
}
