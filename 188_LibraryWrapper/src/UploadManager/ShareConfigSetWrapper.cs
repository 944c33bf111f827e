/*
 * Shows a modal dialog, owned by the current process's main window, for sharing either a config
 * set or an estimate. The upload type given to the constructor sets the view model's wording, the
 * window title and which upload runs when the update command fires. ConfigSetID and
 * ConfigSetRequest are plain stored values for callers and the upload routines. ShowShareMessage
 * reports success or failure from a share response. PreShowDialog wires the update and close
 * commands and binds the view model before display.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using BeldeTia;
using CCWMediator;
using Forms.UploadManager.ShareConfigSet;
using Forms.UploadManager.ShareConfigSet.Model;
using Forms.UploadManager.ShareConfigSet.ViewModel;
using LibraryWrapper.Common;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace LibraryWrapper.UploadManager
{
    public partial class ShareConfigSetWrapper : BaseWrapper
    {
        private ShareConfigSetViewModel shareConfigSetViewModel;
        private ConfigSetRequestParam configSetRequestParam;
        private string configSetID;
        private CCWUploadSystemType uploadSystemType;


        public ShareConfigSetWrapper(CCWUploadSystemType uploadType)
          : base()
        {
            this.MainControl = new ShareConfigSet();
            // The interop helper makes the process main window the owner of the WPF window, so the
            // dialog stays in front of it.
            new WindowInteropHelper(this.MainControl).Owner = Process.GetCurrentProcess().MainWindowHandle;
            // The view model must exist before UploadSystemType is assigned, because the setter
            // reads SystemTypeString from it.
            this.shareConfigSetViewModel = new ShareConfigSetViewModel(uploadType);
            UploadSystemType = uploadType;
        }

        public string ConfigSetID
        {
            get => this.configSetID;
            set => this.configSetID = value;
        }

        public ConfigSetRequestParam ConfigSetRequest
        {
            get => configSetRequestParam;
            set => configSetRequestParam = value;
        }
        public CCWUploadSystemType UploadSystemType
        {
            get => uploadSystemType;
            set
            {
                uploadSystemType = value;
                if (this.MainControl != null)
                {
                    // The title uses the view model's SystemTypeString, which was fixed by the
                    // type passed to the view model's constructor, not the value just assigned.
                    this.MainControl.Title = string.Format("Share {0}", shareConfigSetViewModel.SystemTypeString);
                }
            }
        }



        /// <summary>
        /// Appends to the existing entities and raises one change notification.
        /// </summary>
        public void Init(List<ShareConfigSetEntityStatus> EntityStatusCollection)
        {
            this.shareConfigSetViewModel.AddEntityCollection(EntityStatusCollection);
            this.shareConfigSetViewModel.NotifyPropertyChanged("entities");
        }



        /// <summary>
        /// A null ErrorMsg means success and shows an information box; otherwise the error text is
        /// shown with a warning icon.
        /// </summary>
        private void ShowShareMessage(ShareConfigSetObjectResponse shareConfigSetObjectResponse)
        {
            string uploadTypeString = shareConfigSetViewModel.SystemTypeString;
            if (shareConfigSetObjectResponse.ErrorMsg == null)
                MessageBox.Show(string.Format("Share {0} Success", uploadTypeString), string.Format("Share {0}", uploadTypeString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show(shareConfigSetObjectResponse.ErrorMsg, string.Format("Share {0} Error", uploadTypeString), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        }

        protected override void PreShowDialog()
        {
            // Sets OK and runs the upload that matches the type; any other type does nothing. The
            // dialog stays open, so several updates can run before closing.
            this.shareConfigSetViewModel.UpdateButtonCommand += (o, xe) =>
            {


                this.dialogResult = System.Windows.Forms.DialogResult.OK;
                switch (uploadSystemType)
                {
                    case CCWUploadSystemType.CONFIG_SET_TYPE:
                        UploadService();
                        break;
                    case CCWUploadSystemType.ESTIMATE_TYPE:
                        UploadEstimate();
                        break;
                }



            };
            this.shareConfigSetViewModel.CloseButtonCommand += (o, xe) =>
            {
                // Closing also reports OK, so the dialog ends with OK whenever it is closed
                // through this command.
                this.dialogResult = System.Windows.Forms.DialogResult.OK;
                this.MainControl.Close();
            };

            this.MainControl.DataContext = this.shareConfigSetViewModel;
        }

        protected override void PostShowDialogOnOk()
        {
        }

        protected override void PostShowDialogOnCancel()
        {
        }


    }
}
