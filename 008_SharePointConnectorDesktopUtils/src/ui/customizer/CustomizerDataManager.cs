/*
 * Holds the customizer's shared state and moves settings between the system XML and the screens
 * reached through FormCustomizer. The manager, context, site URL and attribute caches are static,
 * so static members see whatever the most recently constructed instance stored. Xml2Customizer
 * pushes XML data into each screen. UpdateSummaryScreen pulls the current screen values into the
 * summary screen.
 */
using QuaraVo.ui.customizer;
using RenveRix.common;
using RenveRix.common.xml;
using SharePointConnector;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using ReturnCode = RenveRix.common.Consts.ReturnCode;
using ShowMode = RenveRix.common.Consts.ShowMode;
using AttachmentItem = RenveRix.common.Consts.CustomizerBase.AttachmentItem;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
	/// <summary>
	/// Summary description for DataManager.
	/// </summary>
	public class CustomizerDataManager : DataManagerBase
	{
        /// <summary>
        /// Static, so each construction replaces it; GetSelectedListMetadata uses it for
        /// credentials and infrastructure.
        /// </summary>
        private static SharePointECMImpl _manager = null;
        /// <summary>
        /// Project context read the first time DesignXpertAttributes is built; it must be set by
        /// the constructor before that.
        /// </summary>
        private static Context _context = null;

		/// <summary>
		/// Holds the decrypted value loaded by GetCurrentPasswordFromXml.
		/// </summary>
		private string _password = "";// Default password
		private GeneralSettingsData _generalSettingsData = new GeneralSettingsData();
        private AttachmentsData _attachmentData = new AttachmentsData();
        /// <summary>
        /// Lazily built cache; the constructor resets it to null so the next read reloads it from
        /// the new context.
        /// </summary>
        private static SortedList<string, string> _designXpertAttributes = null;
        private static List<string> _designXpertAttributeToAdd = null;
        private static string _CurrentSharePointURL = "";

        public static string OriginalSharePointURL { get; set; }
        public static ICredentials OriginalCredentials { get; set; }
        /// <summary>
        /// The getter also writes back its cleaned value, so the stored URL loses "/default.aspx"
        /// on first read.
        /// </summary>
        public static string CurrentSharePointURL
        {
            get
            {
                // Removes every case-insensitive occurrence, e.g. ".../site/Default.aspx" becomes
                // ".../site".
                _CurrentSharePointURL = Regex.Replace(_CurrentSharePointURL, "/default.aspx", "", RegexOptions.IgnoreCase);
                return _CurrentSharePointURL;
            }
            set
            {
                _CurrentSharePointURL = value;
            }
        }
        public static string GarnovexECMApiDllPath { get; set; }
        /// <summary>
        /// Built on first read from the project's attributes, with each name used as both key and
        /// value. A repeated name from the project would make Add throw.
        /// </summary>
        public static SortedList<string, string> DesignXpertAttributes
        {
            get
            {
                if (_designXpertAttributes == null)
                {
                    List<string> attrs = _context.Project.GetProjectAttributes();
                    _designXpertAttributes = new SortedList<string, string>();
                    foreach (string s in attrs)
                    {
                        _designXpertAttributes.Add(s, s);
                    }
                }
                return _designXpertAttributes;
            }
        }
        /// <summary>
        /// Returns a new list on each call, in the sorted key order of DesignXpertAttributes.
        /// </summary>
        public static List<string> ProjectAttributes
        {
            get
            {
                List<string> attrs = new List<string>();
                foreach(var attr in DesignXpertAttributes.Keys)
                {
                    attrs.Add(attr);
                }
                return attrs;
            }
        }
        /// <summary>
        /// Attributes queued to be added to the project; filled by the add button and by
        /// AddNewAttribute.
        /// </summary>
        public static List<string> DesignXpertAttributeToAdd
        {
            get
            {
                if (_designXpertAttributeToAdd == null)
                {
                    _designXpertAttributeToAdd = new List<string>();
                }
                return _designXpertAttributeToAdd;
            }
        }
        /// <summary>
        /// Can be called repeatedly for the same name: it adds to each collection only if the name
        /// is missing, unlike the panel's add button, which warns instead.
        /// </summary>
        public static void AddNewAttribute(string attr)
        {
            if (!DesignXpertAttributes.ContainsKey(attr))
            {
                DesignXpertAttributes.Add(attr, attr);
            }
            if (!DesignXpertAttributeToAdd.Contains(attr))
            {
                DesignXpertAttributeToAdd.Add(attr);
            }
        }
        public AttachmentsData AttachmentsData
        {
            get { return _attachmentData; }
        }
        #region Construction
        /// <summary>
        /// Clears the static attribute caches first so they are rebuilt from the new context, then
        /// stores the manager and context before reading the non-customized data.
        /// </summary>
        public CustomizerDataManager(
            string sysXmlPath,
            SharePointECMImpl manager,
            Context ctx)
			:base(sysXmlPath)
		{
            _designXpertAttributes = null;
            _designXpertAttributeToAdd = null;
            _manager = manager;
            _context = ctx;
            SaveNonCustomizeData();
        }
		#endregion

		#region Public function to UI

        /// <summary>
        /// Save any data that is not a result of customization itself
        /// </summary>
        private void SaveNonCustomizeData()
        {
            // Copies the API DLL path from the system XML into the static property.
            ECMXml xml = new ECMXml(_sysXmlPath);
            GarnovexECMApiDllPath = xml.GarnovexECMApiDllPath;
        }

        /// <summary>
        /// Customizer able to refresh the summary form as it is shown
        /// to the customer
        /// </summary>
        public override void UpdateSummaryScreen()
        {
            // Called with null data and false, unlike the true calls below that pass freshly
            // loaded data, so data is expected back filled from the screen.
            GeneralSettingsData data = null;
            FormCustomizer.GeneralSettingsScreen.ExchangeData(ref data, false);
            FormCustomizer.SummaryScreen.LoadGeneralSettingsData(data);


            // Update Attachment info
            string selectedSection = "";
            string selectedSubSection = "";
            ShowMode selectedShowMode = ShowMode.Optional;
            List<AttachmentItem> selectedAttachmentItems = new List<AttachmentItem>();

            // Filled by the attachments screen alongside the other ref values; the summary screen
            // does not use it.
            bool IsSectionItemNone = true;
            FormCustomizer.AttachmentsScreen.GetDataFromScreen(ref selectedSection,
            ref selectedSubSection, ref selectedShowMode, ref selectedAttachmentItems, ref IsSectionItemNone);

            FormCustomizer.SummaryScreen.LoadAttachmentsData(selectedSection,
                selectedSubSection, selectedShowMode, selectedAttachmentItems);

            // Update Advanced screen info
            FormCustomizer.SummaryScreen.LoadAdvancedInfo();
        }

        public override void Refresh()
        {
            // Only the general settings screen is refreshed.
            FormCustomizer.GeneralSettingsScreen.Refresh();
        }

		/// <summary>
		/// Uses the contained xml document and build up the customizer media
		/// </summary>
		/// <param name="sysXmlPath"></param>
		public override void Xml2Customizer(string sysXmlPath)
		{
			// The path is stored first because every loader below reads _sysXmlPath; the password
			// is read last.
			_sysXmlPath = sysXmlPath;

			// Update the UI with cleared data
         UpdateGeneralSettingsScreenFromXml();
         UpdateAttachmentsScreenFromXml();
         UpdateAdvancedScreenFromXml();
         GetCurrentPasswordFromXml();
		}
        #endregion

        #region Private methods
        /// <summary>
        /// Reads the value attribute of a password element under the root and decrypts it. When
        /// there is no such element, the current password is left unchanged.
        /// </summary>
        private void GetCurrentPasswordFromXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(_sysXmlPath);
            XmlNode node = doc.DocumentElement.SelectSingleNode("password");

            if (node != null)
            {
                Password = Helper.Instance.Decrypt(node.Attributes["value"].Value.ToString());
            }
        }

        private void UpdateAttachmentsScreenFromXml()
		{
            // The data is loaded from XML first and then pushed into the screen; true selects that
            // direction.
            _attachmentData.LoadDataFromXml(_sysXmlPath);

            FormCustomizer.AttachmentsScreen.ExchangeData(ref _attachmentData, true);
		}

        private void UpdateGeneralSettingsScreenFromXml()
		{
            _generalSettingsData.LoadDataFromXml(_sysXmlPath, _manager._userCredentials);

            FormCustomizer.GeneralSettingsScreen.ExchangeData(ref _generalSettingsData, true);
		}

        private void UpdateAdvancedScreenFromXml()
        {
            var xml = new ECMXml(_sysXmlPath);
            // Only the check-out flag is moved to the advanced screen.
            FormCustomizer.AdvancedScreen.AlwaysCheckOutUponOpeningProject = xml.AlwaysCheckOutUponOpenProject;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Returns an empty dictionary when the publish-location panel does not exist. Otherwise it
        /// queries the columns of that panel's selected library, with errMsg reset to empty and rc
        /// passed through to the query.
        /// </summary>
        public static Dictionary<string, ListColumnMetadata> GetSelectedListMetadata(string sysXmlPath, out string errMsg,
            ref ReturnCode rc)
        {
            errMsg = "";
            var metaData = new Dictionary<string, ListColumnMetadata>();
            if (FormCustomizer.GeneralSettingsScreen.AutomaticPublishLocationUserControl != null)
            {
                string selectedLibrary = FormCustomizer.GeneralSettingsScreen.AutomaticPublishLocationUserControl.SelectedLibrary;
                SharePointConnector.DocLibHelper doc = new SharePointConnector.DocLibHelper();
                doc.GetListMetadata(_manager.UserCredentials, CurrentSharePointURL, selectedLibrary,
                    ref metaData, _manager.SharePointInfra, ref errMsg, ref rc);
            }
            return metaData;
        }

		/// <summary>
		/// Gets the stored password
		/// </summary>
		public override string Password
		{
			// Stores the value set from XML or by callers.
			get{ return _password; }
			set{ _password = value; }
		}
		#endregion
	}
}
