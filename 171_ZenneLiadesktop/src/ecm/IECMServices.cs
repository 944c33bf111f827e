using System;
using System.Collections.Generic;
using System.Linq;
using RenveRix.common;
using SolreTo.interfaces.ecm;
using ZenneLia.desktop.ecm.interfaces;
using ZenneLia.desktop.interfaces;
using ZenneLia.desktop.ecm.classes;

namespace ZenneLia.desktop.ecm
{
    public abstract class IECMServices
    {
        /// <summary>
        /// Login to ECM (SharePoint or Documentum).
        /// Gui login session is displayed if silentMode is false and there is need for authentications details. 
        /// </summary>
        /// <param name="connector">
        /// Connector DLL communicates directly with SharePoint or Documentum.
        /// Used in unit tests.
        /// </param>
        /// <param name="context">
        /// Context holding the current Solbetia project and the command line arguments.
        /// Used in unit tests.
        /// </param>
        /// <param name="commonGui">
        /// Used to present messages to the user. Used in unit tests.
        /// </param>
        /// <param name="loginGui">
        /// Present gui for login. Used in unit tests.
        /// </param>
        /// <param name="loginXml">
        /// XML that preserve authentication details for SharePoint site (user credentials, site url and domain name). Used in unit tests.
        /// </param>
        /// <param name="ecmXmlHelper">
        /// Used to setting authentication details. Used in unit tests.
        /// </param>
        /// <param name="ecmStatusAttributeHelper">
        /// Used to update .ProjectStatus attribute of the current project after the user download a project file. Used in unit tests.
        /// </param>
        /// <param name="loginXmlPath">
        /// Used when want to specify custom path for the login xml.
        /// This path is used for login to different ECM systems.
        /// E.g., E:\ElterixAdapters\SharePoint\ECM\login.xml, E:\Temp\sharepoint.xml.
        /// This parameter is optional, the default is to use login.xml inside Operation System 'Program Files' ('Program Files (x86)').
        /// </param>
        /// <param name="systemName">
        /// Used for authentication to specific SharePoint site.
        /// This parameter is optional, the default is to use 'SharePoint_Online' as systemName.
        /// System name represents the parent XML node of the authentication details.
        /// The xml format is:
        /// <EcmSystem>
        ///     <SiteUrl>SiteUrl value</SiteUrl>
        ///         <User>
        ///             <Name>User name value</Name>
        ///             <Password>User password value</Password>
        ///         </User>
        ///         <Domain>Domain name value</Domain>
        ///	    
        /// </EcmSystem>
        /// The corresponding system name section for SharePoint Server 2013 is named 'MySite'.
        /// </param>
        /// <param name="loginAction">
        /// Use to login only.
        /// This parameter is optional, the default is create new login action inside MyLogin method.
        /// This parameter is used when call MyLogin from MyDownloadProjectFile method. To create new login action, is use before the validity of the login is verified,
        /// so another login by gui, will popup again.
        /// </param>
        public abstract IECMLoginHandler Login(IECMConnector connector = null, Context context = null, ICommonGui commonGui = null,
                                                        IECMLoginGui loginGui = null, IECMLoginXml loginXml = null, IECMXmlHelper ecmXmlHelper = null,
                                                        IECMStatusAttributeHelper ecmStatusAttributeHelper = null, string loginXmlPath = null,
                                                        string systemName = null, IECMLoginAction loginAction = null);

        /// <summary>
        /// Initiate SolbetiaConnectors, set context, publish handler and login.          
        /// </summary>
        /// <param name="ctx">        
        /// Pass the Context class from SolbetiaCommon library to the Solbetia adapter for SharePoint. 
        /// Context contains information regarding the current project opened in your Solbetia application, process arguments and command line.
        /// The Solbetia adapter for SharePoint uses the Context class to locate the Status Attribute of the open project and modify it accordingly when the user download a project file.
        /// </param>
        public abstract bool Init(Context ctx);

        /// <summary>
        /// Preform silent login to ECM (sharePoint or Documentum).
        /// Use of ECMLoginXml to get login details.
        /// No session is presented.
        /// </summary>
        /// <param name="errMsg">Error message that created while login</param>
        /// <param name="rc">Return Code.</param>
        /// <param name="connector">Connector DLL that communicate directly with SharePoint or Documentum.</param>
        public abstract IECMLoginHandler SilentLogin(ref string errMsg, ref Consts.ReturnCode rc, IECMConnector connector = null);

