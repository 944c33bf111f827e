/*
 * Runs one upload or check-in of the current project to a connected system. It saves the project,
 * prepares and may show the upload-files dialog, and shows a progress window. It then calls the
 * synchronizer logic, reports the result and may open the remote site. The GUI pieces and the
 * logic come in through the constructor as interfaces, and most steps are internal virtual so a
 * subclass can replace them. The connector type decides the wording: ECM gets synchronization
 * messages, and other types get check-in messages built from the system XML. Clean closes both
 * windows, saves again and restores the cursor, unless the save did not return OK or the user
 * cancelled the dialog.
 */
using System;
using System.Windows.Forms;
using RenveRix.common;
using ZenneLia.desktop.classes;
using ZenneLia.desktop.interfaces;
using QuaraVo.interfaces;
using QuaraVo.ui;
using RenveRix.common.xml;

using static RenveRix.common.Consts.Delegates;
using static RenveRix.common.Consts;
using JalreTix.interfaces;
using JalreTix;
using Consts = RenveRix.common.Consts;
using ZenneLia.desktop.ecm;

namespace ZenneLia.desktop.classes
{
    public partial class ConnectorsSynchronizer : IConnectorsSynchronizer
    {
        #region Members
        internal Context _context;
        internal ISynchronizerLogic _synchronizerLogic;
        internal IUploadFilesGui _uploadFilesGui;
        internal IUploadProgressGui _uploadProgressGui;
        internal ICommonGui _synchronizerGui;
        internal ConnectorType _connectorType;
        internal string _systemName;
        internal IUploadFilesDialog _uploadFilesDialog;
        internal FormUploadProgress _uploadProgressForm;
        internal CancelSyncDelegate _cancelSynchDelegate;
        internal string _listName;
        internal string _rootUrl;

        private ILogger _logger;
        /// <summary>
        /// Falls back lazily to ElterixLogger's default logger. Assigning null makes the next read
        /// fall back again.
        /// </summary>
        internal ILogger DependencyLogger
        {
            get
            {
                if (_logger == null)
                    _logger = ElterixLogger.Instance.DefaultLogger;
                return _logger;
            }
            set
            {
                _logger = value;
            }
        }
        private IDxConnectorAppHelper _IDxConnectorAppHelper;
        public IDxConnectorAppHelper DependencyDxConnectorAppHelper { get; set; }
        /// <summary>
        /// Resolved once, on the first read. It takes the injected DependencyDxConnectorAppHelper
        /// if that is set at that moment, otherwise a new DxConnectorAppHelper. Setting the
        /// dependency after the first read has no effect.
        /// </summary>
        private IDxConnectorAppHelper DxConnectorAppHelper
        {
            get
            {
                if (_IDxConnectorAppHelper == null)
                {
                    if(DependencyDxConnectorAppHelper != null)
                        _IDxConnectorAppHelper = DependencyDxConnectorAppHelper;
                    else
                        _IDxConnectorAppHelper = new DxConnectorAppHelper();
                }
                return _IDxConnectorAppHelper;
            }
        }

        /// <summary>
        /// Builds a new ECMXml from _context.SystemXmlPath on every access, so the system XML is
        /// read each time.
        /// </summary>
        string CheckInText
        {
            get
            {
                ECMXml xml = new ECMXml(_context.SystemXmlPath);
                return (xml.CheckInText);

            }
        }

        #endregion
        #region Parameters from upload control dialog
        internal ShowFinishMessageDelegate _showFinishMessage { get; set; }
        /// <summary>
        /// Defaults to true, so in interactive mode the dialog is shown unless the constructor
        /// turns it off.
        /// </summary>
        internal bool _showUploadFilesDialog = true;
        #endregion Parameters from upload control dialog
        #region Constructors
        public ConnectorsSynchronizer()
        {
        }
        public ConnectorsSynchronizer(
            Context context,
            ISynchronizerLogic synchronizerLogic,
            IUploadFilesGui uploadFilesGui,
            IUploadProgressGui uploadProgressGui,
            ICommonGui synchronizerGui,
            ConnectorType connectorType,
            string systemName,
            CancelSyncDelegate cancelSynchDelegate,
            string listName,
            string rootUrl,
            bool showUploadFilesDialog,
            ShowFinishMessageDelegate showFinishMessage
            )
        {
            _context = context;
            _synchronizerLogic = synchronizerLogic;
            _uploadFilesGui = uploadFilesGui;
            _uploadProgressGui = uploadProgressGui;
            _synchronizerGui = synchronizerGui;
            _connectorType = connectorType;
            _systemName = systemName;
            _cancelSynchDelegate = cancelSynchDelegate;
            _listName = listName;
            _rootUrl = rootUrl;
            _showUploadFilesDialog = showUploadFilesDialog;
            _showFinishMessage = showFinishMessage;
        }
        #endregion Constructors


