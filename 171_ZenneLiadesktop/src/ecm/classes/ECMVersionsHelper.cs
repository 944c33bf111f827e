/*
 * Implements the versions-helper interface by forwarding. Each operation first resolves a concrete
 * helper through GetVersionHelperHandler and then delegates the call to it. Resolution goes from
 * login handler to publish handler to versions helper, preferring the injected properties and
 * otherwise asking the connector and the handlers it returns. Nothing resolved is cached, so every
 * call repeats the lookup. RestoreVersion adds a check-out test before delegating, and
 * InitStatusAttribute only clears the shared status attribute value.
 */
using ZenneLia.desktop.ecm.interfaces;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.interfaces;
using JalreTix.interfaces;
using System.Collections.Generic;
using static RenveRix.common.Consts;

namespace ZenneLia.desktop.ecm.classes
{
    class ECMVersionsHelper : IECMVersionsHelper
    {
        /// <summary>
        /// Optional injected handlers; when set, they replace the ones otherwise obtained from the
        /// connector during resolution.
        /// </summary>
        public IECMLoginHandler LoginHandler { get; set; }
        public IECMPublishHandler PublishHandler { get; set; }
        public IECMVersionsHelper VersionHelper { get; set; }

        public ILogger DependencyLogger { get; set; }

        private IECMConnector _connector;
        private Context _context;

        IECMStatusAttributeHelper _ecmStatusAttributeHelper;

        public ECMVersionsHelper(IECMConnector connector, Context context, IECMStatusAttributeHelper ecmStatusAttributeHelper)
        {
            _connector = connector;
            _context = context;
            _ecmStatusAttributeHelper = ecmStatusAttributeHelper;
        }

        /// <summary>
        /// Returns true with versionHelper set, or false with errMsg and rc holding whatever the
        /// failing handler call reported; an injected VersionHelper returns at once without
        /// touching any handler.
        /// </summary>
        public bool GetVersionHelperHandler(ref IECMVersionsHelper versionHelper, ref string errMsg, ref Consts.ReturnCode rc)
        {
            if (VersionHelper != null)
            {
                versionHelper = VersionHelper;
                return true;
            }

                
            // The login handler serves only to reach the publish handler; no login is performed
            // here.
            IECMLoginHandler loginHandle = null;
            if (LoginHandler != null)
                loginHandle = LoginHandler;
            else
                loginHandle = _connector.LoginHandler;
            
            if (loginHandle == null)
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("LoginHandler is null");
                return false;
            }
            IECMPublishHandler ecmPublishHandler = null;
            if (PublishHandler != null)
                ecmPublishHandler = PublishHandler;
            else
                ecmPublishHandler = loginHandle.GetECMPublishHandler(ref errMsg, ref rc);
            if (ecmPublishHandler == null)
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("PublishHandler is null");
                return false;
            }
            versionHelper = null;
            if (VersionHelper != null)
                versionHelper = VersionHelper;
            else 
                versionHelper = ecmPublishHandler.GetECMVersionsHelper(ref errMsg, ref rc);
            if (versionHelper == null)
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("VersionHandler is null");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolution failures are logged here and in CheckVersioningEnabled; the other forwarding
        /// methods return false without logging.
        /// </summary>
        public bool CheckOut(bool toDownloadLatestVersion, ref string downloadFilePath, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc)
        {
            IECMVersionsHelper versionHelper = null;
            if (!GetVersionHelperHandler(ref versionHelper, ref errMsg, ref rc))
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("failed to get VersionHelperHandler");
                return false;
            }
            
            return versionHelper.CheckOut(toDownloadLatestVersion, ref downloadFilePath, ref fileStatus, ref errMsg, ref rc);
        }

        public bool CheckVersioningEnabled(string rootUrl, string listName, ref string errMsg, ref ReturnCode rc)
        {
            IECMVersionsHelper versionHelper = null;
            if (!GetVersionHelperHandler(ref versionHelper, ref errMsg, ref rc))
            {
                if (DependencyLogger != null)
                    DependencyLogger.WriteDebug("failed to get VersionHelperHandler");
                return false;
            }

            return versionHelper.CheckVersioningEnabled(rootUrl, listName, ref errMsg, ref rc);
        }

        public bool DeleteVersion(string filePath, string listName, string version, ref string errMsg, ref ReturnCode rc)
        {
            IECMVersionsHelper versionHelper = null;
            if (!GetVersionHelperHandler(ref versionHelper, ref errMsg, ref rc))
                return false;

            return versionHelper.DeleteVersion(filePath, listName, version, ref errMsg, ref rc);
        }

        public bool DownloadVersion(string filePath, string listName, string version, string destination, ref string errMsg, ref ReturnCode rc)
        {
            IECMVersionsHelper versionHelper = null;
            if (!GetVersionHelperHandler(ref versionHelper, ref errMsg, ref rc))
                return false;

            return versionHelper.DownloadVersion(filePath, listName, version, destination, ref errMsg, ref rc);
        }

        public bool GetVersions(string filePath, string listName, ref List<ECMVersionInfo> versions, ref string errMsg, ref ReturnCode rc)
        {
            IECMVersionsHelper versionHelper = null;
            if (!GetVersionHelperHandler(ref versionHelper, ref errMsg, ref rc))
                return false;

            return versionHelper.GetVersions(filePath, listName, ref versions, ref errMsg, ref rc);
        }

        public bool RestoreVersion(string filePath, string listName, string version, ref string newVersion, ref string errMsg, ref ReturnCode rc)
        {
            IECMVersionsHelper versionHelper = null;
            if (!GetVersionHelperHandler(ref versionHelper, ref errMsg, ref rc))
                return false;

            long fileLength = 0;
            Consts.ECMFileInfo fileInfo = null;
            // Reads the file's current status from the ECM connection into fileInfo, which the
            // check-out test below inspects.
            _connector.ECM.GetRealFileStatus(filePath, ref fileLength, ref fileInfo, ref errMsg, ref rc);

            // When CheckIfCheckoutByOtherUser returns false, the restore is not attempted and
            // false is returned.
            if (!DxConnectorApplicationBase.CheckIfCheckoutByOtherUser(fileInfo, "SharePoint"))
                return false;

            return versionHelper.RestoreVersion(filePath, listName, version, ref newVersion, ref errMsg, ref rc);
        }

        /// <summary>
        /// The interface signature has no error parameters, so resolution errors land in locals and
        /// are discarded; a failure shows only as false.
        /// </summary>
        public bool SetStatusAttribute(ECMFileInfo status)
        {
            IECMVersionsHelper versionHelper = null;
            string errMsg = "";
            ReturnCode rc = 0;
            if (!GetVersionHelperHandler(ref versionHelper, ref errMsg, ref rc))
                return false;

            return versionHelper.SetStatusAttribute(status);
        }

        /// <summary>
        /// Clears the shared status attribute value and always reports success; no helper is
        /// resolved.
        /// </summary>
        public bool InitStatusAttribute()
        {
            _ecmStatusAttributeHelper.StatusAttributeValue = "";
            return true;
        }
    }
}
