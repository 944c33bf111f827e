/*
 * Static helpers that read paths from the active project of the DxAPI application, copy and delete
 * files, list a directory and format byte counts for display. The path properties catch every
 * exception and return an empty string instead, so callers such as TSupportMng test for empty
 * rather than catch. Copy and Delete both return quietly when the file is absent, but a failed
 * copy propagates to the caller while a failed delete is swallowed.
 */
using System.IO;
using System;
using System.Windows.Forms;
using Obj = DxAPI;
namespace ObreLia
{
    public class FileHelper
    {
        public enum STATUS
        {
            STATUS_REJECTED,
            STATUS_COMPLETED,
            STATUS_ONHOLD
        }
        public static string ProjectPath
        {
            get
            {
                string projPath = string.Empty;
                try
                {
                    projPath =  Obj.Application.ActiveApplication .ActiveProject.SourceFilePath;
                }
                catch{ }
                return projPath;
            }
        }

        /// <summary>
        /// Builds the name the project file gets in the temp folder: the project's Name plus the
        /// extension taken from the last '.' of its source path. For example, Name Line1 and a path
        /// ending plant.dxp give Line1.dxp. With no '.' in the path the result stays empty.
        /// </summary>
        public static string ProjectName
        {
            get
            {
                string projName = string.Empty;
                try
                {
                    string projPath = Obj.Application.ActiveApplication.ActiveProject.SourceFilePath;
                    if (projPath.Contains("."))
                    {
                        string extension = projPath.Substring(projPath.LastIndexOf("."));
                        projName = Obj.Application.ActiveApplication.ActiveProject.Name + extension;
                    }
                }
                catch { }
                return projName;
            }
        }

        public static string DiscoveryPath
        {
            get
            {
                string discPath = string.Empty;
                try
                {
                    discPath = Obj.Application.ActiveApplication.ActiveProject.AutoDiscFilePath;
                }
                catch { }
                return discPath;
            }
        }

        public static string LogPath
        {
            get
            {
                string logPath = string.Empty;
                try
                {
                    string projPath = Obj.Application.ActiveApplication.ActiveProject.Name;
                    // Replace binds only to the literal, so only the log folder separators are
                    // converted to the platform's; the result is AppPath, the log folder, the
                    // project Name, then the resource extension.
                    logPath =  Obj.Application.ActiveApplication.AppPath + "\\log\\".Replace('\\', Path.DirectorySeparatorChar) + projPath + string.Format(Resource.IDS_LOG_FILE_EXT);
                }
                catch { }
                return logPath;
            }
        }

        public static void Copy(string p_srcFile, string p_tarFile)
        {
            if (!File.Exists(p_srcFile))
                return;
            try
            {
                File.Copy(p_srcFile, p_tarFile, true);
            }
            catch
            {
                // Rethrowing lets an overwrite failure reach the caller, unlike Delete, which
                // swallows its failures.
                throw;
            }
        }

        public static void Delete(string p_file)
        {
            if (!File.Exists(p_file))
                return;
            try
            {
                File.Delete(p_file);
            }
            catch { }
        }

        public static string[] DirectoryFiles(string p_directoryFullPath)
        {
            return Directory.GetFiles(p_directoryFullPath);
        }

        public static string ExecutablePath
        {
            get
            {
                // XMLSetting looks for its settings file relative to this folder.
                return Path.GetDirectoryName(Application.ExecutablePath);
            }
        }

        public static string GetFileSizeKB(long numBytes, bool bExtension)
        {
            string fileSize = string.Empty;
            string extension = " Kb";
            // The thresholds are strict, so exactly 1048576 bytes stays in the Kb branch and shows
            // as 1024. 3000 bytes gives 2.93, formatted with no decimals as 3 Kb.
            if (numBytes > 1024 * 1024 * 1024)
            {
                fileSize = string.Format("{0:0.00}", (double)numBytes / (double)(1024 * 1024 * 1024));
                extension = " Gb";
            }
            else if (numBytes > 1024 * 1024)
            {
                fileSize = string.Format("{0:0.00}", (double)numBytes / (double)(1024 * 1024));
                extension = " Mb";
            }
            else
            {
                fileSize = string.Format("{0:0}", (double)numBytes / (double)1024);
            }

            // Small counts such as 300 bytes (0.29) and zero round to 0 and are shown as 1, so a
            // size never reads as zero.
            if (fileSize == "0")
            {
                fileSize = "1";
            }

            if (bExtension)
            {
                return fileSize + extension;
            }
            return fileSize;
        }
    }
}
