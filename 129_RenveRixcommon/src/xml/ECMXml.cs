using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Solbetia.Common.Utils;

namespace RenveRix.common.xml
{
    /// <summary>
    /// Settings for publishing to an ECM system, read from the XML file at _xmlPath. Fields keep
    /// their defaults when a tag is absent.
    /// </summary>
    public class ECMXml : BaseXml
    {
        /// <summary>
        /// How ECM will do the checkin process.
        /// </summary>
        public Consts.CheckInType CheckInTypePolicy { get { return _checkInType; } }
        /// <summary>
        /// If check in type set to no major, you can set a text to be written on the check-in in ECM 
        /// </summary>
        public string CheckInText { get { return _checkInText; } }
        /// <summary>
        /// Location mode is manual or automatic.
        /// In the past, we only alow manul location publish and from 10.4.9 also automatic location.
        /// </summary>
        public Consts.ECMPublishLocationMode PublishLocationMode { get { return _publishLocationMode; } }
        private string _docLibName = "";
        private string _physicalLibraryName = string.Empty;
        /// <summary>
        /// After saving the .XDX file to local path, this is the set of folders where
        /// we should save a copy to. (probably at least one of them is a document library in ECM.
        /// The rest of them might be local folders, but they might not be.
        /// (I mean might be share folders in the network that the user dont have access rights to when
        /// he goes to Sharepoint via explorer in IE.
        /// </summary>
        List<FileLocationElement> _fileUploadLocation = new List<FileLocationElement>();
        public List<FileLocationElement> FileUploadLocation { get { return _fileUploadLocation; } }
        public string UploadDocumentLibraryName { get { return _docLibName; } }
        public string UploadPhysicalLibraryName
        {
            get { return _physicalLibraryName; }
            set { _physicalLibraryName = value; }
        }
        string _landingPageURL;
        /// <summary>
        /// If LandingPageUrl will contain "/pesonal/"+ Window User Name instead of "/mysite"
        /// </summary>
        public virtual string LandingPageUrl
        {
            get
            {
                string url = _landingPageURL;
                if (url == null) return null;
                if (!(!url.ToLower().Contains("/mysite/") && !url.ToLower().EndsWith("/mysite/")) || url.ToLower().EndsWith("/mysite"))
                    url = url.Replace("/mysite", "/personal/" + Environment.UserName);
                else if (url.ToLower().Contains("/my/") || url.ToLower().Contains("/my"))
                    url = url.Replace("/my", "/my/personal/" + Environment.UserName);
                return url;
            }
        }
        Consts.ECMMode _ecmMode = Consts.ECMMode.Regular;
        /// <summary>
        /// Some installations of ECMs have different wsdl for niche functionality.
        /// </summary>
        public Consts.ECMMode ECMMode { get { return _ecmMode; } }
        string _systemName = "";
        /// <summary>
        /// The name of the ECM System that we are connecting to. 
        /// </summary>
        public string SystemName { get { return _systemName; } set { _systemName = value; } }
        DxToSystem _dxToECM = null;
        /// <summary>
        /// Returns a set of ECM objets that we will be able to map to Design Xpert objects and attributes.
        /// </summary>
        public DxToECM DxToECM { get { return _dxToECM as DxToECM; } }

        bool _blockSharePointRemoteInterfaces = false;
        /// <summary>
        /// If true, Block dx (client side) API raeding from sharepoint ECM.
        /// </summary>
        public bool BlockSharePointRemoteInterfaces { get { return _blockSharePointRemoteInterfaces; } }


       bool _alwaysCheckOutUponOpeningProject = false;
        /// <summary>
        /// If true and we are opening a project from ECM - upon opening the project we will always perform
        /// a checkout in the hidden layers of xdx/cmx etc. 
        /// </summary>
        public bool AlwaysCheckOutUponOpenProject { get { return _alwaysCheckOutUponOpeningProject; } }
        /// <summary>
        /// If true and we are opening a project from ECM and some model attributes are missing in the
        /// ECM layers, we will add these attributes to the XDX file after we open them.
        /// </summary>
        public bool AddMissingAttributes { get { return _addMissingAttributes; } }

        Consts.CheckInType _checkInType = Consts.CheckInTypes.Major;
        #region Constructor
        bool _addMissingAttributes = true;
        Consts.ECMPublishLocationMode _publishLocationMode = Consts.ECMPublishLocationMode.Automatic;
        public ECMXml() { }

