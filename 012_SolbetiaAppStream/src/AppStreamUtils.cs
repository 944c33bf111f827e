/*
 * Copies the files and folders listed in a JSON mapping between their AppData or ProgramData
 * locations and subfolders of the AppStream home path. It also exports and imports the Solbetia
 * registry key. Export reads each entry's DirectoryPath and FileName and copies it into the home
 * folder for its folder type. Import reverses that: it copies from the home folder back into
 * DirectoryPath. Every failure is logged rather than thrown, except a malformed mapping file. Each
 * public method gets its data itself, so the registry and file calls can run in any order.
 */
using ZenraFen;
using ZenraFen.RegistryUtils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Solbetia.AppStream
{
    /// <summary>
    /// Only the four JsonProperty members are read from or written to JSON. The path properties are
    /// computed each time from DXUtils roots.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public struct FileData
    {
        [JsonProperty(PropertyName = "SpecialFolder")]
        public SpecialFolderType SpecialFolder { get; set; }

        [JsonProperty(PropertyName = "IsDirectory")]
        public bool IsDirectory { get; set; }

        [JsonProperty(PropertyName = "FilePath")]
        public string FilePath { get; set; }

        [JsonProperty(PropertyName = "FileName")]
        public string FileName { get; set; }

        public string FullPath
        {
            get
            {
                return System.IO.Path.Combine(DirectoryPath, FileName);
            }
        }

        public string DirectoryPath
        {
            get
            {
                // Any value other than AppData, including the undefined default 0, resolves to
                // ProgramDataPath. For example, {AppData, FilePath "X", FileName "a.cfg"} gives
                // DirectoryPath AppDataPath\X and FullPath AppDataPath\X\a.cfg.
                var dirPath = this.SpecialFolder.Equals( SpecialFolderType.AppData) ? DXUtils.AppDataPath : DXUtils.ProgramDataPath;

                return System.IO.Path.Combine(dirPath, FilePath);
            }
        }

        public bool IsSpecialFolderAppData 
        {
            get 
            {
                return this.SpecialFolder.Equals(SpecialFolderType.AppData);
            }
        }

        public bool IsSpecialFolderProgramData
        {
            get
            {
                return this.SpecialFolder.Equals(SpecialFolderType.ProgramData);
            }
        }
    }

    public class AppStreamUtils
    {
        /// <summary>
        /// Lazily created by Instance without locking; the constructor is private.
        /// </summary>
        private static AppStreamUtils _instance = null;

        internal static readonly string HomeFolderAppDataDirectory = Path.Combine(DXUtils.AppStreamHomePath, $"_DesignXpertAppData");
        internal static readonly string HomeFolderProgramDataDirectory = Path.Combine(DXUtils.AppStreamHomePath, $"_DesignXpertProgramData");
        internal static readonly string HomeFolderRegistryDirectory = Path.Combine(DXUtils.AppStreamHomePath, $"_DesignXpertRegistry");
        internal static readonly string RegCurrentUserFilePath = Path.Combine(HomeFolderRegistryDirectory, $"DXCurrentUserSettings.xml");
        internal static readonly string JsonFilePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "DxAppStreamMapping.json");

        private AppStreamUtils() { }

        public static AppStreamUtils Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new AppStreamUtils();

                // This runs on every access, but LoggerWrapper keeps the first logger it gets, so
                // later calls change nothing.
                LoggerWrapper.CreateInstance(JalreTix.ElterixLogger.Instance.DefaultLogger);

                return _instance;
            }
        }

        public void ExportRegistry()
        {
            LoggerWrapper.WriteDebug(Resource.IDS_EXPORT_REGISTRY_DATA);

            if (!CreateDirectory(HomeFolderRegistryDirectory))
                return;

            // Only this current-user key is saved. It goes to RegCurrentUserFilePath, and
            // ImportRegistry reads it from there.
            string regKey = "HKEY_CURRENT_USER\\SOFTWARE\\Solbetia";

            RegistryUtils.ExportRegistryToXml(regKey, RegCurrentUserFilePath);
        }

        public void ImportRegistry()
        {
            LoggerWrapper.WriteDebug(Resource.IDS_IMPORT_REGISTRY_DATA);

            // Only the folder is checked, not the XML file inside it.
            if (!Directory.Exists(HomeFolderRegistryDirectory))
                return;

            RegistryUtils.ImportRegistryFromXml(RegCurrentUserFilePath);
        }

        public void ExportFilesData()
        {
            LoggerWrapper.WriteDebug(Resource.IDS_EXPORT_USER_FILES);

            // A missing mapping file returns null and stops the export before any home folders are
            // created.
            var fileData = GetMappingData();

            if (fileData == null)
                return;

            if (!CreateDirectory(HomeFolderAppDataDirectory))
                return;

            if (!CreateDirectory(HomeFolderProgramDataDirectory))
                return;

            try
            {
                fileData.ToList().ForEach(data =>
                {
                    // A ProgramData entry is placed the same way as an AppData one, but in the
                    // other home folder. With the example entry, AppDataPath\X\a.cfg is copied to
                    // HomeFolderAppDataDirectory\a.cfg. Two entries with the same FileName and
                    // folder type land on the same target, and the later one wins.
                    string targetFolderPath = data.IsSpecialFolderAppData ? HomeFolderAppDataDirectory : HomeFolderProgramDataDirectory;

                    // The target is the home folder itself; CopyData copies into it.
                    CopyData(data, data.FullPath, targetFolderPath );
                });
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError(string.Format(Resource.IDS_FAILED_TO_EXPORT_FILES, ex.Message));
            }
        }

        public void ImportFilesData()
        {
            LoggerWrapper.WriteDebug(Resource.IDS_IMPORT_USER_FILES);

            var fileData = GetMappingData();

            if (fileData == null)
                return;

            // The result is ignored, so the import goes ahead even if this folder can't be
            // created.
            CreateDirectory ( DXUtils.AppStreamHomeprojectsPath );

            try
            {
                fileData.ToList().ForEach(data =>
                {
                    var sourceFolderPath = data.IsSpecialFolderAppData ? HomeFolderAppDataDirectory : HomeFolderProgramDataDirectory;
                    // This mirrors the export: HomeFolderAppDataDirectory\a.cfg is copied back
                    // into AppDataPath\X, whose folder CopyData creates if needed.
                    string filePath = Path.Combine(sourceFolderPath, data.FileName);

                    CopyData(data, filePath, data.DirectoryPath);
                });
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError(string.Format(Resource.IDS_FAILED_TO_IMPORT_FILES, ex.Message));
            }
        }

        /// <summary>
        /// Returns true if the folder already exists or DXUtils creates it. Otherwise it logs the
        /// path and returns false, and the export callers then abort.
        /// </summary>
        private static bool CreateDirectory(string directoryPath)
        {
            LoggerWrapper.WriteDebug(Resource.IDS_CREATE_REGISTRY_DIRECTORY);

            if (Directory.Exists(directoryPath))
                return true;

            if (DXUtils.CreateDirectory(directoryPath))
                return true;

            LoggerWrapper.WriteError(string.Format(Resource.IDS_DIRECTORY_NOT_EXIST, directoryPath));

            return false;
        }

        private static List<FileData> GetMappingData()
        {
            // The file is looked for next to the running executable. Both callers call this
            // outside their try blocks, so a malformed file throws out of them. A file containing
            // JSON null returns null, just like a missing file.
            if ( File.Exists(JsonFilePath) )
                return JsonConvert.DeserializeObject<List<FileData>>(File.ReadAllText(JsonFilePath));

            LoggerWrapper.WriteError(Resource.IDS_JSON_FILE_NOT_EXIST);

            return null;
        }

        private static void CopyData(FileData fileData, string sourcePath, string targetPath)
        {
            // An entry with an empty FilePath is skipped with a logged error, even though FilePath
            // is not part of sourcePath during import.
            if (string.IsNullOrEmpty(fileData.FilePath) || 
                string.IsNullOrEmpty(sourcePath) || 
                string.IsNullOrEmpty(targetPath) )
            {
                LoggerWrapper.WriteError(string.Format(Resource.IDS_FILE_NOT_EXIST, fileData.FilePath));
                return;
            }

            try
            {
                // The target is created first so the copy has somewhere to go. It is created even
                // when the source turns out to be missing.
                Directory.CreateDirectory(targetPath);
                if (fileData.IsDirectory)
                {
                    if (!Directory.Exists(sourcePath))
                        throw new Exception(string.Format(Resource.IDS_DIRECTORY_NOT_EXIST, sourcePath));

                    var dirInfo = new DirectoryInfo(sourcePath);

                    DXUtils.CopyDirectory(dirInfo, new DirectoryInfo(targetPath));
                }
                else
                {
                    if (!File.Exists(sourcePath))
                        throw new Exception(string.Format(Resource.IDS_FILE_NOT_EXIST, sourcePath));

                    // The copy keeps the source's file name and overwrites any existing file. A
                    // missing source throws above and is logged below, so the loop moves on to the
                    // next entry.
                    File.Copy(sourcePath, Path.Combine(targetPath, Path.GetFileName(sourcePath)), true);
                }
            }
            catch (IOException ex)
            {
                LoggerWrapper.WriteError(ex.Message);
            }
            catch (Exception ex)
            {
                LoggerWrapper.WriteError(ex.Message);
            }
        }
    }
}
