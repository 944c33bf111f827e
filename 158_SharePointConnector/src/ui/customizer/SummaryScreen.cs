/*
 * Shows a read-only summary of the customizer's general settings and attachments, and opens a
 * file-metadata dialog for the project file, the ConfigSets file or a report. Callers fill the
 * screen through LoadGeneralSettingsData and LoadAttachmentsData. The two Properties buttons and
 * the attachments control built in Init all route into ShowMetadata. ShowMetadata reads the
 * project from the context and list metadata from the sys XML path, both given to the two-argument
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QuaraVo.ui.customizer;

using RenveRix.common;
using static RenveRix.common.Consts.CustomizerBase;

using static RenveRix.common.Consts;
using QuaraVo.ui;

namespace SharePointConnector.ui.customizer
{
    public partial class SummaryScreen : ScreenBaseUserControl, IUserControl
    {
        private Context _context = null;
        private string _sysXmlPath = "";

        public SummaryScreen()
        {
            Init();
        }

        public SummaryScreen(string sysXmlPath, Context ctx)
        {
            _sysXmlPath = sysXmlPath;
            _context = ctx;
            Init();
        }

        private void Init()
        {
            InitializeComponent();
            // Passes ShowMetadata as the callback, so report rows in the attachments control open
            // the same dialog as the two Properties buttons.
            attachmentsSummaryUserControl1.Initialize(false, true, new AttachmentsSummaryUserControl.ShowMetadataDelegate(ShowMetadata));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Runs after base painting so the shared FormCustomizer's header decoration is drawn
            // over the standard control surface.
            FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, labelGeneralSettings);
            FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, labelAttachments);
        }

        public void LoadGeneralSettingsData(GeneralSettingsData data)
        {
            labelSharepointSiteValue.Text = data.SharePointSiteUrl;
            labelLibraryValue.Text = data.DefaultLibrary;
            labelVersionTypeValue.Text = data.SelectedCheckInType.DisplayName;
            labelUploadPathValue.Text = data.UploadPath;
            labelMaxFileSizeValue.Text = data.MaxFileSize.ToString();
        }

        public void LoadAttachmentsData(string projectFileDescription, string configSetsDescription, RenveRix.common.Consts.ShowMode configSetsShowMode, List<AttachmentItem> reports)
        {
            labelProjectFileDescriptionValue.Text = projectFileDescription;
            // The enum name is shown as is, e.g. "Mode: " followed by the ShowMode value's name.
            labelConfigSetsShowMode.Text = "Mode: " + configSetsShowMode.ToString();

            // A non-empty ConfigSets description is taken to mean that file is included. Null or
            // empty clears the description, unticks the box and disables its Properties button and
            // mode label.
            if (!String.IsNullOrEmpty(configSetsDescription))
            {
                labelConfigSetsDescriptionValue.Text = configSetsDescription;
                checkBoxIncludeConfigSets.Checked = true;
                buttonConfigSetsMetadata.Enabled = true;
                labelConfigSetsShowMode.Enabled = true;
            }
            else
            {
                checkBoxIncludeConfigSets.Checked = false;
                labelConfigSetsDescriptionValue.Text = "";
                buttonConfigSetsMetadata.Enabled = false;
                labelConfigSetsShowMode.Enabled = false;
            }

            attachmentsSummaryUserControl1.UpdateAttachments(reports);
        }

        /// <summary>
        /// This screen holds no editable state, so the IUserControl actions report success without
        /// doing anything, and no refresh button is offered.
        /// </summary>
        public bool Refresh() { return true; }
        public bool Show() { return true; }
        public bool Save() { return true; }
        public bool ShowRefreshButton { get { return false; } }
        public bool RefreshOnLoad { get { return true; } }

        private void buttonShowProjectFileMetadata_Click_1(object sender, EventArgs e)
        {
            ShowMetadata("Project File");
        }

        public void ShowMetadata(string fileName)
        {
            FormFileMetadata form = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Null metadata means there is nothing to show; the method returns and the finally
                // block still restores the cursor.
                Dictionary<string, ProjectAttrToListColumnPair> fileMetadata = FormCustomizer.AttachmentsScreen.GetMetadata(fileName);
                if (fileMetadata == null)
                {
                    return;
                }

                string errorMessage = "";
                ReturnCode returnCode = ReturnCode.Success;
                // Any returned error message aborts the dialog, whatever returnCode holds, and is
                // reported through FormCustomizer.
                Dictionary<string, ListColumnMetadata> listMetadata = CustomizerDataManager.GetSelectedListMetadata(_sysXmlPath, out errorMessage, ref returnCode);
                if (!String.IsNullOrEmpty(errorMessage))
                {
                    FormCustomizer.GetInstance(_sysXmlPath).HandleErrorException(new Exception(errorMessage));
                    return;
                }

                form = new FormFileMetadata();
                // The project id string is parsed as Int64, and the comment for the same file name
                // is fetched from the attachments screen.
                form.Initialize(fileMetadata, listMetadata, Int64.Parse(_context.Project.ProjectId), CustomizerDataManager.ProjectAttributes,
                    _context.Project.GetCalculatedAttributes(), FormCustomizer.AttachmentsScreen.GetComment(fileName), true, ref errorMessage, ref returnCode);

                // The dialog is modal, so the finally block runs only after it closes, then closes
                // and disposes it on every path.
                form.ShowDialog(this);
            }
            finally
            {
                Cursor.Current = Cursors.Default;

                if (form != null)
                {
                    form.Close();
                    form.Dispose();
                }
            }
        }

        private void buttonConfigSetsMetadata_Click_1(object sender, EventArgs e)
        {
            ShowMetadata("ConfigSets");
        }

        /// <summary>
        /// The explicit interface member forwards to the control's inherited Validate.
        /// </summary>
        bool IUserControl.Validate()
        {
            return base.Validate();
        }
    }
}
