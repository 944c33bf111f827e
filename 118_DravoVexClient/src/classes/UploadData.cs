/*
 * Carries one upload request from caller to Client: the folder to zip, the zip file path and size
 * cap, and the files whose selection and type decide the manifest entries.
 */
using System.Collections.Generic;

namespace DravoVex.Client.classes
{
    public class UploadData
    {
        public List<UploadFileItem> FilesToUpload;
        public string Username;
        public string Password;
        public string FolderName;
        public string ZipFileName;
        public string ProjectFileName;
        /// <summary>
        /// Passed to the zip helper as the size cap; it is 250 unless set.
        /// </summary>
        public int MaxFileSize = 250;
        public Dictionary<int, string> DrawingIdDisplayName;

        public class UploadFileItem
        {
            public enum FileType
            {
                Project,
                BOM,
                DrawingImage,
                ReportXML,
            }

            public string FullPath;
            public string Comment;
            public FileType TypeFile;
            public bool IsSelected;
        }

        public UploadData()
        { }
    }
}
