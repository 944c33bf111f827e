/*
 * Contract for a dialog that collects files to upload: callers add files, config-set files and
 * auxiliary files, show it modally, then read the chosen files, the counts, the sync info and the
 * open-cloud-after-upload flag.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using RenveRix.common;
using static RenveRix.common.xml.DxToSystem;

namespace QuaraVo.interfaces
{
    public interface IUploadFilesDialog
    {
        void AddFile(DXFile dxFile, bool isSelected = true);
        void AddConfigSetFile(DXFile dxFile, string xml); 
        void AddAuxiliaryFiles();
        DialogResult ShowTheDialog(IWin32Window w);
        void CloseDialog();
        DialogResult TheDialogResult { get;}
        void DisposeDialog();
        bool OpenCloudAfterUpload { get; set; }
        Dictionary<object, string> FilesToUpload { get; }
        void Hide();
        int NumAuxiliaryFiles { get; }
        int NumSelectedFiles { get; }
        SyncInfo SyncInfo { get; }
    }
}
