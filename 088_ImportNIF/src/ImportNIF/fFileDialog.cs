/*
 * Shows the import dialog where the user picks a source file and, optionally, a full library file.
 * The Browse and Command1 handlers share one OpenFileDialog and reset its settings each time, then
 * copy the chosen path into their own text box. On load, the form restores the last used import
 * path and changes the current directory to that path's folder. Enter moves focus to Import, and
 * Escape runs the same code as the Cancel button.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ImportNIF
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    internal partial class fFileDialog : System.Windows.Forms.Form
    {
        public bool KeyExist;

        [DebuggerNonUserCode]
        public fFileDialog()
        {
            // Form-level handlers are attached here, while control handlers are attached by the
            // property setters when InitializeComponent assigns each control.
            Activated += fFileDialog_Activated;
            Load += fFileDialog_Load;
            KeyPress += fFileDialog_KeyPress;
            InitializeComponent();
        }

        private void Browse_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {

                // Open File Dialog
                // Set flags and filters
                CommonDialog1Open.ShowReadOnly = false;
                CommonDialog1Open.CheckFileExists = true;
                CommonDialog1Open.CheckPathExists = true;
                // Five filter entries, each a description and pattern separated by '|'.
                CommonDialog1Open.Filter = "Visio® file (*.vsdx)|*.vsdx|" + "Visio® 2003-2010 file (*.vsd)|*.vsd|" + "Visio® stencil (*.vss)|*.vss|" + "Visio® template (*.vst)|*.vst|" + "SolbeTia Independent Format file (*.nif)|*.nif";
                // FilterIndex is 1-based, so 1 selects the first entry (*.vsdx).
                CommonDialog1Open.FilterIndex = 1;
                CommonDialog1Open.Title = "Import Visio® file";
                // Seeds the dialog with the current text so it opens at the path already entered.
                CommonDialog1Open.FileName = txtFileName.Text;

                // Display open dialog
                CommonDialog1Open.ShowDialog();

                // Set the file path to the textbox
                txtFileName.Text = CommonDialog1Open.FileName;
            }
            catch (Exception erro)
            {
                // Any error from the dialog is ignored and the text box keeps its previous value.
                Information.Err().Clear();
            }
        }

        private void Cancel_Click(object eventSender, EventArgs eventArgs)
        {
            // TypeName returns "Nothing" for a null reference, so the host GUI is re-enabled only
            // when mImport.DB is set; the application then ends either way.
            if (Operators.CompareString(Information.TypeName(mImport.DB), "Nothing", false) != 0)
                mImport.oGui.Enable(-1);
            ProjectData.EndApp();
        }

        private void Check2_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            // Any state other than Unchecked (Checked or Indeterminate) enables both the library
            // path box and its browse button.
            Command1.Enabled = Check2.CheckState != 0;
            txtExternalLib.Enabled = Check2.CheckState != 0;
        }

        private void Command1_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {

                // Open Full Library File Dialog
                // Set flags and filters
                CommonDialog1Open.ShowReadOnly = false;
                CommonDialog1Open.CheckFileExists = true;
                CommonDialog1Open.CheckPathExists = true;
                // The dialog is shared with Browse_Click, so every setting is reassigned here
                // rather than relying on what Browse_Click left.
                CommonDialog1Open.Filter = "Solbetia Library Files(*.db)|*.db|" + "All Files (*.*)|*.*";
                CommonDialog1Open.FilterIndex = 1;
                CommonDialog1Open.Title = "Solbetia Full Library";
                CommonDialog1Open.FileName = txtExternalLib.Text;

                // Display open dialog
                CommonDialog1Open.ShowDialog();

                // Set the file path to the textbox
                txtExternalLib.Text = CommonDialog1Open.FileName;
            }
            catch (Exception erro)
            {
                Information.Err().Clear();
            }
        }

        private void fFileDialog_Activated(object eventSender, EventArgs eventArgs)
        {
            Activate();
        }

        public void fFileDialog_Load(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // Subfolder under the roaming AppData folder that holds ImportNifPath.txt.
                string lDesenvxPath = "Solbetia\\DesignXpert";

                // define window's initial caption
                Text = "Import Visio® file";

                // Uncheck "Use Visio symbols" check box
                Check1.CheckState = CheckState.Unchecked;

                // get last file path from text file
                string strFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + lDesenvxPath;
                string fileName = "ImportNifPath.txt";
                mImport.NIFPath = mUtils.GetLastFileUsed(ref strFilePath, ref fileName);

                // load initial value to text box
                txtFileName.Text = mImport.NIFPath;
                // get the file's path
                mImport.ELTERIXPath = mUtils.GetFilePath(ref mImport.NIFPath);

                // change file's directory
                if ((Operators.CompareString(FileSystem.Dir(mImport.ELTERIXPath, Constants.vbDirectory), "", false) != 0) && (Operators.CompareString(Strings.Trim(mImport.ELTERIXPath), "", false) != 0))
                {
                    // For a drive-letter path such as "D:\Work", the second character is ':', so
                    // the drive changes to "D" before ChDir. Together with the outer check, this
                    // runs only when the folder exists and the path is not blank.
                    if (Operators.CompareString(Strings.Mid(mImport.ELTERIXPath, 2, 1), ":", false) == 0)
                        FileSystem.ChDrive(Strings.Left(mImport.ELTERIXPath, 1));
                    FileSystem.ChDir(mImport.ELTERIXPath);
                }

            }
            catch (Exception erro)
            {
                Information.Err().Clear();
            }
        }

        private void fFileDialog_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            // KeyPreview is set on the form, so these keys arrive here before the focused control
            // handles them.
            short KeyAscii = (short)Strings.Asc(eventArgs.KeyChar);
            if (KeyAscii == 13)
            {
                // On Enter Key, move to next
                Import.Focus();
            }
            else if (KeyAscii == 27)
                // On Escape Key
                Cancel_Click(Cancel, new EventArgs());
            // Writes the character back unchanged; setting KeyAscii to 0 would mark the key as
            // handled.
            eventArgs.KeyChar = Strings.Chr(KeyAscii);
            if (KeyAscii == 0)
                eventArgs.Handled = true;
        }

        private void txtFileName_Enter(object eventSender, EventArgs eventArgs)
        {

        }
    }
}
