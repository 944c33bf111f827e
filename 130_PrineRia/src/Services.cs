/*
 * Adapts a desktop host's utility interface for one connector, and only the upload-settings and
 * finish-message paths do real work. The login, publish-path, browse and no-connection methods
 * return fixed results and leave their ref arguments untouched. For upload, the system XML
 * supplies the system name used to fill a dialog model. The dialog is shown modally over the
 * host's main window, and an upload starts only if the user confirms. The finish message stores
 * its parent form and then shows a dialog on that form's UI thread.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using ZenneLia.desktop.ecm;
using RenveRix.common;
using RenveRix.common.interfaces;
using RenveRix.common.xml;
using QuaraVo.interfaces;
using QuaraVo.ui;

namespace PrineRia {
    public class Services : IECMDesktopUtils {
        /// <summary>
        /// Owner form for the finish dialog, written by ShowFinishMessage and read by ShowMe.
        /// </summary>
        private Form _parent;

        /// <summary>
        /// Both arguments are ignored, so the instance holds no ECM or context state.
        /// </summary>
        public Services(IECM ecm, Context ctx)
        {
        }

        public DialogResult GetDataFromLoginDialog(Context ctx, ref string username, ref string password, ref string domain,
                                                   ref string token, ref string serverUrl, ref bool useDefaultCredentials, ref bool rememberMe, 
                                                   ref string errMsg, ref Consts.ReturnCode rc)
        {
            return DialogResult.OK;
        }

        public bool GetPublishPathFromDialog(string rootUrl, ref string selectedPath, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return true;
        }


        public bool CustomizeXml(Context ctx, ref string errMsg, ref Consts.ReturnCode rc)
        {
            // Not implementing this feature
            return true;
        }

        //-----------------------------------  Public ------------------------
        public DialogResult BrowseProjectFile(Form parent, string initUrl, ref string fileUrl)
        {
            return DialogResult.OK;
        }

        //-----------------------------------  Public ------------------------
        public bool SetUploadSettings(IECM iECM, Context ctx, ref string errMsg, ref Consts.ReturnCode rc)
        {
            // SystemName feeds both CloudSystemName and the group attribute name, so a name "X"
            // gives ".XECM".
            ECMXml Xml = new ECMXml(ctx.SystemXmlPath);

            // Open the upload dialog on top of the application's main window.
            System.Windows.Forms.NativeWindow win = new System.Windows.Forms.NativeWindow();
            // Wrapping the raw main-window handle lets it act as the IWin32Window owner of the
            // modal dialog.
            win.AssignHandle(new System.IntPtr(ctx.Application.MainWindowHandle));
            FilesUploadDialogModel uploadModel = new FilesUploadDialogModel()
            {
                ConnectorType = Consts.ConnectorType.ECM,
                CloudSystemName = Xml.SystemName,
                BaseObjectName = "",
                _context = ctx,
                EcmTitleFieldName = "",
                CloudGroupAttrName = "." + Xml.SystemName + "ECM",
                CanUploadAuxiliaryFiles = true,
                AllowUserSelectMetadataSynchDirection = false,
                CurrentPriceBook = "",
                AvailablePriceBooks = null,
                DefaultStorage = "",
            };

            FilesUploadDialogDravoVex filesUploadDlg =  FilesUploadDialogDravoVex.GetDialog(iECM, uploadModel);
            filesUploadDlg.ShowDialog(win); // Show Upload dialog, in order to get data from it
            if (filesUploadDlg.RunUpload)
            {
                // ProjectId must be a string holding an integer, or the cast or int.Parse throws.
                DxDravoVexApplication.Instance.Upload(int.Parse((string)ctx.Project.ProjectId), ctx.SystemXmlPath, 0L);
            }
            // Returns true whether or not the upload ran, and never sets errMsg or rc.
            return true;
        }

        public void ShowFinishMessage(Form parent)
        {
            // ShowMe reads _parent, so it must be assigned before the call.
            _parent = parent;
            ShowMe();
        }

        public void ShowMe()
        {
            if (_parent.InvokeRequired)
            {
                // Invoke runs ShowMe again synchronously on the UI thread, where InvokeRequired is
                // false, and the return stops the dialog from opening twice.
                _parent.Invoke(new System.Windows.Forms.MethodInvoker(this.ShowMe));
                return;
            }
            FinishMsgDlg m = new FinishMsgDlg();
            m.ShowDialog(_parent);
        }

        public DialogResult ShowCheckOutNoConnectionErrorMessage(Form parent)
        {
            return DialogResult.Cancel;
        }
    }
}
