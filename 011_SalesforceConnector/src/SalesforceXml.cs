/*
 * Loads a connector configuration XML file when the object is built and exposes its settings.
 * These are attachment storage definitions keyed by storage name, custom object definitions
 * grouped by base object, an optional timeout, bulk size limits and a landing page URL. Init does
 * all the parsing and can be called again to reload from the same path; it also resets
 * LastTimeXmlWasUpdated to DateTime.MinValue. The nested AttachObject, CustomObjectBase and
 * CustomObject classes each read their own settings from the XML node they are given. Lookups
 * return null or a default instead of throwing when a key is absent.
 */
using System;
using System.IO;
using System.Web.Services.Protocols;
using System.Xml;
using System.Collections.Generic;
using SalesforceConnector.interfaces;
using RenveRix.common;
using SalesforceConnector.SalesforceWebService;
using JalreTix;

namespace SalesforceConnector
{
    public class SalesforceXml: ISalesforceXml
    {
        private string _xmlPath = "";
        private SortedDictionary<string, AttachObject> _attachments = new SortedDictionary<string, AttachObject>();
        /// <summary>
        /// The outer key is the baseObject attribute, or an empty string when that attribute is
        /// missing. The inner key is the object's name attribute.
        /// </summary>
        private Dictionary<string, Dictionary<string, CustomObject>> _dicCustomObject = new Dictionary<string, Dictionary<string, CustomObject>>();
        private int _timeout;
        /// <summary>
        /// These defaults apply when the tag is missing or its text does not parse as an integer.
        /// </summary>
        private int _maxUpdatesPerBulk = 200; //the default
        private int _maxSelectsPerBulk = 1000; //the default
        private string _urlLandingPage = "";
        public SortedDictionary<string, AttachObject> Attachments { get { return _attachments; } } 
        public int MaxUpdatesPerBulk { get { return _maxUpdatesPerBulk; } }
        public int MaxSelectsPerBulk { get { return _maxSelectsPerBulk; } }
        public string UrlLandingPage { get { return _urlLandingPage; } }
        
        /// <summary>
        /// Keys are compared case-sensitively. Null means no Attach element was read under this
        /// storage key.
        /// </summary>
        public AttachObject GetAttach(string storageName)
        {
            if (_attachments.ContainsKey(storageName))
                return _attachments[storageName];
            return null;
        }
        public SalesforceXml(string xmlPath)
        {
            _xmlPath = xmlPath;
            Init();
        }
        /// <summary>
        /// Reads the file's timestamp from disk on every access, so it reflects edits made after
        /// Init.
        /// </summary>
        public DateTime LastWriteTime
        {
            get
            {
                FileInfo fi = new FileInfo(_xmlPath);
                return fi.LastWriteTime;
            }
        }

        /// <summary>
        /// Init sets this to DateTime.MinValue; nothing else in this class assigns it.
        /// </summary>
        public DateTime LastTimeXmlWasUpdated { get; set; }

        /// <summary>
        /// Zero when the Timeout tag is absent or its text is not a valid integer.
        /// </summary>
        public int Timeout
        {
            get
            {
                return _timeout;
            }
        }

        /// <summary>
        /// Returns null when either the base object group or the name within it is missing.
        /// </summary>
        public CustomObject GetCustomObject(string baseObjectName, string name)
        {
            if (_dicCustomObject.ContainsKey(baseObjectName) && _dicCustomObject[baseObjectName].ContainsKey(name))
                return _dicCustomObject[baseObjectName][name];
            return null;
        }

