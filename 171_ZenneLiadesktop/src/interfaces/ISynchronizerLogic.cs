/*
 * Declares the synchronization logic behind an upload-files dialog: preparing a
 * FilesUploadDialogModel for a site and list, pushing files into the GUI through callback
 * delegates, running the sync with a progress observer, and opening the cloud afterwards.
 */
using QuaraVo.ui;
using RenveRix.common;

namespace ZenneLia.desktop.interfaces
{
    /// <summary>
    /// Callers may leave out isSelected, which then defaults to true.
    /// </summary>
    public delegate void AddFileDelegate(RenveRix.common.xml.DxToSystem.DXFile dxFile, bool isSelected = true);
    public delegate void AddConfigSetFileDelegate(RenveRix.common.xml.DxToSystem.DXFile dxFile, string xml);
    public delegate void AddAuxiliaryFiles();

    public interface ISynchronizerLogic
    {
        #region Properties...

        bool InteractiveSynchronization { get; }

        #endregion Properties...

        #region Methods...

        bool PrepareDataForUploadFilesGui(string siteUrl, string listName, ref FilesUploadDialogModel model, ref string errMsg,
			ref Consts.ReturnCode rc);

        /// <summary>
        /// The GUI supplies the three callbacks, and toUploadConfigSetFile selects whether the
        /// config-set file is offered.
        /// </summary>
        bool AddFilesToUploadFilesGui(AddFileDelegate addFileDelegate, AddConfigSetFileDelegate addConfigSetFileDelegate, bool toUploadConfigSetFile, AddAuxiliaryFiles addAuxiliaryFiles);

        /// <summary>
        /// Besides the message and return code, a separate text for the output window comes back by
        /// reference.
        /// </summary>
        bool ConnectorSynchronize(string rootUrl, string listName, ProgressObserver observer, SyncInfo synchInfo ,ref string errMsg, ref Consts.ReturnCode rc, ref string errorMessageToOutputWindow);

        void OpenCloudAfterSynch();

        #endregion Methods...
    }
}
