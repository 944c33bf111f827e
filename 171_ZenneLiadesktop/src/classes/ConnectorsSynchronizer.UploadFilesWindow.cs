using QuaraVo.ui;
using static RenveRix.common.Consts;

namespace ZenneLia.desktop.classes
{
    public partial class ConnectorsSynchronizer
    {
        /// <summary>
        /// Asks the connector's logic for the dialog model, builds the upload dialog from it and
        /// fills it with the project's files. A failure is reported to the user and ends the upload.
        /// </summary>
        internal virtual bool InitUploadFilesWindow(string rootUrl, string listName, ref FilesUploadDialogModel model, ref string errMsg, ref ReturnCode rc)
        {
            if (!_synchronizerLogic.PrepareDataForUploadFilesGui(rootUrl, listName, ref model, ref errMsg, ref rc)
                || !_uploadFilesGui.Init(_context, ref _uploadFilesDialog, model, ref errMsg, ref rc))
            {
                DependencyLogger.WriteError("Failed to prepare the upload dialog: " + errMsg);
                if (!string.IsNullOrEmpty(errMsg))
                    ShowFailureMessage(errMsg, rc);
                return false;
            }
            return _synchronizerLogic.AddFilesToUploadFilesGui(_uploadFilesDialog.AddFile, _uploadFilesDialog.AddConfigSetFile,
                _uploadFilesGui.ToUploadConfigSetFile, _uploadFilesDialog.AddAuxiliaryFiles);
        }
    }
}
