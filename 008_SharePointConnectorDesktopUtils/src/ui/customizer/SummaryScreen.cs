/*
 * Fills a read-only summary page of the customizer from settings passed in by the caller, then
 * lets the user open a properties dialog for each attachment. The Load methods copy data into
 * labels, and LoadGeneralSettingsData swaps in one child control for the publish mode.
 * LoadAdvancedInfo reads a static setting rather than taking an argument. Both properties buttons
 * and the embedded attachments control end up in ShowMetadata. ShowMetadata combines the file's
 * metadata, the selected list columns and project attributes into a modal FormFileMetadata.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RenveRix.common;
using System.IO;
using static RenveRix.common.Consts;
using static RenveRix.common.Consts.CustomizerBase;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
	/// <summary>
	/// Summary description for SummaryScreen.
	/// </summary>
	public class SummaryScreen : QuaraVo.ui.customizer.ScreenBaseUserControl, IUserControl
    {
		private System.Windows.Forms.Label labelGeneralSettings;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelSharepointSiteValue;
		private System.Windows.Forms.Label labelAttachments;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button buttonShowProjectFileMetadata;
		private System.Windows.Forms.Label labelProjectFileDescriptionValue;
		private System.Windows.Forms.Label labelConfigSetsDescriptionValue;
		private System.Windows.Forms.Button buttonConfigSetsMetadata;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private QuaraVo.ui.customizer.AttachmentsSummaryUserControl attachmentsSummaryUserControl1;
		private System.Windows.Forms.Label labelReports;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label labelMaxFileSizeValue;
		private System.Windows.Forms.CheckBox checkBoxIncludeConfigSets;
		private System.Windows.Forms.Label labelConfigSetsShowMode;
        private System.Windows.Forms.Label labelAdvanced;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label labelAlwaysCheckOutUponOpeningProject;
        private System.Windows.Forms.Panel panelPublishModeSummary;
		/// <summary>
		/// Supplies the project id and calculated attributes to ShowMetadata; only the two-argument
		/// constructor sets it.
		/// </summary>
		private Context _context;
        /// <summary>
        /// Key passed to FormCustomizer.GetInstance and CustomizerDataManager; stays empty when the
        /// parameterless constructor is used.
        /// </summary>
        string _sysXmlPath = "";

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
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
			// Hands ShowMetadata to the attachments control as a delegate, so its own properties
			// requests open the same dialog as this screen's buttons.
			attachmentsSummaryUserControl1.Initialize(false, true, new QuaraVo.ui.customizer.AttachmentsSummaryUserControl.ShowMetadataDelegate(ShowMetadata));
		}

        /// <summary>
        /// The section lines are drawn after the base paint so they sit on top of the background;
        /// they are drawn on the paint's own Graphics.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
		{
            base.OnPaint(e);
            // Each of the four navy section headers gets a line drawn beside it by the
            // FormCustomizer instance found through _sysXmlPath.
            FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, this.labelGeneralSettings);
            FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, this.labelAttachments);
			FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, this.labelReports);
            FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, this.labelAdvanced);
        }

		public void LoadGeneralSettingsData(GeneralSettingsData data)
		{
			this.labelSharepointSiteValue.Text = data.SharePointSiteUrl;
            // The panel holds at most one summary control; removing index 0 first keeps it at one
            // when this method is called again.
            if (panelPublishModeSummary.Controls.Count > 0)
            {
                panelPublishModeSummary.Controls.RemoveAt(0);
            }
            // A non-null AutomaticPathCreationData selects the automatic summary; otherwise the
            // manual summary is built from ManualPathCreationData.
            if (data.AutomaticPathCreationData != null)
            {
                AutomaticPublishLocationSummaryUserControl summaryUserControl = new AutomaticPublishLocationSummaryUserControl();
                summaryUserControl.labelLibraryValue.Text = data.AutomaticPathCreationData.DefaultLibrary;
                summaryUserControl.labelVersionTypeValue.Text = data.AutomaticPathCreationData.SelectedCheckInType.DisplayName;
                summaryUserControl.labelUploadPathValue.Text = data.AutomaticPathCreationData.UploadPath;
                panelPublishModeSummary.Controls.Add(summaryUserControl);
            }
            else
            {
                ManualPublishLocationSummaryUserControl summaryUserControl = new ManualPublishLocationSummaryUserControl();
                summaryUserControl.labelLandingPageValue.Text = data.ManualPathCreationData.LandingPage;
                panelPublishModeSummary.Controls.Add(summaryUserControl);
            }
			// Shown through ToString with no unit added.
			this.labelMaxFileSizeValue.Text = data.MaxFileSize.ToString();
        }

		public void LoadAttachmentsData(string projectFileDescription, string configSetsDescription, ShowMode configSetsShowMode,
            List<AttachmentItem> reports)
		{
			this.labelProjectFileDescriptionValue.Text = projectFileDescription;
            // Set before the branch, so the mode text is filled even when ConfigSets is not
            // included; the else branch only greys it out.
            this.labelConfigSetsShowMode.Text = "Mode: " + configSetsShowMode.ToString();
			// A non-empty description is the only signal that ConfigSets is included. For example,
			// "" or null unchecks the box, clears the text and disables the button and mode label.
			// The checkbox is disabled in the designer, so it only displays the state.
			if (!string.IsNullOrEmpty(configSetsDescription))
			{
				this.labelConfigSetsDescriptionValue.Text = configSetsDescription;
				this.checkBoxIncludeConfigSets.Checked = true;
				this.buttonConfigSetsMetadata.Enabled = true;
        		this.labelConfigSetsShowMode.Enabled = true;
			}
			else
			{
				this.checkBoxIncludeConfigSets.Checked = false;
				this.labelConfigSetsDescriptionValue.Text = "";
				this.buttonConfigSetsMetadata.Enabled = false;
                this.labelConfigSetsShowMode.Enabled = false;
            }

			// The reports list is passed to the child control, which renders the rows.
			this.attachmentsSummaryUserControl1.UpdateAttachments(reports);
		}

        public void LoadAdvancedInfo()
        {
            // Reads the value held by FormCustomizer.AdvancedScreen, so it reflects whatever that
            // screen holds at call time, shown as "True" or "False".
            this.labelAlwaysCheckOutUponOpeningProject.Text = FormCustomizer.AdvancedScreen.AlwaysCheckOutUponOpeningProject ? "True" : "False";
        }

        // Public methods
		public bool Refresh()
		{
            return true;
        }

		public bool Show()
		{
            return true;
        }

		public bool Save()
		{
			return true;
		}

		public bool ShowRefreshButton
		{
			get
			{
				return false;
			}
		}

		public bool RefreshOnLoad
		{
			get
			{
				return true;
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelGeneralSettings = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSharepointSiteValue = new System.Windows.Forms.Label();
            this.labelAttachments = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonShowProjectFileMetadata = new System.Windows.Forms.Button();
            this.labelProjectFileDescriptionValue = new System.Windows.Forms.Label();
            this.labelConfigSetsDescriptionValue = new System.Windows.Forms.Label();
            this.buttonConfigSetsMetadata = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.attachmentsSummaryUserControl1 = new QuaraVo.ui.customizer.AttachmentsSummaryUserControl();
            this.labelReports = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.labelMaxFileSizeValue = new System.Windows.Forms.Label();
            this.checkBoxIncludeConfigSets = new System.Windows.Forms.CheckBox();
            this.labelConfigSetsShowMode = new System.Windows.Forms.Label();
            this.labelAdvanced = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.labelAlwaysCheckOutUponOpeningProject = new System.Windows.Forms.Label();
            this.panelPublishModeSummary = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // labelGeneralSettings
            // 
            this.labelGeneralSettings.AutoSize = true;
            this.labelGeneralSettings.ForeColor = System.Drawing.Color.Navy;
            this.labelGeneralSettings.Location = new System.Drawing.Point(4, 24);
            this.labelGeneralSettings.Name = "labelGeneralSettings";
            this.labelGeneralSettings.Size = new System.Drawing.Size(85, 13);
            this.labelGeneralSettings.TabIndex = 22;
            this.labelGeneralSettings.Text = "General Settings";
            this.labelGeneralSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "SharePoint Site:";
            // 
            // labelSharepointSiteValue
            // 
            this.labelSharepointSiteValue.AutoSize = true;
            this.labelSharepointSiteValue.Location = new System.Drawing.Point(96, 41);
            this.labelSharepointSiteValue.Name = "labelSharepointSiteValue";
            this.labelSharepointSiteValue.Size = new System.Drawing.Size(35, 13);
            this.labelSharepointSiteValue.TabIndex = 24;
            this.labelSharepointSiteValue.Text = "label2";
            // 
            // labelAttachments
            // 
            this.labelAttachments.AutoSize = true;
            this.labelAttachments.ForeColor = System.Drawing.Color.Navy;
            this.labelAttachments.Location = new System.Drawing.Point(5, 165);
            this.labelAttachments.Name = "labelAttachments";
            this.labelAttachments.Size = new System.Drawing.Size(66, 13);
            this.labelAttachments.TabIndex = 31;
            this.labelAttachments.Text = "Attachments";
            this.labelAttachments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(5, 182);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 13);
            this.label5.TabIndex = 32;
            this.label5.Text = "Project File";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(181, 182);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(63, 13);
            this.label6.TabIndex = 35;
            this.label6.Text = "Description:";
            // 
            // buttonShowProjectFileMetadata
            // 
            this.buttonShowProjectFileMetadata.Location = new System.Drawing.Point(100, 177);
            this.buttonShowProjectFileMetadata.Name = "buttonShowProjectFileMetadata";
            this.buttonShowProjectFileMetadata.Size = new System.Drawing.Size(75, 22);
            this.buttonShowProjectFileMetadata.TabIndex = 36;
            this.buttonShowProjectFileMetadata.Text = "Properties...";
            this.buttonShowProjectFileMetadata.UseVisualStyleBackColor = true;
            this.buttonShowProjectFileMetadata.Click += new System.EventHandler(this.buttonShowProjectFileMetadata_Click_1);
            // 
            // labelProjectFileDescriptionValue
            // 
            this.labelProjectFileDescriptionValue.AutoSize = true;
            this.labelProjectFileDescriptionValue.Location = new System.Drawing.Point(250, 182);
            this.labelProjectFileDescriptionValue.Name = "labelProjectFileDescriptionValue";
            this.labelProjectFileDescriptionValue.Size = new System.Drawing.Size(35, 13);
            this.labelProjectFileDescriptionValue.TabIndex = 37;
            this.labelProjectFileDescriptionValue.Text = "label7";
            // 
            // labelConfigSetsDescriptionValue
            // 
            this.labelConfigSetsDescriptionValue.AutoSize = true;
            this.labelConfigSetsDescriptionValue.Location = new System.Drawing.Point(250, 207);
            this.labelConfigSetsDescriptionValue.Name = "labelConfigSetsDescriptionValue";
            this.labelConfigSetsDescriptionValue.Size = new System.Drawing.Size(35, 13);
            this.labelConfigSetsDescriptionValue.TabIndex = 41;
            this.labelConfigSetsDescriptionValue.Text = "label7";
            // 
            // buttonConfigSetsMetadata
            // 
            this.buttonConfigSetsMetadata.Location = new System.Drawing.Point(100, 202);
            this.buttonConfigSetsMetadata.Name = "buttonConfigSetsMetadata";
            this.buttonConfigSetsMetadata.Size = new System.Drawing.Size(75, 22);
            this.buttonConfigSetsMetadata.TabIndex = 40;
            this.buttonConfigSetsMetadata.Text = "Properties...";
            this.buttonConfigSetsMetadata.UseVisualStyleBackColor = true;
            this.buttonConfigSetsMetadata.Click += new System.EventHandler(this.buttonConfigSetsMetadata_Click_1);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(181, 207);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 13);
            this.label8.TabIndex = 39;
            this.label8.Text = "Description:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(5, 207);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(92, 13);
            this.label9.TabIndex = 38;
            this.label9.Text = "ConfigSets File";
            // 
            // attachmentsSummaryUserControl1
            // 
            this.attachmentsSummaryUserControl1.Location = new System.Drawing.Point(3, 285);
            this.attachmentsSummaryUserControl1.Name = "attachmentsSummaryUserControl1";
            this.attachmentsSummaryUserControl1.Size = new System.Drawing.Size(643, 88);
            this.attachmentsSummaryUserControl1.TabIndex = 42;
            // 
            // labelReports
            // 
            this.labelReports.AutoSize = true;
            this.labelReports.ForeColor = System.Drawing.Color.Navy;
            this.labelReports.Location = new System.Drawing.Point(5, 266);
            this.labelReports.Name = "labelReports";
            this.labelReports.Size = new System.Drawing.Size(44, 13);
            this.labelReports.TabIndex = 43;
            this.labelReports.Text = "Reports";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(5, 60);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(72, 13);
            this.label10.TabIndex = 44;
            this.label10.Text = "Max File Size:";
            // 
            // labelMaxFileSizeValue
            // 
            this.labelMaxFileSizeValue.AutoSize = true;
            this.labelMaxFileSizeValue.Location = new System.Drawing.Point(97, 60);
            this.labelMaxFileSizeValue.Name = "labelMaxFileSizeValue";
            this.labelMaxFileSizeValue.Size = new System.Drawing.Size(41, 13);
            this.labelMaxFileSizeValue.TabIndex = 45;
            this.labelMaxFileSizeValue.Text = "label11";
            // 
            // checkBoxIncludeConfigSets
            // 
            this.checkBoxIncludeConfigSets.AutoSize = true;
            this.checkBoxIncludeConfigSets.Enabled = false;
            this.checkBoxIncludeConfigSets.Location = new System.Drawing.Point(100, 231);
            this.checkBoxIncludeConfigSets.Name = "checkBoxIncludeConfigSets";
            this.checkBoxIncludeConfigSets.Size = new System.Drawing.Size(137, 17);
            this.checkBoxIncludeConfigSets.TabIndex = 46;
            this.checkBoxIncludeConfigSets.Text = "Include ConfigSets File.";
            this.checkBoxIncludeConfigSets.UseVisualStyleBackColor = true;
            // 
            // labelConfigSetsShowMode
            // 
            this.labelConfigSetsShowMode.AutoSize = true;
            this.labelConfigSetsShowMode.Location = new System.Drawing.Point(97, 251);
            this.labelConfigSetsShowMode.Name = "labelConfigSetsShowMode";
            this.labelConfigSetsShowMode.Size = new System.Drawing.Size(41, 13);
            this.labelConfigSetsShowMode.TabIndex = 47;
            this.labelConfigSetsShowMode.Text = "label11";
            // 
            // labelAdvanced
            // 
            this.labelAdvanced.AutoSize = true;
            this.labelAdvanced.ForeColor = System.Drawing.Color.Navy;
            this.labelAdvanced.Location = new System.Drawing.Point(5, 376);
            this.labelAdvanced.Name = "labelAdvanced";
            this.labelAdvanced.Size = new System.Drawing.Size(56, 13);
            this.labelAdvanced.TabIndex = 48;
            this.labelAdvanced.Text = "Advanced";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(5, 396);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(197, 13);
            this.label12.TabIndex = 49;
            this.label12.Text = "Always check out upon opening project:";
            // 
            // labelAlwaysCheckOutUponOpeningProject
            // 
            this.labelAlwaysCheckOutUponOpeningProject.AutoSize = true;
            this.labelAlwaysCheckOutUponOpeningProject.Location = new System.Drawing.Point(208, 396);
            this.labelAlwaysCheckOutUponOpeningProject.Name = "labelAlwaysCheckOutUponOpeningProject";
            this.labelAlwaysCheckOutUponOpeningProject.Size = new System.Drawing.Size(35, 13);
            this.labelAlwaysCheckOutUponOpeningProject.TabIndex = 51;
            this.labelAlwaysCheckOutUponOpeningProject.Text = "label2";
            // 
            // panelPublishModeSummary
            // 
            this.panelPublishModeSummary.Location = new System.Drawing.Point(4, 76);
            this.panelPublishModeSummary.Name = "panelPublishModeSummary";
            this.panelPublishModeSummary.Size = new System.Drawing.Size(601, 84);
            this.panelPublishModeSummary.TabIndex = 53;
            // 
            // SummaryScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panelPublishModeSummary);
            this.Controls.Add(this.labelAlwaysCheckOutUponOpeningProject);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.labelAdvanced);
            this.Controls.Add(this.labelConfigSetsShowMode);
            this.Controls.Add(this.checkBoxIncludeConfigSets);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.labelReports);
            this.Controls.Add(this.labelMaxFileSizeValue);
            this.Controls.Add(this.attachmentsSummaryUserControl1);
            this.Controls.Add(this.labelConfigSetsDescriptionValue);
            this.Controls.Add(this.buttonConfigSetsMetadata);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.labelProjectFileDescriptionValue);
            this.Controls.Add(this.buttonShowProjectFileMetadata);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelAttachments);
            this.Controls.Add(this.labelGeneralSettings);
            this.Controls.Add(this.labelSharepointSiteValue);
            this.Controls.Add(this.label1);
            this.Name = "SummaryScreen";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.labelSharepointSiteValue, 0);
            this.Controls.SetChildIndex(this.labelGeneralSettings, 0);
            this.Controls.SetChildIndex(this.labelAttachments, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.buttonShowProjectFileMetadata, 0);
            this.Controls.SetChildIndex(this.labelProjectFileDescriptionValue, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.buttonConfigSetsMetadata, 0);
            this.Controls.SetChildIndex(this.labelConfigSetsDescriptionValue, 0);
            this.Controls.SetChildIndex(this.attachmentsSummaryUserControl1, 0);
            this.Controls.SetChildIndex(this.labelMaxFileSizeValue, 0);
            this.Controls.SetChildIndex(this.labelReports, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.checkBoxIncludeConfigSets, 0);
            this.Controls.SetChildIndex(this.labelConfigSetsShowMode, 0);
            this.Controls.SetChildIndex(this.labelAdvanced, 0);
            this.Controls.SetChildIndex(this.label12, 0);
            this.Controls.SetChildIndex(this.labelAlwaysCheckOutUponOpeningProject, 0);
            this.Controls.SetChildIndex(this.panelPublishModeSummary, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion



        public void ShowMetadata(string fileName)
        {
			QuaraVo.ui.FormFileMetadata metadataForm = null;
			try
			{
				// The wait cursor is reset in the finally block, so every early return below also
				// restores it.
				Cursor.Current = Cursors.WaitCursor;

				Dictionary<string, ProjectAttrToListColumnPair> metadata =
					FormCustomizer.AttachmentsScreen.GetMetadata(fileName);
				// A null result ends the call silently, without a message and without creating the
				// dialog.
				if (metadata == null)
					return;

				string errorMessage = "";
				ReturnCode returnCode = ReturnCode.Success;

				Dictionary<string, ListColumnMetadata> selectMetadata = CustomizerDataManager.GetSelectedListMetadata(_sysXmlPath, out errorMessage,
					ref returnCode);

				// Failure is detected by a non-empty message, not by returnCode; the error goes to
				// FormCustomizer's handler and the dialog is not shown.
				if (!string.IsNullOrEmpty(errorMessage))
				{
					FormCustomizer.GetInstance(_sysXmlPath).HandleErrorException(new Exception(errorMessage));
					return;
				}

				metadataForm = new QuaraVo.ui.FormFileMetadata();
                // long.Parse throws if ProjectId is not numeric; the finally block still restores
                // the cursor.
                metadataForm.Initialize(metadata, selectMetadata, long.Parse(_context.Project.ProjectId),
                    CustomizerDataManager.ProjectAttributes, _context.Project.GetCalculatedAttributes(),
                    FormCustomizer.AttachmentsScreen.GetComment(fileName), true, out errorMessage, ref returnCode);
				metadataForm.ShowDialog(this);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				// metadataForm is still null when the method returns before the dialog is created,
				// so this guard skips Close and Dispose.
				if (metadataForm != null)
				{
					metadataForm.Close();
					metadataForm.Dispose();
				}
			}
		}

        /// <summary>
        /// Routes IUserControl.Validate to the Validate method inherited from the base class.
        /// </summary>
        bool IUserControl.Validate()
        {
            return this.Validate();
        }

        private void buttonShowProjectFileMetadata_Click_1(object sender, EventArgs e)
        {
            // "Project File" and "ConfigSets" are the keys the attachments screen uses in
            // GetMetadata and GetComment.
            ShowMetadata("Project File");
        }

        private void buttonConfigSetsMetadata_Click_1(object sender, EventArgs e)
        {
            ShowMetadata("ConfigSets");
        }
    }
}