        /// <summary>
        /// True when any custom object registered under this base object has a name ending in
        /// LineItem. An unknown base object gives false.
        /// </summary>
        public bool IsXmlContainsNativeLineItems(string objectName)
        {
            if (!_dicCustomObject.ContainsKey(objectName))
                return false;

            foreach (string name in _dicCustomObject[objectName].Keys)
            {
                if (name.EndsWith("LineItem"))
                    return true;

            }
         
            return false;
        }
        /// <summary>
        /// The LineItem case is decided by name alone, before the configuration is checked. Base
        /// Quote with name QuoteLineItem gives LineItem even if no such CustomObject element
        /// exists.
        /// </summary>
        public SalesforceConsts.CustomObjectType GetCustomObjectType (string baseObjectName,string objectName)
        {
            if (objectName ==  baseObjectName + "LineItem")
                return SalesforceConsts.CustomObjectType.LineItem;
            else if (_dicCustomObject.ContainsKey(baseObjectName) && _dicCustomObject[baseObjectName].ContainsKey(objectName))
                return SalesforceConsts.CustomObjectType.CustomObject;
            return SalesforceConsts.CustomObjectType.None;
        }
        public void Init()
        {
            LastTimeXmlWasUpdated = DateTime.MinValue;
            XmlDocument doc = new XmlDocument();
            _dicCustomObject = new Dictionary<string, Dictionary<string, CustomObject>>();
            
            _attachments.Clear();
            _dicCustomObject.Clear();

            // Load throws if the file is missing or malformed; both collections then stay empty
            // because they were cleared first.
            doc.Load(_xmlPath);
            
            // GetElementsByTagName searches all descendants, so Attach elements nested anywhere in
            // the document are picked up, in document order.
            foreach (XmlNode xattach in doc.DocumentElement.GetElementsByTagName(SalesforceConsts.Xml.Tags.Attach))
            {
                AttachObject aObj = new AttachObject(xattach);
                if (!_attachments.ContainsKey(aObj.Storage))
                {
                    string storageName = aObj.Storage;
                    // A Storage value of Salesforce is stored under the key salesforce.com, so
                    // GetAttach must be called with salesforce.com to find it.
                    if (storageName == "Salesforce") storageName = "salesforce.com";
                    _attachments.Add(storageName, aObj);
                }
            }

            if (doc.DocumentElement.GetElementsByTagName(SalesforceConsts.Xml.Tags.Timeout).Count > 0)
            {
                // Only the first Timeout element in the document is read.
                if (!int.TryParse(doc.DocumentElement.GetElementsByTagName(SalesforceConsts.Xml.Tags.Timeout)[0].InnerText, out _timeout))
                    _timeout = 0;
            }

            #region parse custom object

            if (doc.DocumentElement.GetElementsByTagName("CustomObject").Count > 0)
            {
                foreach (XmlNode xCustomObj in doc.DocumentElement.GetElementsByTagName("CustomObject"))
                {
                    CustomObject obj = new CustomObject(xCustomObj);
                    // The name attribute is required: without it Attributes["name"] is null and
                    // reading Value throws.
                    string objectName = xCustomObj.Attributes["name"].Value.ToString();
                    string baseObjectName = "";
                    if (xCustomObj.Attributes["baseObject"] != null)
                    {
                        baseObjectName = xCustomObj.Attributes["baseObject"].Value.ToString();
                        obj.BaseObject = baseObjectName;
                    }
                    if (!_dicCustomObject.ContainsKey(baseObjectName))
                    {
                        _dicCustomObject.Add(baseObjectName, new Dictionary<string, CustomObject>());
                    }
                    // Dictionary.Add throws if two CustomObject elements share a name under the
                    // same base object.
                    _dicCustomObject[baseObjectName].Add(objectName, obj);
                }
            }

            #endregion

            if (doc.DocumentElement.GetElementsByTagName("MaxUpdatesPerBulk").Count > 0)
            {
                XmlNode xMaxUpdatesPerBulk = doc.DocumentElement.GetElementsByTagName("MaxUpdatesPerBulk")[0];
                // TryParse writes 0 into the field when it fails, so the default has to be
                // restored. For example, MaxUpdatesPerBulk text abc gives 200, not 0.
                if (xMaxUpdatesPerBulk != null && !int.TryParse(xMaxUpdatesPerBulk.InnerText, out _maxUpdatesPerBulk))
                    _maxUpdatesPerBulk = 200;
            }
            if (doc.DocumentElement.GetElementsByTagName("MaxSelectsPerBulk").Count > 0)
            {
                XmlNode xMaxSelectsPerBulk = doc.DocumentElement.GetElementsByTagName("MaxSelectsPerBulk")[0];
                // Same rule as above: text that does not parse restores 1000.
                if (xMaxSelectsPerBulk != null && !int.TryParse(xMaxSelectsPerBulk.InnerText, out _maxSelectsPerBulk))
                    _maxSelectsPerBulk = 1000;
            }

            if (doc.DocumentElement.GetElementsByTagName("UrlLandingPage").Count > 0)
            {
                XmlNode xUrlLandingPage = doc.DocumentElement.GetElementsByTagName("UrlLandingPage")[0];
                 // Only the first UrlLandingPage element is used, and its text is kept as is,
                 // including any surrounding whitespace.
                 _urlLandingPage = xUrlLandingPage.InnerText;
            }
        }