        /// <summary>
        /// This method get the real status of file url.
        /// Use after download project file.
        /// </summary>
        /// <param name="fileUrl">Url of the current project to get status from.</param>
        /// <param name="realFileStatus">The status for the input url.</param>
        /// <param name="errMsg">Error message</param>
        /// <param name="rc">Return code</param>
        /// <param name="connector">Connector DLL that communicate directly with SharePoint or Documentum.</param>
        /// <returns>True on success.</returns>
        public abstract bool GetRealFileStatus(string fileUrl, ref Consts.ECMFileInfo realFileStatus, ref string errMsg,
                                                        ref Consts.ReturnCode rc, IECMConnector connector = null, IECMGetRealFileStatusAction realFileStatusAction = null);

        /// <summary>
        /// Name of the ECM system section in use, such as the login XML section name; set by
        /// callers, not derived here.
        /// </summary>
        public string ECMSystemName { get; set; }

        /// <summary>
        /// This method set the ECMFileInfo object from the parameter 'statusAttribute'.
        /// </summary>
        /// <param name="realFileStatus">The real file status object. This object hold the atrribute to set.</param>
        /// <returns>True on success.</returns>
        public abstract bool ParseStatusAttribute(ref Consts.ECMFileInfo realFileStatus);

        /// <summary>
        /// Download a project file from a given url.
        /// Before download the file we verify that the url exist and create a public version if it is the first download after creation.
        /// After download we check the publish type of the file, if it is major we checkout the file.
        /// </summary>
        /// <param name="loginHandler">The login handler for verifying login session.</param>
        /// <param name="fileUrl">The file url for file to download.</param>
        /// <param name="silentMode">If true, verify only that file status is synching.</param>
        /// <param name="editMode">If true and the file status is synchered (not checked out), check out the file.</param>
        /// <param name="downloadFilePath">The path for the downloaded file.</param>
        /// <param name="fileId">Unique ID of the downloaded file, returned by the connector after download successfuly.</param>
        /// <param name="errMsg">Error message created during run.</param>
        /// <param name="rc">Return code.</param>		
        /// <param name="connector">Connector DLL that communicate directly with SharePoint or Documentum.</param>
        /// <param name="downloadAction">
        /// Used in unit test.
        /// </param>
        /// <param name="openProjectAfterDownload">
        /// Default is true: after download is succeed Solbetia open the downloaded project. 
        /// This parameter should be used to prevent this by setting the parameter to false.
        /// </param>
        public abstract bool DownloadProjectFile(IECMLoginHandler loginHandler, string fileUrl, bool silentMode, bool editMode, ref string downloadFilePath, ref long fileId, ref string errMsg, ref Consts.ReturnCode rc,
                                            IECMConnector connector = null, IECMDownloadProjectFileAction downloadAction = null, bool openProjectAfterDownload = true);

        /// <summary>
        /// Returns true if the current project is in publish mode.
        /// </summary>
        public abstract bool IsPublish();

        /// <summary>
        /// Saves the currently open project; no parameters, so it acts only on the project held by
        /// the implementation.
        /// </summary>
        public abstract void PersistProject();

        /// <summary>
        /// Publish the current Solbetia project to ECM sytem (SharePoint or Documentum).
        /// First publish open login for verify that the session is still valid, if it is yes the gui will no present.
        /// Second, it verify that the file exist and it status that it is checked out (is not it add the status attribute to the project).
        /// Next, it create local work folder, build list of the file to publish (sth like this, './projectName.nfp' and '/diagrams/dgr*').
        /// Before it copy the files to the local working folder it create folder on the dx temporary network share.  
        /// Finally, it connect the ECM connector to Solbetia connector (COM), and start publish.
        /// </summary>
        /// <param name="connector">Connector DLL that communicate directly with SharePoint or Documentum.</param>
        /// <param name="context">Context holding the current Solbetia project and the command line arguments.</param>
        /// <param name="commonGui">Used to present message to the user.</param>
        /// <param name="ecmStatusAttributeHelper">Used to update and get file status object.</param>
        /// <param name="publishGui">
        /// Used to get comment to publish.
        /// Also, show error message if file is checked out to another user.
        /// </param>
        /// <param name="systemName">SharePoint, Documentum, etc</param>
        /// <param name="loginAction">Used to login.</param>
        /// <param name="publishAction">Used to publish the project to the ECM system.</param>
        /// <param name="forceMode">
        /// Used from AccelClient.exe to publish project from his local folder, without validate attributes in the open project.
        /// </param>
        /// <param name="preventCheckOutAfterPublish">If 'false' (Default) do check out after publish.</param>
        public abstract bool Publish(IECMConnector connector = null, Context context = null, ICommonGui commonGui = null,
                                    IECMStatusAttributeHelper ecmStatusAttributeHelper = null, IECMPublishGui publishGui = null,
                                    string systemName = null, IECMLoginAction loginAction = null, IECMPublishAction publishAction = null,
                                    bool forceMode = false, bool preventCheckOutAfterPublish = false);

