/*
 * Declares what an upload progress window offers: setup from a context, form, connector type,
 * system name, upload count and cancel callback, then showing, message boxes, finish and failure
 * notices, closing, and access to its ProgressObserver and Form.
 */
using QuaraVo.ui;
using RenveRix.common;
using System.Windows.Forms;

using static RenveRix.common.Consts;

namespace ZenneLia.desktop.interfaces
{
    public interface IUploadProgressGui
    {

        void Init(RenveRix.common.Context context, FormUploadProgress form, ConnectorType connectorType, string systemName, int numUploads, Delegates.CancelSyncDelegate cancelSyncDelegate);

        void Show();

        void ShowMessage(string text, string captopn, MessageBoxButtons buttons, MessageBoxIcon icon);

        void ShowFinishMessage(string text, string caption);

        void ShowFailedMessage(string text, string caption);

        void Close();

        ProgressObserver ProgressObserver { get; }

        Form FormUploadProgress { get; }
    }
}
