/*
 * Data holders for the general settings step: the site URL, maximum upload size, attribute and
 * check-in flags, and either manual landing-page data or automatic path data. LoadDataFromXml
 * reads these from the system XML and, depending on the publish location mode, fills one path
 * object and sets the other to null, so readers tell the mode by which one is non-null. In
 * automatic mode the document libraries are fetched from the site with the given credentials.
 * Attribute-based path items are also registered in static CustomizerDataManager collections.
 */
using System;
using System.Collections.Generic;
using System.Net;
using RenveRix.common.xml;
using SharePointConnector;
using RenveRix.common;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
    public class AutomaticPathCreationData
    {
        /// <summary>
        /// This stays null when the configured upload library is not among the libraries found on
        /// the site.
        /// </summary>
        public string DefaultLibrary { get; set; }
        public Consts.CheckInType SelectedCheckInType { get; set; }
        public List<DocLibHelper.SharePointListInfo> AvailableLibraries { get; set; }
        public List<ECMXml.FileLocationElement> PathItems { get; set; }
        public string UploadPath { get; set; }
        public string FileUploadItemsXml { get; set; }
    }

    public class ManualPathCreationData
    {
        public string LandingPage { get; set; }
    }

    public class GeneralSettingsData
    {
        /// <summary>
        /// After LoadDataFromXml exactly one of these two is non-null, matching the publish
        /// location mode.
        /// </summary>
        public ManualPathCreationData ManualPathCreationData;
        public AutomaticPathCreationData AutomaticPathCreationData;
        public bool AddMissingAttributes { get; set; }
        public string SharePointSiteUrl { get; set; }
        public int MaxFileSize { get; set; }

        public void LoadDataFromXml(string sysXmlPath, ICredentials cred)
        {
            ECMXml xml = new ECMXml(sysXmlPath);
            // Read settings from System.xml
            SharePointSiteUrl = xml.TargetUrl;
            MaxFileSize = xml.MaxUploadFileSize;
            AddMissingAttributes = xml.AddMissingAttributes;
            InteractiveCheckIn = xml.InteractiveSynchronization;
            if (xml.PublishLocationMode == Consts.ECMPublishLocationMode.Automatic)
            {
                InitAutomaticPublishLocation(cred, xml);
                ManualPathCreationData = null;
            }
            else
            {
                InitManualPublishLocation(xml);
                AutomaticPathCreationData = null;
            }            
        }

        private void InitManualPublishLocation(ECMXml xml)
        {
            ManualPathCreationData = new ManualPathCreationData();
            ManualPathCreationData.LandingPage = xml.LandingPageUrl;
        }

        /// <summary>
        /// Rebuilds the automatic data from a given URL with only the library list filled in. The
        /// default library, check-in type and path items are left unset, and ManualPathCreationData
        /// is not touched.
        /// </summary>
        public void InitAutomaticPublishLocation(ICredentials cred, string sharePointSiteURL)
        {
            string msgToDisplay = "";
            Consts.ReturnCode errCode = Consts.ReturnCode.Success;

            AutomaticPathCreationData = new AutomaticPathCreationData();
            // The lookup returns null when it fails; the screen then offers no library to pick.
            AutomaticPathCreationData.AvailableLibraries = SharePointConnector.DocLibHelper.GetAllDocumentLibraries(cred, sharePointSiteURL, out msgToDisplay, ref errCode) ?? new List<DocLibHelper.SharePointListInfo>();
        }

        private void InitAutomaticPublishLocation(ICredentials cred, ECMXml xml)
        {
            string msgToDisplay = "";
            Consts.ReturnCode errCode = Consts.ReturnCode.Success;

            AutomaticPathCreationData = new AutomaticPathCreationData();
            AutomaticPathCreationData.AvailableLibraries = SharePointConnector.DocLibHelper.GetAllDocumentLibraries(cred, SharePointSiteUrl, out msgToDisplay, ref errCode);
            // The lookup returns null when it fails, and the wizard cannot open without the list.
            if (AutomaticPathCreationData.AvailableLibraries == null)
                throw new Exception("Failed to read the document libraries of SharePoint site '" + SharePointSiteUrl + "'.");
            // If the default value wasn't updated, make sure it still exists
            if (AutomaticPathCreationData.AvailableLibraries.Exists(s => s.LibraryTitle == xml.UploadDocumentLibraryName))
            {
                // Example: if the XML names "Docs" but the site returns only "Documents" and
                // "Archive", this line is skipped and DefaultLibrary stays null.
                AutomaticPathCreationData.DefaultLibrary = xml.UploadDocumentLibraryName;
            }
            AutomaticPathCreationData.SelectedCheckInType = xml.CheckInTypePolicy;
            AutomaticPathCreationData.PathItems = xml.FileUploadLocation;
            foreach (ECMXml.FileLocationElement fileLocationElement in AutomaticPathCreationData.PathItems)
            {
                // Adding DX attributes to Design Xpert
                if (fileLocationElement.Source == ECMXml.FileLocationElement.SourceType.DesignXpertAttribute)
                {
                    // Each attribute value is added once to both collections, with the key equal
                    // to the value. If two path elements both name "Project", the second one is
                    // skipped.
                    if (!CustomizerDataManager.DesignXpertAttributes.ContainsKey(fileLocationElement.Value))
                    {
                        CustomizerDataManager.DesignXpertAttributes.Add(fileLocationElement.Value, fileLocationElement.Value);
                        CustomizerDataManager.DesignXpertAttributeToAdd.Add(fileLocationElement.Value);
                    }
                }
            }
        }
        public void OnSharePointURLChanged(string newUrl)
        {
        }
        public GeneralSettingsData()
        {
        }
        /// <summary>
        /// Loaded from the XML's InteractiveSynchronization setting.
        /// </summary>
        public bool InteractiveCheckIn { get; set; }
    }
}
