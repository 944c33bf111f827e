/*
 * Shows the version history of the current ECM file. It first tries a silent login and falls back
 * to an interactive one if that fails. It then gets a publish handler and a versions helper, reads
 * the file's status to find its library and root site, and checks that versioning is enabled
 * there. Finally it fetches the versions and hands them to the version history window. Handlers
 * assigned through the public properties take precedence over those obtained from the connector.
 * Every failure returns false, a message appears only when errMsg ends up non-empty, and the
 * cursor is reset in the finally block.
 */
using ZenneLia.desktop.ecm.interfaces;
using ZenneLia.desktop.interfaces;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.xml;
using JalreTix;
using Consts = RenveRix.common.Consts;
using System;
using System.Diagnostics.CodeAnalysis;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using JalreTix.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
    class ECMVersionHistoryAction : IECMVersionHistoryAction
    {
        private IECMConnector _connector;
        private IECMLoginAction _loginAction;
        private Context _context;
        private ICommonGui _commonGui;
        private string _uploadLibraryName;
        private IECMVersionHistoryGui _versionHistoryGui;
        private string _systemName;
        private string _projectsFolder;
        private IDxConnectorAppHelper _IDxConnectorAppHelper;
        private IECMLoginHandler _loginHandler;

        public IDxConnectorAppHelper DependencyDxConnectorAppHelper { get; set; }

        /// <summary>
        /// Resolved on first access to the injected DependencyDxConnectorAppHelper if it is set at
        /// that moment, otherwise to a new DxConnectorAppHelper; the result is cached, so assigning
        /// the dependency after the first read has no effect.
        /// </summary>
        private IDxConnectorAppHelper DxConnectorAppHelper
        {
            get
            {
                if (_IDxConnectorAppHelper == null)
                {
                    if (DependencyDxConnectorAppHelper != null)
                        _IDxConnectorAppHelper = DependencyDxConnectorAppHelper;
                    else
                        _IDxConnectorAppHelper = new DxConnectorAppHelper();
                }

                return _IDxConnectorAppHelper;
            }
        }

        /// <summary>
        /// Falls back to the connector's handler when none was assigned; a null from the connector
        /// is not cached, so the connector is asked again on the next read.
        /// </summary>
        public IECMLoginHandler LoginHandler
        {
            get
            {
                if (_loginHandler == null)
                    _loginHandler = _connector.LoginHandler;
                return _loginHandler;
            }

            set { _loginHandler = value; }
        }

        public IECMPublishHandler PublishHandler { get; set; }
        public IECMVersionsHelper VersionHelperHandler { get; set; }

        public ILogger DependencyLogger { get; set; }

        /// <summary>
        /// The versions helper passed here becomes VersionHelperHandler, so Show uses it instead of
        /// asking the publish handler for one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal ECMVersionHistoryAction(IECMConnector connector,
                                IECMLoginAction loginAction,
                                Context context,
                                ICommonGui commonGui,
                                IECMVersionsHelper versionsHelper,
                                string uploadLibraryName,
                                string systemName,
                                string projectsFolder,
                                IECMVersionHistoryGui versionHistoryGui)
        {
            _connector = connector;
            _loginAction = loginAction;
            _context = context;
            _commonGui = commonGui;
            VersionHelperHandler = versionsHelper;
            _versionHistoryGui = versionHistoryGui;
            _systemName = systemName;
            _projectsFolder = projectsFolder;
        }

        public bool Show()
        {
            // errMsg and rc are passed by ref through the calls below; whatever message they hold
            // when Show exits is displayed by the finally block.
            string errMsg = "";
            ReturnCode rc = 0;

            try
            {
                _commonGui.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                //login
                if (LoginHandler == null)
                {
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("LoginHandler is null");
                    return false;
                }

                // A failed silent login is not final: the interactive login for the GetVersions
                // action gets a second chance, and only its failure ends the operation.
                if (!LoginHandler.Login(ref errMsg, ref rc))
                {
                    //silent login failed
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("silent login failed");
                    if (!_loginAction.Login(SolreTo.classes.ecm.EcmActions.GetVersions))
                    {
                        if (DependencyLogger != null)
                            DependencyLogger.WriteDebug("_loginAction.Login failed");
                        return false;
                    }
                }

                _commonGui.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                //get publish handler
                IECMPublishHandler ecmPublishHandler = null;
                if (PublishHandler != null)
                    ecmPublishHandler = PublishHandler;
                else
                    ecmPublishHandler = LoginHandler.GetECMPublishHandler(ref errMsg, ref rc);
                if (ecmPublishHandler == null)
                {
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("PublishHandler is null");
                    return false;
                }

                IECMVersionsHelper versionsHelper = null;
                if (VersionHelperHandler != null)
                    versionsHelper = VersionHelperHandler;
                else
                    versionsHelper = ecmPublishHandler.GetECMVersionsHelper(ref errMsg, ref rc);

                if (versionsHelper == null)
                {
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("VersionHandler is null");
                    return false;
                }
                _commonGui.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                //get file status
                Consts.ECMFileInfo fileStatus = null;
                // fileStatus starts null and is filled by the publish handler; its FilePath then
                // drives the library lookup, the root site URL and the version query.
                ecmPublishHandler.ParseStatusAttributeInfo(ref fileStatus);

                //create xml object to the system xml
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);

                //get main list to check versioning is enabled
                EcmList mainList = _connector.ECM.ExtractPhysicalLibraryNameFromUrl(_context.SystemXmlPath, fileStatus.FilePath);

                string listName = mainList.Title;

                string rootSiteUrl = _connector.ECM.GetRootSiteUrl(_context.SystemXmlPath, fileStatus.FilePath);
                // When the check fails without a reason, a default text is set so the finally
                // block still tells the user.
                if (!versionsHelper.CheckVersioningEnabled(rootSiteUrl, listName, ref errMsg, ref rc))
                {
                    if (string.IsNullOrEmpty(errMsg))
                        errMsg = "Versioning is not enabled";
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("versioning is not enabled");
                    return false;
                }

                //get versions
                System.Collections.Generic.List<ECMVersionInfo> versions = new System.Collections.Generic.List<ECMVersionInfo>();
                if (!versionsHelper.GetVersions(fileStatus.FilePath, listName, ref versions, ref errMsg, ref rc))
                {
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("failed to get versions");
                    return false;
                }

                // An empty list is reported here as an exclamation message of its own, not through
                // errMsg.
                if (versions.Count == 0)
                {
                    _commonGui.ShowMessage(null, "No verions found for file '" + fileStatus.FilePath + "'", "No Versions", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return false;
                }

                _commonGui.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // The window receives the same versionsHelper and the library title as list name,
                // so actions taken in it work on the same list.
                _versionHistoryGui.InitGui(_context, versions, versionsHelper, _systemName, listName, fileStatus.FilePath, _projectsFolder);
                _versionHistoryGui.Show();

                return true;
            }
            catch (Exception ex)
            {
                // The error handler may fill errMsg and rc from the exception; the product prefix
                // is added only when it produced a message.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                DxConnectorAppHelper.ErrorHandler(ex, ref errMsg, ref rc);
                if (!string.IsNullOrEmpty(errMsg))
                    errMsg = "Failed to show " + _systemName + " version history.\n" + errMsg;
                return false;
            }
            finally
            {
                if (!string.IsNullOrEmpty(errMsg))
                {
                    // An ErrorFileNotFound return code is shown as a warning, everything else as an error.
                    _commonGui.ShowMessage(null, errMsg, _systemName + " Version History", System.Windows.Forms.MessageBoxButtons.OK, rc == ReturnCode.ErrorFileNotFound ? System.Windows.Forms.MessageBoxIcon.Warning : System.Windows.Forms.MessageBoxIcon.Error);
                }
                // Runs on every exit path, including the early returns, so the wait cursor set
                // above is always replaced.
                _commonGui.Cursor = System.Windows.Forms.Cursors.Default;
            }

        }
    }
}
