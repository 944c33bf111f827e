/*
 * Loads a saved system XML configuration into the Salesforce customizer screens and keeps
 * per-object mapping state while the user edits it. Xml2Customizer records the XML path and then
 * fills the general settings, synchronization attributes, attachments and advanced screens in
 * turn, and finally reads the stored password. Attribute mappings for each Salesforce base object
 * are built on demand from the XML and the live Salesforce schema into a cache, and the sync
 * attributes screen writes back to that cache. DX attributes that are not in the project are
 * tracked as added on the fly. Custom line-item mappings are held per base object and related
 * object, checked against Salesforce, and can be added, queried or removed by the screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using QuaraVo.ui.customizer;
using RenveRix.common.xml;
using JalreTix;
using System.IO;
using RenveRix.common;
using System.Windows.Forms;
using SalesforceConnector;
using SalesforceConnector.SalesforceWebService;
using Consts = RenveRix.common.Consts;


namespace SalesforceConnectorDesktopUtils.Customizer
{
    /// <summary>
    /// Holds the customizer's working state between screens: the attribute-to-group map, the
    /// per-object mapping cache, custom line-item info and static field files. Most members read or
    /// write the screens reached through FormCustomizer.
    /// </summary>
    public class CustomizerDataManager : DataManagerBase
    {
        /// <summary>
        /// Declares only AddMandatoryItems. This class does not refer to the interface type
        /// anywhere else; it calls a method of the same name on the sync attributes screen
        /// directly.
        /// </summary>
        public interface ISyncFromSalesforceToDesignXpert
        {
            void AddMandatoryItems(string sfBaseObjectName);
        }

        /// <summary>
        /// Holds the password in decrypted form after GetCurrentPasswordFromXml has run. It starts
        /// as an empty string, so it is never null before the first load.
        /// </summary>
        private string _password = "";
        public override string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// Mapping cache for one base object. DX2SF maps a DX attribute name to the Salesforce
        /// field labels it updates. SF2DX maps a Salesforce field label to the DX attributes it
        /// fills. Both use field labels, not field API names, because that is what the grids
        /// display.
        /// </summary>
        public class BaseObjectInfo
        {
            public string Name;
            /// <summary>
            /// One DX attribute can map to several Salesforce fields, which is why each value is a
            /// list.
            /// </summary>
            public Dictionary<string, List<string>> DX2SF = new Dictionary<string, List<string>>();
            public Dictionary<string, List<string>> SF2DX = new Dictionary<string, List<string>>();
        }

        public CustomizerDataManager(string systemXmlPath) : base(systemXmlPath)
        {

        }

        /// <summary>
        /// Keyed by base object name. Entries come from the XML through LoadBaseObjectInfoFromXml,
        /// or from the screen through PersistCurrentSynchAttributesObjectData. Init clears this
        /// cache each time the XML is reloaded.
        /// </summary>
        private Dictionary<string, BaseObjectInfo> _baseObjectsInfo = new Dictionary<string, BaseObjectInfo>();
        /// <summary>
        /// Maps a DX attribute name to its group. Attributes found only in mappings are stored
        /// under the group "SFDC". The first group recorded for an attribute is kept, and Init does
        /// not clear this map.
        /// </summary>
        private Dictionary<string, string> _attributesInTheProject = new Dictionary<string, string>();
        /// <summary>
        /// Key and value are both the attribute name; the map is used as a set of attributes added
        /// outside the project.
        /// </summary>
        private Dictionary<string, string> _attributesAddedOnTheFly = new Dictionary<string, string>();
        /// <summary>
        /// Returns the live dictionary, so callers see later additions, and any change a caller
        /// makes alters this manager's state.
        /// </summary>
        public Dictionary<string, string> AttributesGroupOnTheFly
        {
            get {
                return _attributesAddedOnTheFly;
            }
        }

        /// <summary>
        /// The path must be stored first because each loader reads _sysXmlPath. The loaders run in
        /// a fixed order. The sync attributes step calls Init, which resets the mapping cache
        /// before any object is loaded. An exception in one step stops the steps after it.
        /// </summary>
        public override void Xml2Customizer(string sysXmlPath)
        {
            _sysXmlPath = sysXmlPath;
            UpdateGeneralSettingsScreenFromXml();
            UpdateSynchAttributesScreenFromXml();
            UpdateAttachmentsScreenFromXml();
            UpdateAdvancedScreenFromXml();
            GetCurrentPasswordFromXml();
        }

        /// <summary>
        /// Loads the XML a second time and looks for a "password" element directly under the root.
        /// When the element is absent, Password keeps its current value.
        /// </summary>
        private void GetCurrentPasswordFromXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(_sysXmlPath);
            XmlNode passwordNode = doc.DocumentElement.SelectSingleNode("password");
            if (passwordNode != null)
            {
                // The stored value is encrypted, so it is decrypted before being kept in Password.
                Password = Helper.Instance.Decrypt(passwordNode.Attributes["value"].Value.ToString());
            }
        }

        /// <summary>
        /// Fills the general settings screen. It selects the environment, moves the configured
        /// storages from the available list to the selected list, and loads the AmazonS3 and FTP
        /// settings for those storages. Any exception is logged and then rethrown to
        /// Xml2Customizer.
        /// </summary>
        private void UpdateGeneralSettingsScreenFromXml()
        {
            try {      
                ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - populate customizer from xml");
                // The environment is chosen from the target URL. A URL containing
                // "test.salesforce.com" in any letter case means Sandbox, and every other URL
                // means Production.
                if (FormCustomizer.GetCRMXmlObject(_sysXmlPath).TargetUrl.ToLower().IndexOf("test.salesforce.com") >= 0) {
                    FormCustomizer.GeneralSettingsScreen.SalesforceEnvironment = SalesforceConsts.SfEnvironment.Sandbox;
                }
                else {
                    FormCustomizer.GeneralSettingsScreen.SalesforceEnvironment = SalesforceConsts.SfEnvironment.Production;
                }
                FormCustomizer.GeneralSettingsScreen.InteractiveSynchronization = FormCustomizer.GetCRMXmlObject(_sysXmlPath).InteractiveSynchronization;
                ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Salesforce Environment is " + FormCustomizer.GeneralSettingsScreen.SalesforceEnvironment.ToString());

                // The attachment storages come from a sorted dictionary, so the selected list is
                // filled in key order.
                SortedDictionary<string, SalesforceXml.AttachObject> attachments = new SalesforceXml(FormCustomizerBase.Context.SystemXmlPath).Attachments;
                FormCustomizer.GeneralSettingsScreen.ListBoxSelectedStorages.Items.Clear();
                foreach (string key in attachments.Keys)
                {
                    FormCustomizer.GeneralSettingsScreen.ListBoxSelectedStorages.Items.Add(key);
                }

                // check consistency:
                Dictionary<string, string> d = new Dictionary<string, string>();
                // The available names are copied into a separate dictionary first, because
                // removing items from Items while enumerating it would throw. The copy also
                // requires each available name to appear only once, since Add rejects duplicates.
                foreach (string item in FormCustomizer.GeneralSettingsScreen.ListBoxAvailableStorages.Items)
                {
                    d.Add(item, item);
                }
                foreach (string key in d.Keys)
                {
                    if (attachments.ContainsKey(key.ToString()))
                    {
                        FormCustomizer.GeneralSettingsScreen.ListBoxAvailableStorages.Items.Remove(key);
                    }
                }
                // The first storage is selected only when at least one was loaded from the XML.
                if (FormCustomizer.GeneralSettingsScreen.ListBoxSelectedStorages.Items.Count > 0)
                {
                    FormCustomizer.GeneralSettingsScreen.ListBoxSelectedStorages.SelectedIndex = 0;
                }
                // Storage names are compared case-insensitively against the known storage enum
                // names. Names that match none of them are ignored.
                for (int i_Storage = 0; i_Storage < FormCustomizer.GeneralSettingsScreen.ListBoxSelectedStorages.Items.Count; i_Storage++)
                {
                    string storageName = FormCustomizer.GeneralSettingsScreen.ListBoxSelectedStorages.Items[i_Storage].ToString();
                    if (storageName.ToLower() == SalesforceConsts.Storages.Salesforce.ToString().ToLower())
                    {
                        // The Salesforce storage needs no extra settings, so this branch only
                        // logs.
                        ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Storage is " + FormCustomizer.GeneralSettingsScreen.Storage.ToString());
                    }
                    else if (storageName.ToLower() == SalesforceConsts.Storages.AmazonS3.ToString().ToLower())
                    {
                        FormCustomizer.GeneralSettingsScreen.AmazonS3Storage.AccessKey = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.AmazonS3.ToString()).AmazonAccessKey;
                        FormCustomizer.GeneralSettingsScreen.AmazonS3Storage.SecretKey = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.AmazonS3.ToString()).AmazonSecretKey;
                        FormCustomizer.GeneralSettingsScreen.AmazonS3Storage.BucketName = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.AmazonS3.ToString()).AmazonBucketName;
                        // The secret key is masked in the log; the access key and the bucket name
                        // are written in clear.
                        ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - AmazonS3 data:\n"
                        + "AccessKey - " + FormCustomizer.GeneralSettingsScreen.AmazonS3Storage.AccessKey + "\n"
                        + "SecretKey - " + "*****" + "\n"
                        + "BucketName - " + FormCustomizer.GeneralSettingsScreen.AmazonS3Storage.BucketName);
                    }
                    else if (storageName.ToLower() == SalesforceConsts.Storages.FTP.ToString().ToLower())
                    {
                        FormCustomizer.GeneralSettingsScreen.FTPStorage.Host = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.FTP.ToString()).Host;
                        string username = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.FTP.ToString()).FTPUsername;
                        string password = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.FTP.ToString()).FTPPassword;
                        // The FTP credentials are stored encrypted. If decryption yields null or
                        // empty, the raw stored text is used instead. For example, a plain-text
                        // username that fails to decrypt is still shown as written.
                        username = Helper.Instance.Decrypt(username);
                        if (string.IsNullOrEmpty(username))
                        {
                            username = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.FTP.ToString()).FTPUsername;
                        }
                        password = Helper.Instance.Decrypt(password);
                        if (string.IsNullOrEmpty(password))
                        {
                            password = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.FTP.ToString()).FTPPassword;
                        }
                        FormCustomizer.GeneralSettingsScreen.FTPStorage.Username = username;
                        FormCustomizer.GeneralSettingsScreen.FTPStorage.Password = password;
                        // The re-entered password field is filled with the same value, so a loaded
                        // configuration passes the screen's confirmation as it is.
                        FormCustomizer.GeneralSettingsScreen.FTPStorage.ReEnteredPassword = password;
                        FormCustomizer.GeneralSettingsScreen.FTPStorage.Folder = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.FTP.ToString()).FTPFolder;
                        // An empty FTP type in the XML falls back to plain FTP.
                        if (!string.IsNullOrEmpty(FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.FTP.ToString()).FTPType))
                        {
                            FormCustomizer.GeneralSettingsScreen.FTPStorage.FtpType = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.FTP.ToString()).FTPType;
                        }
                        else
                        {
                            FormCustomizer.GeneralSettingsScreen.FTPStorage.FtpType = Consts.FtpType.FTP.ToString();
                        }
                        FormCustomizer.GeneralSettingsScreen.FTPStorage.DownloadURL = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.FTP.ToString()).FTPDownloadURL;
                        FormCustomizer.GeneralSettingsScreen.FTPStorage.AlternativeAliasPath = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetAttach(SalesforceConsts.Storages.FTP.ToString()).FTPAlternativeAliasPath;
                        ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - FTP data:\n"
                        + "Host - " + FormCustomizer.GeneralSettingsScreen.FTPStorage.Host + "\n"
                        + "Username - " + FormCustomizer.GeneralSettingsScreen.FTPStorage.Username + "\n"
                        + "Password - " + "*****" + "\n"
                        + "Folder - " + FormCustomizer.GeneralSettingsScreen.FTPStorage.Folder + "\n"
                        + "Alias - " + FormCustomizer.GeneralSettingsScreen.FTPStorage.AlternativeAliasPath);
                    }
                }
                FormCustomizer.GeneralSettingsScreen.LandingPage = FormCustomizer.GetSalesforceXml(_sysXmlPath).UrlLandingPage;
                // Maximum upload size comes from the CRM XML object. UpdateSummaryScreen later
                // shows it with an " MB." suffix.
                FormCustomizer.GeneralSettingsScreen.MaxFileSize = FormCustomizer.GetCRMXmlObject(_sysXmlPath).MaxUploadFileSize;
            }
            catch (Exception x) {
                ElterixLogger.Instance.DefaultLogger.WriteError(x);
                throw;
            }
        }

        /// <summary>
        /// Builds the attribute-to-group map from the project's groups. An attribute that appears
        /// in several groups keeps the first group met. Clearing _baseObjectsInfo forces each
        /// object's mappings to be rebuilt from the XML the next time it is opened.
        /// </summary>
        private void Init()
        {
            Dictionary<string, List<string>> dx = new Dictionary<string, List<string>>();
            dx = FormCustomizerBase.Context.Project.GetGroupsPerAttributes();
            foreach (string group in dx.Keys)
            {
                foreach (string attribute in dx[group])
                {
                    if (!_attributesInTheProject.ContainsKey(attribute))
                    {
                        _attributesInTheProject.Add(attribute, group);
                    }
                }
            }
            _baseObjectsInfo.Clear();
        }

        /// <summary>
        /// Builds a BaseObjectInfo for one base object from its XML mappings and caches it. Nothing
        /// is cached when Salesforce does not support the object or when the XML has no entry for
        /// it; callers detect this by checking the cache again. The object must not already be
        /// cached, because the final Add throws on a duplicate key.
        /// </summary>
        public void LoadBaseObjectInfoFromXml(string baseObject)
        {
            if (!(FormCustomizer.CRM.CRMUnderlineObject as SalesforceConnector.SalesforceCore).ObjectsManager.CheckObjectTypeExist(baseObject))
            {
                ElterixLogger.Instance.DefaultLogger.WriteWarning(String.Format("Base object {0} is not supported in Salesforce.", baseObject));
                return;
            }
            Dictionary<string, CRMXml.BaseObject> d = new CRMXml(FormCustomizerBase.Context.SystemXmlPath).AllBaseObjects;
            if (!d.ContainsKey(baseObject))
            {
                return;
            }

            // The Salesforce field list supplies the labels stored in the cache and is used to
            // drop mappings whose fields no longer exist.
            SortedDictionary<string, SfFieldInfo> sfFields = (FormCustomizer.CRM.CRMUnderlineObject as SalesforceConnector.SalesforceCore).ObjectsManager.GetObjectFields(baseObject);

            BaseObjectInfo x = new BaseObjectInfo();
            CRMXml.BaseObject bo_xml = d[baseObject];
            x.Name = bo_xml.Name;

            DxToRepository dx2rep = bo_xml.DxToRepository;
            foreach (DxToSystem.DXFile dxFile in dx2rep.DxFiles)
            {
                // Only hidden files that use Calc Attribute with Action UpdateField are
                // treated as field mappings. All other DX files belong to the attachments or
                // advanced screens.
                if (dxFile.Hidden && dxFile.Mapping.Calc == Consts.Xml.Calc.Attribute && dxFile.Mapping.Action == Consts.Xml.Action.UpdateField)
                {
                    // Static-source mappings have no DX attribute behind them. They are collected
                    // in StaticFields instead of the grid mapping, and are appended again each
                    // time this method runs for the object.
                    if (dxFile.Mapping.SourceObjectName == "Static")
                    {
                        {
                            if (!StaticFields.ContainsKey(baseObject))
                            {
                                StaticFields.Add(baseObject, new List<DxToSystem.DXFile>());
                            }
                            StaticFields[baseObject].Add(dxFile);
                        }
                    }
                    else
                    {
                        // The lookup key is qualified with the target object when one is set. For
                        // example, target object "Account" with field "Name" gives "Account.Name";
                        // with no target object the key is just "Name".
                        string f = dxFile.Mapping.TargetField;
                        if (!string.IsNullOrEmpty(dxFile.Mapping.TargetObjectName))
                        {
                            f = dxFile.Mapping.TargetObjectName + "." + f;
                        }
                        // A target field missing from Salesforce is logged and left out of DX2SF.
                        // The rest of the mappings still load.
                        if (!sfFields.ContainsKey(f))
                        {
                            ElterixLogger.Instance.DefaultLogger.WriteError(String.Format("DX attribute '{0}' is missing in the project.", dxFile.Mapping.TargetField));
                        }
                        else
                        {
                            string leg_field = sfFields[f].Label;
                            if (!x.DX2SF.ContainsKey(dxFile.Mapping.SourceObjectName)) { x.DX2SF.Add(dxFile.Mapping.SourceObjectName, new List<string>()); }
                            x.DX2SF[dxFile.Mapping.SourceObjectName].Add(leg_field);
                        }
                    }
                }
            }

            // Field names are taken from the comma-separated source SQL, and the i-th name pairs
            // with the i-th mapping object. For example, "Name, Amount" splits into "Name" and "
            // Amount", and Trim reduces the second to "Amount". The list must have at least as
            // many names as there are mapping objects.
            string[] SF_REQ_FIELDS_NAMES = bo_xml.RepositoryToDX.RequestString.SourceSQL.Split(',');
            Dictionary<string, string> mandatory = SynchAttributesUserControl.GetMandatoryFields(baseObject, _sysXmlPath, (FormCustomizer.CRM.CRMUnderlineObject as SalesforceConnector.SalesforceCore));
            for (int i = 0; i < bo_xml.RepositoryToDX.MappingObjects.Count; i++)
            {
                RepositoryToDX.ObjectMapping m = bo_xml.RepositoryToDX.MappingObjects[i];
                string sfFieldName = SF_REQ_FIELDS_NAMES[i].Trim();

                // A mapping that matches a mandatory field exactly is skipped here. The screen
                // adds mandatory rows itself through AddMandatoryItems, so loading the mapping
                // would add it a second time.
                if (mandatory.ContainsKey(sfFieldName))
                {
                    if (mandatory[sfFieldName] == m.TargetAttributeName)
                    {
                        continue;
                    }
                }

                if (!sfFields.ContainsKey(sfFieldName))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(String.Format("Salesforce field '{0}' is missing in Salesforce.", sfFieldName));
                }
                else
                {
                    // SF2DX is keyed by the field label, so two fields with the same label share
                    // one list.
                    if (!x.SF2DX.ContainsKey(sfFields[sfFieldName].Label)) { x.SF2DX.Add(sfFields[sfFieldName].Label, new List<string>()); }
                    x.SF2DX[sfFields[sfFieldName].Label].Add(m.TargetAttributeName);
                }
            }

            _baseObjectsInfo.Add(baseObject, x);
        }


        /// <summary>
        /// Resets the caches through Init and lists every base object in the XML as selected. It
        /// then clears both list selections and the current object name, so no object is loaded
        /// into the grids until the user picks one.
        /// </summary>
        private void UpdateSynchAttributesScreenFromXml()
        {
            Init();
            Dictionary<string, string> peers = new Dictionary<string, string>();
            foreach (string item in FormCustomizer.GetCRMXmlObject(_sysXmlPath).AllBaseObjects.Keys)
            {
                peers.Add(item, item);
            }
            FormCustomizer.SyncAttributesScreen.InitSelectedObjects(peers);

            FormCustomizer.SyncAttributesScreen.ListBoxSelectedObjects.SelectedIndex = -1;
            FormCustomizer.SyncAttributesScreen.ListBoxAvailableObjects.SelectedIndex = -1;

            FormCustomizer.SyncAttributesScreen.ListBoxSelectedObjects.SelectedItem = "";
            CurrentSyncAttrScrrenSelectedObject = "";
        }

        public string CurrentSyncAttrScrrenSelectedObject = "";
        /// <summary>
        /// Shows one base object in the sync attributes grids. The grids are cleared and set up,
        /// the mandatory rows are added, and the object's cached mappings are then added, loading
        /// them from the XML on first use. The wait cursor is restored in finally, including on the
        /// early return and when an exception is thrown.
        /// </summary>
        public void LoadObjectIntoSyncAttributesScreen(string baseObjectName)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                FormCustomizer.SyncAttributesScreen.Clear();

                FormCustomizer.SyncAttributesScreen.ListBoxSelectedObjects.SelectedItem = baseObjectName;
                CurrentSyncAttrScrrenSelectedObject = baseObjectName;


                FormCustomizer.SyncAttributesScreen.InitGridsColumns(baseObjectName);
                FormCustomizer.SyncAttributesScreen.AddMandatoryItems(baseObjectName);
                SortedDictionary<string, SfFieldInfo> sfFields = (FormCustomizer.CRM.CRMUnderlineObject as SalesforceConnector.SalesforceCore).ObjectsManager.GetObjectFields(baseObjectName);

                BaseObjectInfo x = null;

                if (!_baseObjectsInfo.ContainsKey(baseObjectName)) {
                    LoadBaseObjectInfoFromXml(baseObjectName);
                }

                // When the XML could not supply the object, the screen's current info is cached
                // under its name. Later calls then find a cache entry and do not try the XML
                // again. The grids are left holding only the mandatory rows.
                if (!_baseObjectsInfo.ContainsKey(baseObjectName))
                {
                    x = FormCustomizer.SyncAttributesScreen.CurrentBaseObjectInfo;
                    _baseObjectsInfo.Add(baseObjectName, x);
                    return;
                }
                x = _baseObjectsInfo[baseObjectName];

                foreach (string dx_attr in x.DX2SF.Keys)
                {
                    foreach (string sf_attr in x.DX2SF[dx_attr])
                    {
                        // Mapped attributes that are unknown to the project are recorded with the
                        // group "SFDC" and marked as added on the fly. This keeps the group lookup
                        // in the next line from throwing.
                        if (!_attributesInTheProject.ContainsKey(dx_attr))
                        {
                            _attributesInTheProject.Add(dx_attr, "SFDC");
                            if (!_attributesAddedOnTheFly.ContainsKey(dx_attr)) _attributesAddedOnTheFly.Add(dx_attr, dx_attr);
                        }
                        FormCustomizer.SyncAttributesScreen.AddItemToGrid(SalesforceConsts.Customizer.SynchDirection.DesignXpertToSalesforce, dx_attr, _attributesInTheProject[dx_attr], sf_attr, "");
                    }
                }

                // Rows for the Salesforce-to-DX direction are added after the DX-to-Salesforce
                // rows, using the same on-the-fly handling.
                foreach (string sf_attr in x.SF2DX.Keys)
                {
                    foreach (string dx_attr in x.SF2DX[sf_attr])
                    {
                        if (!_attributesInTheProject.ContainsKey(dx_attr))
                        {
                            _attributesInTheProject.Add(dx_attr, "SFDC");
                            if (!_attributesAddedOnTheFly.ContainsKey(dx_attr)) _attributesAddedOnTheFly.Add(dx_attr, dx_attr);
                        }

                        FormCustomizer.SyncAttributesScreen.AddItemToGrid(SalesforceConsts.Customizer.SynchDirection.SalesforceToDesignXpert, dx_attr, _attributesInTheProject[dx_attr], sf_attr, "");
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns true only for an exact, case-sensitive match among the attributes added on the
        /// fly, whether they were added through AddNewDxAttribute or while loading an object.
        /// </summary>
        public bool IsDxAttributeAddedOntheFly(string attrName)
        {
            foreach (string item in _attributesAddedOnTheFly.Keys)
            {
                if (item == attrName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the attachments screen from the default base object only. The DX files of other
        /// base objects are not read here.
        /// </summary>
        private void UpdateAttachmentsScreenFromXml()
        {
            FormCustomizer.AttachmentsScreen.InitStoragesLists();

            foreach (DxToSystem.DXFile dxFile in FormCustomizer.GetCRMXmlObject(_sysXmlPath).DefaultBaseObject.DxToRepository.DxFiles)
            {
                // Project and ConfigSets files each fill their own section. Any other file that
                // matches (RunReport, or Action UpdateField) is listed as an attachment, unless it uses
                // UpdateObject, which belongs to the custom line-item mappings.
                if (
                    dxFile.Mapping.Calc == Consts.Xml.Calc.ProjectFile ||
                    dxFile.Mapping.Calc == Consts.Xml.Calc.ConfigSets ||
                    dxFile.Mapping.Calc == Consts.Xml.Calc.RunReport ||
                    dxFile.Mapping.Action == Consts.Xml.Action.UpdateField
                   )
                {
                    if (dxFile.Mapping.Calc == Consts.Xml.Calc.ProjectFile)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Include project file");
                        FormCustomizer.AttachmentsScreen.IncludeProjectFile = true;
                        FormCustomizer.AttachmentsScreen.ProjectFileMode = dxFile.ShowMode;
                        FormCustomizer.AttachmentsScreen.ProjectFileStorage = dxFile.Mapping.Storage;
                        // The project file entry must have an option keyed "Project File", and the
                        // ConfigSets entry one keyed "ConfigSets"; otherwise the dictionary lookup
                        // throws.
                        FormCustomizer.AttachmentsScreen.ProjectFileDescription = dxFile.Options["Project File"].Description;
                    }
                    else if (dxFile.Mapping.Calc == Consts.Xml.Calc.ConfigSets)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Include ConfigSets");
                        FormCustomizer.AttachmentsScreen.IncludeConfigSetFile = true;
                        FormCustomizer.AttachmentsScreen.ConfigSetsFileMode = dxFile.ShowMode;
                        FormCustomizer.AttachmentsScreen.ConfigSetFileStorage = dxFile.Mapping.Storage;
                        FormCustomizer.AttachmentsScreen.ConfigSetFileDescription = dxFile.Options["ConfigSets"].Description;
                    }
                    else
                    {
                        // Each option of a matching file becomes its own attachment row. All of
                        // them share the file's storage and show mode, and a Mandatory show mode
                        // is logged as IsMandatory.
                        foreach (DxToSystem.DXFile.Option option in dxFile.Options.Values)
                        {
                            if (dxFile.Mapping.Action != Consts.Xml.Action.UpdateObject)
                            {
                                FormCustomizer.AttachmentsScreen.AddAttachment(option.Template, option.OutputReportName, option.Description, dxFile.Mapping.Storage, dxFile.ShowMode);
                                ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Add attachment:\n" +
                                  "Template - " + option.Template + "\n" +
                                  "OutputReportName - " + option.OutputReportName + "\n" +
                                  "Description - " + option.Description + "\n" +
                                  "Storage - " + dxFile.Mapping.Storage + "\n" +
                                  "IsMandatory - " + (dxFile.ShowMode == Consts.ShowMode.Mandatory).ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers an attribute created in the customizer. An attribute already in the project
        /// keeps its existing group, and calling this twice has no further effect.
        /// </summary>
        public void AddNewDxAttribute(String attr, String group)
        {
            if (!this._attributesInTheProject.ContainsKey(attr))
            {
                this._attributesInTheProject.Add(attr, group);
            }

            if (!this._attributesAddedOnTheFly.ContainsKey(attr))
            {
                this._attributesAddedOnTheFly.Add(attr, attr);
            }
        }

        /// <summary>
        /// Outer key is the Salesforce base object; inner key is the related object that receives
        /// the line items. UpdateAdvancedScreenFromXml replaces the whole map.
        /// </summary>
        private Dictionary<string, Dictionary<string, CustomLineItemInfo>> _sfObjectPerCustomLineItemsInfo = new Dictionary<string, Dictionary<string, CustomLineItemInfo>>();

        /// <summary>
        /// Describes one custom line-item mapping: the report file that supplies the rows, the base
        /// and related Salesforce objects, the column holding the catalog number, and a map from
        /// report field to Salesforce field.
        /// </summary>
        public class CustomLineItemInfo
        {
            public string ReportFilePath = "";
            public string SfBaseObject = "";
            public string SfRelatedObject = "";
            public string LineItemCatalogNumberColumnName = "";

            private Dictionary<string, string> _mapping = new Dictionary<string, string>();
            public Dictionary<string, string> Mapping
            {
                get
                {
                    return _mapping;
                }
            }

            /// <summary>
            /// The first mapping added for a report field wins; later calls for the same field are
            /// ignored.
            /// </summary>
            public void AddToMapping(string excelField, string sfField)
            {
                if (!_mapping.ContainsKey(excelField))
                {
                    _mapping.Add(excelField, sfField);
                }
            }
        }

        /// <summary>
        /// Rebuilds the custom line-item map from every base object's DX files in the XML, then
        /// loads the line items sync mode into the advanced screen and refreshes it.
        /// </summary>
        private void UpdateAdvancedScreenFromXml()
        {
            _sfObjectPerCustomLineItemsInfo = new Dictionary<string, Dictionary<string, CustomLineItemInfo>>();
            foreach (string baseObjKey in FormCustomizer.GetCRMXmlObject(_sysXmlPath).AllBaseObjects.Keys)
            {
                foreach (DxToSystem.DXFile dxFile in FormCustomizer.GetCRMXmlObject(_sysXmlPath).GetBaseObject(baseObjKey).DxToRepository.DxFiles)
                {
                    string targetObjName = dxFile.Mapping.TargetObjectName;
                    // Only UpdateObject report files with a related target object define custom
                    // line items.
                    if (dxFile.Mapping.Calc == Consts.Xml.Calc.RunReport &&
                        dxFile.Mapping.Action == Consts.Xml.Action.UpdateObject &&
                        !string.IsNullOrEmpty(targetObjName))
                    {
                        SalesforceXml.CustomObject customObjInXml = FormCustomizer.GetSalesforceXml(_sysXmlPath).GetCustomObject(baseObjKey, targetObjName);

                        string sfBase = baseObjKey;
                        string sfRel = targetObjName;
                        if (!_sfObjectPerCustomLineItemsInfo.ContainsKey(sfBase))
                        {
                            _sfObjectPerCustomLineItemsInfo.Add(sfBase, new Dictionary<string, CustomLineItemInfo>());
                        }
                        Dictionary<string, CustomLineItemInfo> d2 = _sfObjectPerCustomLineItemsInfo[sfBase];
                        CustomLineItemInfo object_Line_Info_obj = null;

                        if (!d2.ContainsKey(sfRel))
                        {
                            d2.Add(sfRel, new CustomLineItemInfo());
                        }
                        object_Line_Info_obj = d2[sfRel];
                        object_Line_Info_obj.SfBaseObject = sfBase;
                        object_Line_Info_obj.SfRelatedObject = sfRel;
                        object_Line_Info_obj.LineItemCatalogNumberColumnName = customObjInXml.CatalogNumberTagName;

                        {
                            String templateName = "";
                            // Only the first option's template is used, and the loop exits after
                            // reading it.
                            foreach (DxToSystem.DXFile.Option option in dxFile.Options.Values)
                            {
                                templateName = option.Template;
                                break;
                            }

                            string templatePath = templateName;
                            // A path with no colon that is not found relative to the working
                            // directory is taken as relative to the binaries folder. For example,
                            // "Reports\lines.xlsx" becomes BinPath + "\Reports\lines.xlsx".
                            if (!templatePath.Contains(":") && !File.Exists(templatePath))
                            {
                                templatePath = FormCustomizerBase.Context.BinPath + "\\" + templatePath;
                            }

                            // When the template file cannot be found, the whole related-object
                            // entry is removed and the next DX file is processed, so no mapping is
                            // kept without a report file.
                            if (!File.Exists(templatePath))
                            {
                                ElterixLogger.Instance.DefaultLogger.WriteWarning("Found that for Custom Line Item the file " + templateName + "does not exist");
                                d2.Remove(sfRel);
                                continue;
                            }
                            object_Line_Info_obj.ReportFilePath = templatePath;
                            foreach (string key in customObjInXml.Mapping.Keys)
                            {
                                _sfObjectPerCustomLineItemsInfo[sfBase][sfRel].Mapping.Add(key, customObjInXml.Mapping[key]);
                            }
                        }
                    }
                }
            }
            Consts.ShowMode mode = new CRMXml(FormCustomizerBase.Context.SystemXmlPath).LineItemsSyncMode;
            FormCustomizer.AdvancedScreen.LineItemsSyncMode = mode;
            FormCustomizer.AdvancedScreen.Refresh();
        }

        /// <summary>
        /// Checks the custom line-item map against Salesforce. Base objects that do not exist are
        /// skipped, and their entries are kept. Related objects that are not children of the base
        /// object are removed, except QuoteLineItem and OpportunityLineItem, which are always kept.
        /// Mapping entries whose Salesforce field is missing on the related object are also
        /// removed.
        /// </summary>
        public void RefreshCustomLineItemsInfo()
        {
            foreach (string sfBase in _sfObjectPerCustomLineItemsInfo.Keys)
            {
                string soaperr = "";
                Consts.ReturnCode retcd = Consts.ReturnCode.Success;
                if (!(FormCustomizer.CRM.CRMUnderlineObject as SalesforceConnector.SalesforceCore).ObjectsManager.IsObjectTypeExist(sfBase, ref retcd, ref soaperr))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteWarning("Found that object type " + sfBase + " not exist or not enabled");
                    continue;
                }
                SortedDictionary<string, SfFieldInfo> sfBaseFields = null;
                {
                    sfBaseFields = (FormCustomizer.CRM.CRMUnderlineObject as SalesforceConnector.SalesforceCore).ObjectsManager.GetObjectFields(sfBase);
                }
                // Removals are gathered in lists and applied after each loop, because removing
                // from a Dictionary while enumerating its keys throws.
                List<string> relatedThatNotExist = new List<string>();
                foreach (string sfRel in _sfObjectPerCustomLineItemsInfo[sfBase].Keys)
                {
                    SortedDictionary<string, ChildRelationship> dorel = (FormCustomizer.CRM.CRMUnderlineObject as SalesforceConnector.SalesforceCore).ObjectsManager.GetRelatedObjects(sfBase);
                    if (sfRel != "QuoteLineItem" && sfRel != "OpportunityLineItem" && !dorel.ContainsKey(sfRel))
                    {
                        relatedThatNotExist.Add(sfRel);
                        continue;
                    }

                    SortedDictionary<string, SfFieldInfo> sfRelFields =(FormCustomizer.CRM.CRMUnderlineObject as SalesforceConnector.SalesforceCore).ObjectsManager.GetObjectFields(sfRel);
                    CustomLineItemInfo object_Line_Info_obj = _sfObjectPerCustomLineItemsInfo[sfBase][sfRel];
                    List<string> excelFieldsThatNotExist = new List<string>();
                    foreach (string excField in object_Line_Info_obj.Mapping.Keys)
                    {
                        string mappedTo = object_Line_Info_obj.Mapping[excField];
                        if (!sfRelFields.ContainsKey(mappedTo))
                        {
                            excelFieldsThatNotExist.Add(excField);
                        }
                    }
                    foreach (string excField in excelFieldsThatNotExist)
                    {
                        object_Line_Info_obj.Mapping.Remove(excField);
                    }
                }
                foreach (string item in relatedThatNotExist)
                {
                    _sfObjectPerCustomLineItemsInfo[sfBase].Remove(item);
                }
            }
        }
        /// <summary>
        /// Copies values from the general settings and advanced screens into the summary screen. An
        /// empty landing page is shown as N\A. Storages are joined with commas and no spaces, so
        /// Salesforce and FTP give "Salesforce,FTP". A maximum size of 10 is shown as "10 MB.".
        /// </summary>
        public override void UpdateSummaryScreen()
        {
            try {
                FormCustomizer.SummaryScreen.SalesforceEnvironment = FormCustomizer.GeneralSettingsScreen.SalesforceEnvironment.ToString();
                if (!string.IsNullOrEmpty(FormCustomizer.GeneralSettingsScreen.LandingPage))
                    FormCustomizer.SummaryScreen.LandingWebPage = FormCustomizer.GeneralSettingsScreen.LandingPage;
                else
                    FormCustomizer.SummaryScreen.LandingWebPage = "N\\A";

                StringBuilder storages = new StringBuilder();
                foreach (string storage in FormCustomizer.GeneralSettingsScreen.SelectedStorages.Keys)
                {
                    if (storages.Length > 0)
                    {
                        storages.Append(",");
                    }
                    storages.Append(storage.ToString());
                }
                FormCustomizer.SummaryScreen.Storages = storages.ToString();
                FormCustomizer.SummaryScreen.MaxFileSize = FormCustomizer.GeneralSettingsScreen.MaxFileSize.ToString() + " MB.";
                FormCustomizer.SummaryScreen.PopulateListObjects();
                FormCustomizer.SummaryScreen.UpdateAttachments();
                FormCustomizer.SummaryScreen.SetLineItemsSyncMode(FormCustomizer.AdvancedScreen.LineItemsSyncMode);       
            } catch (Exception x) {
                ElterixLogger.Instance.DefaultLogger.WriteError(x);
                throw;
            }
        }

        /// <summary>
        /// Refreshes all four editing screens. The path argument is not read.
        /// </summary>
        public void HandleEnvironmentChanged(string sysXmlPath)
        {
            try
            {
                FormCustomizer.GeneralSettingsScreen.Refresh();
                FormCustomizer.SyncAttributesScreen.Refresh();
                FormCustomizer.AttachmentsScreen.Refresh();
                FormCustomizer.AdvancedScreen.Refresh();
            }
            catch (Exception x) {
                ElterixLogger.Instance.DefaultLogger.WriteError(x);
                throw;
            }
        }

        /// <summary>
        /// Clears the Salesforce core's object mapping before refreshing the general settings, sync
        /// attributes and attachments screens. The advanced screen is not refreshed here.
        /// </summary>
        public void HandleSalesforceObjectChanged(string sysXmlPath)
        {
            try
            {
              (FormCustomizer.CRM.CRMUnderlineObject as SalesforceConnector.SalesforceCore).ClearAllObjectMapping();
                FormCustomizer.GeneralSettingsScreen.Refresh();
                FormCustomizer.SyncAttributesScreen.Refresh();
                FormCustomizer.AttachmentsScreen.Refresh();
            }
            catch (Exception x) {
                ElterixLogger.Instance.DefaultLogger.WriteError(x);
                throw;
            }
        }

        public override void Refresh()
        {
            FormCustomizer.SyncAttributesScreen.Refresh();
        }

        /// <summary>
        /// Keyed by base object. It holds the hidden static-source DX files that
        /// LoadBaseObjectInfoFromXml found, and those files are not shown in the attribute grids.
        /// </summary>
        public Dictionary<string, List<DxToSystem.DXFile>> StaticFields = new Dictionary<string, List<DxToSystem.DXFile>>();

        /// <summary>
        /// Stores the info under its own base and related object names. Any existing entry for the
        /// same pair is replaced, and the outer entry is created if it is missing.
        /// </summary>
        public void AddCustomLineItemInfo(CustomLineItemInfo info)
        {
            if (!_sfObjectPerCustomLineItemsInfo.ContainsKey(info.SfBaseObject))
            {
                _sfObjectPerCustomLineItemsInfo.Add(info.SfBaseObject, new Dictionary<string, CustomLineItemInfo>());
            }
            Dictionary<string, CustomLineItemInfo> tmpDic1 = _sfObjectPerCustomLineItemsInfo[info.SfBaseObject];
            if (tmpDic1.ContainsKey(info.SfRelatedObject))
            {
                tmpDic1.Remove(info.SfRelatedObject);
            }
            tmpDic1.Add(info.SfRelatedObject, info);
        }

        /// <summary>
        /// True only when the pair is mapped and its report path matches the given path, ignoring
        /// letter case. A null path in either place throws.
        /// </summary>
        public bool CheckIfCustomLineItemAlreadyMapped(string baseObjectName, string customObject, string reportFilePath)
        {
            if (_sfObjectPerCustomLineItemsInfo.ContainsKey(baseObjectName) &&
                _sfObjectPerCustomLineItemsInfo[baseObjectName].ContainsKey(customObject) &&
                 _sfObjectPerCustomLineItemsInfo[baseObjectName][customObject].ReportFilePath.ToLower() == reportFilePath.ToLower())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removing a pair that is not mapped has no effect.
        /// </summary>
        public void RemoveCustomLineItemMappingInfo(string baseObjectName, string customObject)
        {
            if (_sfObjectPerCustomLineItemsInfo.ContainsKey(baseObjectName) && _sfObjectPerCustomLineItemsInfo[baseObjectName].ContainsKey(customObject))
            {
                _sfObjectPerCustomLineItemsInfo[baseObjectName].Remove(customObject);
            }
        }

        /// <summary>
        /// Returns the live inner dictionary, so a caller's changes alter the stored map. Returns
        /// null when the base object has no custom line items.
        /// </summary>
        public Dictionary<string, CustomLineItemInfo> GetAllCustomLineItemInfo(string baseObject)
        {
            if (_sfObjectPerCustomLineItemsInfo.ContainsKey(baseObject))
            {
                return _sfObjectPerCustomLineItemsInfo[baseObject];
            }
            return null;
        }
        /// <summary>
        /// Returns null when the base object is unknown, and adds nothing in that case. When the
        /// related object is missing it is added empty and RefreshCustomLineItemsInfo runs, which
        /// checks every base object again, not just this one.
        /// </summary>
        public CustomLineItemInfo GetCustomLineItemInfo(string baseObject, string customObject)
        {
            if (_sfObjectPerCustomLineItemsInfo.ContainsKey(baseObject))
            {
                if (!_sfObjectPerCustomLineItemsInfo[baseObject].ContainsKey(customObject))
                {
                    // A missing related object is created empty and then checked against
                    // Salesforce. That check may remove it again, and in that case null is
                    // returned.
                    _sfObjectPerCustomLineItemsInfo[baseObject].Add(customObject, new CustomLineItemInfo());
                    RefreshCustomLineItemsInfo();
                }
                CustomLineItemInfo info;
                _sfObjectPerCustomLineItemsInfo[baseObject].TryGetValue(customObject, out info);
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the cached mapping without loading it from the XML. The result is null until the
        /// object has been loaded or persisted.
        /// </summary>
        public BaseObjectInfo GetObjectInfo(string objectName)
        {
            if (!_baseObjectsInfo.ContainsKey(objectName))
            {
                return null;
            }
            return _baseObjectsInfo[objectName];
        }

        /// <summary>
        /// Saves the object shown in the sync attributes screen back into the cache, replacing any
        /// earlier entry. Nothing is saved when no object is selected, or when each grid has
        /// exactly one row; in that case any cached entry is kept as it was.
        /// </summary>
        internal void PersistCurrentSynchAttributesObjectData()
        {
            if (String.IsNullOrEmpty(CurrentSyncAttrScrrenSelectedObject))
            {
                return;
            }
            BaseObjectInfo x = FormCustomizer.SyncAttributesScreen.CurrentBaseObjectInfo;

            if (FormCustomizer.SyncAttributesScreen.GridDesignXpert2SalesforceNumRows == 1 && FormCustomizer.SyncAttributesScreen.GridSalesforce2DesignXpertNumRows == 1)
            {
                return;
            }

            if (_baseObjectsInfo.ContainsKey(CurrentSyncAttrScrrenSelectedObject))
            {
                _baseObjectsInfo[CurrentSyncAttrScrrenSelectedObject] = x;
            }
            else
            {
                _baseObjectsInfo.Add(CurrentSyncAttrScrrenSelectedObject, x);
            }
        }
    }
}
