using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using log4net;

namespace UpdaterUtils
{
    /// <summary>
    /// Executables shipped in updates carry a "@RunMe_Kind@" mark in their names ("Service": run
    /// through the updater service, "Launcher": run by the launcher). While an update is built each
    /// one gets the version it came with ("@Ver_1.2@" before the extension), so they run in version
    /// order. Their arguments come from "@ExeParams@.txt" in the update ("name=arguments" lines),
    /// gathered into the main params file under the versioned names.
    /// </summary>
    public static class ExecutablesHelper
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string RUN_ME_MARK = "@RunMe_";
        private const string SERVICE_EXE_MARK = "@RunMe_Service@";
        private const string LAUNCHER_EXE_MARK = "@RunMe_Launcher@";
        private const string EXE_PARAMS_FILE_NAME = "@ExeParams@.txt";
        private static readonly Regex VersionMark = new Regex("@Ver_([^@]*)@", RegexOptions.IgnoreCase);

        public static bool IsExecutableFile(string filePath)
        {
            return Path.GetFileName(filePath ?? string.Empty).IndexOf(RUN_ME_MARK, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool IsServiceExeFile(string filePath)
        {
            return Path.GetFileName(filePath ?? string.Empty).IndexOf(SERVICE_EXE_MARK, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool IsLauncherExeFile(string filePath)
        {
            return Path.GetFileName(filePath ?? string.Empty).IndexOf(LAUNCHER_EXE_MARK, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Returns the path with the version mark set before the extension (an earlier mark is replaced).
        /// </summary>
        public static string AddVersionToExeFile(string filePath, string version)
        {
            string name = VersionMark.Replace(Path.GetFileNameWithoutExtension(filePath), string.Empty);
            string newName = string.Format("{0}@Ver_{1}@{2}", name, version, Path.GetExtension(filePath));
            return Path.Combine(Path.GetDirectoryName(filePath) ?? string.Empty, newName);
        }

        private static string GetExeVersion(string filePath)
        {
            Match match = VersionMark.Match(Path.GetFileName(filePath ?? string.Empty));
            return match.Success ? match.Groups[1].Value : string.Empty;
        }

        /// <summary>
        /// Orders executables by the versions in their names; a name without version comes first.
        /// </summary>
        public static int CompareExeVersions(string exeFile1, string exeFile2)
        {
            return Utils.CompareVersions(GetExeVersion(exeFile1), GetExeVersion(exeFile2));
        }

        /// <summary>
        /// Renames every executable in the folder and its subfolders to carry the version.
        /// </summary>
        public static bool AddVersionToAllExeFilesInDir(string dirPath, string version)
        {
            bool result = true;
            foreach (string file in Directory.GetFiles(dirPath, "*", SearchOption.AllDirectories).Where(IsExecutableFile))
            {
                string versionedFile = AddVersionToExeFile(file, version);
                if (!Utils.MoveFile(file, versionedFile))
                {
                    _log.ErrorFormat("Failed to add version to exe file. <File = {0}> <Version = {1}>", file, version);
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// True when the folder already holds the same executable (same name apart from the
        /// version, same content) under any version.
        /// </summary>
        public static bool SameExeFileAlreadyExistsInFolder(string folder, string exeFile)
        {
            if (!Directory.Exists(folder))
            {
                return false;
            }
            string name = VersionMark.Replace(Path.GetFileName(exeFile), string.Empty);
            string hash = null;
            foreach (string existing in Directory.GetFiles(folder).Where(IsExecutableFile))
            {
                if (VersionMark.Replace(Path.GetFileName(existing), string.Empty).Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    hash = hash ?? Utils.CalculateHash(exeFile);
                    if (hash != null && hash == Utils.CalculateHash(existing))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the lines of the update's params file in the folder into the main params file,
        /// naming each executable with the version, and deletes the update's params file.
        /// No params file is no error.
        /// </summary>
        public static bool AddExeParamsToMainFile(string mainParamsFile, string folder, string version)
        {
            string paramsFile = Path.Combine(folder, EXE_PARAMS_FILE_NAME);
            if (!File.Exists(paramsFile))
            {
                return true;
            }
            foreach (KeyValuePair<string, string> exeParams in LoadExesParamsToDict(paramsFile))
            {
                if (!Utils.AppendLineToFile(mainParamsFile, AddVersionToExeFile(exeParams.Key, version) + "=" + exeParams.Value))
                {
                    return false;
                }
            }
            return Utils.DeleteFile(paramsFile);
        }

        /// <summary>
        /// Reads "name=arguments" lines into a dictionary by file name; a later line for the same
        /// name wins, and a line without '=' gives empty arguments.
        /// </summary>
        public static Dictionary<string, string> LoadExesParamsToDict(string paramsFile)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in Utils.GetAllLinesInFile(paramsFile))
            {
                int separator = line.IndexOf('=');
                string exeName = (separator < 0 ? line : line.Substring(0, separator)).Trim();
                result[exeName] = separator < 0 ? string.Empty : line.Substring(separator + 1).Trim();
            }
            return result;
        }
    }
}
