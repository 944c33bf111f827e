/*
 * Accepts or rejects the NIF path typed in the file dialog, and on acceptance passes it to the
 * import through mVImport.NIFPath, stores it as the last file used, and closes the dialog.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ImportNIF;

namespace VImportNIF
{
    // The dialog's OK button.
    internal partial class fFileDialog
    {
        /// <summary>Takes the NIF file to import; the dialog stays open while none is given or it does not exist.</summary>
        private void Import_Click(object eventSender, EventArgs eventArgs)
        {
            // The trimmed text is used both for the checks and as the stored path, so surrounding
            // blanks never reach the import.
            string path = Strings.Trim(txtFileName.Text);
            object message = null;
            if (Operators.CompareString(path, "", false) == 0)
                message = "You must to specify the location of the NIF file to be imported.";
            else if (Operators.CompareString(FileSystem.Dir(path, FileAttribute.Normal), "", false) == 0)
                message = "File not found.";
            // Both failures return before NIFPath is set, so the dialog stays open and the caller
            // still sees the empty NIFPath it started with.
            if (message != null)
            {
                string module = "fFileDialog.bas", proc = "Import_Click", title = "Import NIF", prefix = "Error Description  : ", logFile = "Errors.Txt";
                MsgBoxStyle style = MsgBoxStyle.Critical; bool onlyDesc = true; short level = -1;
                mUtils.ErrorMsgLog(ref message, ref module, ref proc, ref style, ref title, ref onlyDesc, ref level, ref prefix, ref logFile);
                return;
            }
            // Main reads this after ShowDialog returns; a non-empty value is what starts the
            // import.
            mVImport.NIFPath = path;
            // The last path goes to a text file in a fixed folder under the user's roaming
            // application data.
            string roaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Solbetia\\DesignXpert";
            string fileName = "VImportNifPath.txt";
            mUtils.SaveLastFileUsed(ref path, ref roaming, ref fileName);
            Close();
        }
    }
}
