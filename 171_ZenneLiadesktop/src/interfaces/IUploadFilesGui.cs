/*
 * Abstracts the upload-files dialog: Init takes the context, the model and a dialog reference,
 * Show returns a DialogResult, and the properties expose the sync info, the upload count, and the
 * cloud and config-set options.
 */
using QuaraVo.interfaces;
using QuaraVo.ui;
using RenveRix.common;

namespace ZenneLia.desktop.interfaces
{
	public interface IUploadFilesGui
    {
        #region Properties...

        RenveRix.common.SyncInfo SynchInfo { get; }

        int NumUploadFiles { get; }

        bool ToOpenCloudAfterSynch { get; set; }
        bool ToUploadConfigSetFile { get;  }

        #endregion Properties...
        
        #region Methods...

        bool Init(Context context, ref IUploadFilesDialog form, FilesUploadDialogModel model, ref string errMsg, ref Consts.ReturnCode rc);

		System.Windows.Forms.DialogResult Show();
		void Hide();
		void Close();
        #endregion Methods...
	}
}
