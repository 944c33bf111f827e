/*
 * Static file, zip, process, configuration and registry helpers for an updater. Package archives
 * are named as dash-separated fields. The Extract helpers split those names so that GetZipPassword
 * or GetPrivateContentFilePassword can derive the password that ExtractZipFile and
 * GetZipUncompressedSize set before reading entries. Settings come from two stores: the
 * executable's appSettings through ConfigurationManager, and the static Config store loaded from
 * UpdaterConfig.xml, which LoadConfigFile, SaveConfigFile and UpdateConfigFile manage. Most
 * methods catch and log errors and report failure as false, 0, null or an empty value;
 * CompareVersions, MergeDirectory and the disk-full case of CopyFile throw instead. The delete and
 * move helpers retry with fixed sleeps, so they can block for seconds.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace UpdaterUtils
{

    /// <summary>
    /// All members are static and the only shared state is the logger and the fields below, so
    /// there is no instance state to set up.
    /// </summary>
    public class Utils
    {
        #region Memmbers
        /// <summary>
        /// One logger for the whole class, named after the declaring type found by reflection; most
        /// methods write their failures here instead of surfacing them.
        /// </summary>
        private static readonly log4net.ILog Logger =
        log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Total number of attempts, not extra retries, for DeleteDirectory and DeleteFile: both
        /// loops stop once their counter reaches this value.
        /// </summary>
        private const int MAX_DELETE_RETRIES = 3;
        public const string TMP_SUFFIX = "Tmp";
        /// <summary>
        /// Appended to a file's path by DeleteFile when renaming before delete, so 'a.dll' becomes
        /// 'a.dll_ToDelete'; DeleteAllFilesAndFoldersWithSuffix can sweep such leftovers with the
        /// pattern '*_ToDelete'.
        /// </summary>
        public const string DELETE_SUFFIX = "_ToDelete";
        /// <summary>
        /// Static and writable, so changing it redirects every later GenerateDbStatusFile call in
        /// the process.
        /// </summary>
        public static string DbStatusFileName = "DbData.txt";
        #endregion Memmbers

        #region Public functions

        /// <summary>
        /// Returns the result of Version.CompareTo: negative, zero or positive. A null or empty
        /// string ranks below any real version, and two empty inputs are equal. Strings that
        /// Version cannot parse are logged and rethrown as a plain Exception without the inner
        /// exception, unlike most helpers here, which swallow errors.
        /// </summary>
        public static int CompareVersions(string version1, string version2)
        {
            if (string.IsNullOrEmpty(version1) && string.IsNullOrEmpty(version2))
            {
                return 0;
            }
            if (string.IsNullOrEmpty(version1))
            {
                return -1;
            }
            if (string.IsNullOrEmpty(version2))
            {
                return 1;
            }
            try
            {
                // Version compares each component numerically, so '1.10' is greater than '1.9'; a
                // missing component counts as lower, so '1.2' compares below '1.2.0'.
                Version v1 = new Version(version1);
                Version v2 = new Version(version2);
                return v1.CompareTo(v2);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Compare Versions <{0}, {1}> failed. Exception: {2}", version1, version2, ex);
                throw new Exception(string.Format("Compare Versions <{0}, {1}> failed.", version1, version2));
            }
        }

        /// <summary>
        /// Returns the first dash-separated field of the file name after the directory is removed.
        /// For 'R7-2.1.0-PA.zip' it yields 'R7'; a name without a dash comes back whole, extension
        /// included. A null path makes Split throw, and that is logged and turned into an empty
        /// string.
        /// </summary>
        public static string ExtractRuntimeId(string zipFileName)
        {
            try
            {
                return System.IO.Path.GetFileName(zipFileName).Split('-')[0];
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to extract runtimeID <file = {0}> <Message = {1}>", zipFileName, ex.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the second field, so 'R7-2.1.0-PA.zip' gives '2.1.0'. A name with no dash puts
        /// index 1 out of range; that is logged and returned as an empty string, so callers never
        /// get an exception.
        /// </summary>
        public static string ExtractVersion(string zipFileName)
        {
            try
            {
                return System.IO.Path.GetFileName(zipFileName).Split('-')[1];
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to extract version <file = {0}> <Message = {1}>", zipFileName, ex.Message);
            }
            return string.Empty;
        }


        /// <summary>
        /// Returns the third field. On a full file name the extension would stay attached, which is
        /// why GetZipPassword removes the extension first to get 'PA' rather than 'PA.zip'.
        /// </summary>
        private static string ExtractPrType(string zipFileName)
        {
            try
            {
                return System.IO.Path.GetFileName(zipFileName).Split('-')[2];
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to extract Pr type <file = {0}> <Message = {1}>", zipFileName, ex.Message);
            }
            return string.Empty;
        }


        /// <summary>
        /// Builds the archive password from the package name in the order version, runtime id, type
        /// code. Worked example: 'R7-2.1.0-P1.zip' gives the stem 'R7-2.1.0-P1', the fields
        /// '2.1.0', 'R7' and 'P1', the type code 'PrD1' and the password '2.1.0-R7-PrD1'. Both
        /// extraction and size reading use it, so they depend on the same naming scheme.
        /// </summary>
        private static string GetZipPassword(string zipFilePath)
        {
            // The extension is removed here so that the third field is the bare type; the Extract
            // helpers then split this stem.
            string name = Path.GetFileNameWithoutExtension(zipFilePath);
            string version = ExtractVersion(name);
            string runtimeId = ExtractRuntimeId(name);
            string prType = ExtractPrType(name);

            string fileType = string.Empty;
            // 'PA' and 'P1' are matched exactly and mapped to longer codes, while 'Updater' and
            // 'Plugin' are matched case-insensitively and used as written in the name.
            if (prType == "PA")
            {
                fileType = "PrDA";
            }
            else if (prType == "P1")
            {
                fileType = "PrD1";
            }
            else if (prType.Equals("Updater", StringComparison.CurrentCultureIgnoreCase))
            {
                fileType = prType;
            }
            else if (prType.Equals("Plugin", StringComparison.CurrentCultureIgnoreCase))
            {
                fileType = prType;
            }

            return string.Format("{0}-{1}-{2}", version, runtimeId, fileType);
        }

        /// <summary>
        /// Resolves where a zip entry lands on disk and rejects any entry whose resolved path
        /// leaves targetPath. Example: target 'C:\t' with entry 'a/b.txt' resolves to
        /// 'C:\t\a\b.txt' and passes; entry '../x.txt' resolves to 'C:\x.txt', fails the prefix
        /// test and throws.
        /// </summary>
        private static string GetEntryTargetPath(string targetPath, string entryName)
        {
            // Trailing separators are trimmed so the prefix test below adds exactly one separator.
            string basePath = Path.GetFullPath(targetPath).TrimEnd('\\', '/');
            // GetFullPath collapses '..' and '.' segments, so the check below sees the real
            // destination and not the raw entry text.
            string fullPath = Path.GetFullPath(targetPath + Path.DirectorySeparatorChar + entryName);
            // The separator appended to basePath stops a sibling such as 'C:\target2' from passing
            // as inside 'C:\target'. The equality branch admits an entry that resolves to the
            // folder itself. The comparison ignores case, as Windows paths do.
            if (!fullPath.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase) &&
                !fullPath.Equals(basePath, StringComparison.OrdinalIgnoreCase))
            {
                // This is thrown inside ExtractZipFile's try, so one bad entry stops the whole
                // extraction and the method returns false; entries written before it stay on disk.
                throw new Exception(string.Format("Zip entry '{0}' is outside of the target folder.", entryName));
            }
            return fullPath;
        }

        /// <summary>
        /// Extracts each entry of zipFilePath into targetPath with the password derived from the
        /// file name, checking the token before opening the archive and before each entry. Returns
        /// true only if no exception occurred and no cancellation was requested, even one arriving
        /// after the last entry; failures are logged, not thrown. isPrivateContentFile selects the
        /// other naming convention, handled by GetPrivateContentFilePassword.
        /// </summary>
        public static bool ExtractZipFile(string zipFilePath, string targetPath, CancellationToken cancelationToken, bool isPrivateContentFile = false)
        {
            Logger.InfoFormat("Starting to extract zip file: '{0}', To: '{1}'", zipFilePath, targetPath);
            bool isSucceeded = true;

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            try
            {
                // Cancellation is reported by throwing into the shared catch, which logs it and
                // marks the run as failed.
                if (cancelationToken.IsCancellationRequested)
                {
                    throw new Exception("Operation canceled!");
                }
                // Creates the target root up front; nothing changes if the folder already exists.
                Directory.CreateDirectory(targetPath);
                using (ZipFile zip = ZipFile.Read(zipFilePath))
                {
                    // The password is set once on the archive before the loop, so the entries
                    // extracted below are all read with the same name-derived value.
                    zip.Password = isPrivateContentFile ? GetPrivateContentFilePassword(zipFilePath) : GetZipPassword(zipFilePath);
                    foreach (ZipEntry entry in zip.Entries)
                    {
                        if (cancelationToken.IsCancellationRequested)
                        {
                            throw new Exception("Operation canceled!");
                        }
                        // Check if the parent directory should be created.
                        string entryPath = GetEntryTargetPath(targetPath, entry.FileName);
                        // Directory entries only create folders; file entries are written through
                        // a stream opened on the checked path.
                        if (entry.IsDirectory)
                        {
                            Directory.CreateDirectory(entryPath);
                            continue;
                        }
                        using (Stream stream = File.OpenWrite(entryPath))
                        {
                            entry.Extract(stream);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to extract file. <FileToExtract = {0}> <ExtractTarget = {1}> <Message = {2}>", zipFilePath, targetPath, ex.Message);
                isSucceeded = false;
            }
            stopwatch.Stop();
            Logger.InfoFormat("Finished extracting zip file. <Success = {0}> <Source = {1}> <Target = {2}> <Elapsed time: {3}>", isSucceeded, zipFilePath, targetPath, stopwatch.Elapsed);
            // A cancel that arrives after the loop has ended still turns a complete extraction
            // into false.
            return isSucceeded && !cancelationToken.IsCancellationRequested;
        }


        /// <summary>
        /// Moves one file and creates the destination folder as needed. Returns false, without
        /// throwing, when the source is missing, when an existing destination cannot be deleted, or
        /// when the move fails; returns true only if the destination exists afterwards.
        /// </summary>
        public static bool MoveFile(string sourceFile, string destFile, bool deleteFileBeforeMove = true)
        {
            bool isSucceeded = false;
            try
            {
                if (string.IsNullOrEmpty(sourceFile) || !File.Exists(sourceFile))
                {
                    return isSucceeded;
                }

                // With deleteFileBeforeMove false and an existing destination, File.Move throws,
                // so the call ends in the outer catch and returns false.
                if (deleteFileBeforeMove)
                {
                    try
                    {
                        if (File.Exists(destFile))
                        {
                            File.Delete(destFile);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorFormat("Error in rename file.  File: {0}.  Exception: {1}.", destFile, ex.Message);
                        return isSucceeded;
                    }
                }

                // A destination with no directory part makes GetDirectoryName return an empty
                // string, which CreateDirectory rejects; that exception also lands in the outer
                // catch.
                Directory.CreateDirectory(Path.GetDirectoryName(destFile));
                File.Move(sourceFile, destFile);
                isSucceeded = File.Exists(destFile);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Failed to move the file: '{0}', To: '{1}'. Message: '{2}'",
                    sourceFile, destFile, ex.Message);
            }
            return isSucceeded;
        }

        /// <summary>
        /// Copies one file, overwriting the target and creating its folder, and returns whether the
        /// copy now exists. Most errors are logged and give false, but a disk-full error is
        /// rethrown as DiskSpaceException so callers can handle lack of space separately. The
        /// finally block logs the outcome and the elapsed time on every path, including the early
        /// return.
        /// </summary>
        public static bool CopyFile(string sourceFileName, string copyFileName)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            bool isSucceeded = false;

            try
            {
                Logger.InfoFormat("Starting to copy file. <From = {0}> <To = {1}>.", sourceFileName, copyFileName);

                string dirPath = Path.GetDirectoryName(copyFileName);
                // GetDirectoryName returns null for a root path or null input and an empty string
                // for a bare file name; both cases are refused here before any disk access.
                if (string.IsNullOrEmpty(dirPath))
                {
                    Logger.ErrorFormat("Could not get direcotry path. <File = {0}>", sourceFileName);
                    return false;
                }

                Directory.CreateDirectory(dirPath);
                File.Copy(sourceFileName, copyFileName, true);
                isSucceeded = File.Exists(copyFileName);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Error in copy file. <File = {0}> <Exception = {1}>",
                    sourceFileName, ex);
                // Disk-full is recognised only by the start of the exception message, so this
                // check depends on the text the system reports.
                if (ex.Message.StartsWith("There is not enough space on the disk",
                    StringComparison.CurrentCultureIgnoreCase))
                {
                    throw new DiskSpaceException(ex.Message);
                }
            }
            finally
            {
                stopWatch.Stop();
                Logger.InfoFormat("{0} copying file. <From = {1}> <To = {2}> <Elapsed time = {3}>",
                    isSucceeded ? "Succeeded" : "Failed",
                    sourceFileName,
                    copyFileName,
                    stopWatch.Elapsed);
            }
            return isSucceeded;
        }

        /// <summary>
        /// Returns false for a null or empty path without trying anything, and false when creation
        /// throws; a folder that already exists counts as success.
        /// </summary>
        public static bool CreateDirectory(string dirPath)
        {
            bool isSucceeded = false;
            try
            {
                Logger.DebugFormat("Creating directory: '{0}'.", dirPath);

                if (!string.IsNullOrEmpty(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                    isSucceeded = true;
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to Create the Directory: '{0}'. Message: '{1}'",
                    dirPath, ex.Message);
            }
            return isSucceeded;
        }

        /// <summary>
        /// Deletes a folder tree after clearing read-only flags, making up to MAX_DELETE_RETRIES
        /// attempts one second apart. A missing folder, or a null or empty path, counts as already
        /// deleted and returns true.
        /// </summary>
        public static bool DeleteDirectory(string strDirPath, bool isRecursive = true)
        {
            if (string.IsNullOrEmpty(strDirPath) || !Directory.Exists(strDirPath))
            {
                return true;
            }

            bool isSucceeded = true;

            // remove 'read only' attribude from files, if exists
            try
            {
                DirectoryInfo fileInfo = new DirectoryInfo(strDirPath);
                // A recursive Directory.Delete fails on read-only files, so the flag is cleared
                // first on every file and folder at all depths. The bitwise mask leaves other
                // attributes, such as Hidden, as they were.
                foreach (var fileInFolder in fileInfo.GetFileSystemInfos("*", SearchOption.AllDirectories))
                {
                    fileInFolder.Attributes &= ~FileAttributes.ReadOnly;  // remove 'read-only' attribute
                }

                // Let the attributes operation apply a bit..
                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to remove read only attribute from files in folder. <Dir path = {0}> <Message = {1}>",
                    strDirPath, ex);
                isSucceeded = false;
            }

            // Each failed attempt logs a warning and waits one second, so with three attempts a
            // stubborn folder costs about three seconds on top of the first one-second pause
            // before the method gives up.
            int deleteRetries = 0;
            var deletedSucceeded = false;
            while (!deletedSucceeded && deleteRetries < MAX_DELETE_RETRIES)
            {
                try
                {
                    // The existence check lets a folder that someone else removed between attempts
                    // end the loop as a success.
                    if (Directory.Exists(strDirPath))
                    {
                        string dir = strDirPath;
                        Thread.Sleep(1); // Give other threads a chance to get the lock if needed before we get it.
                        Directory.Delete(dir, isRecursive);
                    }
                    deletedSucceeded = true;
                }
                catch (Exception ex)
                {
                    deleteRetries++;
                    Logger.WarnFormat("Error while trying to delete the directory. <Directory = {0}> <Attempt = {1}/{2}> <Message = {3}>",
                        strDirPath, deleteRetries, MAX_DELETE_RETRIES, ex);
                    Thread.Sleep(1 * 1000);
                }
            }
            if (!deletedSucceeded)
            {
                Logger.ErrorFormat("Could not delete directory. <Directory = {0}>", strDirPath);
            }
            return isSucceeded;
        }

        /// <summary>
        /// Deletes one file with up to MAX_DELETE_RETRIES attempts, waiting one second before each
        /// attempt after the first. Returns true when the file was already absent or the delete
        /// worked, and false after three failed attempts. isForceDelete clears a read-only flag
        /// first; blnRenameBeforeDelete moves the file to a '_ToDelete' name and deletes that
        /// instead.
        /// </summary>
        public static bool DeleteFile(string strFilePath, bool isForceDelete = true, bool blnRenameBeforeDelete = false)
        {
            if (string.IsNullOrEmpty(strFilePath) || !File.Exists(strFilePath))
            {
                Logger.InfoFormat("File to delete: '{0}' Does not exist. Delete considered successful.", strFilePath);
                return true;
            }

            // remove 'read only' attribude from file, if exists
            int deleteRetries = 0;
            var deletedSucceeded = false;
            while (!deletedSucceeded && deleteRetries < MAX_DELETE_RETRIES)
            {
                if (deleteRetries > 0)
                {
                    Thread.Sleep(1000);
                }
                try
                {
                    // Setting the attributes to Normal clears read-only along with any other
                    // flags. It runs on each attempt, so a flag that is set again between attempts
                    // is also cleared.
                    if (isForceDelete && ((File.GetAttributes(strFilePath)).HasFlag(FileAttributes.ReadOnly)))
                    {
                        File.SetAttributes(strFilePath, System.IO.FileAttributes.Normal);
                    }

                    // NOTE: We do not checks here if the file exists, because in this case we would give up on trying to rename it without a reason, and also the caller expects and exception to be thrown.
                    // In the following lines, we call MoveFile, and it has a check within that if the file exists or not.
                    string filetoDelete = strFilePath;

                    // Added re-name before delete, if true
                    if (blnRenameBeforeDelete)
                    {
                        string tmpFileToDelete = strFilePath + DELETE_SUFFIX;
                        // If a leftover '_ToDelete' file already exists, the rename is skipped and
                        // the original path is deleted directly.
                        if (!File.Exists(tmpFileToDelete)) // Only do the move if file where we move it to doesn't exist currently. 
                        {
                            MoveFile(strFilePath, tmpFileToDelete, true);
                            filetoDelete = tmpFileToDelete;
                        }
                    }
                    
                    File.Delete(filetoDelete);
                    deletedSucceeded = true;
                }
                catch (Exception ex)
                {
                    deleteRetries++;
                    Logger.WarnFormat("Error while trying to delete the file. <File = {0}> <Attempt = {1}/{2}> <Message = {3}>",
                        strFilePath, deleteRetries, MAX_DELETE_RETRIES, ex.Message);
                }
            }
            if (!deletedSucceeded)
            {
                Logger.ErrorFormat("Could not delete file. <File = {0}>", strFilePath);
            }

            return deletedSucceeded;
        }

        /// <summary>
        /// Tries every file even after a failure and returns false if any one could not be deleted;
        /// an empty list returns true.
        /// </summary>
        public static bool DeleteFilesList(IEnumerable<string> fileList)
        {
            bool blnRes = true;

            foreach (string sFile in fileList)
            {
                if (!DeleteFile(sFile))
                {
                    blnRes = false;
                }
            }

            return blnRes;
        }

        /// <summary>
        /// Reports the free bytes on the drive that holds pathOnDisk, found through its root, so
        /// 'C:\data\x' uses drive 'C:\'. Any failure gives 0, so a caller comparing this against a
        /// needed size sees no space instead of an exception. TotalFreeSpace counts all free space
        /// on the volume, not the per-user quota that AvailableFreeSpace reflects.
        /// </summary>
        public static long GetDiskFreeSize(string pathOnDisk)
        {
            long freeSize = 0;

            try
            {
                DriveInfo driveInfo = new DriveInfo(Directory.GetDirectoryRoot(pathOnDisk));
                freeSize = driveInfo.TotalFreeSpace;
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Could not determine if we have enough disk space to download. Returing 0 disk space. <Exception: {0}>", ex);
            }

            return freeSize;
        }

        /// <summary>
        /// Reads the margin in bytes from the Updater category of Config. The same 1073741824 (1024
        /// cubed) applies both when the key is missing and when its value is not a valid long.
        /// </summary>
        public static long GetDiskSpaceMarginForBuild()
        {
            long result;
            if (!long.TryParse(GetValFromAppConfig("UpdateBuilderCheckSize_DiskSpaceMargin", "1073741824", "Updater"), out result))
            {
                result = 1073741824;// 1GB
            }
            return result;
        }

        /// <summary>
        /// Sums the uncompressed sizes recorded for all entries, using the name-derived password.
        /// Any error, an unreadable file included, yields 0 and not a partial sum, because the
        /// total is added only after Sum has finished.
        /// </summary>
        public static long GetZipUncompressedSize(string zipFilePath)
        {
            long uncompressedSize = 0;

            try
            {
                using (ZipFile zippedZipFile = ZipFile.Read(zipFilePath))
                {
                    zippedZipFile.Password = GetZipPassword(zipFilePath);
                    uncompressedSize += zippedZipFile.Sum(entry => entry.UncompressedSize);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to get the uncompressed files size <file = {0}> <Message = {1}>", zipFilePath, ex.Message);
            }

            return uncompressedSize;
        }

        /// <summary>
        /// Totals GetZipUncompressedSize over the list. A null list gives 0, and a zip that fails
        /// to open adds 0 without stopping the rest.
        /// </summary>
        public static long GetZipsListUncompressedSize(IEnumerable<string> zipsList)
        {
            long uncompressedSize = 0;

            if (zipsList != null)
            {
                uncompressedSize += zipsList.Sum(zipFile => GetZipUncompressedSize(zipFile));
            }

            return uncompressedSize;
        }

        /// <summary>
        /// Moves the contents of sourceDir into destDir. If destDir does not exist, the whole
        /// source folder is moved in one step after ExecutablesHelper has processed it with the
        /// version. Otherwise files are moved one by one and subfolders are merged recursively.
        /// Unlike most helpers here, errors are logged and rethrown, and nothing already moved is
        /// rolled back. A missing source does nothing.
        /// </summary>
        public static void MergeDirectory(string sourceDir, string destDir, bool overwriteExisting, string version, CancellationToken cancelationToken)
        {
            if (string.IsNullOrEmpty(sourceDir) || !Directory.Exists(sourceDir))
            {
                return;
            }

            try
            {
                if (!Directory.Exists(destDir))
                {
                    // Add version info to executables.
                    ExecutablesHelper.AddVersionToAllExeFilesInDir(sourceDir, version);

                    // If destination doesn't exist directly move the source to target.
                    if (!MoveDirectoryWithRetries(sourceDir, destDir))
                    {
                        // This is thrown into the catch below, which logs it and rethrows it to
                        // the caller.
                        throw new Exception("Marge failed: Failed to move directory.");
                    }
                }
                else
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(sourceDir);
                    // First gather all files
                    foreach (FileInfo fileInfo in dirInfo.GetFiles())
                    {
                        if (cancelationToken.IsCancellationRequested)
                        {
                            throw new Exception("Operation canceled!");
                        }
                        string fileName = System.IO.Path.Combine(destDir, System.IO.Path.GetFileName(fileInfo.Name));
                        // Delete the destination file.
                        if (File.Exists(fileName))
                        {
                            // If non overwrite, skip.
                            if (!overwriteExisting)
                            {
                                // With overwriteExisting false, an existing destination file wins
                                // and the source file is left behind in sourceDir.
                                continue;
                            }
                            // The old destination is removed first because the two-argument
                            // File.Move throws when the target exists.
                            File.Delete(fileName);
                        }
                        // For executables the destination name comes from
                        // ExecutablesHelper.AddVersionToExeFile. The file is skipped when
                        // SameExeFileAlreadyExistsInFolder returns true, and in that case the
                        // source file stays in sourceDir.
                        if (ExecutablesHelper.IsExecutableFile(fileInfo.FullName))
                        {
                            // We do not want to have the exe in the destination twice, so in case it exists already skip it.
                            if (ExecutablesHelper.SameExeFileAlreadyExistsInFolder(destDir, fileInfo.FullName))
                            {
                                continue;
                            }
                            // Add version information to file name.
                            fileName = ExecutablesHelper.AddVersionToExeFile(fileName, version);
                        }
                        File.Move(fileInfo.FullName, fileName);
                    }
                    // Now go over the directories.
                    foreach (DirectoryInfo subDirInfo in dirInfo.GetDirectories())
                    {
                        if (cancelationToken.IsCancellationRequested)
                        {
                            throw new Exception("Operation canceled!");
                        }
                        string subDir = System.IO.Path.Combine(destDir, subDirInfo.Name);
                        // Each recursive level has its own catch, so a failure deep in the tree is
                        // logged once per level on its way up before it reaches the caller.
                        MergeDirectory(subDirInfo.FullName, subDir, overwriteExisting, version, cancelationToken);
                    }
                }
            }
            catch (Exception ex)
            {
                string strMessage =
                    string.Format("Exception while trying to move the folder: '{0}', To: '{1}'. Message: {2}",
                        sourceDir, destDir, ex);
                Logger.Error(strMessage);

                // A bare throw keeps the original stack trace.
                throw;
            }
        }
        /// <summary>
        /// Calls MoveDirectory up to MoveDirMaxRetries times (default 2), sleeping MoveDirSleepTime
        /// milliseconds (default 2000) between attempts but not after the last. Example with the
        /// defaults: fail, wait 2 s, fail, return false. A configured maximum of 0 or less makes no
        /// attempt and returns false.
        /// </summary>
        public static bool MoveDirectoryWithRetries(string sourceDir, string destDir)
        {
            int maxRetries = GetValFromAppConfig("MoveDirMaxRetries", 2);
            int sleepBetweenRetires = GetValFromAppConfig("MoveDirSleepTime", 2000);
            int retries = 0;
            bool isSucucceeded = false;
            while (!isSucucceeded && retries < maxRetries)
            {
                isSucucceeded = MoveDirectory(sourceDir, destDir);
                if (!isSucucceeded)
                {
                    Logger.ErrorFormat("Failed to move directory. <Source = {0}> <Dest = {1}> <RetryNum = {2}>", sourceDir, destDir, retries);
                    retries++;
                    if (retries < maxRetries)
                    {
                        Thread.Sleep(sleepBetweenRetires);
                    }
                }
            }

            return isSucucceeded;
        }

        /// <summary>
        /// Reads the root folder from the executable's appSettings through ConfigurationManager,
        /// not from the Config store that GetValFromAppConfig uses. A leading '%programdata%' token
        /// is replaced with the common application data folder.
        /// </summary>
        public static string GetUpdaterRootFolder()
        {
            string rootFolder = GetSettingFromAppConfig("UpdaterRootFolder", @"%programdata%\Solbetia\NewUpdater");

            // Replace %programdata% in root folder as needed (like it is in regular app config) -- no older 'deleteAppconfig' POST command will have wrong entires.
            if (rootFolder.StartsWith("%programdata%", StringComparison.InvariantCultureIgnoreCase))
            {
                string programDataVarVal = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                rootFolder = rootFolder.Replace("%programdata%", programDataVarVal);
            }

            return rootFolder;
        }

        /// <summary>
        /// A missing or empty setting falls back to defVal only when defVal is not empty. With the
        /// default empty defVal, a missing key returns null, because the AppSettings indexer yields
        /// null for unknown keys.
        /// </summary>
        public static string GetSettingFromAppConfig(string keyName, string defVal = "")
        {
            string val = ConfigurationManager.AppSettings[keyName];
            if (string.IsNullOrEmpty(val) && !string.IsNullOrEmpty(defVal))
            {
                val = defVal;
            }

            return val;
        }

        /// <summary>
        /// Writes a key into the executable's .config file and refreshes the cached section so that
        /// later AppSettings reads see it. With replaceExisting, the old entry is removed first so
        /// that Add starts from a clean key. Any failure is logged and returns false.
        /// </summary>
        public static bool SetSettingToAppConfig(string keyName, string keyVal, bool replaceExisting = true)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                if (replaceExisting)
                {
                    config.AppSettings.Settings.Remove(keyName);
                }
                config.AppSettings.Settings.Add(keyName, keyVal);
                SaveAndReloadAppConfig(config);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to insert value to app config. <Key = {0}> <Value = {1}> <ExceptionMessage = {2}>",
                    keyName, keyVal, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same steps as SetSettingToAppConfig: edit, save and refresh, returning false
        /// on any exception.
        /// </summary>
        public static bool RemoveSettingFromAppConfig(string keyName)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                config.AppSettings.Settings.Remove(keyName);
                SaveAndReloadAppConfig(config);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to remove value from app config. <Key = {0}> <ExceptionMessage = {1}>",
                    keyName, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Minimal mode writes only changed values. RefreshSection drops the cached appSettings so
        /// that the next ConfigurationManager.AppSettings read reloads from disk; without it,
        /// GetSettingFromAppConfig would keep returning old values in this process.
        /// </summary>
        private static void SaveAndReloadAppConfig(Configuration config)
        {
            config.Save(ConfigurationSaveMode.Minimal);
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Combines the root from appSettings with a subfolder name also read from appSettings,
        /// defaulting to 'SelfUpdatePending'; changing either setting moves the resulting folder.
        /// </summary>
        public static string GetUpdaterSelfUpdatePendingFolder()
        {
            // The path must be the same as Util path, so get is from updater base path configuration.
            string rootFolder = GetUpdaterRootFolder();
            // And pending path must be the same as ShellUpdater, so get it from same configuration file.
            string pendingFolder = GetSettingFromAppConfig("UpdaterSelfUpdate_PendingSubfolder", "SelfUpdatePending");

            return Path.Combine(rootFolder, pendingFolder);
        }
        /// <summary>
        /// Copies a folder's files and, when copySubDirs is set, its subfolders depth-first. The
        /// first failing subfolder stops the walk and returns false, leaving whatever was already
        /// copied in place. With overwriteExisting false, an existing target file makes CopyTo
        /// throw, which is also caught and reported as false.
        /// </summary>
        public static bool CopyDirectory(string sourceDir, string destDir, bool copySubDirs = true, bool overwriteExisting = true)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(sourceDir);
                if (!dir.Exists)
                {
                    Logger.ErrorFormat("Source directory does not exist or could not be found: '{0}'", sourceDir);
                    return false;
                }

                // The folder is created before copying so that an empty source still yields an
                // empty target folder.
                Directory.CreateDirectory(destDir);

                // Copy all present files
                FileInfo[] files = dir.GetFiles();
                foreach (FileInfo fileInfo in files)
                {
                    string destFile = Path.Combine(destDir, fileInfo.Name);
                    fileInfo.CopyTo(destFile, overwriteExisting);
                }

                // Now go over subfolders
                if (copySubDirs)
                {
                    DirectoryInfo[] subDirs = dir.GetDirectories();
                    foreach (DirectoryInfo subDirInfo in subDirs)
                    {
                        string subDir = Path.Combine(destDir, subDirInfo.Name);
                        if (!CopyDirectory(subDirInfo.FullName, subDir, copySubDirs, overwriteExisting))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Failed to copy: '{0}' to: '{1}'. Message: '{2}'",
                    sourceDir, destDir, ex);
            }
            return false;
        }

        /// <summary>
        /// Writes exactly two lines, 'Version = &lt;version&gt;' and 'Status = &lt;status&gt;',
        /// into DbStatusFileName under dir. Any previous content is replaced because StreamWriter
        /// opens the path for overwrite. Failures are only logged, so the caller cannot tell
        /// whether the file was written.
        /// </summary>
        public static void GenerateDbStatusFile(string dir, string version, string status)
        {
            try
            {
                Directory.CreateDirectory(dir);
                using (var dbStatusWriter = new StreamWriter(Path.Combine(dir, DbStatusFileName)))
                {
                    dbStatusWriter.WriteLine("Version = " + version);
                    dbStatusWriter.WriteLine("Status = " + status);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Derives the password for private content files under a convention separate from
        /// GetZipPassword: the name without its extension must have exactly three dash-separated
        /// fields. For 'R7-P1-X.zip' the fields are 'R7', 'P1' and 'X', and the result is
        /// 'P1-R7-PrD1'; the third field is not used. Any other field count returns an empty
        /// string.
        /// </summary>
        public static string GetPrivateContentFilePassword(string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                return string.Empty;
            }
            string password = string.Empty;
            try
            {
                string[] splitName = Path.GetFileNameWithoutExtension(file).Split(new char[] { '-' });
                if (splitName.Length == 3)
                {
                    string fileType = string.Empty;
                    if (string.Equals(splitName[1], "P1"))
                    {
                        fileType = "PrD1";
                    }
                    else if (string.Equals(splitName[1], "PA"))
                    {
                        fileType = "PrDA";
                    }
                    else
                    {
                        // An unknown type is only logged; the password is still built, with no
                        // type code after the last dash.
                        Logger.ErrorFormat("Private content file name is not in the expected convention. <File = {0}>",
                            file);
                    }

                    password = string.Format("{0}-{1}-{2}", splitName[1], splitName[0], fileType);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return password;
        }

        /// <summary>
        /// The root comes from appSettings and the file name from the Config store's Updater
        /// category. A rooted file name would replace the root entirely, because Path.Combine
        /// discards earlier parts when a later one is rooted.
        /// </summary>
        public static string GetDownloaderPersistPath()
        {
            string rootPath = GetUpdaterRootFolder();
            string persistFileName = GetValFromAppConfig("DownloaderPersistFileName", "DownloaderPersist.txt");
            return Path.Combine(rootPath, persistFileName);
        }

        /// <summary>
        /// File.AppendText creates the file when it is missing but not its folder; a missing folder
        /// is logged and returns false.
        /// </summary>
        public static bool AppendLineToFile(string file, string line)
        {
            try
            {
                using (StreamWriter sw = File.AppendText(file))
                {
                    sw.WriteLine(line);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception whie trying to add line to file. <line={0}> <file={1}> <Message={2}", line, file, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Returns the non-empty lines in file order, trimmed by default. With trimLines false,
        /// whitespace-only lines are kept, since only truly empty lines are dropped. A missing file
        /// gives an empty list, and a read error returns the lines read so far.
        /// </summary>
        public static List<string> GetAllLinesInFile(string file, bool trimLines = true)
        {
            List<string> linesList = new List<string>();
            if (!File.Exists(file))
            {
                return linesList;
            }

            try
            {
                using (StreamReader stream = new StreamReader(file))
                {
                    string line = stream.ReadLine();
                    while (line != null)
                    {
                        string lineToAdd = trimLines ? line.Trim() : line;
                        if (!string.IsNullOrEmpty(lineToAdd))
                        {
                            linesList.Add(lineToAdd);
                        }
                        line = stream.ReadLine();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to all lines in a file. <file = {0}> <Message = {1}>",
                    file, ex.Message);
            }

            return linesList;
        }

        /// <summary>
        /// Unlike GetDownloaderPersistPath, the base here is the common application data folder and
        /// not the updater root, with the configured value combined beneath it.
        /// </summary>
        public static string GetConsumeStatusPersistPath()
        {
            string rootPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string persistFileName = GetValFromAppConfig("ConsumeStatusPersistPath", @"Solbetia\NewUpdater\ConsumeStatusPersist.txt");
            return Path.Combine(rootPath, persistFileName);
        }

        /// <summary>
        /// Runs a program from its own folder without a shell or window, logs each stdout line as
        /// info and each stderr line as an error, and blocks until the program exits. Success is
        /// judged by IsExitCodeSuccess, so a configured non-zero code can count as success. A
        /// missing file or any exception returns false.
        /// </summary>
        public static bool ExecuteFile(string fileToExecute, string args)
        {
            try
            {
                Logger.InfoFormat("Executing: {0} {1}", fileToExecute, args);

                if (string.IsNullOrEmpty(fileToExecute) || !File.Exists(fileToExecute))
                {
                    Logger.ErrorFormat("Initialize process start info for file: '{0}' failed, file is not found.", fileToExecute);
                    return false;
                }

                ProcessStartInfo processStartInfo = new ProcessStartInfo(fileToExecute, args)
                {
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(fileToExecute),
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };
                using (Process process = new Process())
                {
                    process.StartInfo = processStartInfo;
                    process.OutputDataReceived += (sender, e) => { if (e.Data != null) { Logger.InfoFormat("OutputDataReceived >: '{0}'.", e.Data); } };
                    process.ErrorDataReceived += (sender, e) => { if (e.Data != null) { Logger.ErrorFormat("ErrorDataReceived >: '{0}'.", e.Data); } };
                    process.Start();
                    // Both pipes are read asynchronously, because reading neither while waiting
                    // could stall a child that fills a pipe buffer. The parameterless WaitForExit
                    // also waits for these readers to reach the end of their streams, so no output
                    // lines are lost.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    process.WaitForExit();

                    bool result = IsExitCodeSuccess(process.ExitCode);
                    Logger.InfoFormat("Exit code: '{0}', Success: {1}", process.ExitCode, result);

                    return result;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Starts the process the same way as ExecuteFile but returns it at once, or returns null
        /// when the file is missing or the start fails. The caller owns the returned Process:
        /// waiting for it, checking its exit code and disposing of it.
        /// </summary>
        public static Process ExecuteFileAsync(string fileToExecute, string args)
        {
            try
            {
                Logger.InfoFormat("Executing: {0} {1}", fileToExecute, args);

                if (string.IsNullOrEmpty(fileToExecute) || !File.Exists(fileToExecute))
                {
                    Logger.ErrorFormat("Initialize process start info for file: '{0}' failed, file is not found.", fileToExecute);
                    return null;
                }

                ProcessStartInfo processStartInfo = new ProcessStartInfo(fileToExecute, args)
                {
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(fileToExecute),
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                };
                Process process = new Process();
                {
                    process.StartInfo = processStartInfo;
                    process.OutputDataReceived += (sender, e) => { if (e.Data != null) { Logger.InfoFormat("OutputDataReceived >: '{0}'.", e.Data); } };
                    process.ErrorDataReceived += (sender, e) => { if (e.Data != null) { Logger.ErrorFormat("ErrorDataReceived >: '{0}'.", e.Data); } };
                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    return process;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Checks exitCode against the comma-separated SuccessExeRetVals list, which defaults to
        /// '0, 3010, 1641, 1638'. int.Parse accepts the spaces that Split leaves, so ' 3010'
        /// parses; an exit code of 3010 returns true and 1 returns false. A non-numeric entry
        /// throws FormatException to the caller, and ExecuteFile turns that into false.
        /// </summary>
        public static bool IsExitCodeSuccess(int exitCode)
        {
            return GetValFromAppConfig("SuccessExeRetVals", "0, 3010, 1641, 1638").Split(',').Any(s => int.Parse(s) == exitCode);
        }

        /// <summary>
        /// Writes the text after creating its folder, replacing any existing file. A path with no
        /// directory part makes CreateDirectory fail, so that case returns false like any other
        /// error.
        /// </summary>
        public static bool WriteFile(string filePath, string fileContents)
        {
            bool isSuccess = true;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                using (StreamWriter writer = new StreamWriter(filePath))
                {
                    writer.Write(fileContents);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to generate file. <File = {0}> <Message = {1}>",
                    filePath, ex.Message);
                isSuccess = false;
            }
            return isSuccess;
        }
        /// <summary>
        /// Treats null and empty alike. IEnumerable&lt;T&gt; is covariant only for reference types,
        /// so a List&lt;string&gt; can be passed here but a List&lt;int&gt; cannot.
        /// </summary>
        public static bool IsNullOrEmpty(IEnumerable<object> collection)
        {
            if (collection == null)
            {
                return true;
            }

            return !collection.Any();
        }
        #endregion

        /// <summary>
        /// Uses Directory.Move when both paths have the same root string, since that call cannot
        /// cross volumes; otherwise it copies the tree and then deletes the source. Any exception
        /// is logged and returns false.
        /// </summary>
        public static bool MoveDirectory(string source, string destination)
        {
            Logger.Debug("Start move directory");
            bool result = false;
            try
            {
                Logger.InfoFormat("Move directory from:{0} to:{1}.", source, destination);

                // Compare the root paths.
                var sourceRoot = Path.GetPathRoot(source);
                var destinationRoot = Path.GetPathRoot(destination);

                if (sourceRoot == destinationRoot)
                {
                    Directory.Move(source, destination);
                    result = true;
                }
                else if (CopyDirectory(source, destination))
                {
                    DeleteDirectory(source);
                    result = true;
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Move directory from:{0} to:{1} failed. Exception:{2}.", source, destination, ex);
            }
            return result;
        }
        #region new config
        /// <summary>
        /// Loads UpdaterConfig.xml from the application base folder into the static Config store
        /// that GetValFromAppConfig and SetValToAppConfig use. Returns false both when Load reports
        /// failure and when it throws.
        /// </summary>
        public static bool LoadConfigFile()
        {
            bool result = true;
            try
            {
                if(!Config.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdaterConfig.xml"), false))
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Writes the store back to the same file that LoadConfigFile reads; an exception is logged
        /// and gives false.
        /// </summary>
        public static bool SaveConfigFile()
        {
            bool result = true;
            try
            {
                result = Config.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdaterConfig.xml"));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Both overloads only forward to Config, with the category defaulting to 'Updater'; the
        /// int overload gives callers such as MoveDirectoryWithRetries typed values directly.
        /// </summary>
        public static string GetValFromAppConfig(string key, string defaultVal, string category = "Updater")
        {
            return Config.GetVal(category, key, defaultVal);
        }

        public static int GetValFromAppConfig(string key, int defaultVal, string category = "Updater")
        {
            return Config.GetVal(category, key, defaultVal);
        }

        public static bool SetValToAppConfig(string key, string val, string category = "Updater")
        {
            return Config.SetVal(category, key, val);
        }

        /// <summary>
        /// Applies a pending '*_UpdateConfigTmp.xml' file from the base folder, if there is one: it
        /// is merged through Config, UpdaterConfig.xml is saved, and the temp file is deleted.
        /// Returns true when no temp file exists.
        /// </summary>
        public static bool UpdateConfigFile()
        {
            bool result = true;
            try
            {
                // Check for UpdateConfigTmp.
                var updateConfigFile = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*_UpdateConfigTmp.xml", SearchOption.TopDirectoryOnly).FirstOrDefault();
                // Only the first match is used; GetFiles gives no ordering guarantee, so when
                // there are several temp files the choice is not defined.
                if (updateConfigFile != null)
                {
                    // Found a file, apply new config.
                    Logger.InfoFormat("UpdateConfigTmp was found. Applying configFile...  <FileName = {0}>", updateConfigFile);
                    result = Config.UpdateConfigFromTempFile(updateConfigFile);
                    // If succeeded, save the new Config file and delete the temp.
                    if (result)
                    {
                        result = SaveConfigFile();
                        // The temp file is deleted only after a successful save, so a failed save
                        // leaves it in place to be applied again on the next call.
                        if (result)
                        {
                            DeleteFile(updateConfigFile);
                        }
                        else
                        {
                            Logger.Error("Failed to delete the UpdateConfigtmp file.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                result = false;
            }
            return result;
        }

        #endregion new config

        /// <summary>
        /// Tests whether any entry name in the zip matches pattern, ignoring case and anywhere in
        /// the name, since the regex is not anchored. Example: '\.exe$' matches 'bin/App.EXE'. An
        /// empty pattern matches everything and returns true; an invalid pattern or an unreadable
        /// zip returns false.
        /// </summary>
        public static bool IsAnyEntryMatchInZip(string zipFile, string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return true;
            }
            try
            {
                using (ZipFile zip = new ZipFile(zipFile))
                {
                    var regex = new Regex(pattern, RegexOptions.IgnoreCase);
                    return zip.Any(entry => regex.IsMatch(entry.FileName));
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception: <Zip = {0}> <Pattern = {1}> <Exception = {2}>", zipFile, pattern, ex);
            }
            return false;
        }

        /// <summary>
        /// Reads a registry value by full key path, such as 'HKEY_LOCAL_MACHINE\Software\X'.
        /// Registry.GetValue returns the given default when the name is missing from an existing
        /// key and null when the key itself is missing, so the null branch covers only a missing
        /// key. Other results are converted with ToString, and errors fall back to defaultVal.
        /// </summary>
        public static string GetValFromRegistry(string keyPath, string keyName, string defaultVal)
        {
            // Result value to return
            string retVal = defaultVal;

            try
            {
                object user32Val = Microsoft.Win32.Registry.GetValue(keyPath, keyName, defaultVal);
                if (user32Val == null)
                {
                    Logger.ErrorFormat("Registry key not exists: <KeyPath = {0}> <KeyName = {1}> <KeyValue is: {2}>.",
                        keyPath, keyName, retVal);
                }
                else
                {
                    retVal = user32Val.ToString();
                    Logger.DebugFormat("<KeyPath = {0}> <KeyName = {1}> <KeyValue is: {2}>.",
                        keyPath, keyName, retVal);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to get value from registry <KeyPath = {0}> <KeyName = {1}> <Exception = {2}>",
                        keyPath, keyName, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Registry.SetValue creates the key path if it is needed; failures such as missing rights
        /// or an invalid hive name are logged and return false.
        /// </summary>
        public static bool SetValToRegistry(string keyPath, string keyName, Object keyVal)
        {
            bool isSucceededSet = true;

            try
            {
                Microsoft.Win32.Registry.SetValue(keyPath, keyName, keyVal);
                Logger.DebugFormat("Set registry value: <KeyPath = {0}> <KeyName = {1}> <KeyValue is: {2}>.",
                    keyPath, keyName, keyVal);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Exception while trying to set value to registry <KeyPath = {0}> <KeyName = {1}> <Exception = {2}>",
                    keyPath, keyName, ex);
                isSucceededSet = false;
            }
            return isSucceededSet;
        }

        /// <summary>
        /// Opens the zip if it exists, otherwise starts a new one, then adds the file at the
        /// archive root (empty directory path) and saves back to the same path. An exception before
        /// Save leaves the zip on disk unchanged.
        /// </summary>
        public static bool AddFileToZip(string zipFilePath, string fileToAdd)
        {
            bool result = true;
            try
            {
                using (ZipFile zip = File.Exists(zipFilePath) ? ZipFile.Read(zipFilePath) : new ZipFile())
                {
                    zip.BufferSize = 1000000; // 1mb buffer.
                    zip.CodecBufferSize = 1000000;
                    zip.AddFile(fileToAdd, string.Empty);
                    zip.Save(zipFilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Failed to add file to zip. <File = {0}> <Zip = {1}> <Exception = {2}>",
                    fileToAdd, zipFilePath, ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Adds each file under an archive folder taken from its folder on disk with relativeRoot
        /// removed: relativeRoot 'C:\data' and file 'C:\data\logs\a.txt' give '\logs'. With no
        /// relativeRoot, all files go to the archive root. One failing file stops the call before
        /// Save, so the zip on disk is unchanged.
        /// </summary>
        public static bool AddFilesListToZip(string zipFilePath, IEnumerable<string> filesToAdd, string relativeRoot="")
        {
            bool result = true;
            try
            {
                using (ZipFile zip = File.Exists(zipFilePath) ? ZipFile.Read(zipFilePath) : new ZipFile())
                {
                    zip.BufferSize = 1000000; // 1mb buffer.
                    zip.CodecBufferSize = 1000000;
                    foreach (string fileToAdd in filesToAdd)
                    {
                        string directoryPath = string.Empty;
                        if (!string.IsNullOrEmpty(relativeRoot))
                        {
                            // String.Replace removes every occurrence of relativeRoot and is
                            // case-sensitive, so a root written in different casing is not
                            // removed.
                            directoryPath = Path.GetDirectoryName(fileToAdd).Replace(relativeRoot, string.Empty);
                        }
                        zip.AddFile(fileToAdd, directoryPath);
                    }
                    zip.Save(zipFilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Failed to add file to zip. <Zip = {0}> <Exception = {1}>",
                     zipFilePath, ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// The folder is stored under a top-level archive folder named after its last path segment,
        /// so 'C:\logs\today' goes in under 'today'. A trailing separator makes GetFileName return
        /// an empty string, which puts the contents at the archive root.
        /// </summary>
        public static bool AddFolderToZip(string zipFilePath, string folderToAdd)
        {
            bool result = true;
            try
            {
                using (ZipFile zip = File.Exists(zipFilePath) ? ZipFile.Read(zipFilePath) : new ZipFile())
                {
                    zip.BufferSize = 1000000; // 1mb buffer.
                    zip.CodecBufferSize = 1000000;
                    zip.AddDirectory(folderToAdd, Path.GetFileName(folderToAdd));
                    zip.Save(zipFilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Failed to add Directory to zip. <Directory = {0}> <Zip = {1}> <Exception = {2}>",
                    folderToAdd, zipFilePath, ex);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns the direct child of rootPath that contains subPath, found by walking subPath
        /// upward until its parent equals rootPath. Example: root 'C:\dbs' and sub
        /// 'C:\dbs\a\b\c.db' step through 'C:\dbs\a\b' to 'C:\dbs\a', which is returned. Returns
        /// null when either input is empty or subPath does not start with rootPath, and rootPath
        /// itself when the two are equal.
        /// </summary>
        public static string GetPathDirUnderDbsRoot(string rootPath, string subPath)
        {
            // This prefix test is case-sensitive, while the equality tests below ignore case.
            if (string.IsNullOrEmpty(rootPath) || string.IsNullOrEmpty(subPath) || !subPath.StartsWith(rootPath))
            {
                return null;
            }

            if (rootPath.Equals(subPath, StringComparison.CurrentCultureIgnoreCase))
            {
                return rootPath;
            }

            string pathToReturn = null;
            try
            {
                while (!string.IsNullOrEmpty(subPath) && !rootPath.Equals(subPath, StringComparison.CurrentCultureIgnoreCase))
                {
                    pathToReturn = subPath;
                    subPath = Path.GetDirectoryName(subPath);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Failed to determine if path has common folder with root. <Root = {0}> <Path = {1}> <Message = {2}>", rootPath, subPath, ex.Message);
                pathToReturn = null;
            }

            return pathToReturn;
        }

        /// <summary>
        /// Finds the top-level folders and files in rootPath whose names end with suffix, such as
        /// '*_ToDelete', then deletes them on a background task and returns at once without
        /// waiting. Errors raised inside the task are not observed here; the catch covers only the
        /// search.
        /// </summary>
        public static void DeleteAllFilesAndFoldersWithSuffix(string rootPath, string suffix)
        {
            try
            {
                string strSuffix = "*" + suffix;
                string[] tempDirs = Directory.GetDirectories(rootPath, strSuffix, SearchOption.TopDirectoryOnly);
                string[] tempFiles = Directory.GetFiles(rootPath, strSuffix, SearchOption.TopDirectoryOnly);
                if (tempDirs.Any() || tempFiles.Any())
                {
                    Task.Factory.StartNew(() =>
                    {
                        foreach (string dir in tempDirs)
                        {
                            Logger.DebugFormat("Deleting directory... <{0}>", dir);
                            DeleteDirectory(dir);
                        }
                        if (tempFiles.Any())
                        {
                            Logger.DebugFormat("Deleting files... <{0}>", string.Join(" , ", tempFiles));
                            DeleteFilesList(tempFiles);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Failed to delete all folders and files with suffix. <RootPath = {0}> <Suffix = {1}> <Exception = {2}>", rootPath, suffix, ex);
            }
        }

        /// <summary>
        /// Logs each inner exception and returns true from the predicate, so Handle treats them all
        /// as handled and does not rethrow. Nested AggregateExceptions are logged whole, not
        /// flattened. A null argument is ignored.
        /// </summary>
        public static void PrintUnhandledAggregateException(AggregateException aggregateException)
        {
            if (aggregateException != null)
            {
                aggregateException.Handle(ex =>
                {
                    Logger.ErrorFormat("Unhandled exception was caught <Exception = {0}>.", ex);
                    return true;
                });
            }
        }

        /// <summary>
        /// Computes a SHA-256 of the file contents and returns it as 64 hex characters. The 32 hash
        /// bytes are reversed before encoding, so the string is the usual hex digest in reverse
        /// byte order, and anything compared against it must use the same order. Null means a
        /// missing file or a read error.
        /// </summary>
        public static string CalculateHash(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                Logger.ErrorFormat("File path is empty or files does not exist on disk - can't calculate hash. <File = {0}>", filePath);
                return null;
            }

            try
            {
                byte[] hash;
                using (FileStream stream = File.OpenRead(filePath))
                {
                    SHA256CryptoServiceProvider sha256 = new SHA256CryptoServiceProvider();
                    hash = sha256.ComputeHash(stream);
                }
                Array.Reverse(hash);
                SoapHexBinary hashHex = new SoapHexBinary(hash);
                return hashHex.ToString();
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Failed to calculate hash. <File = {0}> <Exception = {1}>", filePath, ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the first running process whose name matches, ignoring case, or null if none
        /// does. ProcessName has no '.exe' extension, so pass 'App' rather than 'App.exe'.
        /// </summary>
        public static Process GetRunningProcess(string processName)
        {
            Logger.InfoFormat("Start check and get running process of: {0}", processName);
            return Process.GetProcesses().Where(item => item.ProcessName.Equals(processName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        // Explore all folder's subfolders, until we find the folder, or return null.
        public static string FindFolder(string searchFolder, string folderToFind, int maxLevel)
        {
            // At each level the direct children are checked first, then subfolders are searched
            // depth-first with one level fewer. A maxLevel of 0 checks only direct children and 1
            // adds grandchildren; a negative value never reaches 0, so the search has no depth
            // limit. folderToFind is a search pattern, so wildcards work. An exception such as
            // access denied ends the search at that level with null.
            try
            {
                string folder = Directory.GetDirectories(searchFolder, folderToFind, SearchOption.TopDirectoryOnly).FirstOrDefault();
                if (!string.IsNullOrEmpty(folder))
                {
                    return folder;
                }
                if (maxLevel == 0)
                {
                    return null;
                }
                foreach (string subDirectorey in Directory.GetDirectories(searchFolder))
                {
                    string retVal = FindFolder(subDirectorey, folderToFind, maxLevel - 1);
                    if (retVal != null)
                    {
                        return retVal;
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
            }
            return null;
        }
    }
}
