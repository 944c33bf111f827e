/*
 * Keeps roaming profile settings as a zip archive and moves them between a ConfigurationData
 * object, a temporary XML file and that archive. Saving and exporting write the object to the XML
 * file, optionally export registry settings, zip RoamingManager.RoamingDefaultFolder into the
 * target archive and then delete the temporary XML and reg files. Importing runs the reverse:
 * extract into the same folder, read the XML back into a fresh object, optionally import registry
 * settings, then delete the temporary files. The static path properties read single values from
 * the default archive, extracting and parsing it on every call, and fall back to RoamingManager
 * defaults when a value comes back empty. All of these work through the same folder and the same
 * temporary file names.
 */
using JalreTix;
using ZenraFen;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Solbetia.RoamingProfilesConfigurator
{
    public class RoamingModel : IRoamingModel
    {
        /// <summary>
        /// Shared instance handed out by CreateConfigurator; the static path properties below all
        /// go through it.
        /// </summary>
        static RoamingModel _Instance;
        public static RoamingModel CreateConfigurator 
        {
            get 
            {
                // Created on first access and reused afterwards; the public constructor still
                // allows separate instances.
                if (_Instance == null)
                    _Instance = new RoamingModel();
                return _Instance;
            }
        }

        public RoamingModel()
        {
        }

        #region Public methods

        public bool Import(
                    ref ConfigurationData data, 
                    ref string errMsg,
                    bool bDefaultData=false,
                    string fullPath = "")
        {
            // With bDefaultData true the fullPath argument is ignored and the default archive is
            // read.
            return ImportDataInternal(ref data, ref errMsg, bDefaultData, fullPath);
        }

        public bool Export(ref ConfigurationData data, ref string errMsg, string fullPath = "")
        {
            // Missing or empty data is first filled from the default archive (bDefaultData true:
            // no dialog, no extension check, no registry import), so the export writes the stored
            // defaults.
            if (ConfigurationData.IsNullOrEmpty(data))
                ImportDataInternal(ref data, ref errMsg, true, "");

            // Validation runs before the save dialog, so an invalid path stops the export before
            // the user picks a target file.
            if (!ValidataData(data, ref errMsg))
                return false;
            return ExportDataInternal(ref data, ref errMsg, fullPath);
        }

        /// <summary>
        /// Create default config settings - should be called when startup or create new profile information
        /// </summary>
        public bool Initalize()
        {
            // The working folder must exist before the default archive can be built from it.
            if (!Directory.Exists(RoamingManager.RoamingDefaultFolder))
                Directory.CreateDirectory(RoamingManager.RoamingDefaultFolder);
            
            ConfigurationData data = null;
            // The default archive is built only when missing; an existing one is never overwritten
            // here.
            if (!File.Exists(RoamingManager.ZipDefaultFile))
            {
                if (!CreateDefaultData(ref data))
                    return false;

                string failMsg = string.Empty;
                var bUpdateRegistry = false;
                // No registry settings are exported while building this first default archive.
                if (!CreateZip(ref data, ref failMsg, "", bUpdateRegistry))
                    return false;
            }

            return true;
        }

        public bool ResetData(ref ConfigurationData data)
        {
            return CreateDefaultData(ref data);
        }

        public bool SaveData(ref ConfigurationData data, ref string errMsg)
        {
            if (!ValidataData(data, ref errMsg))
                return false;
            // Writes to the default archive without a registry export; in this class the registry
            // is exported only when ExportDataInternal writes an archive.
            return CreateZip(ref data, ref errMsg, "", false);
        }
        #endregion

        #region Internal methods

        public bool CreateDefaultData(ref ConfigurationData data)
        {
            // In service mode five of the nine paths point at the AppStream home path; report
            // output, design document, design document template and user query paths keep their
            // RoamingManager defaults in both modes.
            bool bServerMode = DXUtils.IsDxServiceMode;
            var appStreamPath = DXUtils.AppStreamHomePath;

            // An existing object is overwritten field by field rather than replaced, so the caller
            // keeps the same instance; the method always returns true.
            if (data == null)
                data = new ConfigurationData();
            data.ProjectTemplatePath = bServerMode? appStreamPath :RoamingManager.ProjectTemplateDefaultPath;
            data.ProjectPath = bServerMode ? appStreamPath : RoamingManager.ProjectDefaultPath;
            data.ReportTemplatePath = bServerMode ? appStreamPath : RoamingManager.ReportTemplateDefaultPath;
            data.CustomizeReportPath = bServerMode ? appStreamPath : RoamingManager.CustomizeReportDefaultPath;
            data.ReportOutputPath = RoamingManager.ReportDefaultPath;
            data.DesignDocumentTemplatePath = RoamingManager.DesignDocumentTemplateDefaultPath;
            data.DesignDocumentPath = RoamingManager.DesignDocumentDefaultPath;
            data.UserDefinedQueryPath = RoamingManager.UserQueriesDefaultFolder;
            data.HubDownloadFolder = bServerMode ? appStreamPath : RoamingManager.UserHubDownloadsDefaultFolder;
            return true;
        }

        /// <summary>
        /// Order matters: the XML and, when requested, the registry settings are written first,
        /// then an existing archive at the target path is deleted, the working folder is zipped,
        /// and only then are the temporary files deleted. An empty zipFileName targets
        /// RoamingManager.ZipDefaultFile.
        /// </summary>
        bool CreateZip(ref ConfigurationData data, ref string errMsg, 
                string zipFileName = "", bool bUpdateRegistry=true)
        {
            // export current settings (xml) to zip file
            var xmlFile = RoamingManager.XmlConfigurationFile;
            if (!RoamingUtils.ObjectToXml(ref data, ref xmlFile, ref errMsg))
                return false;

            if (bUpdateRegistry)
            {
                if (!RoamingRegConfiguration.ExportConfiguration(ref errMsg))
                    return false;
            }

            var defaultZipFile = RoamingManager.ZipDefaultFile;
            var zipFile = string.IsNullOrEmpty(zipFileName) ? defaultZipFile : zipFileName;
            if (File.Exists(zipFile))
                zipFile.DeleteFile();

            // create zip file
            var zip = RoamingUtils.ZipObject;
            if (!zip.Zip(zipFile, RoamingManager.RoamingDefaultFolder, ref errMsg))
                return false;

            // delete temp xml and reg files
            DeleteFiles();
            return true;
        }

        /// <summary>
        /// Checks each path from RoamingManager.GetDataPaths and stops at the first invalid one,
        /// leaving its message in errMsg; later entries are not checked.
        /// </summary>
        bool ValidataData(ConfigurationData data, ref string errMsg)
        {
            var dicInfo = RoamingManager.GetDataPaths(data);
            foreach (var key in dicInfo.Keys)
            {
                if (!ValidateDataPath(dicInfo[key], key, ref errMsg))
                    return false;
            }
            return true;
        }

        bool ValidateDataPath(string filePath, string objName, ref string errMsg)
        {
            bool bValid = true;
            // A path is invalid when empty, when it names no existing directory, or when
            // DirectoryInfo throws on it, for example for a malformed path.
            if (string.IsNullOrEmpty(filePath))
                bValid = false;
            else
            {
                try
                {
                    var dir = new DirectoryInfo(filePath);
                    if (string.IsNullOrEmpty(filePath) || !dir.Exists)
                        bValid = false;
                }
                catch
                {
                    bValid = false;
                }
            }

            // The entry keyed "hub download" (any case) may be invalid, so a missing hub download
            // folder never blocks saving or exporting.
            if (!bValid && 
                !objName.Equals("hub download", 
                                        StringComparison.CurrentCultureIgnoreCase))
            {
                // objName goes in by reference, and whatever HandleErrorMsg leaves in it becomes
                // the caller's error message.
                RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_INVALID_PATH ,ref objName);
                errMsg = objName;
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Extract zip file and create xml data
        /// </summary>
        public bool ImportDataInternal(
                    ref ConfigurationData data, 
                    ref string errMsg,
                    bool bDefaultData = false, string filePath = "")
        {
            var zipFile = filePath;
            // Default mode reads RoamingManager.ZipDefaultFile directly, ignoring filePath and
            // skipping both the dialog and the extension check.
            if (bDefaultData)
                zipFile = RoamingManager.ZipDefaultFile;
            else
            {
                if (string.IsNullOrEmpty(zipFile))
                {
                    var filter = RoamingZip.ZipFileFilter;
                    // When LoadFileDialog returns false, the import ends with false and errMsg
                    // untouched.
                    if (!RoamingUtils.LoadFileDialog(ref zipFile, filter, Consts.OPEN_FILE_DIALOG_CAPTION,
                                RoamingManager.RoamingDefaultFolder))
                        return false;
                }

                // The extension is upper-cased and trimmed before comparison, so "profile.zip" and
                // "profile.ZIP" are treated alike.
                if (!Path.GetExtension(zipFile).ToUpper().Trim().Equals(Consts.ZIP_EXTENSION))
                    return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_LOAD_ZIP, ref errMsg);
            }
            
            var zip = RoamingUtils.ZipObject;
            if (!zip.Extract(zipFile, RoamingManager.RoamingDefaultFolder, ref errMsg))
            {
                DeleteFiles();
                return false;
            }

            var xmlFile = RoamingManager.XmlConfigurationFile;
            // A fresh object replaces the caller's reference before parsing, so the caller's
            // previous object is never modified, even when parsing fails.
            data = new ConfigurationData();
            if (!RoamingUtils.XmlToObject(xmlFile, ref data, ref errMsg))
            {
                DeleteFiles();
                return false;
            }

            // Update Registry.
            if (!bDefaultData)
            {
                // Registry settings are imported only for archives other than the default one.
                if (!RoamingRegConfiguration.ImportConfiguration(ref errMsg))
                {
                    DeleteFiles();
                    return false;
                }
            }
            // Every exit after a successful extraction deletes the temporary XML and reg files.
            DeleteFiles();
            return true;
        }

        /// <summary>
        /// Export configuration settings to zip
        /// </summary>
        public bool ExportDataInternal(ref ConfigurationData data, ref string errMsg, string filePath="")
        {
            var filter = RoamingZip.ZipFileFilter;
            var zipFile = filePath;
            // With no path given the user picks the target in a save dialog; when that returns
            // false the export ends with false.
            if (string.IsNullOrEmpty(zipFile))
            {
                if (!RoamingUtils.SaveFileDialog(ref zipFile, filter, Consts.SAVE_FILE_DIALOG_CAPTION,
                                RoamingManager.RoamingDefaultFolder))
                    return false;
            }

            if (!Path.GetExtension(zipFile).ToUpper().Trim().Equals(Consts.ZIP_EXTENSION))
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_SAVE_ZIP, ref errMsg);

            // CreateZip runs with its default bUpdateRegistry true, so registry settings are
            // exported before zipping.
            return CreateZip(ref data, ref errMsg, zipFile);
        }

        /// <summary>
        /// Deletes the temporary XML and current-user reg files; called by import, save, export and
        /// LoadNodeData.
        /// </summary>
        internal static void DeleteFiles()
        {
            // delete temp xml and reg files
            RoamingManager.XmlConfigurationFile.DeleteFile();
            RoamingManager.RegSettingsCurrentUserFile.DeleteFile();
        }
        #endregion

        #region For plugin pages retrieve directory from zipFile
        public bool LoadXml(ref XDocument doc, ref string errMsg) 
        {
            // LoadNodeData extracts the default archive just before calling this, so the XML file
            // is present at that point.
            if (!File.Exists(RoamingManager.XmlConfigurationFile))
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_FILE_NOT_EXIST, ref errMsg);

            try
            {
                doc = XDocument.Load(RoamingManager.XmlConfigurationFile);
            }
            catch (Exception ex)
            {
                // The exception text is put in errMsg before HandleErrorMsg, which receives it by
                // reference.
                errMsg = ex.Message;
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_LOAD_XML, ref errMsg);
            }
            return true;
        }

        public string LoadNodeData(string name)
        {
            string retStr = string.Empty;
            string errMsg = string.Empty;
            var zipFile = RoamingManager.ZipDefaultFile;
            // A missing default archive is first built from default data, so a fresh setup still
            // yields values.
            if(!File.Exists(zipFile))
                Initalize();

            // extract zip file
            var zip = RoamingUtils.ZipObject;
            if (!zip.Extract(zipFile, RoamingManager.RoamingDefaultFolder, ref errMsg))
                return retStr;

            var xdoc = default(XDocument);
            // load xml file
            if (!LoadXml(ref xdoc, ref errMsg))
                return retStr;

            try
            {
                // Matches descendants of the root element with the given name at any depth, and
                // the lazy query runs inside the try, so XML errors are caught here. Example: two
                // matching nodes with texts "A" and "B" give "A"; no match gives string.Empty.
                var pathList = from t in xdoc.Elements().Descendants(name)
                             select new PathItem<string>(t.Value);

                DeleteFiles();
                return pathList.ToList().Count==0 ? retStr : pathList.ToList()[0].Path;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_XML_QUERY, ref errMsg);
            }
            DeleteFiles();
            return retStr;
        }
        #endregion

        /// <summary>
        /// Each of these properties extracts and parses the default archive on every read; an empty
        /// result, whether from a missing node or any failure in LoadNodeData, falls back to the
        /// matching RoamingManager default.
        /// </summary>
        public static string ProjectTemplatePath
        {
            get 
            {
                var filePath = CreateConfigurator.LoadNodeData(Consts.PROJECT_TEMPLATE_PATH_NODE);
                return string.IsNullOrEmpty(filePath) ?
                                    RoamingManager.ProjectTemplateDefaultPath : filePath;
            }
        }

        public static string ProjectPath
        {
            get
            {
                var filePath = CreateConfigurator.LoadNodeData(Consts.PROJECT_PATH_NODE);
                return string.IsNullOrEmpty(filePath) ?
                                    RoamingManager.ProjectDefaultPath : filePath;
            }
        }

        public static string ReportTemplatePath
        {
            get
            {
                var filePath = CreateConfigurator.LoadNodeData(Consts.REPORT_EXCEL_TEMPLATE_PATH);
                return string.IsNullOrEmpty(filePath) ?
                                    RoamingManager.ReportTemplateDefaultPath : filePath;
            }
        }

        public static string ReportPath
        {
            get
            {
                var filePath = CreateConfigurator.LoadNodeData(Consts.REPORT_EXCEL_PATH);
                return string.IsNullOrEmpty(filePath) ?
                                    RoamingManager.ReportDefaultPath : filePath;
            }
        }

        public static string CustomizeReportPath
        {
            get 
            {
                var filePath = CreateConfigurator.LoadNodeData(Consts.REPORT_CUSTOMIZE_PATH);
                return string.IsNullOrEmpty(filePath) ?
                                    RoamingManager.CustomizeReportDefaultPath : filePath;
            }
        }

        public static string DesignDocumentTemplatePath
        {
            get
            {
                var filePath = CreateConfigurator.LoadNodeData(Consts.DESIGN_DOCUMENT_REPORTS_TEMPLATE_NODE);
                return string.IsNullOrEmpty(filePath) ?
                                    RoamingManager.DesignDocumentTemplateDefaultPath : filePath;
            }
        }

        public static string DesignDocumentPath
        {
            get
            {
                var filePath = CreateConfigurator.LoadNodeData(Consts.DESIGN_DOCUMENT_REPORTS_NODE);
                return string.IsNullOrEmpty(filePath) ?
                                    RoamingManager.DesignDocumentDefaultPath : filePath;
            }
        }

        public static string UserDefinedQueriesPath
        {
            get
            {
                var filePath = CreateConfigurator.LoadNodeData(Consts.USER_DEFINED_QUERIES);
                return string.IsNullOrEmpty(filePath) ?
                                    RoamingManager.UserQueriesDefaultFolder : filePath;
            }
        }

        public static string HubDownloadPath
        {
            get
            {
                var filePath = CreateConfigurator.LoadNodeData(Consts.HUB_DOWNLOAD_PATH);
                return string.IsNullOrEmpty(filePath) ?
                                    RoamingManager.UserHubDownloadsDefaultFolder : filePath;
            }
        }

        /// <summary>
        /// Template projects read ProjectTemplatePath, all others ProjectPath; each call extracts
        /// the archive once.
        /// </summary>
        public static string GetProjectRelevantsPath(bool bTemplateProj= false)
        {
            return bTemplateProj ? ProjectTemplatePath : ProjectPath;
        }
    }
}//end of namespace Solbetia.RoamingProfilesConfigurator
