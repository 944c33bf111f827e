using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObreLia;

namespace SoldaLin
{
    public partial class TechSupportForm : Form
    {
        /// <summary>
        /// Only one instance is kept; StartTechSupportForm closes and disposes any previous one
        /// before creating a new form.
        /// </summary>
        static TechSupportForm s_TSupportForm;
        GuiSettings m_GuiSettings;
        TSupportMng m_tSupportMng;
        static TechSupportProgress m_ProgressForm;

        /// <summary>
        /// Static, so the status is shared by every instance of the form and is not reset when a
        /// new dialog is created.
        /// </summary>
        static FileHelper.STATUS m_Status;

        /// <summary>
        /// Set only when the user agrees to save, so the save prompt appears on each submit until
        /// they say yes once.
        /// </summary>
        bool bProjectSaved;

        #region Properties

        public string Subject { get { return tBoxSubject.Text.ToString(); } }
        public string Description { get { return tBoxDescription.Text.ToString(); } }

        public bool ProjectFileSelected { get { return checkBoxProjectFile.Checked; } }
        public bool DiscoveryFileSelected { get { return checkBoxDiscoveryData.Checked; } }

        public bool EmailOptionSelected { get { return radioButtonMail.Checked; } }
        public bool FtpOptionSelected { get { return radioButtonFTP.Checked; } }

        FileHelper.STATUS Status { get { return m_Status; } set { m_Status = value; } }

        #endregion

        #region EventHandlers

        private void TechSupportForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the dialog modally and returns only after it closes; the result is always true.
        /// </summary>
        public static bool StartTechSupportForm()
        {
            if (s_TSupportForm != null)
            {
                s_TSupportForm.Close();
                s_TSupportForm.Dispose();
                s_TSupportForm = null;
            }

            s_TSupportForm = new TechSupportForm();
            s_TSupportForm.ShowDialog();

            return true;
        }

        #endregion

        #region Class

        /// <summary>
        /// Line count above which the description box shows a vertical scroll bar.
        /// </summary>
        readonly int DESC_FIELD_HEIGHT_DEFAULT = 8;  //One row in the Description Field

        public TechSupportForm()
        {
            InitializeComponent();

            

            m_tSupportMng = new TSupportMng();
            m_tSupportMng.StatusChangedEvent += StatusChangedEvent;
            m_tSupportMng.ErrorEvent += ErrorEvent;

            EnableDisableDiscoveryCheckbox();
        }

        /// <summary>
        /// Called from the constructor; if the discovery file is absent, the box is both disabled
        /// and unchecked so it can't be sent.
        /// </summary>
        void EnableDisableDiscoveryCheckbox()
        {
            checkBoxDiscoveryData.Enabled = true;
            if (!System.IO.File.Exists(FileHelper.DiscoveryPath))
            {
                checkBoxDiscoveryData.Enabled = false;
                checkBoxDiscoveryData.Checked = false;
            }
        }