        /// <summary>
        /// Model Interface Utility Constructor.
        /// Parse the configration file and populate the inner model
        /// </summary>
        public ECMXml(string xmlPath)
        {
            _xmlPath = xmlPath;
            // base.Init runs once here and again inside Init. Init returns early when the file is
            // missing, so the SharePoint rewrite below then sees the defaults.
            base.Init();

            Init();
            if (_systemName == "SharePoint")
            {
                string urlPath = _targetUrl;
                // Both checks test the original urlPath. A URL ending in "/my" is rewritten once,
                // for example ".../my" becomes ".../my/personal/<user>".
                if (urlPath.ToLower().EndsWith("/mysite"))
                {
                    _targetUrl = urlPath.Replace("/mysite", "/personal/" + System.Environment.UserName);

                }
                if (urlPath.ToLower().EndsWith("/my"))
                {
                    _targetUrl = urlPath.Replace("/my", "/my/personal/" + System.Environment.UserName);

                }
            }
        }
        public List<string> GetAllMetadataProjectAttributes()
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(_xmlPath);

            // The leading "//" searches the whole document, not only under the root, for source
            // nodes of items whose type is RegularAttribute.
            XmlNodeList xSources = xDoc.DocumentElement.SelectNodes("//metadata/item[@type='RegularAttribute']/source");
            List<string> retVal = new List<string>();
            foreach (XmlNode item in xSources)
                retVal.Add(item.InnerText);

            return retVal;

        }
        string _checkInText = "Check In";
        #endregion

        #region Get Methods

