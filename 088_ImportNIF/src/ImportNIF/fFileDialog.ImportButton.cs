/*
 * Checks the path typed in the dialog before any import starts. A missing file or a name not
 * ending in .nif is reported through the shared error logger, and the dialog stays open. A good
 * path is stored in mImport together with the two check-box options and saved as the last file
 * used; the dialog is then closed, which lets mImport.Main go on.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ImportNIF
{
	// The dialog's Import button.
	internal partial class fFileDialog
	{
		/// <summary>Takes the NIF file and the options; the dialog stays open while the file is missing or not a NIF file.</summary>
		private void Import_Click(object eventSender, EventArgs eventArgs)
		{
			string path = Strings.Trim(txtFileName.Text);
			object message = null;
			// The empty path is tested first, so Dir is never asked about an empty pattern. Dir
			// returns an empty string when no file matches. The extension test lowercases the last
			// four characters, so "PLANT.NIF" passes.
			if (Operators.CompareString(path, "", false) == 0 || Operators.CompareString(FileSystem.Dir(path, FileAttribute.Normal), "", false) == 0)
				message = "The file " + path + " does not exist.";
			else if (Operators.CompareString(Strings.LCase(Strings.Right(path, 4)), ".nif", false) != 0)
				message = "Incorrect file format.";
			if (message != null)
			{
				string module = "fFileDialog.frm", proc = "Import_Click", title = "Import Visio® file", prefix = "Error Description  : ", logFile = "Errors.Txt";
				MsgBoxStyle style = MsgBoxStyle.Critical; bool onlyDesc = true; short silent = -1;
				mUtils.ErrorMsgLog(ref message, ref module, ref proc, ref style, ref title, ref onlyDesc, ref silent, ref prefix, ref logFile);
				return;
			}
			mImport.NIFPath = path;
			mImport.UseVisioSymbols = Check1.CheckState == System.Windows.Forms.CheckState.Checked;
			// The external library name is passed only when its box is checked; otherwise it is
			// empty even if the text box holds a name.
			mImport.sExternalLibFileName = Check2.CheckState == System.Windows.Forms.CheckState.Checked ? Strings.Trim(txtExternalLib.Text) : "";
			string roaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Solbetia\\DesignXpert";
			string fileName = "ImportNifPath.txt";
			mUtils.SaveLastFileUsed(ref path, ref roaming, ref fileName);
			Close();
		}
	}
}