        /// <summary>
        /// Settings for one attachment storage, read from the child elements of an Attach node.
        /// Every value missing from the node stays an empty string.
        /// </summary>
        public class AttachObject
        {
            private string _storage = "";
            private string _fieldName = "";
            private string _urlField = "";
            private string _nameField = "";
            private string _ftpHost = "";
            private string _ftpType = "";
            private string _ftpUsername = "";
            private string _ftpPassword = "";
            private string _ftpFolder = "";
            private string _ftpDownloadURL = "";
            private string _ftpAlternativeAliasPath = "";
            private string _amazonAccessKey = "";
            private string _amazonSecretKey = "";
            private string _amazonBuckecName = "";
            internal AttachObject (XmlNode xAttach)
            {
                // Storage is the only required child. If it is absent, SelectSingleNode returns
                // null and reading InnerText throws.
                XmlNode xStorage = xAttach.SelectSingleNode(SalesforceConsts.Xml.Tags.Storage);
                _storage = xStorage.InnerText;
                XmlNode xFieldName = xAttach.SelectSingleNode(SalesforceConsts.Xml.Tags.FieldName);
                if (xFieldName != null)
                    _fieldName = xFieldName.InnerText;

                XmlNode xURLField = xAttach.SelectSingleNode("URLField");
                if (xURLField != null)
                    _urlField = xURLField.InnerText;

                XmlNode xNameField = xAttach.SelectSingleNode("NameField");
                if (xNameField != null)
                    _nameField = xNameField.InnerText;

                XmlNode xFTPType = xAttach.SelectSingleNode("FTPType");
                if(xFTPType != null)
                    _ftpType = xFTPType.InnerText;

                XmlNode xHost = xAttach.SelectSingleNode("Host");
                if (xHost != null)
                    _ftpHost = xHost.InnerText;

                XmlNode xFTPUsername = xAttach.SelectSingleNode("Username");
                // Username, Password, AmazonAccessKey and AmazonSecretKey are passed through
                // Helper.Instance.Decrypt; every other value is taken as raw text.
                if(xFTPUsername != null)
                    _ftpUsername = Helper.Instance.Decrypt(xFTPUsername.InnerText);

                XmlNode xFTPPassword = xAttach.SelectSingleNode("Password");
                if(xFTPPassword != null)
                    _ftpPassword = Helper.Instance.Decrypt(xFTPPassword.InnerText);

                XmlNode xFTPFolger = xAttach.SelectSingleNode("Folder");
                if(xFTPFolger != null)
                    _ftpFolder = xFTPFolger.InnerText;

                XmlNode xFTPDownloadURL = xAttach.SelectSingleNode("DownloadURL");
                if(xFTPDownloadURL != null)
                    _ftpDownloadURL = xFTPDownloadURL.InnerText;

                XmlNode xFTPAlternativeAliasPath = xAttach.SelectSingleNode("AlternativeAliasPath");
                if (xFTPAlternativeAliasPath != null)
                    _ftpAlternativeAliasPath = xFTPAlternativeAliasPath.InnerText;

                XmlNode xAmazonAccessKey = xAttach.SelectSingleNode("AmazonAccessKey");
                if (xAmazonAccessKey != null)
                    _amazonAccessKey = Helper.Instance.Decrypt(xAmazonAccessKey.InnerText);
                XmlNode xAmazonSecretKey= xAttach.SelectSingleNode("AmazonSecretKey");
                if (xAmazonSecretKey != null)
                    _amazonSecretKey = Helper.Instance.Decrypt(xAmazonSecretKey.InnerText);
                XmlNode xAmazonBucketName = xAttach.SelectSingleNode("AmazonBucketName");
                if (xAmazonBucketName != null)
                    _amazonBuckecName = xAmazonBucketName.InnerText;
            }
            public string Storage { get { return _storage; } }
            public string FieldName { get { return _fieldName; } }
            public string UrlField { get { return _urlField; } }
            public string NameField { get { return _nameField; } }
            public string FTPType { get { return _ftpType; } }
            public string Host { get { return _ftpHost; } }
            public string FTPUsername { get { return _ftpUsername; } }
            public string FTPPassword { get { return _ftpPassword; } }
            public string FTPFolder { get { return _ftpFolder; } }
            public string FTPDownloadURL { get { return _ftpDownloadURL; } }
            public string FTPAlternativeAliasPath { get { return _ftpAlternativeAliasPath; } }
            public string AmazonAccessKey { get { return _amazonAccessKey; } }
            public string AmazonSecretKey { get { return _amazonSecretKey; } }
            public string AmazonBucketName { get { return _amazonBuckecName; } }
        }
        /// <summary>
        /// Common settings for a custom object, read from the direct children of its XML element. A
        /// null element leaves all defaults in place.
        /// </summary>
        public class CustomObjectBase
        {
            protected bool _hasMultiRows = false;
            protected bool _clearBeforeUpdate = false;
            protected Dictionary<string, string> _dicMapper = new Dictionary<string, string>();
            protected string _sourceRowName = "";
            protected string _catalogNumberTagName = "";
            public CustomObjectBase(XmlNode xCustomObject)
            {
                if (xCustomObject == null) return;
                // Only direct children are scanned, and a repeated tag overwrites the earlier
                // value.
                foreach (XmlNode xn in xCustomObject.ChildNodes)
                {
                    if (xn.LocalName == "SourceRowName")
                        _sourceRowName = xn.InnerText;
                    if (xn.LocalName == "HasMultipleRows")
                        bool.TryParse(xn.InnerText, out _hasMultiRows);
                    if (xn.LocalName == "ClearBeforeUpdate")
                        bool.TryParse(xn.InnerText, out _clearBeforeUpdate);
                    if (xn.LocalName == "CatalogNumberTagName")
                        _catalogNumberTagName = xn.InnerText;
                    if (xn.LocalName == "ObjectMapping")
                    {
                        // Both the SourceObjName and TargetField attributes are required, and a
                        // repeated SourceObjName makes Add throw.
                        string sourceObjName = xn.Attributes["SourceObjName"].Value.ToString();
                        string targetField = xn.Attributes["TargetField"].Value.ToString();
                        _dicMapper.Add(sourceObjName, targetField);
                    }
                }
            }
            public Dictionary<string, string> Mapping { get { return _dicMapper; } }
            public string SourceRowName { get { return _sourceRowName; } }
            public bool HasMultiRows { get { return _hasMultiRows; } }
            public bool ClearBeforeUpdate { get { return _clearBeforeUpdate; } }
        }

        /// <summary>
        /// Adds naming on top of the base settings. BaseObject is assigned by SalesforceXml.Init
        /// from the baseObject attribute, and CatalogNumberTagName exposes the value read by the
        /// base constructor.
        /// </summary>
        public class CustomObject: CustomObjectBase
        {
            private string _name = "";
            private string _parentObject = "";
            private string _baseObject = "";
            public CustomObject(XmlNode xCustomObject): base(xCustomObject)
            {

            }
            public string Name { get { return _name; } }
            public string ParentObject { get { return _parentObject; } }
            public string BaseObject { get { return _baseObject; } set { _baseObject = value; } }
            public string CatalogNumberTagName { get { return _catalogNumberTagName; } }
        }
    }
}
