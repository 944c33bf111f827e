/*
 * Shows a fixed, centered dialog while a sync or check-in runs, and routes progress reports from a
 * sync engine into it. FormUploadProgress holds the labels, the progress bar and the cancel flag.
 * Its ProgressObserver is created in the constructor and exposed through a property. The observer
 * receives SyncProgressMessage objects on any thread and forwards them to the form on its UI
 * thread. The connector type chooses between synchronization wording and check-in wording read
 * from the system XML, and Cancel sets a flag that callers poll through CancelUpload.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RenveRix.common;


using RenveRix.common.xml;

namespace QuaraVo.ui
{
    public class FormUploadProgress : System.Windows.Forms.Form
    {
        Context _context;
        /// <summary>
        /// _numFilesToUpload is the total step count given at construction, and _currentFileNumber
        /// counts InProgress updates; together they drive the progress bar.
        /// </summary>
        int _numFilesToUpload = 0;
        int _currentFileNumber = 0;
        /// <summary>
        /// Set once by the Cancel button and never cleared.
        /// </summary>
        bool _cancelUpload = false;
        private System.Windows.Forms.ProgressBar progressBarUpload;
        private System.Windows.Forms.Label labelWait;
        private System.Windows.Forms.Label labelAction;
        private Button buttonCancel;
        /// <summary>
        /// Set by the Shown event and exposed through WindowShown.
        /// </summary>
        bool _windowShown = false;
        string _systemName = "";
        Consts.ConnectorType _connectorType = Consts.ConnectorType.CRM;
        Consts.Delegates.CancelSyncDelegate _cancelSyncDelegateMethod = null;
        ProgressObserver _progressObserver = null;
        public ProgressObserver ProgressObserver { get { return _progressObserver; } }
        public bool CancelUpload { get { return _cancelUpload; } }
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The window text is assigned after InitializeComponent, which would otherwise overwrite
        /// it with the designer default. A non-empty DefaultCaption in the context replaces the
        /// generated title.
        /// </summary>
        public FormUploadProgress(Context context, string systemName, int numFilesToUpload, Consts.ConnectorType connectorType, Consts.Delegates.CancelSyncDelegate cancelSyncDelegateMethod)
        {
            _systemName = systemName;
            _context = context;
            _cancelSyncDelegateMethod = cancelSyncDelegateMethod;
            InitializeComponent();
            _connectorType = connectorType;

            this.Text = string.Format("Solbetia adapter for {0}", systemName);

            if (!string.IsNullOrEmpty(context.DefaultCaption))
                this.Text = context.DefaultCaption;

            // For non-CRM connectors the wait label uses CheckInText, which reads the system XML
            // file each time it is accessed.
            if (_connectorType == Consts.ConnectorType.CRM)
                labelWait.Text = "Synchronization with " + systemName + " in progress, please wait...";
            else
                labelWait.Text = CheckInText +" to " + systemName + " in progress, please wait...";
            _numFilesToUpload = numFilesToUpload;
            _progressObserver = new ProgressObserver(this, _context);
            HelpRequested += FormUploadProgress_HelpRequested;
        }

        private void FormUploadProgress_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Help opens only when the system XML path ends with this file name, compared
            // case-insensitively by lowering the path; otherwise F1 does nothing.
            if (_context.SystemXmlPath.ToLower().EndsWith("dravovex.xml"))
            {
                DaldeTix.HelpManager.RunHelp("Solbetia Cloud Upload Progress");
            }
        }
        /// <summary>
        /// Brings the dialog forward and restores it if it is minimized, then switches the wait
        /// label to the completed wording. It then shows an OK box owned by the form and returns
        /// its result. A non-empty DefaultCaption overrides the caption argument.
        /// </summary>
        public DialogResult FinishUpload(string message, string caption)
        {
            Focus();
            Activate();
            WindowState = FormWindowState.Normal;
            if (_connectorType == Consts.ConnectorType.CRM)
                labelWait.Text = "Synchronization completed successfully";
            else
                labelWait.Text = CheckInText +" completed successfully";
            if (!string.IsNullOrEmpty(_context.DefaultCaption))
                caption = _context.DefaultCaption;

            return MessageBox.Show(this, message, caption,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Only InProgress updates advance the step counter and add the "n of total steps" suffix;
        /// other states just replace the label text.
        /// </summary>
        public void UpdateProgress(string theLabelAction, SyncProgressState state = SyncProgressState.InProgress)
        {
            if (state == SyncProgressState.InProgress)
            {
                _currentFileNumber++;
                labelAction.Text = theLabelAction + "  (" + _currentFileNumber.ToString() + " of " + _numFilesToUpload.ToString() + " steps)";
            }
            else
            {
                labelAction.Text = theLabelAction;
            }
            if (_numFilesToUpload > 0)
            {
                // The bar value is the rounded percentage of steps done: after 3 of 4 steps it is
                // 75, and after 1 of 3 it is 33. This is skipped when the total is zero or less,
                // so no division by zero happens.
                progressBarUpload.Value = System.Convert.ToInt32(((double)_currentFileNumber / (double)_numFilesToUpload) * 100);
            }

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The flag is set before the callback runs, so anything that polls CancelUpload from
            // inside the callback already sees the request.
            _cancelUpload = true;
            if (_cancelSyncDelegateMethod != null)
                _cancelSyncDelegateMethod.DynamicInvoke();

            // Disabling the button keeps a second click from invoking the callback again, and the
            // wait cursor shows that work continues.
            Cursor.Current = Cursors.WaitCursor;
            buttonCancel.Enabled = false;
        }

        private void FormUploadProgress_Shown(object sender, EventArgs e)
        {
            _windowShown = true;
        }

        public bool WindowShown { get { return _windowShown; } }
        public void ShowCancelMessage()
        {
        }

        /// <summary>
        /// Shows an error box owned by the form; a non-empty DefaultCaption replaces the caption
        /// argument.
        /// </summary>
        public void ShowFailedMessage(string caption, string text)
        {
            if (!string.IsNullOrEmpty(_context.DefaultCaption))
                caption = _context.DefaultCaption;

            MessageBox.Show(this, text, caption,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBarUpload = new System.Windows.Forms.ProgressBar();
            this.labelWait = new System.Windows.Forms.Label();
            this.labelAction = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressBarUpload
            // 
            this.progressBarUpload.Location = new System.Drawing.Point(36, 47);
            this.progressBarUpload.Name = "progressBarUpload";
            this.progressBarUpload.Size = new System.Drawing.Size(354, 23);
            this.progressBarUpload.TabIndex = 0;
            this.progressBarUpload.UseWaitCursor = true;
            // 
            // labelWait
            // 
            this.labelWait.AutoSize = true;
            this.labelWait.Location = new System.Drawing.Point(33, 21);
            this.labelWait.Name = "labelWait";
            this.labelWait.Size = new System.Drawing.Size(35, 13);
            this.labelWait.TabIndex = 1;
            this.labelWait.Text = "label1";
            this.labelWait.UseWaitCursor = true;
            // 
            // labelAction
            // 
            this.labelAction.AutoSize = true;
            this.labelAction.Location = new System.Drawing.Point(33, 88);
            this.labelAction.Name = "labelAction";
            this.labelAction.Size = new System.Drawing.Size(102, 13);
            this.labelAction.TabIndex = 2;
            this.labelAction.Text = "Saving the project...";
            this.labelAction.UseWaitCursor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(178, 109);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.UseWaitCursor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormUploadProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 144);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelAction);
            this.Controls.Add(this.labelWait);
            this.Controls.Add(this.progressBarUpload);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormUploadProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormUploadProgress";
            this.UseWaitCursor = true;
            this.Shown += new System.EventHandler(this.FormUploadProgress_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Creates a new ECMXml from the system XML path on every read and returns its CheckInText.
        /// </summary>
        string CheckInText {
            get {
                ECMXml f = new ECMXml(_context.SystemXmlPath);
                return f.CheckInText;
            }
        }
    }

    /// <summary>
    /// Translates SyncProgressMessage states into calls on its FormUploadProgress. When the message
    /// arrives on a thread other than the form's, it marshals those calls onto the form's UI
    /// thread.
    /// </summary>
    public class ProgressObserver : SyncProgressObserver
    {
        Context _context;
        FormUploadProgress _formUploadProgress = null;

        public ProgressObserver(FormUploadProgress form, Context context)
        {
            _formUploadProgress = form;
            _context = context;
        }
        /// <summary>
        /// Messages with empty text are dropped for the InProgress, Initialize and Failed states,
        /// and Cancel messages are ignored outright. When InvokeRequired is true, the call goes
        /// through Invoke, which blocks until the UI thread has run it.
        /// </summary>
        public override void UpdateProgress(SyncProgressMessage msg)
        {
            if (msg.State == SyncProgressState.InProgress)
            {
                if (msg.Message == "")
                    return;
                if (!_formUploadProgress.InvokeRequired)
                {
                    _formUploadProgress.UpdateProgress(msg.Message, SyncProgressState.InProgress);
                }
                else
                {
                    _formUploadProgress.Invoke(
                        new FormProgressUpdateProgressDelegate(_formUploadProgress.UpdateProgress), new object[] { msg.Message, SyncProgressState.InProgress });
                }
            }

            // This is not an else-if. An InProgress message also reaches the else branch below,
            // where it matches neither Cancel nor Failed and does nothing more.
            if (msg.State == SyncProgressState.Initialize)
            {
                    // Initialize passes its own state to the form, so the label changes without
                    // advancing the step counter or the bar.
                    if (msg.Message == "")
                    return;
                if (!_formUploadProgress.InvokeRequired)
                {
                    _formUploadProgress.UpdateProgress(msg.Message, SyncProgressState.Initialize);
                }
                else
                {
                    _formUploadProgress.Invoke(
                        new FormProgressUpdateProgressDelegate(_formUploadProgress.UpdateProgress), new object[] { msg.Message, SyncProgressState.Initialize });
                }
            }
            else
            {
                if (msg.State == SyncProgressState.Cancel)
                {
                    return;
                }

                if (msg.State == SyncProgressState.Failed)
                {
                    if (msg.Message == "")
                        return;

                    if (!_formUploadProgress.InvokeRequired)
                    {
                        _formUploadProgress.ShowFailedMessage(msg.Caption, msg.Message);
                    }
                    else
                    {
                        _formUploadProgress.Invoke(
                            new FormProgressShowFailedMessageDelegate(_formUploadProgress.ShowFailedMessage), new object[] { msg.Caption, msg.Message });
                    }
                }
            }
        }

        public override bool IsFormUploadProgress
        {
            get { return true; }
        }

        /// <summary>
        /// Asks a Yes/No question on the UI thread and returns true only for Yes. dr starts as Yes,
        /// but Invoke runs the lambda synchronously, so the user's answer has replaced it before
        /// the check.
        /// </summary>
        public override bool AskIfToCancel(string caption)
        {
            DialogResult dr = DialogResult.Yes;

            if (!_formUploadProgress.InvokeRequired)
            {
                dr = MessageBox.Show(_formUploadProgress, "Are you sure you want to cancel?", caption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                       _formUploadProgress.Invoke(
                       new MethodInvoker(() =>
                            dr = MessageBox.Show(_formUploadProgress, "Are you sure you want to cancel?", caption,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question)));
            }

            if (dr == DialogResult.Yes)
                return true;
            else
                return false;
        }
    }
}