        /// <summary>
        /// Shows the message and returns true when neither attachment is checked, which stops the
        /// submit.
        /// </summary>
        bool NoSelections()
        {
            if (!checkBoxProjectFile.Checked && !checkBoxDiscoveryData.Checked)
            {
                MessageBox.Show(String.Format(Resource.IDS_TSUPPORT_MSG_NO_SELECTION), String.Format(Resource.IDS_TSUPPORT_MSG_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when a field is empty and the user answers No. Answering Yes continues
        /// with the empty field. Only the first empty field is reported.
        /// </summary>
        bool IsEmptyFields()
        {
            string msg = string.Empty;
            if (string.IsNullOrEmpty(Subject))
            {
                msg = String.Format(Resource.IDS_TSUPPORT_NO_SUBJECT);
            }
            else if (string.IsNullOrEmpty(Description))
            {
                msg = String.Format(Resource.IDS_TSUPPORT_NO_DESCRIPTION);
            }

            if ( !string.IsNullOrEmpty(msg) && (MessageBox.Show(msg, String.Format(Resource.IDS_TSUPPORT_MSG_CAPTION), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
            {
                return true;
            }

            return false;
        }

        void SaveProject()
        {
            if (MessageBox.Show(String.Format(Resource.IDS_TSUPPORT_SAVE_MSG), String.Format(Resource.IDS_TSUPPORT_MSG_CAPTION), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DxAPI.Project project = DxAPI.Application.ActiveApplication.ActiveProject;
                DxAPI.Application.ActiveApplication.SaveProject(project);
                bProjectSaved = true;
            }
        }

        void RunHelp()
        {
            DaldeTix.HelpManager.RunHelp("Technical Support");
        }

        #endregion

        #region Buttons_EventHandlers

        /// <summary>
        /// Order matters: validation, then the optional project save, then Run; the progress window
        /// opens only for the upload option and only if Run returns true.
        /// </summary>
        private void bSubmit_Click(object sender, EventArgs e)
        {
            Status = FileHelper.STATUS.STATUS_ONHOLD;

            //check for selected files and empty Subject and Description fields
            if (NoSelections() || IsEmptyFields())
            {
                return;
            }

            if (!bProjectSaved)
            {
                SaveProject();
            }

            // SEND_BOTH is the fallback, reached only when both boxes are checked, because
            // NoSelections has already rejected the case where neither is.
            GuiSettings.fileSelectedOptions fileOptions = GuiSettings.fileSelectedOptions.SEND_BOTH;
            if (ProjectFileSelected && !DiscoveryFileSelected)
            {
                fileOptions = GuiSettings.fileSelectedOptions.SEND_PROJECT;
            }
            else if (DiscoveryFileSelected && !ProjectFileSelected)
            {
                fileOptions = GuiSettings.fileSelectedOptions.SEND_DISCOVERYDATA;
            }

            // OPTION_1 is mail and OPTION_2 is the upload server; mail stays the default unless
            // the upload radio button is checked.
            GuiSettings.SendfileOptions sendOption = GuiSettings.SendfileOptions.OPTION_1;
            if (FtpOptionSelected)
            {
                sendOption = GuiSettings.SendfileOptions.OPTION_2;
            }

            //setting settings to run.
            m_GuiSettings = new GuiSettings(Subject, Description, fileOptions, sendOption);
            if (!m_tSupportMng.Run(m_GuiSettings))
            {
                return;
            }
            
            if (radioButtonFTP.Checked)
            {
                CreateFtpEvents();
            }
        }

        /// <summary>
        /// Handlers are attached before ShowDialog because ShowDialog blocks until the progress
        /// window closes.
        /// </summary>
        void CreateFtpEvents()
        {
            if (m_tSupportMng.ftpProgressObj != null)
            {
                m_tSupportMng.ftpProgressObj.ProgressChanged += FTPProgressChangedEvent;
                m_tSupportMng.ftpProgressObj.RunWorkerCompleted += FTPProgressCompleteEvent;
            }

            m_ProgressForm = new TechSupportProgress();
            m_ProgressForm.SetStatus(0, string.Empty);
            m_ProgressForm.SuspendEvent += ProgressBarSuspendEvent;
            m_ProgressForm.CancelEvent += ProgressBarCanceledEvent;
            m_ProgressForm.ShowDialog();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            m_tSupportMng.CleanResources();
            Close();
        }

        #endregion

        #region HelpEventHandlers

        private void TechSupportForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            RunHelp();
        }

        private void TechSupportForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            RunHelp();
        }

        #endregion

        #region UIFields_EvenHandlers

        private void tBoxSubject_TextChanged(object sender, EventArgs e)
        {
            toolStripStatusLabel1.Text = String.Empty;
        }

        private void tBoxDescription_TextChanged(object sender, EventArgs e)
        {
            toolStripStatusLabel1.Text = String.Empty;

            // An empty box drops its scroll bar immediately; the count below then gives zero
            // lines, which keeps it at None.
            if (tBoxDescription.Text.Equals(String.Empty))
            {
                tBoxDescription.ScrollBars = ScrollBars.None;
            }

            //creating a graphics class object 
            using (Graphics graphics = tBoxDescription.CreateGraphics())
            {
                uint numOfLines = 0;
                foreach (string line in tBoxDescription.Lines)
                {
                    SizeF sizeF = graphics.MeasureString(line, tBoxDescription.Font);
                    // Each logical line adds its wrapped rows: width / box width, rounded down,
                    // plus one. With a 296 px box, a 700 px line counts as 2 + 1 = 3 rows.
                    numOfLines += ((uint)(sizeF.Width / tBoxDescription.Width)) + 1;
                }

                tBoxDescription.ScrollBars = (numOfLines > DESC_FIELD_HEIGHT_DEFAULT) ? ScrollBars.Vertical : ScrollBars.None;
            }
        }

        private void checkBoxProjectFile_CheckedChanged(object sender, EventArgs e)
        {
            toolStripStatusLabel1.Text = String.Empty;
        }

        private void checkBoxDiscoveryData_CheckedChanged(object sender, EventArgs e)
        {
            toolStripStatusLabel1.Text = String.Empty;
        }

        private void radioButtonMail_CheckedChanged(object sender, EventArgs e)
        {
            toolStripStatusLabel1.Text = String.Empty;
        }

        private void radioButtonFTP_CheckedChanged(object sender, EventArgs e)
        {
            toolStripStatusLabel1.Text = String.Empty;
        }

        #endregion

        #region TSupportEvents

        /// <summary>
        /// Only the first status value is used. COMPLETED closes the whole dialog. Without a
        /// status, only the label text changes.
        /// </summary>
        void StatusChangedEvent(object sender, string statusStr, params FileHelper.STATUS[] status)
        {
            toolStripStatusLabel1.Text = statusStr;

            if (status != null && status.Length > 0)
            {
                Status = status[0];
                if (Status == FileHelper.STATUS.STATUS_COMPLETED)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Any button option, whatever its value, adds Cancel. Returning false tells the caller to
        /// stop the current send; the status is set to REJECTED either way.
        /// </summary>
        bool ErrorEvent(object sender, string errMsg, params bool[] bButtonOptions)
        {
            toolStripStatusLabel1.Text = String.Empty;
            Status = FileHelper.STATUS.STATUS_REJECTED;
            MessageBoxButtons msgBoxBtn = MessageBoxButtons.OK;
            if (bButtonOptions != null && bButtonOptions.Length > 0)
            {
                msgBoxBtn = MessageBoxButtons.OKCancel;
            }

            if (MessageBox.Show(errMsg, String.Format(Resource.IDS_TSUPPORT_MSG_CAPTION), msgBoxBtn, MessageBoxIcon.Error) == DialogResult.Cancel)
            {
                return false;      //ends the current send operation.
            }

            return true;
        }

        /// <summary>
        /// Update and Refresh repaint the window straight away, while the worker reports progress.
        /// </summary>
        void FTPProgressChangedEvent(Object sender, ProgressChangedEventArgs e)
        {
            m_ProgressForm.SetStatus(e.ProgressPercentage, e.UserState.ToString());
            m_ProgressForm.Update();
            m_ProgressForm.Refresh();
        }

        /// <summary>
        /// Unhooks both handlers before disposing the worker, so later events from it reach no
        /// handler. The follow-up mail is skipped when the status is REJECTED, which both the error
        /// and cancel paths set.
        /// </summary>
        void FTPProgressCompleteEvent(Object sender, RunWorkerCompletedEventArgs e)
        {
            m_ProgressForm.Close();

            m_tSupportMng.ftpProgressObj.RunWorkerCompleted -= FTPProgressCompleteEvent;
            m_tSupportMng.ftpProgressObj.ProgressChanged -= FTPProgressChangedEvent;

            m_tSupportMng.ftpProgressObj.Dispose();
            m_tSupportMng.ftpProgressObj.CancelAsync();

            if (Status != FileHelper.STATUS.STATUS_REJECTED)
            {
                m_tSupportMng.SendMail(sender);
            }
        }

        void ProgressBarSuspendEvent(object sender, bool status)
        {
            m_tSupportMng.SuspendUpload(status);
        }

        /// <summary>
        /// REJECTED is set before the upload is cancelled so the completion handler won't send
        /// mail.
        /// </summary>
        void ProgressBarCanceledEvent(object sender)
        {
            Status = FileHelper.STATUS.STATUS_REJECTED;
            m_tSupportMng.CancelUpload(sender);
            StatusChangedEvent(sender, String.Format(Resource.IDS_TSUPPORT_FTP_CANCELED));
        }

        #endregion
    }
}