        /// <summary>
        /// Returns true on success and also when the user cancels the upload-files dialog. Returns
        /// false on a failed save, a failed window setup, a failed synchronization or an exception.
        /// </summary>
        public virtual bool Synchronize()
        {
            string errMsg = "";
            Consts.ReturnCode rc = Consts.ReturnCode.Success;
            string errorMessageToOutputWindow = "";
            FilesUploadDialogModel model = null;
            bool wasUserCancel = false;
            SaveProjectResult saveRC = SaveProjectResult.OK;
            try
            {
                _synchronizerGui.Cursor = Cursors.WaitCursor;

                #region save project
                // A save that fails or is stopped ends the flow; saveRC then differs from OK,
                // so the finally block skips Clean.
                saveRC = SaveProject();
                if (saveRC != SaveProjectResult.OK)
                    return (false);
                #endregion save project

                // Fills model, errMsg and rc. If this returns false the flow ends, and because
                // saveRC is still OK the finally block still runs Clean.
                if (!InitUploadFilesWindow(_rootUrl, _listName, ref model, ref errMsg, ref rc))
                    return (false);

                // The dialog appears only when the logic is interactive and the caller left the
                // dialog enabled. Otherwise the progress window opens straight away.
                if ((_synchronizerLogic.InteractiveSynchronization) && (_showUploadFilesDialog))
                {
                    ShowUploadFilesWindow(ref wasUserCancel);
                    if (wasUserCancel)
                    {
                        // Consider it as save project for Enterprise to not call again OpenCloud because the checkout is rejected
                        saveRC = SaveProjectResult.CANCEL;
                        // saveRC stays CANCEL on this return, so the finally block skips Clean.
                        return (true);
                    }
                    HideUploadFilesWindow();
                }

                // Must come after the dialog step, because the progress window takes its file
                // count from _uploadFilesGui.NumUploadFiles.
                ShowProgressWindow();

                // The inner Synchronize has already reported any failure, so this path returns
                // false without calling ShowFailureMessage.
                if (!Synchronize(ref errMsg, ref errorMessageToOutputWindow, ref rc))
                    return (false);

                ShowFinishMessage();

                OpenCloudAfterSynch();

                CloseUploadWindow();

                DependencyLogger.WriteInfo("Synchronization completed");
                return (true);
            }
            catch (Exception ex)
            {
                // Any exception lands here, including one thrown inside SaveProject. In that case
                // saveRC still holds its initial OK, so Clean runs in the finally block.
                DependencyLogger.WriteError(ex);

                errMsg = "";
                // errMsg is cleared first, so a box appears only when ErrorHandler supplies text.
                // ErrorHandler may also change rc, which selects the icon.
                DxConnectorAppHelper.ErrorHandler(ex, ref errMsg, ref rc);

                if (!string.IsNullOrEmpty(errMsg))
                {
                    ShowFailureMessage(errMsg, rc);
                }
                return (false);
            }
            finally
            {
                // if intersynch don't close
                if (saveRC == SaveProjectResult.OK)
                    Clean();
            }
        }

        /// <summary>
        /// Only ERROR produces a warning and a message box. Every save result, ERROR included, is
        /// returned unchanged to the caller.
        /// </summary>
        internal virtual SaveProjectResult SaveProject()
        {
            SaveProjectResult saveRC = _context.Project.SaveProject();
            // Only ERROR shows a warning; other non-success results return quietly.
            if (saveRC == SaveProjectResult.ERROR)
            {
                DependencyLogger.WriteWarning("Faild to upload because project was not saved");
                string msg = Helper.Instance.GetResourceKey("UPLOAD_FAILED_PROJECT_NOT_SAVED"); 
                ShowFailureMessage(msg, Consts.ReturnCode.ErrorProjectNotSaved);
            }
            return saveRC;
        }
        /// <summary>
        /// The text comes from a resource format. ECM fills SYNCHRONIZATOIN_FAILED with the system
        /// name and reason; other types fill CHECK_IN_FAILED with the check-in text, system name
        /// and reason. The box has no owner window. It uses a Warning icon only for
        /// ErrorProjectNotSaved and an Error icon otherwise.
        /// </summary>
        void ShowFailureMessage(String reason, ReturnCode rc)
        {
            string msg = "";
            if (_connectorType == ConnectorType.ECM)
            {
                msg = string.Format(Helper.Instance.GetResourceKey("SYNCHRONIZATOIN_FAILED"), _systemName, reason);
            }
            else
            {
                msg = string.Format(Helper.Instance.GetResourceKey("CHECK_IN_FAILED"), CheckInText, _systemName, reason);
            }

            _synchronizerGui.ShowMessage(null, msg, String.Format("Solbetia adapter for {0}", _systemName), MessageBoxButtons.OK,
                (rc == ReturnCode.ErrorProjectNotSaved) ? MessageBoxIcon.Warning : MessageBoxIcon.Error);
        }

