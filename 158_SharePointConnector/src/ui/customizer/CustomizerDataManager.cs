/*
 * Loads the customizer's general-settings, attachments and password values from the system XML
 * into the wizard screens, and reads them back from the screens to fill the summary. The screens
 * are reached through FormCustomizer's static properties, so FormCustomizer.InitCustomizer must
 * have built them first. Static state (the manager, the context, the SharePoint URLs and the
 * attribute collections) is shared with GeneralSettingsData and with static callers such as
 * GetSelectedListMetadata. The constructor replaces the manager and context and clears both
 * attribute collections, so each new instance starts from the current project's attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Web;
using System.Net;

using JalreTix;
using RenveRix.common;
using RenveRix.common.xml;
using static RenveRix.common.xml.ECMXml;
using QuaraVo;
using QuaraVo.ui.customizer;
using QuaraVo.ui.customizer.AgentsMappingScreen;
namespace SharePointConnector.ui.customizer
{
    public class CustomizerDataManager : DataManagerBase
    {
        /// <summary>
        /// Starts empty and stays empty when the system XML has no password node; otherwise it
        /// holds the decrypted value.
        /// </summary>
        private string _password = "";
        /// <summary>
        /// Static so that the static GetSelectedListMetadata can reach the manager's credentials
        /// and SharePoint infrastructure; each constructor call overwrites it.
        /// </summary>
        private static SharePointECMImpl _manager;
        private GeneralSettingsData _generalSettingsData = new GeneralSettingsData();
        private AttachmentsData _attachmentData = new AttachmentsData();

        /// <summary>
        /// FormCustomizer.InitCustomizer sets this from the system XML target URL, together with
        /// CurrentSharePointURL; only CurrentSharePointURL is used for metadata queries here.
        /// </summary>
        public static string OriginalSharePointURL { get; set; }
        public static ICredentials OriginalCredentials { get; set; }
        public static string CurrentSharePointURL { get; set; }

        private static Context _context;
        private static SortedList<string, string> _designXpertAttributes;
        public static SortedList<string, string> DesignXpertAttributes
        {
            get
            {
                // Built lazily on first access from the project's attributes, so the constructor
                // must already have set _context. Each key maps to itself, e.g. attributes "A" and
                // "B" give A->A and B->B.
                if (_designXpertAttributes == null)
                {
                    List<string> attributes = _context.Project.GetProjectAttributes();
                    _designXpertAttributes = new SortedList<string, string>();
                    foreach (string att in attributes)
                    {
                        _designXpertAttributes.Add(att, att);
                    }
                }
                return _designXpertAttributes;
            }
        }

        public static List<string> ProjectAttributes
        {
            get
            {
                List<string> list = new List<string>();
                // Copies the keys into a new list in the sorted list's key order, so callers can
                // change the result without touching the shared collection.
                foreach (string att in DesignXpertAttributes.Keys)
                {
                    list.Add(att);
                }
                return list;
            }
        }

        /// <summary>
        /// Names added during this session beyond the project's own attributes; created empty on
        /// first access.
        /// </summary>
        private static List<string> _designXpertAttributeToAdd;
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
        /// A repeated name is ignored the second time: calling with "Rev" twice leaves "Rev" once
        /// in DesignXpertAttributes and once in DesignXpertAttributeToAdd.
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
        public AttachmentsData AttachmentsData { get { return _attachmentData; } }

        public CustomizerDataManager(string sysXmlPath, SharePointECMImpl manager, Context ctx) : base(sysXmlPath)
        {
            // Resetting the static collections makes DesignXpertAttributes rebuild from the new
            // context on its next read, instead of keeping names from an earlier session.
            _designXpertAttributes = null;
            _designXpertAttributeToAdd = null;
            _manager = manager;
            _context = ctx;
        }

        public override void UpdateSummaryScreen()
        {
            // genSetData starts null and is filled by ExchangeData through the ref parameter;
            // false selects the direction opposite to the true used when loading from XML.
            GeneralSettingsData genSetData = null;
            FormCustomizer.GeneralSettingsScreen.ExchangeData(ref genSetData, false);
            FormCustomizer.SummaryScreen.LoadGeneralSettingsData(genSetData);

            // These defaults are handed by ref to GetDataFromScreen, which can replace them with
            // the attachments screen's current values.
            string attachmentFileName = "";
            string orgAttachmentFileNamePath = "";
            Consts.ShowMode showMode = Consts.ShowMode.LimitAccessToXBytes;
            List<Consts.CustomizerBase.AttachmentItem> attachmentTypes = new List<Consts.CustomizerBase.AttachmentItem>();

            FormCustomizer.AttachmentsScreen.GetDataFromScreen(ref attachmentFileName, ref orgAttachmentFileNamePath, ref showMode, ref attachmentTypes);
            FormCustomizer.SummaryScreen.LoadAttachmentsData(attachmentFileName, orgAttachmentFileNamePath, showMode, attachmentTypes);
        }

        public override void Refresh()
        {
            FormCustomizer.GeneralSettingsScreen.Refresh();
        }

        public override void Xml2Customizer(string sysXmlPath)
        {
            // Stored first because all three loaders below read the path from this field.
            _sysXmlPath = sysXmlPath;
            // GeneralSettingsScreen
            UpdateGeneralSettingsScreenFromXml();
            
            // AttachmentsScreen
            UpdateAttachmentsScreenFromXml();

            // password
            GetCurrentPasswordFromXml();
        }

        /// <summary>
        /// This function read the password (encrypted) from sysXml,
        /// decrypt it and put it in the class member
        /// </summary>
        private void GetCurrentPasswordFromXml()
        {
            XmlDocument sysXml = new XmlDocument();
            sysXml.Load(_sysXmlPath);

            // Looks only for a password element directly under the root; if it is absent, Password
            // keeps its current value.
            XmlNode passwordNode = sysXml.DocumentElement.SelectSingleNode("password");
            if (passwordNode != null)
            {
                // The stored value is encrypted and is decrypted through Helper before being kept.
                Password = Helper.Instance.Decrypt(passwordNode.Attributes["value"].Value.ToString());
            }
        }

        private void UpdateAttachmentsScreenFromXml()
        {
            // Loads into the existing object, then pushes it to the screen; the ref parameter
            // allows the screen to assign a different object back.
            _attachmentData.LoadDataFromXml(_sysXmlPath);
            FormCustomizer.AttachmentsScreen.ExchangeData(ref _attachmentData, true);
        }

        private void UpdateGeneralSettingsScreenFromXml()
        {
            // Passes the manager's credentials because loading also queries SharePoint for the
            // document libraries, and it throws if that query fails.
            _generalSettingsData.LoadDataFromXml(_sysXmlPath, _manager._userCredentials);
            FormCustomizer.GeneralSettingsScreen.ExchangeData(ref _generalSettingsData, true);
        }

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
        /// Reads column metadata for the library currently selected on the General Settings screen
        /// at CurrentSharePointURL. errMsg and rc are handed to DocLibHelper to report failures,
        /// and the dictionary comes back as the helper filled it, possibly empty.
        /// </summary>
        public static Dictionary<string, ListColumnMetadata> GetSelectedListMetadata(string sysXmlPath, out string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            Dictionary<string, ListColumnMetadata> metadata = new Dictionary<string,ListColumnMetadata>();
            string selectedLibrary = FormCustomizer.GeneralSettingsScreen.SelectedLibrary;
            DocLibHelper helper = new DocLibHelper();
            helper.GetListMetadata(_manager.UserCredentials, CurrentSharePointURL, selectedLibrary, ref metadata, _manager.SharePointInfra, ref errMsg, ref rc);
            return metadata;
        }
    }
}
