/*
 * Loads the general settings of a synchronization configuration from an XML file into protected
 * fields, which read-only properties expose. The constructor that takes a path stores it and calls
 * Init. Init loads the whole file with XmlDocument and looks up each setting by element name
 * anywhere in the document, so nesting depth does not matter and the first match in document order
 * wins. A setting whose element is absent keeps its current value, so on a first load it falls
 * back to its field initializer. Derived readers set _xmlPath and call Init themselves, and Init
 * may run more than once on the same instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace RenveRix.common.xml
{
    /// <summary>
    /// Base for configuration readers; CRMXml derives from it and parses its own sections on top of
    /// these shared settings.
    /// </summary>
    public class BaseXml
    {
        #region BaseXml members

        /// <summary>
        /// Path of the configuration file; Init reads nothing while it is empty or names a file
        /// that does not exist.
        /// </summary>
        protected string _xmlPath = "";
        protected string _targetUrl = "";
        protected string _tempFolderPath = "";
        protected string _groupAttributeName = "";
        protected string _assemblyImplemetationPath = "";
        /// <summary>
        /// Filled from the name attribute of the first Repository element; CRMXml exposes it as
        /// CRMName.
        /// </summary>
        protected string _repositoryName = "";

        /// <summary>
        /// Stays 0 when there is no MaxUploadFileSize element; see Init for text that does not
        /// parse.
        /// </summary>
        protected int _maxUploadFileSize = 0;
        /// <summary>
        /// Null until Init finds a Validate element, and set back to null when a reload finds none.
        /// </summary>
        protected Validate _validate = null;
        protected string _password = "";
        /// <summary>
        /// Cleared and refilled on every Init, so repeated loads do not accumulate entries.
        /// </summary>
        protected List<InvokeBeforeSyncInfo> _invokeItems = new List<InvokeBeforeSyncInfo>();
        /// <summary>
        /// Defaults to true; only an InteractiveSynchronization element can turn it off.
        /// </summary>
        protected bool _InteractiveSynchronization = true;
        protected bool _hideVersions = false;
        protected bool _hideOpenAfterSynchCheckBox = false;
        protected Consts.UploadFilesMode _uploadFilesMode = Consts.UploadFilesMode.OneAfterTheOther;
        protected string _uploadDialogClass = "";
        protected string _garnovexECMApiDllPath = "";
        protected bool _generateDefaultErrorMessage = false;
        protected string _defaultErrorCaption = "";
        protected string _reportNotFoundErrorMessage = "";
        protected bool _hideConnector = false;
        protected bool _requiredStatusAttribute = true;

        protected bool _addErrorMessageRecommendation = true;

        protected bool _warnOnMissingAttributes = true;

        public bool InteractiveSynchronization
        {
            get { return _InteractiveSynchronization; }
        }

        public List<InvokeBeforeSyncInfo> InvokeBeforeSyncItems
        {
            get { return _invokeItems; }
        }
        
        /// <summary>
        /// Fixed label, shared by all instances and independent of any loaded file.
        /// </summary>
        public static string ProjectFileTypeName
        {
            get { return "Project File"; }
        }

        /// <summary>
        /// Virtual, so a derived reader can override it; the base version returns the text of the
        /// first TargetURL element.
        /// </summary>
        public virtual string TargetUrl
        {
            get { return _targetUrl; }
        }

        public string TempFolderPath
        {
            get { return _tempFolderPath; }
        }

        public string GroupAttributeName
        {
            get { return _groupAttributeName; }
        }

        public int MaxUploadFileSize
        {
            get { return _maxUploadFileSize; }
        }

        public string AssemblyImplemetationPath
        {
            get { return _assemblyImplemetationPath; }
        }
        public Validate Validate
        {
            get { return _validate; }
        }
        

        public string Password
        {
            get { return _password; }
        }

        public bool HideVersions
        {
            get { return _hideVersions; }
        }

        public bool RequiredStatusAttribute
        {
            get { return _requiredStatusAttribute; }
        }

        public bool AddErrorMessageRecommendation
        {
            get { return _addErrorMessageRecommendation; }
        }

        public bool WarnOnMissingAttributes
        {
            get { return _warnOnMissingAttributes; }
        }

        public bool HideOpenAfterSynchCheckBox
        {
            get { return _hideOpenAfterSynchCheckBox; }
        }

        public Consts.UploadFilesMode UploadFilesMode
        {
            get { return _uploadFilesMode; }
        }

        public string UploadDialogClass
        {
            get { return _uploadDialogClass; }
        }

        public string GarnovexECMApiDllPath
        {
            get { return _garnovexECMApiDllPath; }
        }

        public bool GenerateDefaultErrorMessage
        {
            get { return _generateDefaultErrorMessage; }
        }

        public string DefaultErrorCaption
        {
            get { return _defaultErrorCaption; }
        }

        public string ReportNotFoundErrorMessage
        {
            get { return _reportNotFoundErrorMessage; }
        }

        #endregion

        #region BaseXml functions

        /// <summary>
        /// Leaves every field at its initializer; nothing is loaded until _xmlPath is set and Init
        /// is called, which is what CRMXml's constructor does.
        /// </summary>
        public BaseXml()
        {
        }

        public BaseXml(string sysXmlPath)
        {
            _xmlPath = sysXmlPath;
            Init();
        }

        /// <summary>
        /// Reads the file again on every call, so later calls pick up edits to it. Validate and
        /// password are reset when their elements are missing, but every other setting keeps its
        /// previous value in that case.
        /// </summary>
        public void Init()
        {
            // A missing file raises no exception: the method returns and every setting keeps its
            // current value.
            if (string.IsNullOrEmpty(_xmlPath) || !File.Exists(_xmlPath)) return;
            XmlDocument oXmlDoc = new XmlDocument();
            // Load throws on malformed XML before any field has been changed.
            oXmlDoc.Load(_xmlPath);
            // GetElementsByTagName never returns null, so this guard always passes. When the
            // element is absent, the [0] indexer returns null and the inner check keeps the
            // current value.
            if (oXmlDoc.DocumentElement.GetElementsByTagName("TempfolderPath") != null)
            {
                XmlElement xTempFolder = oXmlDoc.DocumentElement.GetElementsByTagName("TempfolderPath")[0] as XmlElement;
                if (xTempFolder != null)
                    _tempFolderPath = xTempFolder.InnerText;
            }

            if (oXmlDoc.DocumentElement.GetElementsByTagName("GroupAttributeName") != null)
            {
                XmlElement xgroup = oXmlDoc.DocumentElement.GetElementsByTagName("GroupAttributeName")[0] as XmlElement;
                if (xgroup != null)
                    _groupAttributeName = xgroup.InnerText;
            }

            if (oXmlDoc.DocumentElement.GetElementsByTagName("MaxUploadFileSize") != null)
            {
                XmlElement xsize = oXmlDoc.DocumentElement.GetElementsByTagName("MaxUploadFileSize")[0] as XmlElement;
                // TryParse writes 0 into the field when it fails, so the fallback is applied
                // afterwards. Text "10" gives 10, text "abc" gives 2, and a missing element leaves
                // the earlier value (0 on a first load).
                if (xsize != null && !Int32.TryParse(xsize.InnerText, out _maxUploadFileSize))
                    _maxUploadFileSize = 2;
            }           

            if (oXmlDoc.DocumentElement.GetElementsByTagName("Repository") != null)
            {
                XmlElement xRep = oXmlDoc.DocumentElement.GetElementsByTagName("Repository")[0] as XmlElement;
                if (xRep != null)
                {
                    // Without a name attribute, the repository name keeps its previous value.
                    if (xRep.Attributes["name"] != null)
                    {
                        _repositoryName = xRep.Attributes["name"].Value;
                    }
                }
            }
                

            if (oXmlDoc.DocumentElement.GetElementsByTagName("TargetURL") != null)
            {
                XmlElement xTargetURL = oXmlDoc.DocumentElement.GetElementsByTagName("TargetURL")[0] as XmlElement;
                // Like TempfolderPath, a missing element is handled by the inner check, because
                // the outer test is always true.
                if (xTargetURL != null)
                    _targetUrl = xTargetURL.InnerText;
            }

            if (oXmlDoc.DocumentElement.GetElementsByTagName("AssemblyPath") != null)
            {
                XmlElement xpath = oXmlDoc.DocumentElement.GetElementsByTagName("AssemblyPath")[0] as XmlElement;
                if (xpath != null)
                    _assemblyImplemetationPath = xpath.InnerText;
            }

            // The "//" path searches the whole document from its root, so a Validate element
            // nested anywhere, including inside a deeper section, is found; the first one in
            // document order is used.
            if (oXmlDoc.DocumentElement.SelectSingleNode("//Validate") != null)
            {
                XmlNode xValidate = oXmlDoc.DocumentElement.SelectSingleNode("//Validate");
                _validate = new Validate(xValidate);
            }
            else
            {
                _validate = null;
            }
            //pwd
            if (oXmlDoc.DocumentElement.SelectSingleNode("//password") != null)
            {
                XmlNode xPassword = oXmlDoc.DocumentElement.SelectSingleNode("//password");
                // The password element must carry a value attribute, because the indexer result is
                // dereferenced directly. When there is no password element at all, the field is
                // reset to an empty string.
                _password = xPassword.Attributes["value"].Value;
            }
            else
            {
                _password = "";
            }

            // Clearing matters because CRMXml's constructor runs this method twice, once directly
            // and once through its own Init; without it every InvokeBeforeSync entry would appear
            // twice.
            if (_invokeItems != null ) _invokeItems.Clear(); else _invokeItems = new List<InvokeBeforeSyncInfo>();
            XmlNodeList xlst = oXmlDoc.DocumentElement.GetElementsByTagName("InvokeBeforeSync");
            if (xlst != null && xlst.Count > 0)
            {
                foreach (XmlNode xMapping in xlst)
                {
                    // Each InvokeBeforeSync element needs assembly, class and method attributes.
                    // If one is missing, the indexer returns null, the Value access throws, and
                    // Init stops part-way with the later settings unread.
                    string assembly = xMapping.Attributes["assembly"].Value.ToString();
                    string className = xMapping.Attributes["class"].Value.ToString();
                    string method = xMapping.Attributes["method"].Value.ToString();
                    _invokeItems.Add(new InvokeBeforeSyncInfo(assembly, className, method));
                }
            }

            //InteractiveSynchronization
            if (oXmlDoc.DocumentElement.SelectSingleNode("//InteractiveSynchronization") != null)
            {
                XmlNode xInteractiveSynchronization = oXmlDoc.DocumentElement.SelectSingleNode("//InteractiveSynchronization");
                string val = xInteractiveSynchronization.InnerText;
                // Only "1", "true" or "yes" (the last two in any case) mean true. Any other text
                // gives false, including "0", "no", an empty element or text with surrounding
                // spaces. Unlike the settings parsed with bool.Parse below, this never throws.
                if (val == "1" || val.ToLower() == "true" || val.ToLower() == "yes")
                    _InteractiveSynchronization = true;
                else
                    _InteractiveSynchronization = false;
            }

            //HideVersions
            if (oXmlDoc.DocumentElement.SelectSingleNode("//HideVersions") != null)
            {
                XmlNode xHideVersions = oXmlDoc.DocumentElement.SelectSingleNode("//HideVersions");
                string val = xHideVersions.InnerText;
                // Uses the same three accepted spellings as InteractiveSynchronization; "Yes"
                // gives true and "on" gives false.
                if (val == "1" || val.ToLower() == "true" || val.ToLower() == "yes")
                    _hideVersions = true;
                else
                    _hideVersions = false;
            }


            //HideOpenAfterSynchCheckBox
            if (oXmlDoc.DocumentElement.SelectSingleNode("//HideOpenAfterSynchCheckBox") != null)
            {
                XmlNode xHideOpenAfterSynchCheckBox = oXmlDoc.DocumentElement.SelectSingleNode("//HideOpenAfterSynchCheckBox");
                string val = xHideOpenAfterSynchCheckBox.InnerText;
                // Same rule again: only "1", "true" or "yes" hide the checkbox.
                if (val == "1" || val.ToLower() == "true" || val.ToLower() == "yes")
                    _hideOpenAfterSynchCheckBox = true;
                else
                    _hideOpenAfterSynchCheckBox = false;
            }

            //uploadFilesMode
            if (oXmlDoc.DocumentElement.SelectSingleNode("//UploadFilesMode") != null)
            {
                XmlNode xDesc = oXmlDoc.DocumentElement.SelectSingleNode("//UploadFilesMode");
                // Enum.Parse here is case-sensitive and throws ArgumentException for text that
                // names no member, so the element text must match a Consts.UploadFilesMode name
                // exactly.
                _uploadFilesMode = (Consts.UploadFilesMode)Enum.Parse(typeof(Consts.UploadFilesMode), xDesc.InnerText);
            }

            //UploadDialogClass
            if (oXmlDoc.DocumentElement.SelectSingleNode("//UploadDialogClass") != null)
            {
                XmlNode xDesc = oXmlDoc.DocumentElement.SelectSingleNode("//UploadDialogClass");
                _uploadDialogClass = xDesc.InnerText;
            }

            if (oXmlDoc.DocumentElement.SelectSingleNode("//GarnovexECMApiDllPath") != null)
            {
                XmlNode xDesc = oXmlDoc.DocumentElement.SelectSingleNode("//GarnovexECMApiDllPath");
                _garnovexECMApiDllPath = xDesc.InnerText;
            }

            if (oXmlDoc.DocumentElement.SelectSingleNode("//GenerateDefaultErrorMessage") != null)
            {
                XmlNode xDesc = oXmlDoc.DocumentElement.SelectSingleNode("//GenerateDefaultErrorMessage");
                // bool.Parse accepts only "true" or "false", in any case and with surrounding
                // spaces. Text such as "1" or "yes", which the flags above accept, throws
                // FormatException here; the ToLower call does not change which values pass.
                _generateDefaultErrorMessage = bool.Parse(xDesc.InnerText.ToLower());
            }

            if (oXmlDoc.DocumentElement.SelectSingleNode("//DefaultErrorCaption") != null)
            {
                XmlNode xDesc = oXmlDoc.DocumentElement.SelectSingleNode("//DefaultErrorCaption");
                _defaultErrorCaption = xDesc.InnerText;
            }

            if (oXmlDoc.DocumentElement.SelectSingleNode("//ReportNotFoundErrorMessage") != null)
            {
                XmlNode xDesc = oXmlDoc.DocumentElement.SelectSingleNode("//ReportNotFoundErrorMessage");
                _reportNotFoundErrorMessage = xDesc.InnerText;
            }

            //Hide Connector entirely from Online Help Connector menu
            if (oXmlDoc.DocumentElement.SelectSingleNode("//HideConnector") != null)
            {
                XmlNode xDesc = oXmlDoc.DocumentElement.SelectSingleNode("//HideConnector");
                // Same bool.Parse rule; an invalid value throws and stops Init before the
                // remaining settings are read.
                _hideConnector = bool.Parse(xDesc.InnerText.ToLower());
            }

            if (oXmlDoc.DocumentElement.SelectSingleNode("//RequiredStatusAttribute") != null)
            {
                XmlNode xDesc = oXmlDoc.DocumentElement.SelectSingleNode("//RequiredStatusAttribute");
                // Defaults to true, so an absent element leaves the status attribute required.
                _requiredStatusAttribute = bool.Parse(xDesc.InnerText.ToLower());
            }

            if (oXmlDoc.DocumentElement.SelectSingleNode("//AddErrorMessageRecommendation") != null)
            {
                XmlNode xDesc = oXmlDoc.DocumentElement.SelectSingleNode("//AddErrorMessageRecommendation");
                _addErrorMessageRecommendation = bool.Parse(xDesc.InnerText.ToLower());
            }

            if (oXmlDoc.DocumentElement.SelectSingleNode("//WarnOnMissingAttributes") != null)
            {
                XmlNode xDesc = oXmlDoc.DocumentElement.SelectSingleNode("//WarnOnMissingAttributes");
                // Defaults to true, and an element can only change it when its text is "true" or
                // "false".
                _warnOnMissingAttributes = bool.Parse(xDesc.InnerText.ToLower());
            }
        }

        /// <summary>
        /// Plain holder for the assembly, class and method attribute values of one InvokeBeforeSync
        /// element, kept in the order Init found them.
        /// </summary>
        public class InvokeBeforeSyncInfo
        {
            public string Assembly
            {
                get;
                set;
            }
            public string Class
            {
                get;
                set;
            }
            public string Method
            {
                get;
                set;
            }

            public InvokeBeforeSyncInfo(string assembly, string className, string method)
            {
                Assembly = assembly;
                Class = className;
                Method = method;
            }
        }   

        #endregion

    }
}