        /// <summary>
        /// Sets wasUserCancel to true only when the dialog returns Cancel. Any other result clears
        /// it.
        /// </summary>
        internal virtual void ShowUploadFilesWindow(ref bool wasUserCancel)
        {
            if (_uploadFilesGui.Show() == DialogResult.Cancel)
            {
                DependencyLogger.WriteInfo("Stop upload. User press on Cancel.");
                wasUserCancel = true;
                return;
            }
            wasUserCancel = false;
        }
        internal virtual void HideUploadFilesWindow()
        {
            _uploadFilesGui.Hide();
        }

        /// <summary>
        /// Passes the context, connector type, system name, file count and cancel delegate to the
        /// progress GUI before Show, which builds the form from these values.
        /// </summary>
        internal virtual void ShowProgressWindow()
        {
            _uploadProgressGui.Init(_context, _uploadProgressForm, _connectorType, _systemName, _uploadFilesGui.NumUploadFiles, _cancelSynchDelegate);
            _uploadProgressGui.Show();
        }

        /// <summary>
        /// Resets rc to Success, then runs the logic with the progress observer and the dialog's
        /// sync info. On failure, a non-empty errMsg is shown through the progress window. A
        /// non-empty errorMessageToOutputWindow is logged and written to the project's output
        /// window. Either text, or both, may be empty.
        /// </summary>
        internal virtual bool Synchronize(ref string errMsg, ref string errorMessageToOutputWindow, ref ReturnCode rc)
        {
            rc = ReturnCode.Success;
            var synchInfo = _uploadFilesGui.SynchInfo;
            if (!_synchronizerLogic.ConnectorSynchronize(_rootUrl, _listName, _uploadProgressGui.ProgressObserver, _uploadFilesGui.SynchInfo,
                                                         ref errMsg, ref rc, ref errorMessageToOutputWindow))
            {
                if (!string.IsNullOrEmpty(errMsg))
                {
                    _uploadProgressGui.ShowFailedMessage(errMsg,
                                                        string.Format("Solbetia adapter for {0}", _systemName));
                }

                if (!String.IsNullOrEmpty(errorMessageToOutputWindow))
                {
                    DependencyLogger.WriteInfo("write to output window:" + errorMessageToOutputWindow);
                    _context.Project.WriteMessageToOutputWindow(errorMessageToOutputWindow);
                }

                return false;
            }
            return (true);
        }
        /// <summary>
        /// A delegate supplied by the caller replaces the built-in message and receives the
        /// progress form. Otherwise the text depends on connector type; for example, ECM with
        /// system name X gives "Synchronization with X completed successfully".
        /// </summary>
        internal virtual void ShowFinishMessage()
        {
            if(_showFinishMessage != null)
                _showFinishMessage(_uploadProgressGui.FormUploadProgress);
            else
            {
                string msg = "";
                if (_connectorType == ConnectorType.ECM)
                    msg = "Synchronization with " + _systemName + " completed successfully";
                else
                    msg = CheckInText + " to " + _systemName + " completed successfully";

                _uploadProgressGui.ShowFinishMessage(msg, $"Solbetia adapter for {_systemName}");
            }
        }

        internal virtual void OpenCloudAfterSynch()
        {
            // Equivalent to "not interactive, or the user asked for it". For example, interactive
            // mode with ToOpenCloudAfterSynch false skips the call, while non-interactive mode
            // always makes it.
            if (((_synchronizerLogic.InteractiveSynchronization) && (_uploadFilesGui.ToOpenCloudAfterSynch)) || !_synchronizerLogic.InteractiveSynchronization)
            {
                _synchronizerLogic.OpenCloudAfterSynch();
            }
        }

        internal virtual void CloseUploadWindow()
        {
            _uploadFilesGui.Close();
        }
        /// <summary>
        /// Runs from the finally block of Synchronize. On success the upload window's Close is
        /// therefore called a second time, after CloseUploadWindow.
        /// </summary>
        internal virtual void Clean()
        {
            _uploadFilesGui.Close();
            _uploadProgressGui.Close();
            // fix 030218 - save the project in the connector to avoid losing the state
            _context.Project.SaveProject();
            _synchronizerGui.Cursor = Cursors.Default;
        }
    }
}