        /// <summary>
        /// This method check-out the current project.
        /// It connect to SharePoint client object model (Login), and send case to action for perform check-out (CheckOut).
        /// If the file in SharePoint is higher version than the project, download the newest project file (GetLatestVersion).
        /// Finally, update connector status attribute with the new real status of the file.
        /// </summary>
        /// <param name="connector">Connector DLL communicates directly with SharePoint or Documentum.</param>
        /// <param name="context">Context holding the current Solbetia project and the command line arguments.</param>
        /// <param name="commonGui">Used to present message to the user.</param>        
        /// <param name="loginAction">Used to login.</param>
        /// <param name="checkoutAction">
        /// Used in unit test.
        /// </param>
        /// <param name="toDownloadLatestVersion">
        /// When true and if the file in SharePoint is higher version than the project, download the newest project file.
        /// When false always check out the file on the local project, even in the case that the file in SharePoint is higher.
        /// </param>
        public abstract bool CheckOut(IECMConnector connector = null, Context context = null, ICommonGui commonGui = null, IECMLoginAction loginAction = null, IECMCheckOutAction checkoutAction = null, bool toDownloadLatestVersion = true);

        /// <summary>
        /// Use for discard the check-out from the current project.
        /// The method use SharePoint client object model connection to login (Login), and check action (CheckOut) for discard if file is checked out to user. 
        /// </summary>
        /// <param name="connector">Connector DLL communicates directly with SharePoint or Documentum.</param>
        /// <param name="context">Context holding the current Solbetia project and the command line arguments.</param>
        /// <param name="commonGui">Used to present message to the user.</param>
        /// <param name="loginAction">Used to login.</param>
        /// <param name="systemName">SharePoint, Documentum.</param>
        /// <param name="discardCheckOutAction">
        /// Used in unit test.
        /// </param>
        public abstract bool DiscardCheckOut(IECMConnector connector = null, Context context = null, ICommonGui commonGui = null, IECMLoginAction loginAction = null, string systemName = null, IECMDiscardCheckOutAction discardCheckOutAction = null);

        /// <summary>
        /// Check the current project to the SharePoint or Documentum server.
        /// First it get localtion list information from the .SharePointEcmAttributes according to list name and root URL parameters.
        /// If one parameter is not given the function get them from an XML file.
        /// List name is the name of the SharePoint document library, and root URL is the SharePoint server address.
        /// The function then connected to the SharePoint document libraries and find the location information.
        /// After connect to SharePoint and GetLocationInformation is successfull the user presented with list of updated files and selection is initialize. 
        /// Next check and find if .Frames and .Modules directories are needed for user, and ask for confirmation if they are missing.
        /// The function then create the files from the librray list (SharePoint or Documentum), try to check-in all the updated files is the list.
        /// </summary>
        /// <param name="listName">SharePoint document library. E.g., SolbetiaConnectors</param>
        /// <param name="rootUrl">SharePoint server address.</param>
        /// <param name="showUploadFilesDialog">
        /// When true (default) show Upload Multiple Files dialog, and the post check-in message.
        /// </param>
        /// <param name="showFinishMessage">
        /// Used by SolbetiaDesktopApp \ Accel Client. Allow to prevent post message for check-in file, that already exist in the library.
        /// </param>
        /// <param name="connector">Connector DLL communicates directly with SharePoint or Documentum.</param>
        /// <param name="context">Context holding the current Solbetia project and the command line arguments.</param>
        /// <param name="loginAction">Used to login.</param>
        /// <param name="synchronizerLogic">Used in unit test.</param>
        /// <param name="uploadFilesGui">Used in unit test.</param>
        /// <param name="uploadProgressGui">Used in unit test.</param>
        /// <param name="synchronizerGui">Used in unit test.</param>
        /// <param name="systemName">SharePoint, Documentum.</param>
        /// <param name="cancelSynchDelegate">
        /// Used by SolbetiaDesktopApp \ Accel Client. Allow to cancel synchronizing the files to ECM system.
        /// </param>
        /// <param name="connSynch">Used in unit test.</param>
        public abstract bool CheckIn(string listName = null, string rootUrl = null, bool showUploadFilesDialog = true, ShowFinishMessageDelegate showFinishMessage = null, IECMConnector connector = null, Context context = null, IECMLoginAction loginAction = null, ISynchronizerLogic synchronizerLogic = null, IUploadFilesGui uploadFilesGui = null, IUploadProgressGui uploadProgressGui = null, ICommonGui synchronizerGui = null, string systemName = null, Consts.Delegates.CancelSyncDelegate cancelSynchDelegate = null, ZenneLia.desktop.classes.IConnectorsSynchronizer connSynch = null);

