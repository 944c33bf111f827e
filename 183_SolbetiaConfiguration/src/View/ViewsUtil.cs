/*
 * Static helpers that open Windows Forms folder and file pickers from WPF code. Each one writes
 * the user's choice into its ref argument only when the dialog returns OK, so on Cancel the
 * caller's value stays unchanged. The dialog result is returned so the caller can tell the two
 * cases apart.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Solbetia.Configuration.View
{
    public class ViewsUtil
    {
        public static DialogResult OpenFolderBrowser(string oldSelectedPath, ref string selectedPath)
        {
            FolderBrowserDialog fb = new FolderBrowserDialog();

            fb.Description = "Please select a folder";
            // Starts the dialog on the folder passed in rather than on the dialog's default.
            fb.SelectedPath = oldSelectedPath;
            DialogResult dr = fb.ShowDialog();
            if (dr == DialogResult.OK)
            {
                selectedPath = fb.SelectedPath;
            }
            return dr;
        }

        public static DialogResult OpenFileBrowser(ref string path, string filter = null)
        {
            OpenFileDialog fb = new OpenFileDialog();
            // A null filter leaves the file-type list empty.
            fb.Filter = filter;
            DialogResult dr = fb.ShowDialog();

            if (dr == DialogResult.OK)
            {
                path = fb.FileName;
            }

            return dr;
        }
    }
}
