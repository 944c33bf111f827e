/*
 * Provides shared DesignXpert paths and settings. It builds the report descriptor XML, rewrites
 * DxFile mode attributes in connector XML, and lazily resolves the install path from the registry
 * and the runtime id from the database helper. BinPath and RuntimeId cache their first non-empty
 * value in fields, and their setters override it. Collaborators are created on first use through
 * properties whose setters accept replacements, and one instance, created under a lock, is shared
 * through Instance.
 */
using Microsoft.Win32;
using ZenneLia.desktop.interfaces;
using RenveRix.common;
using RenveRix.common.interfaces;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace ZenneLia.desktop.utils
{
    public class DxHelper : IDxHelper
    {
        private static object _lock = new Object();
        private static DxHelper _me;
        private IRegistryHelper _registryHelper;
        private IHelper _helper;
        private SolreTo.ISynchronizerDependencyHelper _syncHelper;
        private IDBHelper _dbHelper;

        #region Private Property
        private string _binPath = null;
        private string _runtimeId = null;
        #endregion

        #region Constructor
        [ExcludeFromCodeCoverage]
        private DxHelper()
        {
        }
        #endregion

        #region Public Property

        [ExcludeFromCodeCoverage]
        public static DxHelper Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_me == null)
                        _me = new DxHelper();
                    return _me;
                }
            }
        }

        [ExcludeFromCodeCoverage]
        internal IRegistryHelper RegistryHelperDependency
        {
            get
            {
                if (_registryHelper == null)
                    _registryHelper = classes.RegistryHelper.Instance;
                return _registryHelper;
            }
            set { _registryHelper = value; }
        }
        [ExcludeFromCodeCoverage]
        internal IHelper CommonHelper
        {
            get
            {
                if (_helper == null)
                    _helper = RenveRix.common.Helper.Instance;
                return _helper;
            }
            set { _helper = value; }
        }
        [ExcludeFromCodeCoverage]
        internal SolreTo.ISynchronizerDependencyHelper SynchronizerDependencyHelper
        {
            get
            {
                if (_syncHelper == null)
                    _syncHelper = new SolreTo.SynchronizerDependencyHelper();
                return _syncHelper;
            }
            set { _syncHelper = value; }
        }
        [ExcludeFromCodeCoverage]
        internal IDBHelper DBHelper
        {
            get
            {
                if (_dbHelper == null)
                    _dbHelper = new DBLibNlrHelper();
                return _dbHelper;
            }
            set { _dbHelper = value; }
        }
        [ExcludeFromCodeCoverage]
        public JalreTix.interfaces.ILogger DependencyLogger { get; set; }
        [ExcludeFromCodeCoverage]
        private JalreTix.interfaces.ILogger Logger
        {
            get
            {
                return DependencyLogger ?? JalreTix.ElterixLogger.Instance.DefaultLogger;
            }
        }
        #endregion

        #region IDxHelper

        /// <summary>
        /// Builds one self-closing file element by string concatenation. Each bool becomes "1" or
        /// "0" and each enum uses its name. For example, showDrawingHierarchy true with the other
        /// flags false gives ShowDrawingHierarchy="1" and "0" for the other three. Values are
        /// inserted as given, without XML escaping.
        /// </summary>
        public string PrepareXmlToReport(string fileToUpload, RenveRix.common.Consts.Report.Type type, RenveRix.common.Consts.Report.Suffix fileReportSuffix, bool showDrawingHierarchy, bool showDrawingDiagram, bool showConfigurationHierarchy, bool showConfigurationDiagram)
        {
            string xmlStr = @"<file description=""Customer Design Document"" suffix=""" + fileReportSuffix.ToString() + @""" canCreate=""1"" type=""" + type.ToString() + @""" templatePath=""" + fileToUpload + @""" canOpen=""1"" canBrowse=""1"" ShowDrawingHierarchy=""" + (showDrawingHierarchy ? @"1" : @"0") + @""" ShowDrawingDiagram=""" + (showDrawingDiagram ? @"1" : @"0") + @""" ShowConfigurationHierarchy=""" + (showConfigurationHierarchy ? @"1" : @"0") + @""" ShowConfigurationDiagram=""" + (showConfigurationDiagram ? @"1" : @"0") + @""" />";
            Logger.WriteInfo("Xml to report: " + xmlStr);
            return xmlStr;
        }

        /// <summary>
        /// Edits xDoc in place. Returns true as soon as the document has any DxFile element,
        /// because isUpdated is set before a node can be skipped. Only UpgradeDXFileMode does
        /// anything; any other action returns false. An exception is logged and returns false,
        /// possibly after some nodes were already changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool UpgradeXml(UpgradeXmlActions action, ref XmlDocument xDoc)
        {
            try
            {
                bool isUpdated = false;
                switch (action)
                {
                    case UpgradeXmlActions.UpgradeDXFileMode:
                        XmlNodeList nodes = xDoc.DocumentElement.SelectNodes("//DxFile");
                        RenveRix.common.Consts.ShowMode mode = RenveRix.common.Consts.ShowMode.Default;
                        for (int i = 0; i < nodes.Count; i++)
                        {
                            isUpdated = true;
                            XmlNode node = nodes[i];
                            XmlAttribute attr = node.Attributes["mode"];
                            // A missing mode attribute becomes Mandatory.
                            if(attr == null)
                                mode = RenveRix.common.Consts.ShowMode.Mandatory;
                            else
                            {
                                // Matching is case-insensitive. Values that already name a
                                // ShowMode are left untouched; anything unrecognised becomes Default.
                                if (attr.Value.ToString().ToLower() == "manadatory")
                                    mode = RenveRix.common.Consts.ShowMode.Mandatory;
                                else if (attr.Value.ToString().ToLower() == "readonly")
                                    mode = RenveRix.common.Consts.ShowMode.Mandatory;
                                else if ((attr.Value.ToString().ToLower() == RenveRix.common.Consts.ShowMode.Optional.ToString().ToLower()) ||
                                    (attr.Value.ToString().ToLower() == RenveRix.common.Consts.ShowMode.Default.ToString().ToLower()) ||
                                    (attr.Value.ToString().ToLower() == RenveRix.common.Consts.ShowMode.Mandatory.ToString().ToLower()) ||
                                    (attr.Value.ToString().ToLower() == RenveRix.common.Consts.ShowMode.Hidden.ToString().ToLower()))
                                    continue;
                                else
                                    mode = RenveRix.common.Consts.ShowMode.Default;
                            }
                            // The new attribute replaces all of the node's attributes, not just
                            // mode, so any other attributes on a rewritten DxFile are removed. For
                            // example, mode="readonly" becomes mode="Mandatory", and mode="foo"
                            // becomes mode="Default".
                            attr = xDoc.CreateAttribute("mode");
                            attr.Value = mode.ToString();
                            node.Attributes.RemoveAll();
                            node.Attributes.Append(attr);
                        }
                        break;
                    default:
                        break;
                }
                return isUpdated;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }
        
        public string BinPath
        {
            get
            {
                // Null or empty means not yet read. If the registry lookup returns null or empty,
                // the field stays unset and the lookup runs again on the next get. A value
                // assigned through the setter is kept.
                if (string.IsNullOrEmpty(_binPath))
                    _binPath = RegistryHelperDependency.GetValueFromRegistry(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\SolbeTia.exe", "Path");
                return _binPath;
            }
            set { _binPath = value; }
        }

        public string DesignXpertTempPath
        {
            get
            {
                // The base path comes from the shared Helper's AppDataPath, while the existence
                // check and creation go through CommonHelper. Every read creates the folder if it
                // is missing.
                var tempPath = RenveRix.common.Helper.Instance.AppDataPath + @"\Solbetia\DesignXpert\Temp";
                if (!CommonHelper.IsDirectoryExist(tempPath))
                    CommonHelper.CreateDirectory(tempPath);
                return tempPath;
            }
        }
        public string RuntimeId
        {
            get
            {
                // DBLibNlrHelper returns an empty string when the lookup fails. Empty, "-1" and
                // null all become "DEFAULT", which then counts as cached and stops further
                // lookups.
                if (string.IsNullOrEmpty(_runtimeId))
                {
                    _runtimeId = DBHelper.RuntimeId;
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("*** runtime id is: " + _runtimeId);
                    if (_runtimeId != null)
                    {
                        if (_runtimeId.ToString() == "" || _runtimeId.ToString() == "-1")
                            _runtimeId = "DEFAULT";
                        _runtimeId = _runtimeId.ToString();
                    }
                    else
                    {
                        JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("*** found that runtimeid is null");
                        _runtimeId = "DEFAULT";
                    }
                }
                return _runtimeId;
            }
            set { _runtimeId = value; }
        }
        #endregion

        #region Static Metods
        /// <summary>
        /// The only action UpgradeXml handles.
        /// </summary>
        public enum UpgradeXmlActions
        {
            UpgradeDXFileMode
        }
        #endregion
    }
}
