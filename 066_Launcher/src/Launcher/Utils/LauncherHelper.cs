using System;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Contract;
using log4net;
using Solbetia.Extensions;
using UpdaterServiceSetting;
using UpdaterUtils;

namespace Launcher.Utils
{
    /// <summary>
    /// What the launcher reads and writes outside itself: its "Launcher" configuration, the
    /// application's registry key and files-version file, the backup folders, the consume state
    /// file the service reads, and the running application's window.
    /// </summary>
    public static class LauncherHelper
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The launcher's configuration file beside it: the encrypted UpdaterUtils config, category
        /// "Launcher" (keys as in LauncherConfigData; "AppType" and "DbType" are read here).
        /// </summary>
        public const string LAUNCHER_CONFIG_FILE = "UpdaterConfig.xml";
        private const string CONFIG_CATEGORY = "Launcher";
        private const string HKLM = "HKEY_LOCAL_MACHINE\\";
        private const string SOFTWARE_VERSION_VALUE = "Version";
        private const string UPDATE_TIME_VALUE = "UpdateTime";
        private const string SERIAL_NUMBER_VALUE = "Serial Number";
        private const string USER_NAME_VALUE = "User Name";
        /// <summary>
        /// Holds the files-content version: &lt;DataInfo&gt;&lt;Files Version="..."/&gt;&lt;/DataInfo&gt;.
        /// </summary>
        private const string FILES_INFO_FILE = "DataInfo.xml";
        private const string BACKUP_FOLDER_FORMAT = "yyyy'_'MM'_'dd'_'HH'_'mm'_'ss";
        private const string BACKUP_FOLDER_PATTERN = "????_??_??_??_??_??";
        private const int WM_COPYDATA = 0x004A;

        public static ApplicationType AppType { get; private set; } = ApplicationType.DesignXpert;

        public static DBType DxDbType { get; private set; } = DBType.NotSet;

        /// <summary>
        /// The connection string of the database the application uses: the SQL one for
        /// SqlExpress2008, else the file database one (Access, Sqlite).
        /// </summary>
        public static string DxConnectionString { get; private set; }