        /// <summary>
        /// This is the main method that builds the whole object
        /// </summary>
        public void Init()
        {
            if (string.IsNullOrEmpty(_xmlPath) || !File.Exists(_xmlPath)) return;

            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(_xmlPath);
            base.Init();

            if (xDoc.DocumentElement.SelectSingleNode("ECMSystem") != null)
            {
                // A matching ECMSystem element with no name attribute throws a
                // NullReferenceException.
                _systemName = xDoc.DocumentElement.SelectSingleNode("ECMSystem").Attributes["name"].Value.ToString();
            }

            // GetElementsByTagName never returns null; the null test on the first element is the
            // real guard. A missing tag or non-boolean text gives false.
            if (xDoc.DocumentElement.GetElementsByTagName("BlockSharePointRemoteInterfaces") != null)
            {
                XmlElement xTemp = xDoc.DocumentElement.GetElementsByTagName("BlockSharePointRemoteInterfaces")[0] as XmlElement;
                if (xTemp != null)
                {
                    if (!bool.TryParse(xTemp.InnerText, out _blockSharePointRemoteInterfaces))
                        _blockSharePointRemoteInterfaces = false;
                }
                else _blockSharePointRemoteInterfaces = false;
            }




            if (xDoc.DocumentElement.GetElementsByTagName("AlwaysCheckOutUponOpeningProject") != null)
            {
                XmlElement xTemp = xDoc.DocumentElement.GetElementsByTagName("AlwaysCheckOutUponOpeningProject")[0] as XmlElement;
                if (xTemp != null)
                {
                    if (!bool.TryParse(xTemp.InnerText, out _alwaysCheckOutUponOpeningProject))
                        _alwaysCheckOutUponOpeningProject = false;
                }
                else _alwaysCheckOutUponOpeningProject = false;
            }

            if (xDoc.DocumentElement.GetElementsByTagName("AddMissingAttributes") != null)
            {
                XmlElement xTemp = xDoc.DocumentElement.GetElementsByTagName("AddMissingAttributes")[0] as XmlElement;
                if (xTemp != null)
                {
                    // Unlike the other flags, this one defaults to true, but a present tag with
                    // unparseable text turns it off.
                    if (!bool.TryParse(xTemp.InnerText, out _addMissingAttributes))
                        _addMissingAttributes = false;
                }
                else _addMissingAttributes = true;
            }
            if (xDoc.DocumentElement.GetElementsByTagName("DocumentLibraryName") != null)
            {
                XmlElement xTemp = xDoc.DocumentElement.GetElementsByTagName("DocumentLibraryName")[0] as XmlElement;
                if (xTemp != null) _docLibName = xTemp.InnerText;

            }
            if (xDoc.DocumentElement.GetElementsByTagName("DocumentPhysicalLibraryName") != null)
            {
                XmlElement xTemp = xDoc.DocumentElement.GetElementsByTagName("DocumentPhysicalLibraryName")[0] as XmlElement;
                // An empty DocumentPhysicalLibraryName keeps the current value, unlike
                // DocumentLibraryName, which accepts an empty string.
                if (xTemp != null && !string.IsNullOrEmpty(xTemp.InnerText)) _physicalLibraryName = xTemp.InnerText;
            }
            if (xDoc.DocumentElement.SelectNodes("//FileUploadLocation//element") != null)
            {
                XmlNodeList xTemp = xDoc.DocumentElement.SelectNodes("//FileUploadLocation//element");
                // The list is always replaced, even with no matches. An element without a type
                // attribute throws.
                _fileUploadLocation = new List<FileLocationElement>();
                foreach (XmlNode item in xTemp)
                {
                    FileLocationElement fe = new FileLocationElement();
                    string type = item.Attributes["type"].Value;
                    string value = item.InnerText;
                    // "attribute" maps to DesignXpertAttribute and "static" to Static, both
                    // case-insensitive. Any other type falls back to SystemAttribute.
                    if (type.ToString().ToLower() == "attribute")
                        fe.Source = FileLocationElement.SourceType.DesignXpertAttribute;
                    else if (type.ToString().ToLower() == FileLocationElement.SourceType.Static.ToString().ToLower())
                        fe.Source = FileLocationElement.SourceType.Static;
                    else
                        fe.Source = FileLocationElement.SourceType.SystemAttribute;
                    fe.Value = value;
                    _fileUploadLocation.Add(fe);
                }
            }


            if (xDoc.DocumentElement.SelectSingleNode("DxToECM") != null)
            {
                _dxToECM = new DxToECM();
                _dxToECM.Init(xDoc.DocumentElement.SelectSingleNode("DxToECM") as XmlElement);
            }


            // The tag is honoured only when it occurs exactly once. Text matching none of the
            // InternalNames keeps the previous value, which defaults to Major.
            if (xDoc.DocumentElement.GetElementsByTagName("CheckInType") != null && xDoc.DocumentElement.GetElementsByTagName("CheckInType").Count == 1)
            {
                XmlNode xValue = xDoc.DocumentElement.GetElementsByTagName("CheckInType")[0];
                if (xValue.InnerText == Consts.CheckInTypes.Major.InternalName)
                    _checkInType = Consts.CheckInTypes.Major;
                else if (xValue.InnerText == Consts.CheckInTypes.Minor.InternalName)
                    _checkInType = Consts.CheckInTypes.Minor;
                else if (xValue.InnerText == Consts.CheckInTypes.Overwrite.InternalName)
                    _checkInType = Consts.CheckInTypes.Overwrite;
            }
            if (xDoc.DocumentElement.GetElementsByTagName("PublishLocationMode") != null && xDoc.DocumentElement.GetElementsByTagName("PublishLocationMode").Count == 1)
            {
                XmlNode xValue = xDoc.DocumentElement.GetElementsByTagName("PublishLocationMode")[0];
                // Matching is case-sensitive against "Manual"; any other text selects Automatic.
                if (xValue.InnerText == Consts.ECMPublishLocationMode.Manual.ToString())
                    _publishLocationMode = Consts.ECMPublishLocationMode.Manual;
                else _publishLocationMode = Consts.ECMPublishLocationMode.Automatic;
            }
            if (xDoc.DocumentElement.GetElementsByTagName("LandingPageURL") != null && xDoc.DocumentElement.GetElementsByTagName("LandingPageURL").Count == 1)
            {
                XmlNode xValue = xDoc.DocumentElement.GetElementsByTagName("LandingPageURL")[0];
                _landingPageURL = xValue.InnerText;

            }
            if (xDoc.DocumentElement.GetElementsByTagName("ECMMode") != null && xDoc.DocumentElement.GetElementsByTagName("ECMMode").Count == 1)
            {
                XmlNode xValue = xDoc.DocumentElement.GetElementsByTagName("ECMMode")[0];
                // Parsing ignores case, but an unknown name throws ArgumentException and aborts
                // the rest of Init.
                _ecmMode = (Consts.ECMMode)Enum.Parse(typeof(Consts.ECMMode), xValue.InnerText,true);
            }
            if (xDoc.DocumentElement.GetElementsByTagName("CheckInText") != null && xDoc.DocumentElement.GetElementsByTagName("CheckInText").Count == 1)
            {
                XmlNode xValue = xDoc.DocumentElement.GetElementsByTagName("CheckInText")[0];
                // Empty text keeps the default "Check In".
                if (!string.IsNullOrEmpty(xValue.InnerText)) _checkInText = xValue.InnerText;

            }
        }

        #endregion
        public class FileLocationElement
        {
            public FileLocationElement() { }
            public FileLocationElement(SourceType source, string value)
            {
                Source = source;
                Value = value;
            }
            public enum SourceType { None = 0, DesignXpertAttribute = 1, Static = 2, SystemAttribute = 3 }
            public SourceType Source;
            public string Value;
        }

    }

    public class DxToECM : DxToSystem
    {
    }
}
