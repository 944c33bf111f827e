namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    using Solbetia.WpfControls.Base.Commands;
    using Solbetia.WpfControls.Model.HubProjectRepository;
    using Solbetia.WpfControls.Resources;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    
    /// <summary>
    /// Hub Files Data View Model.
    /// </summary>
    public class HubFilesDataVm : ViewModelBase
    {
        /// <summary>
        /// Indicates whether the view model is processing a file.
        /// </summary>
        protected bool _isProcessing;

        /// <summary>
        /// The status message.
        /// </summary>
        protected string _status;

        /// <summary>
        /// The list of files on the current project.
        /// </summary>
        protected ObservableCollection<HubFileData> _fileList;

        /// <summary>
        /// Uploads one or several files.
        /// </summary>
        protected ICommand _uploadFileCommand;

        /// <summary>
        /// The number of processed operations.
        /// </summary>
        public int ProcessCounter;

        /// <summary>
        /// View model for the wpf HubFilesData form.
        /// </summary>
        /// <param name="projGuid">The project identifier.</param>
        /// <param name="fileList">The file list.</param>
        /// <param name="uploadFunc">The upload function.</param>
        /// <param name="downloadFunc">The download function.</param>
        /// <param name="deleteFunc">The delete function.</param>
        /// <param name="getFunc">The get function.</param>
        public HubFilesDataVm(string projGuid, IEnumerable<HubFileData> fileList, UploadAttachment uploadFunc = null, DownloadAttachment downloadFunc = null, DeleteAttachment deleteFunc = null, GetAttachments getFunc = null)
        {
            // The list is copied into a new collection, so later changes to the caller's sequence
            // are not seen; a null fileList throws here.
            FileList = new ObservableCollection<HubFileData>(fileList);
            ProjectGuid = projGuid;
            if (uploadFunc != null)
            {
                // Combining onto a null delegate yields the given delegate alone, so each event
                // ends up holding just the one function passed in.
                UploadEvent = (UploadAttachment)Delegate.Combine(UploadEvent, uploadFunc);
            }
            if (downloadFunc != null)
            {
                DownloadEvent = (DownloadAttachment)Delegate.Combine(DownloadEvent, downloadFunc);
            }
            if (deleteFunc != null)
            {
                DeleteEvent = (DeleteAttachment)Delegate.Combine(DeleteEvent, deleteFunc);
            }
            if (getFunc != null)
            {
                GetEvent = (GetAttachments)Delegate.Combine(GetEvent, getFunc);
            }
            // Set through the property so bound views receive a change notification for the
            // initial state.
            IsProcessing = false;
            ProcessCounter = 0;
        }

        /// <summary>
        /// The upload event.
        /// </summary>
        /// <value>The upload event.</value>
        private UploadAttachment UploadEvent { get; set; }

        /// <summary>
        /// The download event.
        /// </summary>
        /// <value>The download event.</value>
        private DownloadAttachment DownloadEvent { get; set; }

        /// <summary>
        /// The delete event.
        /// </summary>
        /// <value>The delete event.</value>
        private DeleteAttachment DeleteEvent { get; set; }

        /// <summary>
        /// The get event.
        /// </summary>
        /// <value>The get event.</value>
        private GetAttachments GetEvent { get; set; }

        /// <summary>
        /// The project guid.
        /// </summary>
        /// <value>The project guid.</value>
        private string ProjectGuid { get; set; }

        /// <summary>
        ///  The file processed progress.
        /// </summary>
        /// <value>The current file progress.</value>
        private static int CurrentProgress
        {
            get; set;
        }

        /// <summary>
        /// Gets the number of files.
        /// </summary>
        /// <value>The number of files.</value>
        public int NumOfFiles => FileList.Count;

        /// <summary>
        /// Gets or sets a value indicating whether [current state].
        /// </summary>
        /// <value><c>true</c> if [current state] [is processing]; otherwise, <c>false</c>.</value>
        public bool IsProcessing
        {
            get
            {
                return _isProcessing;
            }

            set
            {
                _isProcessing = value;
                RaisePropertyChanged(() => IsProcessing);
            }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public string Status
        {
            get
            {
                return _status;
            }

            set
            {
                // Reassigning the same text raises no notification; the first assignment always
                // notifies because the field starts null.
                if (_status != null && _status.Equals(value))
                {
                    return;
                }

                _status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        /// <summary>
        /// Gets or sets the file list.
        /// </summary>
        public ObservableCollection<HubFileData> FileList
        {
            get
            {
                return _fileList;
            }

            set
            {
                // Equals on a collection is reference equality, so only reassigning the very same
                // instance is skipped.
                if (_fileList != null && _fileList.Equals(value))
                {
                    return;
                }

                _fileList = value;
                RaisePropertyChanged(() => FileList);
            }
        }

        /// <summary>
        /// Uploads a file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public async Task UploadFile(string filePath = null)
        {
            if (UploadEvent == null)
            {
                return;
            }

            // The upload delegate runs on a pool thread so the UI thread stays free; the
            // continuation after await resumes on the captured context.
            var bRet = Task.Factory.StartNew(() =>
            {
               return UploadEvent(ProjectGuid, filePath);
            });

            await bRet;
            // Counted whether the upload succeeded or failed, so the counter tracks finished
            // attempts, not successes.
            ProcessCounter++;
            Status = bRet.Result.Equals(FileStatus.Completed) ? string.Format(Resource.IDS_HUB_FILE_UPLOAD_SUCCESSFULLY, Path.GetFileName(filePath)) : string.Format(Resource.IDS_HUB_FILE_FAILED_UPLOAD, Path.GetFileName(filePath));

            // The list is reloaded only after a successful upload, and replaced as a whole
            // collection so the binding sees a new FileList.
            if (GetEvent != null && bRet.Result.Equals(FileStatus.Completed))
            {
                FileList = new ObservableCollection<HubFileData>(GetEvent(ProjectGuid));
            }
        }

        /// <summary>
        /// Allows the user to upload one or several files using Filepicker UI option.
        /// </summary>
        public async void UploadAllCommandExecute(string[] files)
        {
            // A null array throws at Any before anything is uploaded.
            if (UploadEvent == null || !files.Any())
            {
                return;
            }

            // Each upload is awaited before the next starts, so files go up one at a time and
            // status messages appear in order.
            foreach (var file in files)
            {
                await UploadFile(file);
            }
        }

        /// <summary>
        /// Downloads the file.
        /// </summary>
        /// <param name="fileData">The file data.</param>
        /// <param name="folderPath">The folder path.</param>
        protected async void DownloadFile(HubFileData fileData, string folderPath)
        {
            Status = string.Format(Resource.IDS_HUB_FILE_DOWNLOADING);
            // Both paths are made full so that ".." segments in the file name are resolved before
            // the containment test.
            string basePath = Path.GetFullPath(folderPath);
            string filePath = Path.GetFullPath(Path.Combine(basePath, fileData.Name));
            // A name that resolves outside the chosen folder is refused and still counted as one
            // processed operation.
            if (!IsInsideFolder(basePath, filePath))
            {
                ProcessCounter++;
                Status = string.Format(Resource.IDS_HUB_FILE_FAILED_DOWNLOAD, fileData.ShortName);
                return;
            }

            var bRet = Task.Factory.StartNew(() =>
            {
               return DownloadEvent(fileData.Id, filePath);
            });

            await bRet;
            ProcessCounter++;
            Status = bRet.Result ? string.Format(Resource.IDS_HUB_FILE_DOWNLOAD_SUCCESSFULLY, fileData.ShortName) : string.Format(Resource.IDS_HUB_FILE_FAILED_DOWNLOAD, fileData.ShortName);
        }

        /// <summary>
        /// Determines whether a full path lies within the given folder.
        /// </summary>
        /// <param name="basePath">The full folder path.</param>
        /// <param name="fullPath">The full file path.</param>
        /// <returns><c>true</c> if the file path is within the folder; otherwise, <c>false</c>.</returns>
        private static bool IsInsideFolder(string basePath, string fullPath)
        {
            // The trailing separator keeps a sibling such as "C:\\Data2\\x" from matching the base
            // "C:\\Data".
            string root = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            // Comparison ignores case to match Windows path handling.
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Allows the user to download one or several files.
        /// </summary>
        public void DownloadCommandExecute(string folderPath, HubFileData fileData = null)
        {
            if (DownloadEvent == null)
            {
                return;
            }

            // Nothing happens with an empty list or a folder path that is empty or does not exist.
            if (FileList == null || FileList.Count == 0 || string.IsNullOrEmpty(folderPath) || !Directory.Exists(folderPath))
            {
                return;
            }

            if (fileData != null)
            {
                DownloadFile(fileData, folderPath);
            }
            else
            {
                // DownloadFile is async void, so these calls are not awaited and downloads run
                // concurrently; each finish overwrites Status.
                FileList.ToList().ForEach(f => DownloadFile(f, folderPath));
            }
        }

        /// <summary>
        /// Allows the user to delete one file.
        /// </summary>
        /// <param name="fileData">The file data.</param>
        public async void DeleteFileCommandExecute(HubFileData fileData)
        {
            if (DeleteEvent == null)
            {
                return;
            }

            var bRet = Task.Factory.StartNew(() =>
            {
               return DeleteEvent(fileData.Id);
            });

            // On success the item is removed from the bound list locally rather than reloading it
            // from the source.
            await bRet;
            ProcessCounter++;
            Status = bRet.Result ? string.Format(Resource.IDS_HUB_FILE_DELETE_SUCCESSFULLY, fileData.ShortName) : string.Format(Resource.IDS_HUB_FILE_FAILED_DELETE, fileData.ShortName);

            if (bRet.Result)
            {
                // Remove uses the item's equality, so the same instance passed in is removed if it
                // is still present.
                FileList.Remove(fileData);
            }
        }
    }
}
