/*
 * Builds the attachments step of the customizer wizard. On this step the user decides whether to
 * attach the project file and the ConfigSet file, and picks each one's description, storage
 * repository and show mode. A grid lists report attachments. The storage choices are copied from
 * the general settings screen's selected-storages list. Show and Refresh rebuild those lists and
 * keep a selection only while it is still offered. The properties convert combo strings to
 * ShowMode values and turn "Salesforce" into "salesforce.com". Validate only highlights empty
 * fields; its result comes from the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaraVo.ui.customizer;
using RenveRix.common;
using SalesforceConnector;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    public class AttachmentsUserControl : ScreenBaseUserControl, RenveRix.common.Consts.CustomizerBase.IUserControl,
        RenveRix.common.Consts.CustomizerBase.IStorages
    {
        private IContainer components;
        private System.Windows.Forms.Label label1;
        private CheckBox checkBoxIncludeProjectFile;
        private Label labelReports;
        private System.Windows.Forms.Label labelProjectFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private TextBox textBoxProjectFileDescription;
        private ComboBox comboBoxProjectFileStorages;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Created in the constructor, not in InitializeComponent, which only sets its layout and
        /// adds it to Controls.
        /// </summary>
        private ReportsGridUserControl reportsGridUserControl1;
        /// <summary>
        /// Passed to FormCustomizer.GetCustomizer on every paint to find the customizer that draws
        /// the heading lines.
        /// </summary>
        private string _sysXmlPath = "";

        public AttachmentsUserControl(string sysXmlPath)
        {
            _sysXmlPath = sysXmlPath;
            // This must come before InitializeComponent, which sets this control's Location and
            // Size; otherwise those calls would hit a null field.
            reportsGridUserControl1 = new ReportsGridUserControl(FormCustomizerBase.Context, 170);
            InitializeComponent();
            this.Initialize("Attachments", "(Step 3 of 5)");
            reportsGridUserControl1.Initialize(true, false, this, null);
            // The mode combos are created in InitializeComponent, so they can only be filled after
            // it has run.
            InitModeCombo(comboBoxConfigSetsMode);
            InitModeCombo(comboBoxProjectFileMode);
        }

        private void InitModeCombo(ComboBox combo)
        {
            // Clearing drops any items the designer added, so each mode combo holds exactly the
            // three ShowMode names, with Optional preselected.
            combo.Items.Clear();
            combo.Items.Add(Consts.ShowMode.Default.ToString());
            combo.Items.Add(Consts.ShowMode.Mandatory.ToString());
            combo.Items.Add(Consts.ShowMode.Optional.ToString());
            combo.SelectedItem = Consts.ShowMode.Optional.ToString();
        }

        public void InitStoragesLists()
        {
            // Fills the two local combos from the general settings list, then hands the grid that
            // screen's SelectedStorages dictionary.
            InitStoragesComboBox();
            reportsGridUserControl1.InitStoragesComboBox(FormCustomizer.GeneralSettingsScreen.SelectedStorages);
        }

        private void InitStoragesComboBox()
        {
            comboBoxProjectFileStorages.Items.Clear();
            comboBoxConfigSetStorages.Items.Clear();
            // Both combos are Sorted, so the items show in alphabetical order, not in list box
            // order.
            foreach (object o in FormCustomizer.GeneralSettingsScreen.ListBoxSelectedStorages.Items)
            {
                comboBoxProjectFileStorages.Items.Add(o.ToString());
                comboBoxConfigSetStorages.Items.Add(o.ToString());
            }
        }

        private void comboBoxProjectFileStorages_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking every key press as handled throws the typed character away.
            e.Handled = true;
        }

        public bool IncludeProjectFile
        {
            get { return checkBoxIncludeProjectFile.Checked; }
            set { checkBoxIncludeProjectFile.Checked = value; }
        }

        public bool IncludeConfigSetFile
        {
            get { return checkBoxInclueConfigSetsFile.Checked; }
            set { checkBoxInclueConfigSetsFile.Checked = value; }
        }

        public Consts.ShowMode ProjectFileMode
        {
            get
            {
                // SelectedItem is an object, so Equals is used to compare string contents. Any
                // selection that doesn't match Default or Mandatory, including none, falls through
                // to Optional.
                return Equals(comboBoxProjectFileMode.SelectedItem, Consts.ShowMode.Default.ToString())
                    ? Consts.ShowMode.Default
                    : Equals(comboBoxProjectFileMode.SelectedItem, Consts.ShowMode.Mandatory.ToString())
                        ? Consts.ShowMode.Mandatory
                        : Consts.ShowMode.Optional;
            }
            set { comboBoxProjectFileMode.SelectedItem = value.ToString(); }
        }

        public Consts.ShowMode ConfigSetsFileMode
        {
            // Uses the same mapping as ProjectFileMode: a selection other than Default or
            // Mandatory, or no selection, reads as Optional.
            get
            {
                return Equals(comboBoxConfigSetsMode.SelectedItem, Consts.ShowMode.Default.ToString())
                    ? Consts.ShowMode.Default
                    : Equals(comboBoxConfigSetsMode.SelectedItem, Consts.ShowMode.Mandatory.ToString())
                        ? Consts.ShowMode.Mandatory
                        : Consts.ShowMode.Optional;
            }
            set { comboBoxConfigSetsMode.SelectedItem = value.ToString(); }
        }


        public string ProjectFileDescription
        {
            get { return textBoxProjectFileDescription.Text; }
            set { textBoxProjectFileDescription.Text = value; }
        }

        public string ConfigSetFileDescription
        {
            get { return labelConfigSetsDescription.Text; }
            // The setter ignores the assigned value and always writes the same fixed sentence into
            // the label.
            set { labelConfigSetsDescription.Text = "list of the project's ConfigSet IDs and Access Keys."; }
        }


        public string ProjectFileStorage
        {
            get
            {
                // With nothing selected this returns the enum member name "Salesforce". Assigning
                // that back goes through the setter below and becomes "salesforce.com".
                return comboBoxProjectFileStorages.SelectedItem != null ? comboBoxProjectFileStorages.SelectedItem.ToString() : SalesforceConsts.Storages.Salesforce.ToString();
            }
            set
            {
                // Maps the enum name to the text "salesforce.com" so that an item with that text
                // can be selected.
                if (value == "Salesforce")
                    value = "salesforce.com";

                comboBoxProjectFileStorages.SelectedItem = value;
                // Null or empty clears both the selection and the shown text. Refresh relies on
                // this to drop a storage that is no longer offered.
                if (String.IsNullOrEmpty(value))
                    comboBoxProjectFileStorages.Text = "";
            }
        }

        public string ConfigSetFileStorage
        {
            get
            {
                return comboBoxConfigSetStorages.SelectedItem != null
                            ? comboBoxConfigSetStorages.SelectedItem.ToString()
                            : SalesforceConsts.Storages.Salesforce.ToString();
            }
            set
            {
                if (value == "Salesforce")
                    value = "salesforce.com";

                // Apart from the empty case, this matches ProjectFileStorage.
                comboBoxConfigSetStorages.SelectedItem = value;
                if (String.IsNullOrEmpty(value))
                    comboBoxConfigSetStorages.Text = SalesforceConsts.Storages.Salesforce.ToString();
            }
        }

        public void AddAttachment(string reportPath, string reportOutputName, string description, string storage, Consts.ShowMode mode)
        {
            // Applies the same "Salesforce" to "salesforce.com" mapping as the storage setters
            // before passing the row to the grid.
            if (storage == "Salesforce")
                storage = "salesforce.com";

            reportsGridUserControl1.AddAttachment(reportPath, reportOutputName, description, storage, mode);
        }

        private void checkBoxIncludeProjectFile_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as CheckBox).Checked)
            {
                textBoxProjectFileDescription.Enabled = true;
                comboBoxProjectFileStorages.Enabled = true;
                comboBoxProjectFileMode.Enabled = true;
                // Fills in a default description only when the box is empty, so text the user
                // typed stays when the box is ticked again.
                if (String.IsNullOrEmpty(textBoxProjectFileDescription.Text))
                    textBoxProjectFileDescription.Text = "The project file";
            }
            else
            {
                // Unticking only disables the fields; their values stay and can still be read
                // through the properties.
                textBoxProjectFileDescription.Enabled = false;
                comboBoxProjectFileStorages.Enabled = false;
                comboBoxProjectFileMode.Enabled = false;
            }
        }

        public List<Consts.CustomizerBase.AttachmentItem> Attachments
        {
            get
            {
                // Returns the grid's list itself, not a copy built here.
                return reportsGridUserControl1.Attachments;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Draws the heading lines on each paint.
            FormCustomizer.GetCustomizer(_sysXmlPath).DrawLabelLine(e.Graphics, labelReports);
            // The customizer is looked up again by path for each heading line drawn.
            FormCustomizer.GetCustomizer(_sysXmlPath).DrawLabelLine(e.Graphics, labelProjectFile);
        }

        public bool Save()
        {
            // Does nothing and always reports success. Callers read this screen's values through
            // its properties.
            return true;
        }

        public bool Validate()
        {
            // Empty fields get the invalid background colour. The description's colour resets in
            // textBoxProjectFileDescription_TextChanged, and both combos' colours reset in
            // comboBoxProjectFileStorages_SelectedIndexChanged.
            if (IncludeProjectFile)
            {
                if (String.IsNullOrEmpty(ProjectFileDescription))
                    textBoxProjectFileDescription.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                if (String.IsNullOrEmpty(comboBoxProjectFileStorages.Text))
                    comboBoxProjectFileStorages.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
            }
            if (IncludeConfigSetFile && String.IsNullOrEmpty(comboBoxConfigSetStorages.Text))
                comboBoxConfigSetStorages.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;

            // The highlighting above does not change the result; only the grid's validation
            // decides it.
            return reportsGridUserControl1.Validate();
        }

        public Dictionary<string, string> SelectedStorages
        {
            get { return FormCustomizer.GeneralSettingsScreen.SelectedStorages; }
        }

        public bool Refresh()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Both selections are saved before InitStoragesComboBox clears the items, because
                // clearing also loses the selection.
                string projectStorage = "";
                string configSetStorage = "";
                if (comboBoxProjectFileStorages.SelectedItem != null)
                    projectStorage = comboBoxProjectFileStorages.SelectedItem.ToString();
                if (comboBoxConfigSetStorages.SelectedItem != null)
                    configSetStorage = comboBoxConfigSetStorages.SelectedItem.ToString();

                InitStoragesComboBox();
                // A saved storage is restored only if it is still a key in SelectedStorages. For
                // example, a storage removed on the general settings screen is not a key any more,
                // so "" is assigned and the combo is cleared.
                if (FormCustomizer.GeneralSettingsScreen.SelectedStorages.ContainsKey(projectStorage))
                    ProjectFileStorage = projectStorage;
                else
                    ProjectFileStorage = "";

                if (FormCustomizer.GeneralSettingsScreen.SelectedStorages.ContainsKey(configSetStorage))
                    ConfigSetFileStorage = configSetStorage;
                else
                    ConfigSetFileStorage = "";

                // The grid is refreshed after the local combos.
                reportsGridUserControl1.Refresh();
                return true;
            }
            finally
            {
                // Runs even when an exception escapes, so the wait cursor never stays on.
                Cursor.Current = Cursors.Default;
            }
        }

        public bool Show()
        {
            // Showing the screen always rebuilds the storage lists and restores the selections
            // through Refresh.
            return Refresh();
        }

        private void comboBoxProjectFileStorages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resets the invalid highlight that Validate may have set on either storage combo.
            comboBoxProjectFileStorages.BackColor = Color.White;
            comboBoxConfigSetStorages.BackColor = Color.White;
        }

        private void textBoxProjectFileDescription_TextChanged(object sender, EventArgs e)
        {
            // Clears the highlight only once some text is present; clearing the box does not
            // highlight it again until Validate runs.
            if (!String.IsNullOrEmpty(textBoxProjectFileDescription.Text))
                textBoxProjectFileDescription.BackColor = Color.White;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxIncludeProjectFile = new System.Windows.Forms.CheckBox();
            this.labelReports = new System.Windows.Forms.Label();
            this.labelProjectFile = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxProjectFileDescription = new System.Windows.Forms.TextBox();
            this.comboBoxProjectFileStorages = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.checkBoxInclueConfigSetsFile = new System.Windows.Forms.CheckBox();
            this.labelConfigSets = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxConfigSetStorages = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxProjectFileMode = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxConfigSetsMode = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.labelConfigSetsDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Attachments";
            // 
            // checkBoxIncludeProjectFile
            // 
            this.checkBoxIncludeProjectFile.AutoSize = true;
            this.checkBoxIncludeProjectFile.Location = new System.Drawing.Point(7, 48);
            this.checkBoxIncludeProjectFile.Name = "checkBoxIncludeProjectFile";
            this.checkBoxIncludeProjectFile.Size = new System.Drawing.Size(116, 17);
            this.checkBoxIncludeProjectFile.TabIndex = 1;
            this.checkBoxIncludeProjectFile.Text = "Include Project File";
            this.checkBoxIncludeProjectFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxIncludeProjectFile.UseVisualStyleBackColor = true;
            this.checkBoxIncludeProjectFile.CheckedChanged += new System.EventHandler(this.checkBoxIncludeProjectFile_CheckedChanged);
            // 
            // labelReports
            // 
            this.labelReports.AutoSize = true;
            this.labelReports.ForeColor = System.Drawing.Color.Navy;
            this.labelReports.Location = new System.Drawing.Point(4, 253);
            this.labelReports.Name = "labelReports";
            this.labelReports.Size = new System.Drawing.Size(44, 13);
            this.labelReports.TabIndex = 3;
            this.labelReports.Text = "Reports";
            // 
            // labelProjectFile
            // 
            this.labelProjectFile.AutoSize = true;
            this.labelProjectFile.ForeColor = System.Drawing.Color.Navy;
            this.labelProjectFile.Location = new System.Drawing.Point(4, 32);
            this.labelProjectFile.Name = "labelProjectFile";
            this.labelProjectFile.Size = new System.Drawing.Size(59, 13);
            this.labelProjectFile.TabIndex = 4;
            this.labelProjectFile.Text = "Project File";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Description:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Repository:";
            // 
            // textBoxProjectFileDescription
            // 
            this.textBoxProjectFileDescription.Location = new System.Drawing.Point(73, 65);
            this.textBoxProjectFileDescription.Name = "textBoxProjectFileDescription";
            this.textBoxProjectFileDescription.Size = new System.Drawing.Size(175, 20);
            this.textBoxProjectFileDescription.TabIndex = 7;
            this.textBoxProjectFileDescription.TextChanged += new System.EventHandler(this.textBoxProjectFileDescription_TextChanged);
            // 
            // comboBoxProjectFileStorages
            // 
            this.comboBoxProjectFileStorages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProjectFileStorages.FormattingEnabled = true;
            this.comboBoxProjectFileStorages.Location = new System.Drawing.Point(73, 91);
            this.comboBoxProjectFileStorages.Name = "comboBoxProjectFileStorages";
            this.comboBoxProjectFileStorages.Size = new System.Drawing.Size(175, 21);
            this.comboBoxProjectFileStorages.Sorted = true;
            this.comboBoxProjectFileStorages.TabIndex = 8;
            this.comboBoxProjectFileStorages.SelectedIndexChanged += new System.EventHandler(this.comboBoxProjectFileStorages_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label8.Location = new System.Drawing.Point(554, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(91, 16);
            this.label8.TabIndex = 20;
            this.label8.Text = "(Step 3 of 5)";
            // 
            // reportsGridUserControl1
            // 
            this.reportsGridUserControl1.Location = new System.Drawing.Point(2, 269);
            this.reportsGridUserControl1.Name = "reportsGridUserControl1";
            this.reportsGridUserControl1.Size = new System.Drawing.Size(644, 171);
            this.reportsGridUserControl1.TabIndex = 22;
            // 
            // checkBoxInclueConfigSetsFile
            // 
            this.checkBoxInclueConfigSetsFile.AutoSize = true;
            this.checkBoxInclueConfigSetsFile.Location = new System.Drawing.Point(7, 161);
            this.checkBoxInclueConfigSetsFile.Name = "checkBoxInclueConfigSetsFile";
            this.checkBoxInclueConfigSetsFile.Size = new System.Drawing.Size(158, 17);
            this.checkBoxInclueConfigSetsFile.TabIndex = 36;
            this.checkBoxInclueConfigSetsFile.Text = "Include Cisco ConfigSet File";
            this.checkBoxInclueConfigSetsFile.UseVisualStyleBackColor = true;
            // 
            // labelConfigSets
            // 
            this.labelConfigSets.AutoSize = true;
            this.labelConfigSets.ForeColor = System.Drawing.Color.Navy;
            this.labelConfigSets.Location = new System.Drawing.Point(4, 144);
            this.labelConfigSets.Name = "labelConfigSets";
            this.labelConfigSets.Size = new System.Drawing.Size(101, 13);
            this.labelConfigSets.TabIndex = 34;
            this.labelConfigSets.Text = "Cisco ConfigSet File";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 187);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 33;
            this.label5.Text = "Description:";
            // 
            // comboBoxConfigSetStorages
            // 
            this.comboBoxConfigSetStorages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConfigSetStorages.FormattingEnabled = true;
            this.comboBoxConfigSetStorages.Location = new System.Drawing.Point(73, 208);
            this.comboBoxConfigSetStorages.Name = "comboBoxConfigSetStorages";
            this.comboBoxConfigSetStorages.Size = new System.Drawing.Size(175, 21);
            this.comboBoxConfigSetStorages.Sorted = true;
            this.comboBoxConfigSetStorages.TabIndex = 39;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 211);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 38;
            this.label2.Text = "Repository:";
            // 
            // comboBoxProjectFileMode
            // 
            this.comboBoxProjectFileMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProjectFileMode.FormattingEnabled = true;
            this.comboBoxProjectFileMode.Location = new System.Drawing.Point(73, 118);
            this.comboBoxProjectFileMode.Name = "comboBoxProjectFileMode";
            this.comboBoxProjectFileMode.Size = new System.Drawing.Size(175, 21);
            this.comboBoxProjectFileMode.Sorted = true;
            this.comboBoxProjectFileMode.TabIndex = 41;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 121);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 13);
            this.label6.TabIndex = 40;
            this.label6.Text = "Mode:";
            // 
            // comboBoxConfigSetsMode
            // 
            this.comboBoxConfigSetsMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConfigSetsMode.FormattingEnabled = true;
            this.comboBoxConfigSetsMode.Items.AddRange(new object[] {
            "Default",
            "Manadtory",
            "Optional"});
            this.comboBoxConfigSetsMode.Location = new System.Drawing.Point(73, 235);
            this.comboBoxConfigSetsMode.Name = "comboBoxConfigSetsMode";
            this.comboBoxConfigSetsMode.Size = new System.Drawing.Size(175, 21);
            this.comboBoxConfigSetsMode.Sorted = true;
            this.comboBoxConfigSetsMode.TabIndex = 43;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 238);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 13);
            this.label7.TabIndex = 42;
            this.label7.Text = "Mode:";
            // 
            // labelConfigSetsDescription
            // 
            this.labelConfigSetsDescription.AutoSize = true;
            this.labelConfigSetsDescription.Location = new System.Drawing.Point(70, 187);
            this.labelConfigSetsDescription.Name = "labelConfigSetsDescription";
            this.labelConfigSetsDescription.Size = new System.Drawing.Size(215, 13);
            this.labelConfigSetsDescription.TabIndex = 44;
            this.labelConfigSetsDescription.Text = "ID\'s and access keys for related ConfigSets.";
            // 
            // AttachmentsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelConfigSetsDescription);
            this.Controls.Add(this.comboBoxConfigSetsMode);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.comboBoxProjectFileMode);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboBoxConfigSetStorages);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBoxInclueConfigSetsFile);
            this.Controls.Add(this.labelConfigSets);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.reportsGridUserControl1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.comboBoxProjectFileStorages);
            this.Controls.Add(this.textBoxProjectFileDescription);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelProjectFile);
            this.Controls.Add(this.labelReports);
            this.Controls.Add(this.checkBoxIncludeProjectFile);
            this.Controls.Add(this.label1);
            this.Name = "AttachmentsUserControl";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.checkBoxIncludeProjectFile, 0);
            this.Controls.SetChildIndex(this.labelReports, 0);
            this.Controls.SetChildIndex(this.labelProjectFile, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.textBoxProjectFileDescription, 0);
            this.Controls.SetChildIndex(this.comboBoxProjectFileStorages, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.reportsGridUserControl1, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.labelConfigSets, 0);
            this.Controls.SetChildIndex(this.checkBoxInclueConfigSetsFile, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.comboBoxConfigSetStorages, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.comboBoxProjectFileMode, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.comboBoxConfigSetsMode, 0);
            this.Controls.SetChildIndex(this.labelConfigSetsDescription, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// This screen neither refreshes on load nor offers a refresh button.
        /// </summary>
        public bool RefreshOnLoad { get { return false; } }
        public bool ShowRefreshButton { get { return false; } }

        /// <summary>
        /// These controls are assigned in InitializeComponent and stay null until the constructor
        /// has called it.
        /// </summary>
        private CheckBox checkBoxInclueConfigSetsFile;
        private Label labelConfigSets;
        private Label label5;
        private ComboBox comboBoxConfigSetStorages;
        private Label label2;
        private ComboBox comboBoxProjectFileMode;
        private Label label6;
        private ComboBox comboBoxConfigSetsMode;
        private Label label7;
        private Label labelConfigSetsDescription;
    }
}