        /// <summary>
        /// Get the logged on user details (realm and name).
        /// </summary>
        /// <param name="userDetails">The logged on user details.</param>
        public abstract bool GetLoggedOnUser(ref Consts.UserDetails userDetails);

        /// <summary>
        /// For desktop version customize Documentum or SharePoint project.
        /// Pop up required UI dialog and preform required actions.
        /// </summary>
        /// <param name="connector">Connector DLL communicates directly with SharePoint or Documentum.</param>
        /// <param name="context">Context holding the current Solbetia project and the command line arguments.</param>
        public abstract bool Customize(IECMConnector connector = null, Context context = null, IECMServices ecmServices = null, IECMXmlHelper xmlHelper = null, IECMSettingsAction settings = null);

        /// <summary>
        /// Reports whether an unrecoverable error has occurred; callers should check it before
        /// issuing further ECM operations.
        /// </summary>
        public abstract bool HasFataLError { get; }

        /// <summary>
        /// Show Version History dialog
        /// </summary>
        public abstract bool VersionHistory(IECMVersionHistoryAction versionHistoryAction = null, IECMConnector connector = null, Context context = null,
                                            IECMLoginAction loginAction = null, ICommonGui commonGui = null, RenveRix.common.interfaces.IECMVersionsHelper versionsHelper = null,
                                            string uploadLibraryName = null, IECMVersionHistoryGui versionHistoryGui = null,
                                            string systemName = null, string projectsFolder = null, IECMStatusAttributeHelper ecmStatusAttributeHelper = null);

        /// <summary>
        /// If the project do not contain the status attribute, this method create the attribute.
        /// </summary>
        public abstract bool InitStatusAttribute();

        /// <summary>
        /// Returns the first found URL value.        
        /// </summary>
        public abstract string GetFileUrlFromFileStatusAttribute();

        /// <summary>
        /// Returns the XML content (ECM Xml, ECM Support Xml, etc) for the desired ECM system type.
        /// </summary>
        /// <param name="type">
        /// The ECM system type: ECM Xml, ECM Support Xml, etc
        /// </param>
        public abstract string GetSystemXml(ECMSystemType type, ZenneLia.desktop.utils.IDxHelper dxHelper = null);

        /// <summary>
        /// Update the status attribute to the new information.
        /// </summary>
        /// <param name="fileUrl">New file url value.</param>
        /// <param name="fileId">New file id value.</param>
        /// <param name="sysType">SharePoint, Documentum, etc</param>
        public abstract bool UpdateStatusAttribute(string fileUrl, long fileId, ECMSystemType sysType);

        /// <summary>
        /// Return true if the status attribute contains SharePoint as prefix.
        /// </summary>
        public abstract bool VerifyECMAttributeExist(string fileUrl, ECMSystemType sysType);

        /// <summary>
        /// Returns the root directory of the project created by this plugin.
        /// </summary>
        public abstract bool GetSystemRootDirectory(out string rootDirectory);

        /// <summary>
        /// Returns library name from url.
        /// </summary>
        /// <param name="fileUrl">The file url.</param>
        public abstract string ExtractLibraryNameFromUrl(string sharePointXmlPath, string fileUrl);
        /// <summary>
        /// Like ExtractLibraryNameFromUrl, but returns the list object rather than only its name.
        /// </summary>
        public abstract EcmList ExtractPhysicalLibraryNameFromUrl(string sharePointXmlPath, string fileUrl);
        /// <summary>
        /// Returns the site root part of a file URL, resolved with the SharePoint XML at the given
        /// path.
        /// </summary>
        public abstract string GetRootSiteUrl(string sharePointXmlPath, string fileUrl);
        /// <summary>
        /// Shows a browse dialog; fileUrl is passed by ref so the chosen URL can replace the
        /// caller's value, and the dialog result tells whether it was accepted.
        /// </summary>
        public abstract System.Windows.Forms.DialogResult BrowseProjectFile(System.Windows.Forms.Form parent, string sharePointXmlPath, ref string fileUrl);
        /// <summary>
        /// Applies upload settings for later check-ins; returns false when they could not be set.
        /// </summary>
        public abstract bool SetUploadSettings();
        /// <summary>
        /// Reachability check for the SharePoint site, used before attempting operations that need
        /// the network.
        /// </summary>
        public abstract bool IsSharePointSiteAvailable();

        /// <summary>
        /// Example:
        /// Title: RT
        /// Result: Name: RT; List type: RT_RequirementTests; Description: <![CDATA[RT - Requirement Tests.]]>
        /// </summary>
        public abstract string GetListName(string title);
    }
}