        public static LauncherConfigData LoadLauncherData()
        {
            var data = new LauncherConfigData(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LAUNCHER_CONFIG_FILE));
            if (!data.LoadConfiguraion())
            {
                _log.ErrorFormat("Failed to load launcher configuration. <File = {0}>", LAUNCHER_CONFIG_FILE);
                return null;
            }
            ApplicationType appType;
            if (Enum.TryParse(Config.GetVal(CONFIG_CATEGORY, "AppType", ""), true, out appType))
            {
                AppType = appType;
            }
            DBType dbType;
            DxDbType = Enum.TryParse(Config.GetVal(CONFIG_CATEGORY, "DbType", ""), true, out dbType) ? dbType : DBType.NotSet;
            DxConnectionString = DxDbType == DBType.SqlExpress2008 ? data.SqlConnectionString : data.AccessConnectionString;
            return data;
        }

        /// <summary>
        /// The member's Description attribute (e.g. "SalesXpert+"), else its name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : value.ToString();
        }

        #region Versions and registry

        private static string AppRegKey(LauncherConfigData data)
        {
            return HKLM + data.HklmSoftwareApplicationRegKey;
        }

        public static bool UpdateTimeInRegsitry(LauncherConfigData data)
        {
            string now = DateTime.Now.ToString("yyyy'-'MM'-'dd HH':'mm':'ss", CultureInfo.InvariantCulture);
            return UpdaterUtils.Utils.SetValToRegistry(AppRegKey(data), UPDATE_TIME_VALUE, now);
        }

        public static string GetDxSoftwareVersion(LauncherConfigData data)
        {
            return UpdaterUtils.Utils.GetValFromRegistry(AppRegKey(data), SOFTWARE_VERSION_VALUE, null);
        }

        public static bool SetDxSoftwareVersion(string version, LauncherConfigData data)
        {
            return UpdaterUtils.Utils.SetValToRegistry(AppRegKey(data), SOFTWARE_VERSION_VALUE, version);
        }

        public static string GetDxFileVersion(string appPath)
        {
            return XmlHelper.ExtractValueFromXMLFile(Path.Combine(appPath, FILES_INFO_FILE), XmlHelper.XML_ELEMENT_FILES_DATA_INFO, XmlHelper.XML_ATTRIBUTE_VERSION);
        }

        public static bool SetDxFileVersion(string version, string appPath)
        {
            string file = Path.Combine(appPath, FILES_INFO_FILE);
            try
            {
                XDocument xDoc = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("DataInfo"));
                XElement files = xDoc.Descendants(XmlHelper.XML_ELEMENT_FILES_DATA_INFO).FirstOrDefault();
                if (files == null)
                {
                    files = new XElement(XmlHelper.XML_ELEMENT_FILES_DATA_INFO);
                    xDoc.Root.Add(files);
                }
                files.SetAttributeValue(XmlHelper.XML_ATTRIBUTE_VERSION, version);
                xDoc.Save(file);
                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to set files version. <File = {0}> <Version = {1}> <Exception = {2}>", file, version, ex);
                return false;
            }
        }

        #endregion

        #region Service registration

        /// <summary>
        /// The application's parameters for the updater service: versions, registration, database
        /// type, and this launcher as the program the service starts for a silent consume.
        /// </summary>
        public static ClientParams GetDxUpdaterParams(LauncherConfigData data)
        {
            string regKey = AppRegKey(data) + "\\" + data.ApplicationRegistrationRelativeRegKey;
            return new ClientParams
            {
                Versions = new VersionInfo
                {
                    SoftwareVersion = GetDxSoftwareVersion(data),
                    FileVersion = GetDxFileVersion(data.AppFullPath)
                },
                RegInfo = new RegistrationInfo
                {
                    SerialNumber = UpdaterUtils.Utils.GetValFromRegistry(regKey, SERIAL_NUMBER_VALUE, null),
                    UserName = UpdaterUtils.Utils.GetValFromRegistry(regKey, USER_NAME_VALUE, null)
                },
                DatabaseType = DxDbType.ToString(),
                ComputerId = Environment.MachineName,
                AppType = AppType,
                RunnerExePath = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location
            };
        }

        /// <summary>
        /// The database file named by the connection string's Data Source; null for a server
        /// database or an unreadable string.
        /// </summary>
        public static string GetDbPathFromConnectionString(string connectionString, DBType dbType)
        {
            if (string.IsNullOrEmpty(connectionString) || (dbType != DBType.Access && dbType != DBType.Sqlite))
            {
                return null;
            }
            try
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                object dataSource;
                return builder.TryGetValue("Data Source", out dataSource) ? dataSource as string : null;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to read the connection string. <Exception = {0}>", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The updater settings file holds the service's SettingData as the data contract
        /// serializer writes it; each part is read from its element.
        /// </summary>
        private static T ReadSetting<T>(XDocument xdoc, string elementName) where T : class
        {
            try
            {
                XElement element = xdoc.Descendants().FirstOrDefault(e => e.Name.LocalName == elementName);
                if (element == null)
                {
                    return null;
                }
                using (var reader = element.CreateReader())
                {
                    return (T)new DataContractSerializer(typeof(T), elementName, element.Name.NamespaceName).ReadObject(reader);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to read {0} from the updater settings. <Exception = {1}>", elementName, ex.Message);
                return null;
            }
        }

        public static ProxyInfo GetProxy(XDocument xdoc)
        {
            return ReadSetting<ProxyInfo>(xdoc, "ProxyInfo");
        }

        public static ScheduleInfo GetSchedulerInfo(XDocument xdoc)
        {
            return ReadSetting<ScheduleInfo>(xdoc, "ScheduleInfo");
        }

        public static bool IsSystemAccount(XDocument xdoc)
        {
            OSInfo osInfo = ReadSetting<OSInfo>(xdoc, "OSInfo");
            return osInfo == null || osInfo.SystemAccount;
        }

        /// <summary>
        /// Written before and after a consume; the service reads "ConsumeState=..." back when the
        /// launcher did not report the end itself.
        /// </summary>
        public static void WriteLauncherPersistConsumeState(ConsumeStatus status)
        {
            string file = UpdaterUtils.Utils.GetConsumeStatusPersistPath();
            UpdaterUtils.Utils.CreateDirectory(Path.GetDirectoryName(file));
            UpdaterUtils.Utils.WriteFile(file, "ConsumeState=" + status);
        }

        #endregion

        #region Backups

        public static string GetBackupRootPath(string backupFullPath)
        {
            if (string.IsNullOrEmpty(backupFullPath))
            {
                _log.Error("No backup path is configured.");
                return null;
            }
            string root = Environment.ExpandEnvironmentVariables(backupFullPath);
            return UpdaterUtils.Utils.CreateDirectory(root) ? root : null;
        }

        /// <summary>
        /// A new folder named by the current time under the backup root; null when it can't be made.
        /// </summary>
        public static string CreateNewBackupFolder(string rootBackupFolderPath)
        {
            if (string.IsNullOrEmpty(rootBackupFolderPath))
            {
                return null;
            }
            string folder = Path.Combine(rootBackupFolderPath, DateTime.Now.ToString(BACKUP_FOLDER_FORMAT, CultureInfo.InvariantCulture));
            return UpdaterUtils.Utils.CreateDirectory(folder) ? folder : null;
        }

        /// <summary>
        /// The newest time-named folder under the backup root; null when there is none.
        /// </summary>
        public static string GetLatestBackupFolder(string rootBackupFolderPath)
        {
            if (string.IsNullOrEmpty(rootBackupFolderPath) || !Directory.Exists(rootBackupFolderPath))
            {
                return null;
            }
            return Directory.GetDirectories(rootBackupFolderPath, BACKUP_FOLDER_PATTERN).OrderBy(d => Path.GetFileName(d)).LastOrDefault();
        }

        /// <summary>
        /// The folder above the application's install folder, which holds it and its siblings.
        /// </summary>
        public static string GetSolbetiaPath(string appFullPath)
        {
            return Path.GetDirectoryName(appFullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        }

        #endregion

        #region Running application

        public static Process GetRunningProcess(string processName)
        {
            return UpdaterUtils.Utils.GetRunningProcess(Path.GetFileNameWithoutExtension(processName));
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        public static void SetFocus(Process process)
        {
            process.SetFocus();
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        /// <summary>
        /// Hands the project path to the running application's main window (WM_COPYDATA, UTF-16
        /// with its terminating zero).
        /// </summary>
        public static void SendParamToClient(string param, IntPtr hWnd)
        {
            IntPtr buffer = Marshal.StringToHGlobalUni(param);
            try
            {
                var data = new COPYDATASTRUCT { dwData = IntPtr.Zero, cbData = (param.Length + 1) * 2, lpData = buffer };
                SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref data);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        #endregion
    }
}
