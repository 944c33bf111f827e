/*
 * Backs the attachments step of the customizer wizard, where the user sets the project file
 * description, optionally includes a ConfigSet file with a show mode, and lists report attachments
 * in a grid. ExchangeData loads stored AttachmentsData into the controls and into two
 * dictionaries, one of column mappings and one of comments, keyed "Project File", "ConfigSets" or
 * a report template name. The Edit buttons and the grid's row callback open FormFileMetadata on
 * one entry, and SaveMetadata writes the result back. Refresh prunes mappings to the columns of
 * the selected library, and GetDataFromScreen and the FilesMetadata and FilesComments properties
 * hand the edited state back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

using RenveRix;
using RenveRix.common;
using static RenveRix.common.Consts;
using static RenveRix.common.Consts.CustomizerBase;
using static RenveRix.common.Consts.Xml;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;

using QuaraVo;
using QuaraVo.ui;
using QuaraVo.ui.customizer;

using JalreTix;

using SharePointConnector;

using Action = RenveRix.common.Consts.Xml.Action;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
    public class AttachmentsScreen : ScreenBaseUserControl, IUserControl
    {
        private TextBox textBoxProjectFileDescription;
        private Button buttonEditProjectFileMetadata;
        private Label label2;
        private ReportsGridUserControl reportsGridUserControl1;

        private Label label1;
        private Label labelProjectFile;
        private Label labelReports;

        private Button buttonEditConfigSetsMetadata;
        private Label labelConfigSets;
        private Label label4;
        private Label label5;

        /// <summary>
        /// Outer key is "Project File", "ConfigSets" or a report template name; the inner
        /// dictionary maps a list column (the mapping's Destination) to its source pair.
        /// </summary>
        private Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>> _filesMetadata = new Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>>();
        /// <summary>
        /// Comments use the same outer keys as _filesMetadata; a missing key is read as an empty
        /// comment by GetComment and by the ConfigSets editor.
        /// </summary>
        private Dictionary<string, string> _filesComments = new Dictionary<string, string>();

        private CheckBox checkBoxInclueConfigSetsFile;
        private CheckBox checkBoxWarnOnMissingAttriutes;
        private SharePointECMImpl _manager;
        private ComboBox comboBoxConfigSetsFileMode;
        private Label label6;
        private Label labelConfigSetsDescription;
        private Context _context;

        private string _sysXmlPath = "";
        /// <summary>
        /// The parameterless constructor below leaves _sysXmlPath empty and _manager and _context
        /// null, so only this constructor supplies what the metadata editors and Refresh use.
        /// </summary>
        public AttachmentsScreen(string sysXmlPath, SharePointECMImpl manager, Context ctx)
        {
            _sysXmlPath = sysXmlPath;
            _manager = manager;
            _context = ctx;
            Init();
        }

        public AttachmentsScreen()
        {
            Init();
        }

        private void Init()
        {
            // InitializeComponent must run before the grid call, because it creates
            // reportsGridUserControl1; the grid is then given OpenMetadataForm as its callback
            // with the clicked row index.
            Initialize("Attachments", "(Step 2 of 4)");
            InitializeComponent();
            reportsGridUserControl1.Initialize(false, true, null, new ReportsGridUserControl.OpenMetadataFormDelegate(OpenMetadataForm));       
        }

        /// <summary>
        /// Returns the live dictionary, not a copy; UpdateScreen and Refresh replace the field, so
        /// a reference taken earlier goes stale after either runs.
        /// </summary>
        internal Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>> FilesMetadata
        {
            get
            {
                return _filesMetadata;
            }
        }

        internal Dictionary<string, string> FilesComments
        {
            get
            {
                return _filesComments;
            }
        }

        /// <summary>
        /// Returns null when the file has no entry, unlike GetComment, which returns an empty
        /// string.
        /// </summary>
        internal Dictionary<string, ProjectAttrToListColumnPair> GetMetadata(string filename)
        {
            if (_filesMetadata.ContainsKey(filename))
            {
                return _filesMetadata[filename];
            }
            return null;
        }

        internal string GetComment(string filename)
        {
            if (_filesComments.ContainsKey(filename))
            {
                return _filesComments[filename];
            }
            return "";
        }


        /// <summary>
        /// Converts stored mapping entries into pairs keyed by destination column. An unrecognised
        /// Type falls back to RegularAttribute. A duplicate Destination makes Add throw.
        /// </summary>
        private Dictionary<string, ProjectAttrToListColumnPair> ConvertMetadata(List<DXFile.MetadataInfo> items)
        {
            Dictionary<string, ProjectAttrToListColumnPair> metadata = new Dictionary<string, ProjectAttrToListColumnPair>();
            foreach (DXFile.MetadataInfo item in items)
            {
                ListColumnMetadata.MetadataSourceType type = ListColumnMetadata.MetadataSourceType.RegularAttribute;
                if (item.Type == ListColumnMetadata.MetadataSourceType.RegularAttribute.ToString())
                {
                    type = ListColumnMetadata.MetadataSourceType.RegularAttribute;
                }
                else if (item.Type == ListColumnMetadata.MetadataSourceType.Static.ToString())
                {
                    type = ListColumnMetadata.MetadataSourceType.Static;
                }
                else if (item.Type == ListColumnMetadata.MetadataSourceType.CalcAttribute.ToString())
                {
                    type = ListColumnMetadata.MetadataSourceType.CalcAttribute;
                }

                // For example an entry with Type "Static", Destination "Title" and Source "Name"
                // is stored under "Title" as a Static pair from "Name".
                metadata.Add(item.Destination, new ProjectAttrToListColumnPair(item.Destination, type, item.Source));
            }
            return metadata;
        }

        /// <summary>
        /// Row callback for the reports grid; the file key is the text of the row's first cell, and
        /// rows with an empty first cell are ignored.
        /// </summary>
        private void OpenMetadataForm(int rowIndex)
        {
            DataGridViewRow row = reportsGridUserControl1.GetRow(rowIndex);
            if (row == null || Helper.Instance.IsCellEmpty(row.Cells[0]))
            {
                return;
            }

            string filename = row.Cells[0].Value.ToString();

            // Stays null when the file has no stored mapping, so the form opens without one.
            Dictionary<string, ProjectAttrToListColumnPair> metadata = null;
            if (_filesMetadata.ContainsKey(filename))
            {
                metadata = _filesMetadata[filename];
            }
            
            string userMessage = "";
            ReturnCode ret = ReturnCode.ErrorUnknown;
            // Any message from the list lookup counts as failure: it is reported and the form is
            // not opened.
            Dictionary<string, ListColumnMetadata> listMetaData = CustomizerDataManager.GetSelectedListMetadata(_sysXmlPath, out userMessage, ref ret);
            if (!string.IsNullOrEmpty(userMessage))
            {
                FormCustomizer.GetInstance(_sysXmlPath).HandleErrorException(new Exception(userMessage));
                return;
            }

            string comment = "";
            if (_filesComments.ContainsKey(filename))
            {
                comment = _filesComments[filename];
            }
            else
            {
                // On first use the comment is taken from the last stored DXFile whose first
                // option's Template equals the file name, or left empty, and is cached so later
                // opens reuse it.
                AttachmentsData data = (FormCustomizer.GetInstance(_sysXmlPath).DataManager as CustomizerDataManager).AttachmentsData;
                comment = "";
                if (data.DXFiles.FindLast(s => s.GetOption(0).Template == filename) != null)
                {
                    comment = data.DXFiles.FindLast(s => s.GetOption(0).Template == filename).Comment;
                }
                _filesComments.Add(filename, comment);
            }
            
            FormFileMetadata form = null;
            try
            {
                form = new FormFileMetadata();
                // ProjectId must parse as a long, or this throws; the finally block still closes
                // and disposes the form.
                form.Initialize(metadata, listMetaData, long.Parse(_context.Project.ProjectId), CustomizerDataManager.ProjectAttributes, _context.Project.GetCalculatedAttributes(), comment, false, out userMessage, ref ret);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    SaveMetadata(form, filename);
                }
            }
            finally
            {
                if (form != null)
                {
                    form.Close();
                    form.Dispose();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
             // Draws a rule next to each of the three section headings on every repaint of the
             // screen.
             FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, labelProjectFile);
             FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, labelReports);
             FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, labelConfigSets);
        }

        /// <summary>
        /// Only direction true does anything here, loading data into the screen; reading back goes
        /// through GetDataFromScreen.
        /// </summary>
        internal void ExchangeData(ref AttachmentsData data, bool direction)
        {            
            if (direction)
            {
                UpdateScreen(ref data);
            }
        }

        /// <summary>
        /// When the ConfigSet checkbox is clear, configSetsDescription and configSetsShowMode keep
        /// the values the caller passed in.
        /// </summary>
        internal void GetDataFromScreen(ref string projectDescription,
                                        ref string configSetsDescription, ref ShowMode configSetsShowMode,
                                        ref List<AttachmentItem> reports, ref bool warnOnMissingAttributes)
        {
            projectDescription = this.textBoxProjectFileDescription.Text;

            if (checkBoxInclueConfigSetsFile.Checked)
            {
                configSetsDescription = this.labelConfigSetsDescription.Text;
                // The combo items are the ShowMode names ("Default", "Mandatory", "Optional");
                // anything else falls to Optional. SelectedItem must be non-null here.
                if (comboBoxConfigSetsFileMode.SelectedItem.ToString() == ShowMode.Mandatory.ToString())
                {
                    configSetsShowMode = ShowMode.Mandatory;
                }
                else if (comboBoxConfigSetsFileMode.SelectedItem.ToString() == ShowMode.Default.ToString())
                {
                    configSetsShowMode = ShowMode.Default;
                }
                else
                {
                    configSetsShowMode = ShowMode.Optional;
                }
            }

            // Report rows come straight from the grid, not from _filesMetadata.
            reports = this.reportsGridUserControl1.Attachments;
            warnOnMissingAttributes = this.checkBoxWarnOnMissingAttriutes.Checked;
        }

        public bool WarnOnMissingAttributes
        {
            get
            {
                return this.checkBoxWarnOnMissingAttriutes.Checked;
            }
        }

        /// <summary>
        /// Both dictionaries are rebuilt from data here; Add throws if two shown files yield the
        /// same key, such as two options with one template.
        /// </summary>
        private void UpdateScreen(ref AttachmentsData data)
        {
            this.checkBoxWarnOnMissingAttriutes.Checked = data.WarnOnMissingAttributes;
            _filesMetadata = new Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>>();
            _filesComments = new Dictionary<string, string>();
            // Resets the ConfigSet controls first, so they stay unchecked and Optional unless data
            // holds a ConfigSets file.
            checkBoxInclueConfigSetsFile.Checked = false;
            comboBoxConfigSetsFileMode.SelectedItem = ShowMode.Optional.ToString();

            foreach (DXFile dxFile in data.DXFiles)
            {
                // Only project, report, ConfigSet and other uploaded files are shown. Other
                // mapping kinds are skipped, and their metadata and comments are not loaded.
                if (dxFile.Mapping.Calc == Calc.ProjectFile || dxFile.Mapping.Calc == Calc.RunReport || dxFile.Mapping.Calc == Calc.ConfigSets 
                    || dxFile.Mapping.Action == Action.UploadFile)
                {
                    if (dxFile.Mapping.Calc == Calc.ProjectFile)
                    {
                        // The description comes from option 0 of the project file entry.
                        textBoxProjectFileDescription.Text = dxFile.GetOption(0).Description;
                        _filesMetadata.Add("Project File", ConvertMetadata(dxFile.Metadata));
                        _filesComments.Add("Project File", dxFile.Comment);

                    }
                    else if (dxFile.Mapping.Calc == Calc.ConfigSets)
                    {
                        _filesMetadata.Add("ConfigSets", ConvertMetadata(dxFile.Metadata));
                        _filesComments.Add("ConfigSets", dxFile.Comment);
                        checkBoxInclueConfigSetsFile.Checked = true;
                        // The string must match one of the combo's items, since the combo is a
                        // DropDownList.
                        comboBoxConfigSetsFileMode.SelectedItem = dxFile.ShowMode.ToString();
                    }
                    else
                    {
                        // Each option of a report file becomes its own grid row, and all options
                        // share that file's metadata and comment under their own template keys.
                        foreach (DXFile.Option option in dxFile.Options.Values)
                        {
                            // Field updates are never listed as report attachments.
                            if (dxFile.Mapping.Action != Action.UpdateField)
                            {
                                reportsGridUserControl1.AddAttachment(option.Template, option.OutputReportName, option.Description, dxFile.Mapping.Storage, 
                                    dxFile.ShowMode);
                                _filesMetadata.Add(option.Template, ConvertMetadata(dxFile.Metadata));
                                _filesComments.Add(option.Template, dxFile.Comment);
                                ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Add attachment:\nTemplate - " + option.Template + "\nOutputReportName - " + option.OutputReportName + "\nDescription - " + option.Description + "\nStorage - " + dxFile.Mapping.Storage + "\nMode - " + dxFile.ShowMode.ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the description first and only checks the grid when it is filled, so at most one
        /// kind of problem is reported per call; the red background is cleared by
        /// textBoxProjectFileDescription_TextChanged.
        /// </summary>
        public bool Validate()
        {
            bool isValid = true;
            if (string.IsNullOrEmpty(textBoxProjectFileDescription.Text))
            {
                string msg = "A value must be entered for the Project file description.";
                MessageBox.Show(this, msg, "Missing Information", MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning);

                textBoxProjectFileDescription.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                isValid = false;
            }
            else
            {
                if (!reportsGridUserControl1.Validate())
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Returns true at once, doing nothing, when the call stack shows it was reached from a
        /// ComboBox DataSource assignment.
        /// </summary>
        public bool Refresh()
        {
            if (Environment.StackTrace.Contains("System.Windows.Forms.ComboBox.set_DataSource(Object value)"))
            {
                return true;
            }

            string strMsg = "";
            ReturnCode ret = ReturnCode.ErrorUnknown;

            Dictionary<string, ListColumnMetadata> listMetaData = new Dictionary<string, ListColumnMetadata>();

            DocLibHelper docLibHelper = new DocLibHelper();
            // Only in automatic mode is the selected library's column list fetched; a failed fetch
            // is reported and returns false, leaving _filesMetadata unchanged.
            if (FormCustomizer.GeneralSettingsScreen.IsAutomaticMode() &&
                !docLibHelper.GetListMetadata(_manager.UserCredentials, CustomizerDataManager.CurrentSharePointURL, FormCustomizer.GeneralSettingsScreen.AutomaticPublishLocationUserControl.SelectedLibrary, ref listMetaData, _manager.SharePointInfra, ref strMsg, ref ret))
            {
                FormCustomizer.GetInstance(_sysXmlPath).HandleErrorException(new Exception(strMsg));
                return false;
            }

            // Keeps every file key but only mappings whose destination column exists in
            // listMetaData; outside automatic mode listMetaData stays empty, so every file keeps
            // its key with no mappings.
            Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>> newFilesMetadata = new Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>>();
            foreach (string reportKey in _filesMetadata.Keys)
            {
                newFilesMetadata.Add(reportKey, new Dictionary<string, ProjectAttrToListColumnPair>());
                Dictionary<string, ProjectAttrToListColumnPair> tempMetadata = _filesMetadata[reportKey];
                foreach (string tempFileKey in tempMetadata.Keys)
                {
                    if (listMetaData.ContainsKey(tempFileKey))
                    {
                        newFilesMetadata[reportKey].Add(tempFileKey, tempMetadata[tempFileKey]);
                    }
                }
            }
            _filesMetadata = newFilesMetadata;

            return true;
        }

        /// <summary>
        /// Show and Save do no work here and always report success.
        /// </summary>
        public bool Show()
        {
            return true;
        }

        public bool Save()
        {
            return true;
        }

        /// <summary>
        /// The wizard is told to show no refresh button and not to refresh on load for this screen.
        /// </summary>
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
                return false;
            }
        }

        /// <summary>
        /// Builds and places the controls; the combo's items are sorted, and each SetChildIndex(…,
        /// 0) moves a control to the front, so the last one moved, labelConfigSetsDescription, ends
        /// at index 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonEditProjectFileMetadata = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxProjectFileDescription = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.reportsGridUserControl1 = new QuaraVo.ui.customizer.ReportsGridUserControl(QuaraVo.ui.customizer.FormCustomizerBase.Context, 200);
            this.labelProjectFile = new System.Windows.Forms.Label();
            this.labelReports = new System.Windows.Forms.Label();
            this.buttonEditConfigSetsMetadata = new System.Windows.Forms.Button();
            this.labelConfigSets = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxInclueConfigSetsFile = new System.Windows.Forms.CheckBox();
            this.checkBoxWarnOnMissingAttriutes = new System.Windows.Forms.CheckBox();
            this.comboBoxConfigSetsFileMode = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.labelConfigSetsDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonEditProjectFileMetadata
            // 
            this.buttonEditProjectFileMetadata.Location = new System.Drawing.Point(76, 64);
            this.buttonEditProjectFileMetadata.Name = "buttonEditProjectFileMetadata";
            this.buttonEditProjectFileMetadata.Size = new System.Drawing.Size(75, 23);
            this.buttonEditProjectFileMetadata.TabIndex = 3;
            this.buttonEditProjectFileMetadata.Text = "Edit...";
            this.buttonEditProjectFileMetadata.UseVisualStyleBackColor = true;
            this.buttonEditProjectFileMetadata.Click += new System.EventHandler(this.buttonEditProjectFileMetadata_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Properties:";
            // 
            // textBoxProjectFileDescription
            // 
            this.textBoxProjectFileDescription.Location = new System.Drawing.Point(76, 40);
            this.textBoxProjectFileDescription.Name = "textBoxProjectFileDescription";
            this.textBoxProjectFileDescription.Size = new System.Drawing.Size(288, 20);
            this.textBoxProjectFileDescription.TabIndex = 1;
            this.textBoxProjectFileDescription.TextChanged += new System.EventHandler(this.textBoxProjectFileDescription_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Description:";
            // 
            // reportsGridUserControl1
            // 
            this.reportsGridUserControl1.Location = new System.Drawing.Point(7, 234);
            this.reportsGridUserControl1.Name = "reportsGridUserControl1";
            this.reportsGridUserControl1.Size = new System.Drawing.Size(638, 200);
            this.reportsGridUserControl1.TabIndex = 0;

            // 
            // labelProjectFile
            // 
            this.labelProjectFile.AutoSize = true;
            this.labelProjectFile.ForeColor = System.Drawing.Color.Navy;
            this.labelProjectFile.Location = new System.Drawing.Point(7, 24);
            this.labelProjectFile.Name = "labelProjectFile";
            this.labelProjectFile.Size = new System.Drawing.Size(59, 13);
            this.labelProjectFile.TabIndex = 24;
            this.labelProjectFile.Text = "Project File";
            // 
            // labelReports
            // 
            this.labelReports.AutoSize = true;
            this.labelReports.ForeColor = System.Drawing.Color.Navy;
            this.labelReports.Location = new System.Drawing.Point(7, 216);
            this.labelReports.Name = "labelReports";
            this.labelReports.Size = new System.Drawing.Size(44, 13);
            this.labelReports.TabIndex = 25;
            this.labelReports.Text = "Reports";

            // 
            // buttonEditConfigSetsMetadata
            // 
            this.buttonEditConfigSetsMetadata.Location = new System.Drawing.Point(76, 182);
            this.buttonEditConfigSetsMetadata.Name = "buttonEditConfigSetsMetadata";
            this.buttonEditConfigSetsMetadata.Size = new System.Drawing.Size(75, 23);
            this.buttonEditConfigSetsMetadata.TabIndex = 28;
            this.buttonEditConfigSetsMetadata.Text = "Edit...";
            this.buttonEditConfigSetsMetadata.UseVisualStyleBackColor = true;
            this.buttonEditConfigSetsMetadata.Click += new System.EventHandler(this.buttonEditConfigSetsMetadata_Click);
            // 
            // labelConfigSets
            // 
            this.labelConfigSets.AutoSize = true;
            this.labelConfigSets.ForeColor = System.Drawing.Color.Navy;
            this.labelConfigSets.Location = new System.Drawing.Point(7, 97);
            this.labelConfigSets.Name = "labelConfigSets";
            this.labelConfigSets.Size = new System.Drawing.Size(101, 13);
            this.labelConfigSets.TabIndex = 29;
            this.labelConfigSets.Text = "Cisco ConfigSet File";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 187);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 13);
            this.label4.TabIndex = 27;
            this.label4.Text = "Properties:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 26;
            this.label5.Text = "Description:";

            // 
            // checkBoxInclueConfigSetsFile
            // 
            this.checkBoxInclueConfigSetsFile.AutoSize = true;
            this.checkBoxInclueConfigSetsFile.Location = new System.Drawing.Point(10, 114);
            this.checkBoxInclueConfigSetsFile.Name = "checkBoxInclueConfigSetsFile";
            this.checkBoxInclueConfigSetsFile.Size = new System.Drawing.Size(161, 17);
            this.checkBoxInclueConfigSetsFile.TabIndex = 31;
            this.checkBoxInclueConfigSetsFile.Text = "Include Cisco ConfigSet File.";
            this.checkBoxInclueConfigSetsFile.UseVisualStyleBackColor = true;
            // 
            // checkBoxWarnOnMissingAttriutes
            // 
            this.checkBoxWarnOnMissingAttriutes.AutoSize = true;
            int Y = 435;
            this.checkBoxWarnOnMissingAttriutes.Location = new System.Drawing.Point(7, Y);
            this.checkBoxWarnOnMissingAttriutes.Name = "checkBoxWarnOnMissingAttriutes";
            this.checkBoxWarnOnMissingAttriutes.Size = new System.Drawing.Size(161, 17);
            this.checkBoxWarnOnMissingAttriutes.TabIndex = 50;
            this.checkBoxWarnOnMissingAttriutes.Text = "Alert on missing attributes.";
            this.checkBoxWarnOnMissingAttriutes.UseVisualStyleBackColor = true;
            // 
            // comboBoxConfigSetsFileMode
            // 
            this.comboBoxConfigSetsFileMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConfigSetsFileMode.FormattingEnabled = true;
            this.comboBoxConfigSetsFileMode.Items.AddRange(new object[] {
            "Default",
            "Mandatory",
            "Optional"});
            this.comboBoxConfigSetsFileMode.Location = new System.Drawing.Point(76, 157);
            this.comboBoxConfigSetsFileMode.Name = "comboBoxConfigSetsFileMode";
            this.comboBoxConfigSetsFileMode.Size = new System.Drawing.Size(175, 21);
            this.comboBoxConfigSetsFileMode.Sorted = true;
            this.comboBoxConfigSetsFileMode.TabIndex = 43;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 160);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 13);
            this.label6.TabIndex = 42;
            this.label6.Text = "Mode:";
            // 
            // labelConfigSetsDescription
            // 
            this.labelConfigSetsDescription.AutoSize = true;
            this.labelConfigSetsDescription.Location = new System.Drawing.Point(76, 136);
            this.labelConfigSetsDescription.Name = "labelConfigSetsDescription";
            this.labelConfigSetsDescription.Size = new System.Drawing.Size(247, 13);
            this.labelConfigSetsDescription.TabIndex = 44;
            this.labelConfigSetsDescription.Text = "list of the project\'s ConfigSet IDs and Access Keys.";
            // 
            // AttachmentsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.labelConfigSetsDescription);
            this.Controls.Add(this.comboBoxConfigSetsFileMode);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.checkBoxInclueConfigSetsFile);
            this.Controls.Add(this.checkBoxWarnOnMissingAttriutes);
            this.Controls.Add(this.buttonEditConfigSetsMetadata);
            this.Controls.Add(this.labelConfigSets);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelReports);
            this.Controls.Add(this.buttonEditProjectFileMetadata);
            this.Controls.Add(this.labelProjectFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxProjectFileDescription);
            this.Controls.Add(this.reportsGridUserControl1);
            this.Controls.Add(this.label1);
            this.Name = "AttachmentsScreen";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.reportsGridUserControl1, 0);
            this.Controls.SetChildIndex(this.textBoxProjectFileDescription, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.labelProjectFile, 0);
            this.Controls.SetChildIndex(this.buttonEditProjectFileMetadata, 0);
            this.Controls.SetChildIndex(this.labelReports, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.labelConfigSets, 0);
            this.Controls.SetChildIndex(this.buttonEditConfigSetsMetadata, 0);
            this.Controls.SetChildIndex(this.checkBoxInclueConfigSetsFile, 0);
            this.Controls.SetChildIndex(this.checkBoxWarnOnMissingAttriutes, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.comboBoxConfigSetsFileMode, 0);
            this.Controls.SetChildIndex(this.labelConfigSetsDescription, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Expects an entry under "Project File" in both dictionaries, which UpdateScreen adds for
        /// a project file; the indexers throw otherwise.
        /// </summary>
        private void buttonEditProjectFileMetadata_Click(object sender, EventArgs e)
        {
            string strMsg = "";
            ReturnCode ret = ReturnCode.ErrorUnknown;
            FormFileMetadata form = null;
            try
            {
                // The wait cursor is restored and the form closed and disposed in finally, also on
                // the early return and on exceptions.
                Cursor.Current = Cursors.WaitCursor;

                Dictionary<string, ListColumnMetadata> listMetaData = CustomizerDataManager.GetSelectedListMetadata(_sysXmlPath, out strMsg, ref ret);
                if (!string.IsNullOrEmpty(strMsg))
                {
                    FormCustomizer.GetInstance(_sysXmlPath).HandleErrorException(new Exception(strMsg));
                    return;
                }

                form = new FormFileMetadata();

                form.Initialize(_filesMetadata["Project File"], listMetaData, long.Parse(_context.Project.ProjectId), CustomizerDataManager.ProjectAttributes, _context.Project.GetCalculatedAttributes(), _filesComments["Project File"], false, out strMsg, ref ret);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    SaveMetadata(form, "Project File");
                }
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

        private void buttonEditConfigSetsMetadata_Click(object sender, EventArgs e)
        {
            FormFileMetadata form = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string strMsg = "";
                ReturnCode ret = ReturnCode.ErrorUnknown;
                Dictionary<string, ListColumnMetadata> listMetaData = CustomizerDataManager.GetSelectedListMetadata(_sysXmlPath, out strMsg, ref ret);
                if (!string.IsNullOrEmpty(strMsg))
                {
                    FormCustomizer.GetInstance(_sysXmlPath).HandleErrorException(new Exception(strMsg));
                    return;
                }

                form = new FormFileMetadata();

                // An empty ConfigSets mapping is added before the form opens, so the key exists
                // afterwards even if the dialog is cancelled.
                Dictionary<string, ProjectAttrToListColumnPair> eppMetadata = null;
                if (_filesMetadata.ContainsKey("ConfigSets"))
                {
                    eppMetadata = _filesMetadata["ConfigSets"];
                }
                else
                {
                    eppMetadata = new Dictionary<string, ProjectAttrToListColumnPair>();
                    _filesMetadata.Add("ConfigSets", eppMetadata);
                }

                form.Initialize(eppMetadata, listMetaData, long.Parse(_context.Project.ProjectId), CustomizerDataManager.ProjectAttributes, _context.Project.GetCalculatedAttributes(), _filesComments.ContainsKey("ConfigSets") ? _filesComments["ConfigSets"] : "", false, out strMsg, ref ret);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    SaveMetadata(form, "ConfigSets");
                }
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

        /// <summary>
        /// Replaces both entries for filename with the form's results; metadata starts null and is
        /// filled by SaveDataFromGrid.
        /// </summary>
        private void SaveMetadata(FormFileMetadata form, string filename)
        {
            Dictionary<string, ProjectAttrToListColumnPair> metadata = null;
            form.SaveDataFromGrid(ref metadata);

            if (_filesMetadata.ContainsKey(filename))
            {
                _filesMetadata.Remove(filename);
            }
            _filesMetadata.Add(filename, metadata);

            if (_filesComments.ContainsKey(filename))
            {
                _filesComments.Remove(filename);
            }
            _filesComments.Add(filename, form.Comment);
        }

        /// <summary>
        /// Clears the invalid-value background that Validate sets once the user edits the
        /// description.
        /// </summary>
        private void textBoxProjectFileDescription_TextChanged(object sender, EventArgs e)
        {
            textBoxProjectFileDescription.BackColor = Color.White;
        }
    }
}
