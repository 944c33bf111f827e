/*
 * Base class a concrete synchronizer derives from to give FilesUploaderHelper its upload hooks as
 * settable delegate properties, plus the size limit, sync info with metadata, context, logger and
 * file helper. The uploader invokes the hooks directly, so each must be assigned before an upload
 * reaches it. Subclasses supply failure messages and the cancel check.
 */
using System;
using RenveRix.common;
using System.Collections.Generic;
using static RenveRix.common.xml.DxToSystem;
using RenveRix.common.interfaces;
using System.Diagnostics.CodeAnalysis;
using static RenveRix.common.Consts;
using JalreTix.interfaces;
using JalreTix;

namespace SolreTo
{
    /// <summary>
    /// Responsible for data uploading
    /// </summary>
    public abstract class SynchronizerBase
    {
        #region Fields

        #region Delegates
        
        public delegate bool CheckIsCloudAvailableDelegate(Context context, ref string errMsg, ref ReturnCode rc);

        /// <summary>
        /// InnerUploadFile calls this after a failed upload with null in place of the DXFile and a
        /// throwaway message, so only its rc change reaches the caller.
        /// </summary>
        public delegate bool OnUploadFileToSystemFailedDelegate(DXFile dxFile, string filePath, ref ReturnCode rc, ref string errMsg);

        public delegate bool ZipAndUploadDirectoryDelegate(string directoryPath, string zipFileName, Dictionary<string, string> filesComments, bool uploadProjectDrawings, ref string errMsg, ref ReturnCode rc);

        public delegate bool BeforeUploadFileToSystemDelegate(DXFile dxFile, string filePath, ref ReturnCode rc, ref string errMsg);

        public delegate bool AfterUploadFileToSystemDelegate(DXFile dxFile, string filePath, ref ReturnCode rc, ref string errMsg);

        /// <summary>
        /// Must write the generated file's path to filePath; the configuration-set upload
        /// size-checks and uploads whatever path comes back.
        /// </summary>
        public delegate bool GenerateConfigSetsFileDelegate(DXFile dxFile, out string filePath, ref ReturnCode rc, ref string errMsg);

        /// <summary>
        /// metaData may be null when no entry exists for the file; uploadFilesMode is passed
        /// through from the public upload methods.
        /// </summary>
        public delegate bool UploadFileToSystemDelegate(DXFile dxFile,
            String filePath,
            Dictionary<string, ProjectAttrToListColumnPair> metaData,
            ref ReturnCode rc,
            ref String errMsg,
            UploadFilesMode uploadFilesMode = UploadFilesMode.OneAfterTheOther);

        [ExcludeFromCodeCoverage]
        public GenerateConfigSetsFileDelegate GenerateConfigSetsFileDelegateMethod { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Maximum size of file allowed to upload
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal int MaxUploadFileSize { get; set; }
        
        /// <summary>
        /// synchronizer utility information
        /// </summary>
        public SyncInfo SyncInfo;

        /// <summary>
        /// Returning false stops InnerUploadFile before the upload hook runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BeforeUploadFileToSystemDelegate BeforeUploadFileToSystemDelegateMethod { get; set; }
        [ExcludeFromCodeCoverage]
        public UploadFileToSystemDelegate UploadFileToSystemDelegateMethod { get; set; }
        [ExcludeFromCodeCoverage]
        public ZipAndUploadDirectoryDelegate ZipAndUploadDirectoryDelegateMethod { get; set; }
        [ExcludeFromCodeCoverage]
        public OnUploadFileToSystemFailedDelegate OnUploadFileToSystemFailedDelegateMethod { get; set; }
        [ExcludeFromCodeCoverage]
        public AfterUploadFileToSystemDelegate AfterUploadFileToSystemDelegateMethod { get; set; }

        /// <summary>
        /// Supplies BinPath, TempPath, SystemXmlPath and the Project that the uploader uses to find
        /// templates, generate reports and locate the project file.
        /// </summary>
        internal Context Context { get; set; }

        public ISynchronizerDependencyHelper DependencySynchronizerHelper;

        [ExcludeFromCodeCoverage]
        internal ILogger DependencyLogger { get; set; }
        [ExcludeFromCodeCoverage]
        internal ILogger Logger
        {
            // Falls back to the shared default logger while no DependencyLogger is set; setting it
            // back to null restores the fallback.
            get
            {
                if (this.DependencyLogger != null)
                {
                    return this.DependencyLogger;
                }
                else
                {
                    return ElterixLogger.Instance.DefaultLogger;
                }
            }
        }

        private IHelper _helper;

        [ExcludeFromCodeCoverage]
        public IHelper CommonHelper
        {
            // Lazily takes Helper.Instance on first read; assigning null makes the next read fall
            // back to the singleton again.
            get
            {
                if (this._helper == null)
                    this._helper = RenveRix.common.Helper.Instance;
                return this._helper;
            }
            set
            {
                this._helper = value;
            }
        }

        #endregion

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Called by the uploader with the failing path and the rc it just set, to fill errMsg for
        /// the user; the uploader does not look at the returned bool.
        /// </summary>
        public abstract bool GenerateUploadResultMessageBase(string filePath, ReturnCode rc, ref string errMsg);
        
        /// <summary>
        /// Polled by uploads between steps; true makes the upload stop with Cancel.
        /// </summary>
        public abstract bool CheckIfToCancelSync();

        #endregion
    }
}
