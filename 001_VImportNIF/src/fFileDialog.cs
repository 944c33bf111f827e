/*
 * Runs a small fixed-size dialog that collects the path of a .nif file to import. Loading the form
 * reads the last-used NIF path into mVImport.NIFPath through mUtils.GetLastFileUsed. Browse fills
 * the text box from an open-file dialog. Enter moves focus to the OK button, whose handler
 * Import_Click is attached through the Import property. Cancel can quit the host application held
 * in mVImport.appObj, then ends this program. Load failures are logged through mUtils.ErrorMsgLog,
 * and the program then ends.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ImportNIF;

namespace VImportNIF
{
    [DesignerGenerated]
    internal partial class fFileDialog : Form
    {
        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // Only the container built in InitializeComponent is disposed here; the base call
            // disposes the child controls.
            if (Disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(Disposing);
        }
        private IContainer components;
        public ToolTip ToolTip1;
        private TextBox _txtFileName;

        public virtual TextBox txtFileName
        {
            get
            {
                return _txtFileName;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtFileName = value;
            }
        }

        public OpenFileDialog CommonDialog1Open;
        public SaveFileDialog CommonDialog1Save;
        private Button _Cancel;

        public virtual Button Cancel
        {
            get
            {
                return _Cancel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Each button property unhooks its handler from the old button before storing the
                // new one, so reassigning a button never leaves a handler on two buttons or fires
                // it twice. The Synchronized attribute locks the form instance during the swap.
                EventHandler eventHandler = Cancel_Click;
                if (_Cancel != null)
                {
                    _Cancel.Click -= eventHandler;
                }

                _Cancel = value;
                if (_Cancel != null)
                {
                    _Cancel.Click += eventHandler;
                }
            }
        }

        private Button _Import;

        public virtual Button Import
        {
            get
            {
                return _Import;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = Import_Click;
                if (_Import != null)
                {
                    _Import.Click -= eventHandler;
                }

                _Import = value;
                if (_Import != null)
                {
                    _Import.Click += eventHandler;
                }
            }
        }

        private Button _Browse;

        public virtual Button Browse
        {
            get
            {
                return _Browse;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = Browse_Click;
                if (_Browse != null)
                {
                    _Browse.Click -= eventHandler;
                }

                _Browse = value;
                if (_Browse != null)
                {
                    _Browse.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Label _Label1;

        private string pathFileName;
        private object ts;

        private object fs;

        private object f;

        private object s;

        private const short ForReading = 1;
        private const short ForWriting = 2;

        private const short ForAppending = 3;

        private const short TristateUseDefault = -2;

        private const short TristateTrue = -1;

        private const short TristateFalse = 0;

        private string errType;

        public virtual System.Windows.Forms.Label Label1
        {
            get
            {
                return _Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        /// <summary>
        /// Assigning Cancel, Import and Browse goes through their properties, which is what
        /// attaches the Click handlers. CancelButton makes Esc run Cancel_Click, and KeyPreview
        /// lets the form's KeyPress handler see keys before the focused control.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fFileDialog));
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.CommonDialog1Open = new System.Windows.Forms.OpenFileDialog();
            this.CommonDialog1Save = new System.Windows.Forms.SaveFileDialog();
            this.Cancel = new System.Windows.Forms.Button();
            this.Import = new System.Windows.Forms.Button();
            this.Browse = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.ToolTip1.Active = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Text = "Import from SolbeTia Independent Format File";
            this.ClientSize = new System.Drawing.Size(416, 111);
            this.Location = new System.Drawing.Point(3, 22);
            this.ControlBox = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("fFileDialog.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Enabled = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.RightToLeft = RightToLeft.No;
            this.ShowInTaskbar = true;
            this.HelpButton = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.Name = "fFileDialog";
            this.txtFileName.AutoSize = false;
            this.txtFileName.Size = new System.Drawing.Size(321, 25);
            this.txtFileName.Location = new System.Drawing.Point(8, 33);
            this.txtFileName.TabIndex = 4;
            this.txtFileName.AcceptsReturn = true;
            this.txtFileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtFileName.BackColor = System.Drawing.SystemColors.Window;
            this.txtFileName.CausesValidation = true;
            this.txtFileName.Enabled = true;
            this.txtFileName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFileName.HideSelection = true;
            this.txtFileName.ReadOnly = false;
            this.txtFileName.MaxLength = 0;
            this.txtFileName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtFileName.Multiline = false;
            this.txtFileName.RightToLeft = RightToLeft.No;
            this.txtFileName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtFileName.TabStop = true;
            this.txtFileName.Visible = true;
            this.txtFileName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtFileName.Name = "txtFileName";
            this.CommonDialog1Open.Title = "the kim was here";
            this.CommonDialog1Save.Title = "the kim was here";
            this.Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CancelButton = this.Cancel;
            this.Cancel.Text = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(73, 25);
            this.Cancel.Location = new System.Drawing.Point(208, 72);
            this.Cancel.TabIndex = 2;
            this.Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.Cancel.CausesValidation = true;
            this.Cancel.Enabled = true;
            this.Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Cancel.RightToLeft = RightToLeft.No;
            this.Cancel.TabStop = true;
            this.Cancel.Name = "Cancel";
            this.Import.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Import.Text = "OK";
            this.Import.Size = new System.Drawing.Size(73, 25);
            this.Import.Location = new System.Drawing.Point(128, 72);
            this.Import.TabIndex = 1;
            this.Import.BackColor = System.Drawing.SystemColors.Control;
            this.Import.CausesValidation = true;
            this.Import.Enabled = true;
            this.Import.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Import.Cursor = System.Windows.Forms.Cursors.Default;
            this.Import.RightToLeft = RightToLeft.No;
            this.Import.TabStop = true;
            this.Import.Name = "Import";
            this.Browse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Browse.Text = "&Browse...";
            this.Browse.Size = new System.Drawing.Size(73, 27);
            this.Browse.Location = new System.Drawing.Point(334, 33);
            this.Browse.TabIndex = 0;
            this.Browse.BackColor = System.Drawing.SystemColors.Control;
            this.Browse.CausesValidation = true;
            this.Browse.Enabled = true;
            this.Browse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Browse.Cursor = System.Windows.Forms.Cursors.Default;
            this.Browse.RightToLeft = RightToLeft.No;
            this.Browse.TabStop = true;
            this.Browse.Name = "Browse";
            this.Label1.Text = "Select NIF File to import:";
            this.Label1.Size = new System.Drawing.Size(265, 17);
            this.Label1.Location = new System.Drawing.Point(8, 12);
            this.Label1.TabIndex = 3;
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Enabled = true;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.RightToLeft = RightToLeft.No;
            this.Label1.UseMnemonic = true;
            this.Label1.Visible = true;
            this.Label1.AutoSize = false;
            this.Label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Label1.Name = "Label1";
            this.Controls.Add(txtFileName);
            this.Controls.Add(Cancel);
            this.Controls.Add(Import);
            this.Controls.Add(Browse);
            this.Controls.Add(Label1);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [DebuggerNonUserCode()]
        public fFileDialog()
        {
            // These three handlers are attached before InitializeComponent, so they are in place
            // before the form can load or be shown.
            Activated += fFileDialog_Activated;
            Load += fFileDialog_Load;
            this.KeyPress += fFileDialog_KeyPress;
            InitializeComponent();
        }

        /// <summary>
        /// Any exception from the dialogs is recorded and cleared straight away, so a failed browse
        /// shows nothing to the user and leaves the text box as it was.
        /// </summary>
        private void Browse_Click(object eventSender, EventArgs eventArgs)
        {
            ProjectData.ClearProjectError();
            try
            {
                // Both dialogs get the same filter and title, but only the open dialog is shown.
                // The save dialog just receives a copy of the chosen name.
                this.CommonDialog1Open.ShowReadOnly = false;
                this.CommonDialog1Save.OverwritePrompt = true;
                this.CommonDialog1Open.CheckFileExists = true;
                this.CommonDialog1Open.CheckPathExists = true;
                this.CommonDialog1Save.CheckPathExists = true;
                this.CommonDialog1Open.Filter = "SolbeTia Independent Format file (*.nif)|*.nif";
                this.CommonDialog1Save.Filter = "SolbeTia Independent Format file (*.nif)|*.nif";
                this.CommonDialog1Open.FilterIndex = 1;
                this.CommonDialog1Save.FilterIndex = 1;
                this.CommonDialog1Open.Title = "NIF File name";
                this.CommonDialog1Save.Title = "NIF File name";
                this.CommonDialog1Open.FileName = "*.nif";
                this.CommonDialog1Save.FileName = "*.nif";
                // The ShowDialog result is not checked, so the text box and the save dialog take
                // whatever FileName the open dialog holds afterwards.
                this.CommonDialog1Open.ShowDialog();
                this.CommonDialog1Save.FileName = this.CommonDialog1Open.FileName;
                txtFileName.Text = this.CommonDialog1Open.FileName;            
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
            }
        }

        [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
        private void Cancel_Click(object eventSender, EventArgs eventArgs)
        {
            // `&` evaluates both operands. The second test relies on the VB TypeName function,
            // which reports "Nothing" for a null reference, so the host is only told to quit when
            // closing after finish is set and an object is actually held.
            if (mVImport.bCloseAfterFinish & Operators.CompareString(Versioned.TypeName(mVImport.appObj), "Nothing", false) != 0)
            {
                mVImport.appObj.AlertResponse = 7;
                mVImport.appObj.Quit();
            }
            // EndApp runs on every path, so Cancel always ends the program whether or not the host
            // was told to quit.
            ProjectData.EndApp();
        }

        private void fFileDialog_Activated(object eventSender, EventArgs eventArgs)
        {
            this.Activate();
        }

        [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
        public void fFileDialog_Load(object eventSender, EventArgs eventArgs)
        {
            // The settings path is ApplicationData plus "\Solbetia\DesignXpert". For example,
            // C:\Users\x\AppData\Roaming becomes C:\Users\x\AppData\Roaming\Solbetia\DesignXpert,
            // and VImportNifPath.txt is looked up inside it.
            ProjectData.ClearProjectError();
            string str;
            string str1;
            string str2;

            try
            {
                //See if we can find the path to the last NIF file used.
                str = "Solbetia\\DesignXpert";
                errType = "from load";
                str1 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + str;
                str2 = "VImportNifPath.txt";
                mVImport.NIFPath = mUtils.GetLastFileUsed(ref str1, ref str2);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // The user sees no message, and the program keeps running, only when errType holds
                // "file not exist". This handler sets errType to "from load" just before the
                // lookup.
                if (Operators.CompareString(errType, "file not exist", false) == 0)
                {
                }
                else
                {
                    object ErrorMessage = "An error has occurred during conversion." + Environment.NewLine + "Details: Form 1- " + Information.Err().Description;
                    str2 = "fFileDialog.bas";
                    str1 = "Form_Load";
                    MsgBoxStyle Type = MsgBoxStyle.Critical;
                    string Title = "Import NIF";
                    bool WriteFile = true;
                    short ErrorLevel = -1;
                    string ErrorPrefix = "Error Description  : ";
                    string ErrorFileName = "Errors.Txt";
                    // The locals str1 and str2 are reused as by-ref arguments here and again with
                    // their roles swapped in the second call, so each call's values must be set
                    // immediately before it.
                    mUtils.ErrorMsgLog(ref ErrorMessage, ref str2, ref str1, ref Type, ref Title, ref WriteFile, ref ErrorLevel, ref ErrorPrefix, ref ErrorFileName);
                    ErrorMessage = "Visio is not running.";
                    ErrorFileName = "fFileDialog.bas";
                    ErrorPrefix = "Form_Load";
                    Type = MsgBoxStyle.Critical;
                    Title = "Import NIF";
                    WriteFile = true;
                    ErrorLevel = -1;
                    str1 = "Error Description  : ";
                    str2 = "Errors.Txt";
                    mUtils.ErrorMsgLog(ref ErrorMessage, ref ErrorFileName, ref ErrorPrefix, ref Type, ref Title, ref WriteFile, ref ErrorLevel, ref str1, ref str2);
                    // Ending the application here means any other load failure stops the program
                    // before the dialog can be used.
                    ProjectData.EndApp();
                }
                ProjectData.ClearProjectError();
            }
        }

        private void fFileDialog_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            // The code is kept as an int so character codes above 32767 are held without a cast.
            int Asc = Strings.Asc(eventArgs.KeyChar);
            // Enter (code 13) does not import directly; it only moves focus to the OK button.
            if (Asc == 13)
                Import.Focus();
            eventArgs.KeyChar = Strings.Chr(Asc);
            // Code 0 marks the key as handled, so the focused control ignores it.
            if (Asc == 0)
                eventArgs.Handled = true;
        }
    }
}
