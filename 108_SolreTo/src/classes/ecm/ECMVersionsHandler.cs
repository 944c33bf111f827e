/*
 * Presents the version operations of the ECM connection (check-out, listing, downloading, deleting
 * and restoring versions, and status-record upkeep) by forwarding each call to an
 * ECMConnectorObjectInternal and its ECM object. Delete, list and restore first run Validate,
 * which logs in, checks that the root library exists and checks the real file status; listing also
 * requires versioning on the library. Download only logs in. Results come back through a bool
 * return plus errMsg and rc passed by ref, and a failed step returns false with those outputs set
 * by that step.
 */
using System;
using System.Collections.Generic;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;

namespace SolreTo.classes.ecm
{
    public class ECMVersionsHandler : IECMVersionsHelper
    {
        private ECMConnectorObjectInternal _ecmConnectorObjectInternal;
        private Context _context;

        public ValidateDelegate ValidateMethodDelegate { get; set; }
        public IHelper DependecyHelper { get; set; }

        /// <summary>
        /// Uses the injected helper when set, otherwise the shared singleton, for resource lookups.
        /// </summary>
        private IHelper Helper { get { return this.DependecyHelper == null ? RenveRix.common.Helper.Instance : this.DependecyHelper; } }

        internal ECMVersionsHandler(Context ctx, ECMConnectorObjectInternal ecmConnectorObjectInternal)
        {
            _ecmConnectorObjectInternal = ecmConnectorObjectInternal;
            _context = ctx;
        }

        public bool CheckOut(bool toDownloadLatestVersion, ref string downloadFilePath, ref ECMFileInfo fileStatus, ref string errMsg, ref ReturnCode rc)
        {
            return _ecmConnectorObjectInternal.CheckOut(toDownloadLatestVersion, ref downloadFilePath, ref fileStatus, ref errMsg, ref rc);
        }

        /// <summary>
        /// Retrieves true if versioning enabled for given rootsite and list
        /// </summary>
        /// <returns></returns>
        public bool CheckVersioningEnabled(string rootUrl, string listName, ref string errMsg, ref ReturnCode rc)
        {
            // Starts as true, so a successful query that never sets the flag counts as versioning
            // enabled.
            bool retObj = true;
            if (!this._ecmConnectorObjectInternal.ECM.CheckVersioningEnabled(rootUrl, listName, ref retObj, ref errMsg, ref rc))
                return false;

            if (!retObj) // not enabled
            {
                rc = ReturnCode.WarningVersioningNotEnabled;
                // The resource text is formatted with the system name as {0} and the list name as
                // {1}.
                errMsg = string.Format(Helper.GetResourceKey("VERSIONING_NOT_ENABLED"), _ecmConnectorObjectInternal.DependencyECMHelper.SystemName, listName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes a version
        /// </summary>
        /// <returns></returns>
        public bool DeleteVersion(string filePath, string listName, string version, ref string errMsg, ref ReturnCode rc)
        {
            // The root site URL is derived from the file path and the system XML file, and then
            // used to check that the library exists.
            string rootUrl = _ecmConnectorObjectInternal.ECM.GetRootSiteUrl(_context.SystemXmlPath, filePath);
            if (!this.Validate(rootUrl, listName, ref errMsg, ref rc))
                return false;

            return this._ecmConnectorObjectInternal.ECM.DeleteVersion(filePath, listName, version, ref errMsg, ref rc);
        }

        /// <summary>
        /// Gets a previous version of the file and save it to temporary destination
        /// </summary>
        /// <returns></returns>
        public bool DownloadVersion(string filePath, string listName, string version, string destination, ref string errMsg, ref ReturnCode rc)
        {
            // No library or file-status check is made before downloading, only a login.
            if (!_ecmConnectorObjectInternal.Login(ref errMsg, ref rc))
                return false;
            return this._ecmConnectorObjectInternal.ECM.DownloadVersion(filePath, listName, version, destination, ref errMsg, ref rc);
        }

        /// <summary>
        /// Gets all file versions
        /// </summary>
        /// <returns></returns>
        public bool GetVersions(string filePath, string listName, ref List<ECMVersionInfo> versions, ref string errMsg, ref ReturnCode rc)
        {
            string rootUrl = _ecmConnectorObjectInternal.ECM.GetRootSiteUrl(_context.SystemXmlPath, filePath);
            if(!Validate(rootUrl, listName, ref errMsg, ref rc))
                return false;

            // Listing also demands versioning on the library and reports WarningVersioningNotEnabled rather
            // than an empty list.
            if (!this.CheckVersioningEnabled(rootUrl, listName, ref errMsg, ref rc))
                return false;
            return this._ecmConnectorObjectInternal.ECM.GetVersions(filePath, listName, ref versions, ref errMsg, ref rc);
        }

        public bool InitStatusAttribute()
        {
            _ecmConnectorObjectInternal.InitStatusAttribute();
            return true;
        }

        public bool SetStatusAttribute(ECMFileInfo status)
        {
            _ecmConnectorObjectInternal.SetStatusAttribute(status);
            return true;
        }
        /// <summary>
        /// Overwrites the file with the chosen version, so that the latest version will have the same content as the chosen version, using the API.
        /// </summary>
        /// <returns></returns>
        public bool RestoreVersion(string filePath, string listName, string version, ref string newVersion, ref string errMsg, ref ReturnCode rc)
        {
            string rootUrl = _ecmConnectorObjectInternal.ECM.GetRootSiteUrl(_context.SystemXmlPath, filePath);
            if (!this.Validate(rootUrl, listName, ref errMsg, ref rc))
                return false;

            return this._ecmConnectorObjectInternal.ECM.RestoreVersion(filePath, listName, version, ref newVersion, ref errMsg, ref rc);
        }

        #region Common Methods

        /// <summary>
        /// a wrapper method to enable us to overwrite the Validate method while unit testing.
        /// </summary>
        /// <param name="rootUrl"></param>
        /// <param name="listName"></param>
        /// <param name="errMsg"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        private bool Validate(string rootUrl, string listName, ref string errMsg, ref ReturnCode rc)
        {
            // The default validator is assigned once and then kept in the property, so a
            // replacement set before the first call takes effect instead.
            if (ValidateMethodDelegate == null)
                ValidateMethodDelegate = InnerValidate;

            // DynamicInvoke writes ref parameters back into the argument array, so errMsg and rc
            // are read from slots 2 and 3 after the call.
            object[] args = new object[] { rootUrl, listName, errMsg, rc };
            object ret = ValidateMethodDelegate.DynamicInvoke(args);
            errMsg = args[2] as string;
            rc = (ReturnCode)args[3];

            // The boxed bool result is matched by its text, "True" lowercased.
            if (ret.ToString().ToLower() == "true")
                return true;
            else
                return false;
        }

        public delegate bool ValidateDelegate(string rootUrl, string listName, ref string errMsg, ref ReturnCode rc);

        internal bool InnerValidate(string rootUrl, string listName, ref string errMsg, ref ReturnCode rc)
        {
            if (!_ecmConnectorObjectInternal.Login(ref errMsg, ref rc))
                return false;

            if (!_ecmConnectorObjectInternal.CheckRootLibraryExist(rootUrl, listName, ref errMsg, ref rc))
                return false;

            // The file-status check always uses the GetVersions action, so delete and restore get
            // the same unpublished-file warning as listing.
            if (!_ecmConnectorObjectInternal.CheckRealFileStatus(EcmActions.GetVersions, ref errMsg, ref rc))
                return false;
            return true;
        }
        #endregion
    }
}
