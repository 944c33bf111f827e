using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenraFen
{
    /// <summary>The kinds of file a file dialog opens on; each kind keeps the folder the user last took one from.</summary>
    public enum dlgDir
    {
        xlsx_folder
    }

    public partial class DXUtils
    {
        private static readonly Dictionary<dlgDir, string> LastDialogFolders = new Dictionary<dlgDir, string>();

        /// <summary>
        /// File browsing that opens in the folder of the given file, else in the folder last used for that kind of
        /// file, else in the default directory; the folder of the file chosen is kept for the kind.
        /// </summary>
        /// <returns>true if a file was chosen</returns>
        public static bool OpenFileBrowser(ref string filesSelected, string filter, string caption, dlgDir initialDir)
        {
            string folder;
            if (!string.IsNullOrEmpty(filesSelected))
                folder = System.IO.Path.GetDirectoryName(filesSelected);
            else if (!LastDialogFolders.TryGetValue(initialDir, out folder))
                folder = GetDxDefaultDirectory;
            using (OpenFileDialog fileBrowserDialog = new OpenFileDialog()
            {
                Title = string.IsNullOrEmpty(caption) ? string.Empty : caption,
                Filter = string.IsNullOrEmpty(filter) ? string.Empty : filter,
                CheckFileExists = true,
                CheckPathExists = true,
                RestoreDirectory = false,
                InitialDirectory = folder
            })
            {
                if (fileBrowserDialog.ShowDialog() != DialogResult.OK)
                    return false;
                filesSelected = fileBrowserDialog.FileName;
                LastDialogFolders[initialDir] = System.IO.Path.GetDirectoryName(filesSelected);
                return true;
            }
        }
    }
}
