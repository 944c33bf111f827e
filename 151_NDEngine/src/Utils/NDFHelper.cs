using NDEngine.Utils;
using System.IO;

namespace NDEngine.Utils
{
    /// <summary>
    /// Used to Handle NDF file Format
    /// </summary>
    public class NDFHelper
    {
        /// <summary>
        /// Checks whether the file extension contains "ndf"
        /// </summary>
        public static bool IsNDFFile(string path)
        {
            var fileExtension = Path.GetExtension(path);
            // Matches "ndf" anywhere in the extension, case-insensitively, so ".NDF" and ".ndfx"
            // both count.
            return fileExtension != null && fileExtension.IndexOf("ndf", System.StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Given NDF File path Extract to NDTemp which is in Temp Folder
        /// </summary>
        public static string ExtractDiscoveryFile(string FileZipPath)
        {
            var tempDir = GetAndCreateNDTemDir();

            // To a Uniqe File Name in Tempory Folder
            var tempFilePath = Path.GetTempFileName();

            // We need to Delete a File and replace it with Directory because file name is uniqe and use it as a direcotory name
            if (File.Exists(tempFilePath))
            {
                File.Delete(tempFilePath);
            }

            // Set Folder Name
            var folderName = Path.GetFileNameWithoutExtension(tempFilePath);
            // The folder is made under the shared ElterixNGND temp directory, not directly in the
            // system temp path.
            var destination = Path.Combine(tempDir, folderName);

            // Do Extrac the NDF File
            return ExtractFiletoFolder(FileZipPath, destination);
        }

        private static string Password = "<zip-password>";
        private static string OldPassword = "<old-zip-password>";

        /// <summary>
        /// Extract File
        /// </summary>
        public static string ExtractFiletoFolder(string FileZipPath, string outputFolder)
        {
            string tempDir = null;

            // Default Password case
            Zipper.ExtractZipContent(FileZipPath, Password, outputFolder, ref tempDir);

            //Try with the Old Password
            if (string.IsNullOrEmpty(tempDir))
            {
                // The second attempt's result is returned as is, so a file neither password opens
                // can yield null or empty.
                Zipper.ExtractZipContent(FileZipPath, OldPassword, outputFolder, ref tempDir);
            }

            return tempDir;
        }

        /// <summary>
        /// Create NDTemp
        /// </summary>
        public static string GetAndCreateNDTemDir()
        {
            var temp = Path.GetTempPath();
            var tempDir = Path.Combine(temp, "ElterixNGND");
            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }
            return tempDir;
        }

        /// <summary>
        /// Create New File
        /// </summary>
        public static void CreateNew(string file)
        {
            // New files always use the current Password at level 9; OldPassword is only for
            // reading.
            Zipper.CompressFileWithPassword(Discovery.GetTemplatePath(), file, Password, 9);
        }

        /// <summary>
        /// Save & Compress to NDF File
        /// </summary>
        public static void Save(string source, string dest, bool removeDirectory)
        {
            Zipper.CompressFileWithPassword(source, dest, Password, 9);
            // Only the source file is always removed; Directory.Delete is non-recursive and fails
            // if other files remain.
            DeleteWorkingDir(source, removeDirectory);

        }

        /// <summary>
        /// Delete Source
        /// </summary>
        public static void DeleteWorkingDir(string source, bool removeDirectory)
        {
            string sourceDir = Path.GetDirectoryName(source);
            if (File.Exists(source))
            {
                File.Delete(source);
            }
            if (removeDirectory && Directory.Exists(sourceDir))
            {
                Directory.Delete(sourceDir);
            }
        }
      
        /// <summary>
        /// Save as NDF file
        /// </summary>
        public static void SaveOnly(string source, string dest)
        {
            // Unlike Save, the source file is left in place.
            Zipper.CompressFileWithPassword(source, dest, Password, 9);
        }
    }
}
