using System;
using System.IO;
using Ionic.Zip;
using Microsoft.Win32;
using ZenraFen;

namespace MireVo
{
    /// <summary>
    /// What the support mail carries besides the form: the updater's and the program files' versions, and
    /// the zip of the customer and product information, the user's attachment and the DesignXpert logs.
    /// </summary>
    public class DXLogHelper
    {
        /// <summary>The updater's uninstall entry, which holds its installed version (as the updater service reads it).</summary>
        private const string UpdaterUninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{F7A0A504-6E46-4CEE-B82F-D6972EB9FC1A}";

        private static readonly string SupportFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia", "DesignXpert", "Support");

        private static readonly string LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia", "DesignXpert", "log");

        /// <summary>The installed updater's version; null when the updater is not installed.</summary>
        public string GetUpdaterVersion()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(UpdaterUninstallKey))
            {
                return key == null ? null : key.GetValue("DisplayVersion") as string;
            }
        }

        /// <summary>The version of the program's content files (DataInfo.xml in the program folder); null without one.</summary>
        public string GetDxFileVersion(string appPath)
        {
            return string.IsNullOrEmpty(appPath) ? null : DXUtils.GetValueFromXmlFile(Path.Combine(appPath, "DataInfo.xml"), "Files", "Version");
        }

        /// <summary>
        /// Zips the customer and product information, the attached file when there is one, and the logs when asked,
        /// into a new file in the support folder; returns its path.
        /// </summary>
        public string CreateZipWithLogData(bool collectLogFiles, byte[] customerInfo, byte[] productInfo, string attachFile)
        {
            Directory.CreateDirectory(SupportFolder);
            string zipPath = Path.Combine(SupportFolder, "Support_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".zip");
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry("CustomerInfo.xml", customerInfo);
                zip.AddEntry("ProductInfo.xml", productInfo);
                if (!string.IsNullOrEmpty(attachFile) && File.Exists(attachFile))
                {
                    zip.AddFile(attachFile, "");
                }
                if (collectLogFiles && Directory.Exists(LogFolder))
                {
                    zip.AddDirectory(LogFolder, "log");
                }
                zip.Save(zipPath);
            }
            return zipPath;
        }
    }
}
