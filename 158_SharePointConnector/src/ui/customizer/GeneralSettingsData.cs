/*
 * Holds the general-settings values shown on the first wizard screen, loaded from the system XML
 * and from the SharePoint site it names. Loading fetches the site's document libraries with the
 * given credentials and copies the check-in policy, size limit and upload path items. Any path
 * item that refers to a DesignXpert attribute the project lacks is registered in
 * CustomizerDataManager's shared attribute collections.
 */
using System.Collections.Generic;
using RenveRix.common;
using static RenveRix.common.xml.ECMXml;
namespace SharePointConnector.ui.customizer
{
    public class GeneralSettingsData
    {
        public string SharePointSiteUrl { get; set; }
        public string DefaultLibrary { get; set; }
        public List<DocLibHelper.SharePointListInfo> AvailableLibraries { get; set; }
        public Consts.CheckInType SelectedCheckInType { get; set; }
        public List<FileLocationElement> PathItems { get; set; }
        public string UploadPath { get; set; }
        public int MaxFileSize { get; set; }
        public string FileUploadItemsXml { get; set; }

        public void LoadDataFromXml(string sysXmlPath, System.Net.ICredentials cred)
        {
            SharePointXml sp = new SharePointXml(sysXmlPath);

            SharePointSiteUrl = sp.TargetUrl;
            string errMsg = "";
            Consts.ReturnCode rc = Consts.ReturnCode.Success;
            // The lookup returns null when it fails, and the wizard cannot open without the list.
            AvailableLibraries = DocLibHelper.GetAllDocumentLibraries(cred, SharePointSiteUrl, out errMsg, ref rc);
            if (AvailableLibraries == null)
                throw new System.Exception("Failed to read the document libraries of SharePoint site '" + SharePointSiteUrl + "'.");
            // DefaultLibrary is set only if the configured upload library is among the fetched
            // ones; otherwise it keeps its previous value, which is null on a new object.
            if (AvailableLibraries.Exists(s => s.ListName == sp.UploadDocumentLibraryName))
            {
                DefaultLibrary = sp.UploadDocumentLibraryName;
            }

            SelectedCheckInType = sp.CheckInTypePolicy;
            MaxFileSize = sp.MaxUploadFileSize;
            PathItems = sp.FileUploadLocation;

            // load the enabled fields
            foreach (FileLocationElement item in PathItems) 
            {
                // A missing name is added to both shared collections. For example, a path item
                // with value "Rev" that the project lacks adds "Rev" to DesignXpertAttributes and
                // to DesignXpertAttributeToAdd; names already present are skipped.
                if (item.Source == FileLocationElement.SourceType.DesignXpertAttribute && 
                    (!CustomizerDataManager.DesignXpertAttributes.ContainsKey(item.Value)))
                {
                    CustomizerDataManager.DesignXpertAttributes.Add(item.Value, item.Value);
                    CustomizerDataManager.DesignXpertAttributeToAdd.Add(item.Value);
                }
            }
        }

        public void OnSharePointURLChanged(string newUrl)
        {

        }
    }
}
