/*
 * Works out the folders and files the roaming tool uses, from Windows special folders, the
 * application startup folder, a temp folder obtained through AsposeWrapper, and appSettings
 * entries in the executing assembly's own config file. Most properties are computed on each read
 * by calling GetAppConfigSetting with a key from Consts and a base folder, so every read reopens
 * the config file. It also turns a ConfigurationData into a labelled path map, and rewrites XP-era
 * long folder names into short forms for command lines. Consts gathers the appSettings keys, the
 * XML element names and the dialog captions.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZenraFen;

namespace Solbetia.RoamingProfilesConfigurator
{
    public class RoamingManager
    {
        internal static string GetAppConfigSetting(string key, string appPath)
        {
            string exeConfigPath = Assembly.GetExecutingAssembly().Location;
            var sectionGroup = ConfigurationManager.OpenExeConfiguration(exeConfigPath).AppSettings;
            if(sectionGroup == null || sectionGroup.Settings[key] == null)
                return null;

            return appPath + sectionGroup.Settings[key].Value;
        }

        /// <summary>
        /// Matches NT versions with major 5 and minor 1 or above, so 5.1 and 5.2 pass while 5.0 and
        /// 6.x do not.
        /// </summary>
        internal static bool IsXP()
        {
            var os = System.Environment.OSVersion;
            return ((os.Platform == PlatformID.Win32NT)              // Windows-based operating system
                    && (os.Version.Major == 5) && (os.Version.Minor >= 1));
        }

        /// <summary>
        /// On XP this returns the parent of the local application data folder, one level above it;
        /// on later systems it returns the folder itself.
        /// </summary>
        internal static string AppDataLocalPath { get{return IsXP() ? Directory.GetParent(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)).FullName : System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);}}
        internal static string MyDocumentPath{get{return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);}}
        internal static string ApplicationFolder{get{return Application.StartupPath;}}

        /// <summary>
        /// These four properties share one pattern: the appSettings value appended to the roaming
        /// AppData folder, or null when the key is missing.
        /// </summary>
        internal static string XmlConfigurationFile
        {
            get
            {
                return GetAppConfigSetting(Consts.URL_XML, AppDataRoamingPath);
            }
        }
        internal static string ZipDefaultFile
        {
            get
            {
                return GetAppConfigSetting(Consts.URL_ZIP_FILE, AppDataRoamingPath);
            }
        }

        internal static string RoamingDefaultFolder
        {
            get
            {
                return GetAppConfigSetting(Consts.URL_XML_FOLDER, AppDataRoamingPath);
            }
        }
        /// <summary>
        /// Target file for the regedit import and export in RoamingRegConfiguration; both the
        /// existence check and the command line read it through here.
        /// </summary>
        internal static string RegSettingsCurrentUserFile
        {
            get
            {
                return GetAppConfigSetting(Consts.REG_CURRENT_USER_FILE, AppDataRoamingPath);
            }
        }

        #region User Path Settings
        /// <summary>
        /// The project template and project defaults both resolve to the user's Documents folder
        /// without consulting the config file.
        /// </summary>
        internal static string ProjectTemplateDefaultPath
        {
            get { return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); }
        }

        public static string ProjectDefaultPath
        {
            get { return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); }
        }

        public static string ReportTemplateDefaultPath
        {
            get {
                return GetAppConfigSetting(Consts.URL_REPORT_TEMPLATE_DEFAULT_PATH, ApplicationFolder);
            }
        }

        /// <summary>
        /// Both report defaults sit under the temp folder from GetTempFolder, which calls into
        /// AsposeWrapper on each read, plus the configured relative part.
        /// </summary>
        public static string CustomizeReportDefaultPath
        {
            get
            {
                return GetAppConfigSetting(Consts.URL_CUSTOMIZE_REPORT_DEFAULT_PATH, GetTempFolder());
            }
        }

        public static string ReportDefaultPath
        {
            get
            {
                return GetAppConfigSetting(Consts.URL_REPORT_DEFAULT_PATH, GetTempFolder());    
            }
        }

        public static string DesignDocumentTemplateDefaultPath
        {
            get { return GetAppConfigSetting(Consts.URL_DESIGN_DOCUMENT_TEMPLATE_DEFAULT_PATH, ApplicationFolder);}
        }

        public static string DesignDocumentDefaultPath
        {
            get { return MyDocumentPath;}
        }

        public static string UserQueriesDefaultFolder
        {
            get { return GetAppConfigSetting(Consts.URL_USER_QUERIES_DEFAULT_PATH, AppDataRoamingPath); }
        }

        /// <summary>
        /// Hub downloads default to a configured subpath under Documents, while user queries above
        /// sit under roaming AppData.
        /// </summary>
        public static string UserHubDownloadsDefaultFolder
        {
            get { return GetAppConfigSetting(Consts.URL_HUB_DOWNLOADS_DEFAULT_PATH, MyDocumentPath); }
        }
        #endregion

        #region XML Utility Methods
        public static string AppDataRoamingPath
        {
            get { return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData); }
        }
        /// <summary>
        /// Labels each of the nine paths with a fixed English key. Values are copied as they are,
        /// so null paths appear as null values. A null data argument throws NullReferenceException
        /// on the first Add.
        /// </summary>
        public static Dictionary<string, string> GetDataPaths(ConfigurationData data)
        {
            Dictionary<string, string> paths = new Dictionary<string, string>();
            paths.Add("project template", data.ProjectTemplatePath);
            paths.Add("project", data.ProjectPath);
            paths.Add("report template", data.ReportTemplatePath);
            paths.Add("customized report path", data.CustomizeReportPath);
            paths.Add("report path", data.ReportOutputPath);
            paths.Add("design document template", data.DesignDocumentTemplatePath);
            paths.Add("design document", data.DesignDocumentPath);
            paths.Add("user queries", data.UserDefinedQueryPath);
            paths.Add("hub download", data.HubDownloadFolder);
            return paths;
        }

        public static string GetCommandPathForXP(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            
            var replace1 = @"Documents and Settings";
            var replace1a = @"Docume~1";
            var replace2 = @"Application Data";
            var replace2b = @"Applic~1";

            path = path.Replace(replace1, replace1a);
            path = path.Replace(replace2, replace2b);
            return path;
        }

        #endregion

        /// <summary>
        /// Starts from an empty string and returns whatever AsposeWrapper.GetTempFolder leaves in
        /// the ref argument.
        /// </summary>
        internal static string GetTempFolder()
        {
            string tempFolderPath = string.Empty;
            AsposeWrapper.GetTempFolder(ref tempFolderPath);
            return tempFolderPath;
        }
    }

    /// <summary>
    /// The XML node constants match ConfigurationData property names exactly, and XmlSerializer
    /// uses those names as element names, so renaming either side breaks reading saved files.
    /// </summary>
    class Consts
    {
        #region File paths

        internal static readonly string REG_CURRENT_USER_FILE = "RegSettingsCurrentUser";

        internal static readonly string URL_ZIP_FILE = "RoamingZipFile";
        internal static readonly string URL_XML = "RoamingXmlFile";
        internal static readonly string URL_XML_FOLDER = "RoamingXmlFolder";
        internal static readonly string URL_XML_PATH_DEFAULTS = "RoamingDefaultData.xml";
        internal static readonly string XML_EMBEDED_FILE = "Solbetia.RoamingProfilesConfigurator.ConfigurationDefaultParam.xml";

        internal static readonly string URL_REPORT_TEMPLATE_DEFAULT_PATH = "ReportTemplateDefaultPath";
        internal static readonly string URL_CUSTOMIZE_REPORT_DEFAULT_PATH = "CustomizeReportDefaultPath";
        internal static readonly string URL_REPORT_DEFAULT_PATH = "ReportOutputDefaultPath";

        internal static readonly string URL_DESIGN_DOCUMENT_TEMPLATE_DEFAULT_PATH = "DesignDocumentTemplateDefaultPath";
        internal static readonly string URL_DESIGN_DOCUMENT_DEFAULT_PATH = "DesignDocumentDefaultPath";

        internal static readonly string URL_USER_QUERIES_DEFAULT_PATH = "UserQueriesDefaultPath";
        internal static readonly string URL_HUB_DOWNLOADS_DEFAULT_PATH = "UserHubFolderDefaultPath";
        #endregion

        #region ZIP Properties
        internal static readonly string ZIP_FILE_FILTER = "zipFileFilter";
        internal static readonly string ZIP_PASSWORD = "zipPassword";
        #endregion

        #region XML Nodes
        internal static readonly string PROJECT_TEMPLATE_PATH_NODE = "ProjectTemplatePath";
        internal static readonly string PROJECT_PATH_NODE = "ProjectPath";
        internal static readonly string REPORT_EXCEL_TEMPLATE_PATH = "ReportTemplatePath";
        internal static readonly string REPORT_EXCEL_PATH = "ReportOutputPath";
        internal static readonly string REPORT_CUSTOMIZE_PATH = "CustomizeReportPath";

        internal static readonly string DESIGN_DOCUMENT_REPORTS_TEMPLATE_NODE = "DesignDocumentTemplatePath";
        internal static readonly string DESIGN_DOCUMENT_REPORTS_NODE = "DesignDocumentPath";
        internal static readonly string USER_DEFINED_QUERIES = "UserDefinedQueryPath";
        internal static readonly string HUB_DOWNLOAD_PATH = "HubDownloadFolder";
        #endregion

        #region Dialog Captions
        internal static readonly string OPEN_FILE_DIALOG_CAPTION = "Import Settings";
        internal static readonly string SAVE_FILE_DIALOG_CAPTION = "Export Settings";
        internal static readonly string ZIP_EXTENSION = ".ZIP";
        #endregion
    }
}
