/*
 * Console tool that removes leftovers of an earlier installation. Main reads /l or /log and
 * /installDir into static fields, then sets up log4net file logging, using a timestamped temp file
 * when no path is given. It then runs three stages in order: uninstalling packages registered as
 * dependents of two fixed installer dependency keys, deleting application folders and the install
 * directory, and deleting registry key trees. Each stage, or the helpers under it, catches and
 * logs its own exceptions, so one failure does not stop the later stages. Main returns 0
 * regardless of how the stages turned out.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Collections.Generic;
using System.Threading;

using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;

namespace PreInstallCleanupTool
{
    public class Program
    {
		/// <summary>
		/// The logger has no appender until SetupLog4Net adds one, so anything logged before that
		/// call goes nowhere.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Both fields are set by ExtractArgumentsFromCommandLine. _logPath falls back to
        /// GetDefaultLogPath. _installDir stays null when /installDir is not given, and
        /// DeleteDirectory then treats that directory as already gone.
        /// </summary>
        private static string _logPath = null;
        private static string _installDir = null;

        private static int Main(string[] args)
        {
            try
            {
                // Arguments must be parsed before logging is set up, because /l chooses the log
                // file.
                ExtractArgumentsFromCommandLine(args);

                if (string.IsNullOrEmpty(_logPath))
                {
                    _logPath = GetDefaultLogPath();
                }

                SetupLog4Net(_logPath);
             
                _log.InfoFormat("PreInstallCleanupTool Started!");

                CleanPreviouslyInstalledPackages();
                CleanDirectories();
                CleanRegistry();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to run pre install cleaner <Excpetion = {0}>", ex);
            }

            _log.Info("PreInstallCleanupTool Finished!");
            return 0;
        }

        private static void CleanPreviouslyInstalledPackages()
        {
            _log.Info("Starting to clean dependencies...");

            UninstallPackages(GetDependenciesItemList());

            _log.Info("Finished cleaning dependencies!");
        }

        /// <summary>
        /// Reads the 32-bit view of HKLM and merges the dependents of both fixed GUIDs into one
        /// list with no case-insensitive duplicates. If an exception stops the scan, whatever was
        /// gathered so far is still returned.
        /// </summary>
        private static List<string> GetDependenciesItemList()
        {
            List<string> dependenciesItems = new List<string>();
            List<string> guidsToLookFor = new List<string> { "{F7A0A504-6E46-4CEE-B82F-D6972EB9FC1A}", "{90B5BD2C-FF69-4E5D-B574-654A4D8792DC}" };

            try
            {
                // Registry32 opens the 32-bit registry view, so on 64-bit Windows the redirected
                // 32-bit keys are read whatever the process bitness.
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                {
                    using (RegistryKey dependenciesKey = baseKey.OpenSubKey($@"SOFTWARE\Classes\Installer\Dependencies"))
                    {
                        if (dependenciesKey == null)
                        {
                            _log.WarnFormat("Could not open dependencies base key... <Key = {0}>", $@"SOFTWARE\Classes\Installer\Dependencies");
                            return dependenciesItems;
                        }

                        foreach (string guidToCheck in guidsToLookFor)
                        {
                            _log.InfoFormat("Starting to check dependency for guid: {0}", guidToCheck);

                            List<string> dependenciesForGuid = GetDependenciesFotGuid(dependenciesKey, guidToCheck);
                            foreach (string dependencyGuid in dependenciesForGuid)
                            {
                                // Linear, case-insensitive duplicate check, so a dependent listed
                                // under both GUIDs is uninstalled only once.
                                if (dependenciesItems.FirstOrDefault(item => item.Equals(dependencyGuid, StringComparison.InvariantCultureIgnoreCase)) == null)
                                {
                                    _log.InfoFormat("Adding guid to uninstall list - {0}", dependencyGuid);
                                    dependenciesItems.Add(dependencyGuid);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to get dependencies list. <Exception = {0}>", ex);
            }

            return dependenciesItems;
        }

        /// <summary>
        /// Returns the subkey names under Dependencies\&lt;guid&gt;\Dependents, each one naming a
        /// dependent. A missing GUID key, a missing Dependents key or an exception gives an empty
        /// or partial list rather than an error.
        /// </summary>
        private static List<string> GetDependenciesFotGuid(RegistryKey baseRegKey, string guidToCheck)
        {
            List<string> dependencies = new List<string>();

            try
            {
                using (RegistryKey itemRegKey = baseRegKey.OpenSubKey(guidToCheck))
                {
                    if (itemRegKey == null)
                    {
                        _log.InfoFormat("Guid does not exist in dependencies tree - continuing... <Guid = {0}>", guidToCheck);
                        return dependencies;
                    }
                    
                    _log.InfoFormat("Guid exists in base dependencies tree - starting to check it's dependencies. <Guid = {0}>", guidToCheck);

                    using (RegistryKey dependenciesRegKey = itemRegKey.OpenSubKey("Dependents"))
                    {
                        if (dependenciesRegKey == null)
                        {
                            _log.WarnFormat("Could not get Dependents subkey - continuing... <Guid = {0}>", guidToCheck);
                            return dependencies;
                        }

                        var subKeys = dependenciesRegKey.GetSubKeyNames();
                        foreach (var subKeyGuid in subKeys)
                        {
                            // A subkey equal to the GUID being checked is skipped, so the package
                            // is not listed as its own dependent.
                            if (!guidToCheck.Equals(subKeyGuid, StringComparison.InvariantCultureIgnoreCase))
                            {
                                _log.InfoFormat("Found dependency guid - {0}", subKeyGuid);
                                dependencies.Add(subKeyGuid);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exceptione while trying to get dependencies for guid. <Guid = {0}> <Exception = {1}>", guidToCheck, ex);
            }

            return dependencies;
        }

        private static void UninstallPackages(List<string> dependencyItemsToUninstall)
        {
            try
            {
                _log.InfoFormat("Starting to uninstall packages... <PackagesCount = {0}>", dependencyItemsToUninstall.Count);

                // The package cache folder sits under CommonApplicationData. It is built once and
                // shared by every UninstallPackage call, and each call catches its own errors so
                // one bad package does not stop the rest.
                DirectoryInfo packageCacheDirInfo = new DirectoryInfo(
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Package Cache")
                );

                foreach (var dependencyItem in dependencyItemsToUninstall)
                {
                    UninstallPackage(dependencyItem, packageCacheDirInfo);
                }

                _log.Info("Finished uninstalling packages.");
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to uninstall packages... <Exception = {0}>", ex);
            }
        }

        private static void UninstallPackage(string dependencyItem, DirectoryInfo packageCacheDirInfo)
        {
            try
            {
                _log.InfoFormat("Starting to uninstall package: <Guid = {0}> ", dependencyItem);

                // Folders are matched by case-insensitive name prefix, so any folder whose name
                // starts with the GUID counts.
                List<DirectoryInfo> dirsForGuid =
                    packageCacheDirInfo.GetDirectories()
                        .Where(dir => dir.Name.StartsWith(dependencyItem, StringComparison.InvariantCultureIgnoreCase))
                            .ToList();

                // Sorting by creation time and then taking the first entry picks the oldest
                // matching folder when there are several.
                dirsForGuid = dirsForGuid.OrderBy(dir => dir.CreationTime).ToList();

                if (dirsForGuid.Count == 0)
                {
                    _log.WarnFormat("Could not locate package in packages cache. <Guid = {0}>", dependencyItem);
                    return;
                }

                DirectoryInfo bsPackageCacheDirInfo = dirsForGuid.FirstOrDefault();

                _log.InfoFormat("Found guid package folder: {0}", bsPackageCacheDirInfo.FullName);

                // An .exe takes precedence; an .msi is only tried when the folder has no .exe. In
                // either case only the first file found is run.
                FileInfo foundOutputExeInfo = bsPackageCacheDirInfo.GetFiles("*.exe").FirstOrDefault();
                if (foundOutputExeInfo != null)
                {
                    // These switches are passed to the executable unchanged; the outcome is only
                    // logged and does not affect later packages.
                    string execCommand = @"-q -s -uninstall";

                    var success = RunCommand(foundOutputExeInfo.FullName, execCommand);

                    _log.InfoFormat("Attempted to uninstall exe bootstrapper file - Success? {0} <File = {1}>", success, foundOutputExeInfo.FullName);
                }
                else
                {
                    _log.InfoFormat("No EXE files were found in directory - will try to find MSIs <Directory = {0}>", bsPackageCacheDirInfo.FullName);

                    FileInfo foundOutputMSIInfo = bsPackageCacheDirInfo.GetFiles("*.msi").FirstOrDefault();

                    if (foundOutputMSIInfo != null)
                    {
                        string logFileName = @"DesignXpert_{0}{1}_PreInstallCleanup.log";
                        // The custom format puts a leading underscore and then underscores between
                        // day, month, year, hour, minute and second. Each run therefore writes a
                        // new MSI log to the temp folder, and the dependency GUID in the name
                        // tells packages apart.
                        string formattedLogFileName = string.Format(logFileName, dependencyItem, DateTime.Now.ToString("_dd'_'MM'_'yyyy'_'HH'_'mm'_'ss"));
                        string msiUninstallLogPath = Path.Combine(Path.GetTempPath(), formattedLogFileName);

                        // These arguments are msiexec switches for a silent uninstall with verbose
                        // logging, and they are passed to msiexec from the system folder.
                        string msiCommand = string.Format(@"/x ""{0}"" /qn /norestart /L*V ""{1}""", foundOutputMSIInfo.FullName, msiUninstallLogPath);

                        // msiexec is taken from Environment.SystemDirectory rather than found
                        // through PATH. Its exit code decides success.
                        var success = RunCommand(Path.Combine(Environment.SystemDirectory, "msiexec.exe"), msiCommand);

                        _log.InfoFormat("Attempted to uninstall MSI file - Success? {0} <File = {1}>", success, foundOutputMSIInfo.FullName);
                    }
                    else
                    {
                        _log.InfoFormat("No EXE or MSI files were found in directory - will skip uninstall... <Directory = {0}>", bsPackageCacheDirInfo.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to uninstall package <Guid = {0}> <Exception = {1}>", dependencyItem, ex);
            }
        }

        /// <summary>
        /// Runs a process with no shell and no window, logs its output line by line, and blocks
        /// until it exits. It returns true only for exit code 0; a null or empty path, or any
        /// exception, gives false.
        /// </summary>
        public static bool RunCommand(string fileToExecute, string args)
        {
            try
            {
                _log.InfoFormat("Executing: {0} {1}", fileToExecute, args);
                
                if (string.IsNullOrEmpty(fileToExecute))
                {
                    _log.ErrorFormat("Initialize process start info for file: '{0}' failed.", fileToExecute);
                    return false;
                }

                // UseShellExecute must be false for the redirection flags below to work. The
                // working directory is the folder that holds the executable.
                var processStartInfo = new ProcessStartInfo(fileToExecute, args)
                {
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(fileToExecute),
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true,
                };

                using (Process process = new Process())
                {
                    process.StartInfo = processStartInfo;
                    process.OutputDataReceived += (sender, e) =>
                    {
                        // A null Data marks the end of the stream, so nothing is logged for it.
                        if (e.Data == null)
                        {
                            return;
                        }

                        // Standard output lines containing ": warning " are logged at warning
                        // level and all others at info. Every standard error line is logged as an
                        // error.
                        if (e.Data.IndexOf(": warning ", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            _log.Warn(e.Data);
                        }
                        else
                        {
                            _log.Info(e.Data);
                        }
                    };
                    process.ErrorDataReceived += (sender, e) =>
                    {
                        if (e.Data == null)
                        {
                            return;
                        }

                        _log.Error(e.Data);
                    };

                    process.Start();
                    // Asynchronous reading starts after Start and before WaitForExit, so both
                    // pipes are drained while the child runs and it cannot stall on a full pipe
                    // buffer.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    process.WaitForExit();

                    _log.InfoFormat("Exit code: '{0}'", process.ExitCode);

                    return (process.ExitCode == 0);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return false;
            }
        }

        private static void CleanDirectories()
        {
            _log.Info("Started cleaning direcotires...");

            try
            {
                // Deletes the named folder under roaming AppData, then the same name under
                // ProgramData, then the /installDir path. Results from DeleteDirectory are ignored
                // here; it logs its own failures.
                DeleteDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia"));
                DeleteDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Solbetia"));
                DeleteDirectory(_installDir);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to clean directories... <Exception = {0}>", ex);
            }

            _log.Info("Finished cleaning direcotires!");
        }

        /// <summary>
        /// Returns true at once for a null, empty or missing path. Otherwise it clears read-only
        /// flags across the whole tree and then tries the delete up to four times.
        /// </summary>
        private static bool DeleteDirectory(string dirPath, bool recursive = true)
        {
            _log.InfoFormat("Deleting directory: {0}", dirPath);

            if (string.IsNullOrEmpty(dirPath) || !Directory.Exists(dirPath))
            {
                _log.InfoFormat("Direcotry path empty or directory does not exist - delete considered successfull. <Directory = {0}> ", dirPath);
                return true;
            }

            try
            {
                // Clear readonly attributes on all files and directories to prevent failures
                var directory = new DirectoryInfo(dirPath);

                // Read-only entries are cleared first because deleting them fails otherwise. An
                // error here is logged, and the delete attempts still go ahead.
                foreach (var fileSystemInfo in directory.GetFileSystemInfos("*", SearchOption.AllDirectories))
                {
                    fileSystemInfo.Attributes &= ~FileAttributes.ReadOnly;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying remov ereadonly flag from directory. <Directory = {0}> <Message = {1}>", dirPath, ex.Message);
            }

            // Retry the delete a few times, since the folder may still be in use
            bool deleteSuccess = false;
            int maxAttemtps = 4;
            int tries = 0;
            // Every attempt, including the first, sleeps one second before deleting. A folder that
            // never deletes therefore costs about 4 × 1000 ms before the method returns false.
            while (!deleteSuccess && tries < maxAttemtps)
            {
                tries++;
                try
                {
                    Thread.Sleep(1000);

                    Directory.Delete(dirPath, recursive);
                    deleteSuccess = true;
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Exception while trying to delete directory in attempt: {0}/{1}. Directory will not be deleted. <Dir path = {2}> <Message = {3}>",
                        tries, maxAttemtps, dirPath, ex.Message);
                }
            }

            if (deleteSuccess)
            {
                _log.InfoFormat("Succeeded to delete directory! <Directory = {0}>", dirPath);
            }
            else
            {
                _log.ErrorFormat("Failed to delete directory! <Directory = {0}>", dirPath);
            }

            return deleteSuccess;
        }

        /// <summary>
        /// Removes the same SOFTWARE subkey tree from HKLM and from HKCU, each through the 32-bit
        /// registry view.
        /// </summary>
        private static void CleanRegistry()
        {
            _log.Info("Starting to clean registry...");

            DeleteKeyTree(RegistryHive.LocalMachine, @"SOFTWARE\Solbetia");
            DeleteKeyTree(RegistryHive.CurrentUser, @"SOFTWARE\Solbetia");

            _log.Info("Finished cleaning registry.");
        }

        /// <summary>
        /// If the first delete throws, grants the current user delete rights on the tree and, only
        /// when that grant succeeds, tries once more. The result of the second attempt is not
        /// checked.
        /// </summary>
        private static void DeleteKeyTree(RegistryHive registryHive, string keyPath)
        {
            _log.InfoFormat("Starting to delete registry key. <RegistryHive = {0}> <KeyPath = {1}>", registryHive, keyPath);

            if (!DeleteKeyTreeInternal(registryHive, keyPath))
            {
                _log.InfoFormat("Failed to delete registry key - will attempt to grant permissions to key and delete it.");
                if (GrantPermissionsToKeyTree(registryHive, keyPath))
                {
                    DeleteKeyTreeInternal(registryHive, keyPath);
                }
            }
            
            _log.InfoFormat("Finished deleting registry key. <RegistryHive = {0}> <KeyPath = {1}>", registryHive, keyPath);
        }

        private static bool DeleteKeyTreeInternal(RegistryHive registryHive, string keyPath)
        {
            bool deleteSuccess = true;

            try
            {
                using (var hive = RegistryKey.OpenBaseKey(registryHive, RegistryView.Registry32))
                {
                    // Passing false means a missing key is not an error, so a machine without the
                    // key goes down the success path.
                    hive.DeleteSubKeyTree(keyPath, false);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to delete registry key <RegistryHive = {0}> <KeyPath = {1}> <Exception = {2}>", 
                    registryHive, keyPath, ex);
                deleteSuccess = false;
            }

            return deleteSuccess;
        }

        /// <summary>
        /// Returns false when the key does not exist or the ACL change throws, so DeleteKeyTree
        /// only retries after a successful grant.
        /// </summary>
        private static bool GrantPermissionsToKeyTree(RegistryHive registryHive, string keyPath)
        {
            bool grantSuccess = true;

            try
            {
                _log.InfoFormat("Starting to grant permission to registry key. <RegistryHive = {0}> <KeyPath = {1}>", registryHive, keyPath);

                using (var hive = RegistryKey.OpenBaseKey(registryHive, RegistryView.Registry32))
                {
                    // The key is opened with ChangePermissions and ReadPermissions only, which is
                    // enough to read and rewrite its ACL before the user is allowed to delete it.
                    using (var key = hive.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ChangePermissions | RegistryRights.ReadPermissions))
                    {
                        if (key == null)
                        {
                            _log.InfoFormat("Registry key does not exist. <RegistryHive = {0}> <KeyPath = {1}>", registryHive, keyPath);
                            return false;
                        }

                        string userName = Environment.UserDomainName + "\\" + Environment.UserName;
                        _log.InfoFormat("User that is granted the read and delete permissions: '{0}'", userName);

                        RegistrySecurity rs = key.GetAccessControl();
                        // The rule is added to the key's existing security, and SetAccessControl
                        // writes it back. The rule applies to the key itself and to its subkeys.
                        rs.AddAccessRule(new RegistryAccessRule(userName,
                            RegistryRights.QueryValues | RegistryRights.EnumerateSubKeys | RegistryRights.Notify | RegistryRights.Delete | RegistryRights.ReadPermissions,
                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                            PropagationFlags.None, AccessControlType.Allow));

                        key.SetAccessControl(rs);
                    }
                }

                _log.InfoFormat("Finished granting permission to registry key. <RegistryHive = {0}> <KeyPath = {1}>", registryHive, keyPath);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to grant permissions to registry key. " +
                                 "<RegistryHive = {0}> <KeyPath = {1}> <Exception = {2}>",
                        registryHive, keyPath, ex);
                grantSuccess = false;
            }

            return grantSuccess;
        }

        private static void ExtractArgumentsFromCommandLine(string[] args)
        {
            try
            {
                // Matching is case-insensitive. A flag followed by a value sets its field, and a
                // repeated flag overwrites the earlier value; for example "/log a.log /log b.log"
                // leaves b.log. A flag in last position has no value and is ignored.
                for (int i = 0; i < args.Length; i++)
                {
                    string currentArg = args[i];

                    if (currentArg.Equals("/l", StringComparison.InvariantCultureIgnoreCase) || 
                        currentArg.Equals("/log", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (i + 1 < args.Length)
                        {
                            // After the /l or /log token, there should be the log path of where to log to.
                            _logPath = args[i + 1];
                        }
                    }

                    if (currentArg.Equals("/installDir", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (i + 1 < args.Length)
                        {
                            // After the /installDir token, there should be the installation path of the designxpert - that has to be removed.
                            _installDir = args[i + 1];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging is not set up yet at this point, so the error goes to the console
                // instead.
                Console.WriteLine(@"Exception while trying to extract agrs from command line... <Exception = {0}>", ex);
            }
        }

        private static string GetDefaultLogPath()
        {
            string name = "PreInstallCleaner_Default.log";
            try
            {
                // Each '' pair is an empty literal, so the stamp is ddMMyyyy_HHmmss in the temp
                // folder. The fixed fallback name is only returned if building this path throws.
                name = Path.Combine(Path.GetTempPath(), @"PreInstallCleaner_" + DateTime.Now.ToString("dd''MM''yyyy'_'HH''mm''ss") + ".log");
            }
            catch (Exception) { }
            return name;
        }

        /// <summary>
        /// Adds a size-rolling file appender to the root of the default log4net repository. The
        /// file is appended to across runs and rolls at 50MB with one backup kept, and MinimalLock
        /// holds the file open only while each entry is written. Any setup error is swallowed,
        /// which leaves logging silent.
        /// </summary>
        public static void SetupLog4Net(string logPath)
        {
            try
            {
                Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();

                PatternLayout patternLayout = new PatternLayout();
                patternLayout.ConversionPattern = "%date  [%thread]  |%level|  |%class.%method() line: %line|  || %message %newline";
                patternLayout.ActivateOptions();

                RollingFileAppender roller = new RollingFileAppender();
                roller.Layout = patternLayout;
                roller.AppendToFile = true;
                roller.File = logPath;
                roller.RollingStyle = RollingFileAppender.RollingMode.Size;
                roller.MaxSizeRollBackups = 1;
                roller.MaximumFileSize = "50MB";

                roller.StaticLogFileName = true;
                roller.LockingModel = new FileAppender.MinimalLock();
                roller.ActivateOptions();
                hierarchy.Root.AddAppender(roller);
                // Marks the repository as configured, so log4net treats this programmatic setup as
                // complete.
                hierarchy.Configured = true;
            }
            catch (Exception)
            { }

        }
    }
}
