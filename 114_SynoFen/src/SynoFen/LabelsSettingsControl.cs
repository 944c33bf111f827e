/*
 * Edits the labeling part of a LayoutManagerConfig. InitFromConfig copies config values into check
 * boxes, a 3x3 grid of button-style radio buttons and two combo boxes, and ApplyToConfig writes
 * the control state back as integer codes. Device-label placement is stored as three integers
 * (orientation, region, location), each mapped to one grid button, with a separate Auto/Custom
 * choice. Link-label region and association come from combo boxes bound to key/value lists that
 * Init builds. Event handlers keep enabled states, button colors and the preview labels in step
 * with the current selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SynoFen
{
    /// <summary>
    /// User control with labels settings
    /// </summary>
    public class LabelsSettingsControl : UserControl
    {
        /// <summary>
        /// Contains list of Edge Labels region
        /// </summary>
        private ArrayList edgeLabelsRegionList;

        /// <summary>
        /// Contains list of Edge Labels association
        /// </summary>
        private ArrayList edgeLabelsAssociationList;

        private IContainer components;
        private GroupBox groupBox_deviceLabels;
        private GroupBox groupBoxLinkLabels;
        private Label label5;
        private Label label4;
        private ComboBox comboBoxLinkLabelsAssociation;
        private ComboBox comboBoxLinkLabelsRegion;
        private CheckBox checkBoxLayoutNodeLabels;
        private CheckBox checkBoxLayoutLinkLabels;
        /// <summary>
        /// The nine placement buttons share tableLayoutPanel_deviceLabels as parent, so WinForms
        /// makes them mutually exclusive only with each other, never with the Auto/Custom pair.
        /// </summary>
        private RadioButton radioButton_InsideCenterCenter;
        private RadioButton radioButton_OutsideAboveLeft;
        private RadioButton radioButton_OutsideAboveCenter;
        private RadioButton radioButton_OutsideAboveRight;
        private RadioButton radioButton_OutsideBelowRight;
        private RadioButton radioButton_OutsideBelowLeft;
        private RadioButton radioButton_OutsideBelowCenter;
        private RadioButton radioButton_OutsideLeftCenter;
        private RadioButton radioButton_OutsideRightCenter;
        private TableLayoutPanel tableLayoutPanel_deviceLabels;
        /// <summary>
        /// Auto and Custom sit directly in groupBox_deviceLabels and form their own exclusive pair,
        /// so a grid button can stay checked while Auto is selected.
        /// </summary>
        private RadioButton radioButton_customNodeLabeling;
        private RadioButton radioButton_autoNodeLabeling;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Preview boxes placed around pictureBox1; each is made visible only by the handler of the
        /// grid button at the matching position.
        /// </summary>
        private Label label_AboveRight;
        private Label label_AboveLeft;
        private Label label_AboveCenter;
        private Label label_RightCenter;
        private Label label_LeftCenter;
        private Label label_Inside;
        private Label label_BelowLeft;
        private Label label_BelowRight;
        private Label label_BelowCenter;
        private PictureBox pictureBox1;
        private CheckBox checkBox_activeLabelingServiceDuringLayout;
        private TableLayoutPanel tableLayoutPanel;

        /// <summary>
        /// Constructor of LabelsSettingsControl
        /// </summary>
        public LabelsSettingsControl()
        {
            // Both calls must finish before InitFromConfig, which binds the combo boxes to the
            // lists Init creates.
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Initialization from layout manager settings
        /// </summary>
        /// <param name="settings">Settings of layout manager <see cref="LayoutManagerConfig "/></param>
        public void InitFromConfig(LayoutManagerConfig settings)
        {
            this.checkBox_activeLabelingServiceDuringLayout.Checked = settings.performLabelingDuringLayout;

            LayoutManagerConfig.LabelingSettings labelingSettings = settings.labelingSettings;

            //Nodes
            checkBoxLayoutNodeLabels.Checked = !labelingSettings.nodeLabelSettings.isFixed;
            // Setting the check box above may already have raised CheckedChanged; the grid is set
            // up afterwards and its enabled state is refreshed at the end.
            InitNodeLabelSettings(labelingSettings);

            //Links
            checkBoxLayoutLinkLabels.Checked = !labelingSettings.edgeLabelSettings.isFixed;
            // Each item is a KeyValuePair, so DisplayMember "Key" shows the text and ValueMember
            // "Value" makes SelectedValue the stored int; assigning SelectedValue selects the item
            // whose Value matches the config.
            comboBoxLinkLabelsRegion.DataSource = edgeLabelsRegionList;
            comboBoxLinkLabelsRegion.DisplayMember = "Key";
            comboBoxLinkLabelsRegion.ValueMember = "Value";
            comboBoxLinkLabelsRegion.SelectedValue = labelingSettings.edgeLabelSettings.region;
            comboBoxLinkLabelsAssociation.DataSource = edgeLabelsAssociationList;
            comboBoxLinkLabelsAssociation.DisplayMember = "Key";
            comboBoxLinkLabelsAssociation.ValueMember = "Value";
            comboBoxLinkLabelsAssociation.SelectedValue = labelingSettings.edgeLabelSettings.association;

            // CheckedChanged fires only when the value actually changes, so these explicit calls
            // make the enabled states match even when the check boxes were already in the loaded
            // state.
            updateNodeLabelsUI();
            updateLinkLabelsUI();
        }

        /// <summary>
        /// Translates the stored (orientation, region, location) codes into one checked grid button
        /// or Auto. Example: orientation 1, region 2, location 0 checks OutsideAboveLeft.
        /// Orientation 0 checks the center button and ignores region and location; any other
        /// orientation leaves the grid untouched.
        /// </summary>
        private void InitNodeLabelSettings(LayoutManagerConfig.LabelingSettings settings)
        {
            // Custom is checked first so that region 4 below can switch the pair to Auto instead.
            radioButton_customNodeLabeling.Checked = true;
            switch (settings.nodeLabelSettings.orientation)
            {
                // Inside
                case 0:
                    radioButton_InsideCenterCenter.Checked = true;
                    break;
                // Outside
                case 1:
                    switch (settings.nodeLabelSettings.region)
                    {
                        // Above
                        case 0:
                            switch (settings.nodeLabelSettings.location)
                            {
                                // In the Above and Below regions, locations 2 and 3 check no grid
                                // button, so whatever was checked before stays checked.
                                case 2:
                                case 3:
                                    break;
                                case 4:
                                    radioButton_OutsideAboveLeft.Checked = true;
                                    break;
                                // Center
                                case 1:
                                    radioButton_OutsideAboveCenter.Checked = true;
                                    break;
                                case 5:
                                    radioButton_OutsideAboveRight.Checked = true;
                                    break;
                            }

                            break;
                        // Below
                        case 1:
                            switch (settings.nodeLabelSettings.location)
                            {
                                case 2:
                                case 3:
                                    break;
                                case 4:
                                    radioButton_OutsideBelowLeft.Checked = true;
                                    break;
                                // Center 
                                case 1:
                                    radioButton_OutsideBelowCenter.Checked = true;
                                    break;
                                case 5:
                                    radioButton_OutsideBelowRight.Checked = true;
                                    break;
                            }

                            break;
                        //Left
                        case 2:
                            // Left and Right regions use 0, 1 and 2 for above, center and below,
                            // so corners have two encodings on read: region 2 location 0 and
                            // region 0 location 4 both select OutsideAboveLeft. ApplyToConfig
                            // always writes corners in the Above/Below form.
                            switch (settings.nodeLabelSettings.location)
                            {
                                case 0:
                                    radioButton_OutsideAboveLeft.Checked = true;
                                    break;
                                // Center
                                case 1:
                                    radioButton_OutsideLeftCenter.Checked = true;
                                    break;
                                case 2:
                                    radioButton_OutsideBelowLeft.Checked = true;
                                    break;
                            }

                            break;
                        // Right
                        case 3:
                            switch (settings.nodeLabelSettings.location)
                            {
                                case 0:
                                    radioButton_OutsideAboveRight.Checked = true;
                                    break;
                                // Center
                                case 1:
                                    radioButton_OutsideRightCenter.Checked = true;
                                    break;
                                case 2:
                                    radioButton_OutsideBelowRight.Checked = true;
                                    break;
                            }

                            break;
                        //Adaptive - auto labeling
                        case 4:
                            // Region 4 selects Auto; the grid button that was checked stays
                            // checked but is disabled by the auto handler.
                            this.radioButton_autoNodeLabeling.Checked = true;
                            break;
                    }

                    break;
            }
        }

        /// <summary>
        /// Update settings in layout manager
        /// </summary>
        /// <param name="settings">Settings of layout manager <see cref="LayoutManagerConfig "/></param>
        public void ApplyToConfig(LayoutManagerConfig settings)
        {
            settings.performLabelingDuringLayout = this.checkBox_activeLabelingServiceDuringLayout.Checked;

            LayoutManagerConfig.LabelingSettings labelingSettings = settings.labelingSettings;

            //Nodes
            labelingSettings.nodeLabelSettings.isFixed = !checkBoxLayoutNodeLabels.Checked;
            // Auto takes precedence over a checked center button, because both can be checked at
            // once.
            if (radioButton_InsideCenterCenter.Checked && !radioButton_autoNodeLabeling.Checked)
            {
                labelingSettings.nodeLabelSettings.orientation = 0;
            }
            else
            {
                labelingSettings.nodeLabelSettings.orientation = 1;
            }

            // Checked in this order: Auto, top row, bottom row, left middle, right middle. The
            // fallback 5 covers the center button and the case where no grid button is checked.
            // Example: only Inside checked with Custom gives orientation 0, region 5, location 5.
            if (radioButton_autoNodeLabeling.Checked)
            {
                labelingSettings.nodeLabelSettings.region = 4;
            }
            else if (radioButton_OutsideAboveLeft.Checked ||
                radioButton_OutsideAboveCenter.Checked ||
                radioButton_OutsideAboveRight.Checked)
            {
                labelingSettings.nodeLabelSettings.region = 0;
            }
            else if (radioButton_OutsideBelowLeft.Checked ||
                radioButton_OutsideBelowCenter.Checked ||
                radioButton_OutsideBelowRight.Checked)
            {
                labelingSettings.nodeLabelSettings.region = 1;
            }
            else if (radioButton_OutsideLeftCenter.Checked)
            {
                labelingSettings.nodeLabelSettings.region = 2;
            }
            else if (radioButton_OutsideRightCenter.Checked)
            {
                labelingSettings.nodeLabelSettings.region = 3;
            }
            else
            {
                labelingSettings.nodeLabelSettings.region = 5;
            }

            // Location codes: 3 for Auto, 1 for any edge-middle button, 4 for left corners, and 5
            // for right corners and every other case, including the center button.
            if (radioButton_autoNodeLabeling.Checked)
            {
                labelingSettings.nodeLabelSettings.location = 3;
            }
            else if (radioButton_OutsideRightCenter.Checked ||
                radioButton_OutsideLeftCenter.Checked ||
                radioButton_OutsideAboveCenter.Checked ||
                radioButton_OutsideBelowCenter.Checked)
            {
                labelingSettings.nodeLabelSettings.location = 1;
            }
            else if (radioButton_OutsideAboveLeft.Checked ||
                radioButton_OutsideBelowLeft.Checked)
            {
                labelingSettings.nodeLabelSettings.location = 4;
            }
            else
            {
                labelingSettings.nodeLabelSettings.location = 5;
            }

            //Links
            labelingSettings.edgeLabelSettings.isFixed = !checkBoxLayoutLinkLabels.Checked;
            // Unboxes the Value of the selected item. With no item selected, the stored value is
            // kept as it is.
            if (comboBoxLinkLabelsRegion.SelectedValue != null)
                labelingSettings.edgeLabelSettings.region = (int)comboBoxLinkLabelsRegion.SelectedValue;

            // Same rule as the region: a null SelectedValue leaves the stored association
            // unchanged.
            if (comboBoxLinkLabelsAssociation.SelectedValue != null)
                labelingSettings.edgeLabelSettings.association = (int)comboBoxLinkLabelsAssociation.SelectedValue;
        }

        /// <summary>
        /// Runs whenever the device-label check box toggles, whether from the user or from
        /// InitFromConfig.
        /// </summary>
        private void checkBoxFixedNodeLabels_CheckedChanged(object sender, EventArgs e)
        {
            updateNodeLabelsUI();
        }

        private void updateNodeLabelsUI()
        {
            // Disabling the group box disables every child; the grid additionally requires Custom,
            // so Auto keeps it disabled even while the group box is enabled.
            this.groupBox_deviceLabels.Enabled = checkBoxLayoutNodeLabels.Checked;
            this.tableLayoutPanel_deviceLabels.Enabled = checkBoxLayoutNodeLabels.Checked && radioButton_customNodeLabeling.Checked;
        }

        private void checkBoxFixedLinkLabels_CheckedChanged(object sender, EventArgs e)
        {
            updateLinkLabelsUI();
        }

        private void updateLinkLabelsUI()
        {
            // The combo boxes stay populated while disabled, so ApplyToConfig still reads their
            // selections when link-label layout is off.
            this.comboBoxLinkLabelsRegion.Enabled = checkBoxLayoutLinkLabels.Checked;
            this.comboBoxLinkLabelsAssociation.Enabled = checkBoxLayoutLinkLabels.Checked;
        }

        /// <summary>
        /// Create edgeLabelsRegionList and edgeLabelsAssociationList
        /// </summary>
        private void Init()
        {
            // List order is the dropdown order. Example: choosing "Left" makes SelectedValue 2,
            // which ApplyToConfig stores as edgeLabelSettings.region.
            edgeLabelsRegionList = new ArrayList(4);
            edgeLabelsRegionList.Add(new KeyValuePair<string, int>("Auto", 4));
            edgeLabelsRegionList.Add(new KeyValuePair<string, int>("Over", 5));
            edgeLabelsRegionList.Add(new KeyValuePair<string, int>("Left", 2));
            edgeLabelsRegionList.Add(new KeyValuePair<string, int>("Right", 3));

            edgeLabelsAssociationList = new ArrayList(4);
            edgeLabelsAssociationList.Add(new KeyValuePair<string, int>("Auto", 3));
            edgeLabelsAssociationList.Add(new KeyValuePair<string, int>("Center", 1));
            edgeLabelsAssociationList.Add(new KeyValuePair<string, int>("Source", 0));
            edgeLabelsAssociationList.Add(new KeyValuePair<string, int>("Destination", 2));
        }

        /// <summary>
        /// Sets only the grid's own Enabled flag; while the group box is disabled the grid stays
        /// effectively disabled regardless.
        /// </summary>
        private void radioButton_autoNodeLabeling_CheckedChanged(object sender, EventArgs e)
        {
            tableLayoutPanel_deviceLabels.Enabled = !radioButton_autoNodeLabeling.Checked;
        }

        /// <summary>
        /// Switching between Auto and Custom raises both handlers, and both agree: the grid is
        /// enabled exactly when Custom is checked.
        /// </summary>
        private void radioButton_customNodeLabeling_CheckedChanged(object sender, EventArgs e)
        {
            tableLayoutPanel_deviceLabels.Enabled = radioButton_customNodeLabeling.Checked;
        }

        /// <summary>
        /// Checked and enabled gives a standard button with a green background; checked but
        /// disabled gives a flat button in the control color, so a disabled grid shows no
        /// highlight; unchecked buttons are reset to standard style and the control color.
        /// Control.Enabled reports false when a parent is disabled, so disabling the grid or group
        /// box also counts here.
        /// </summary>
        private void UpdateButtonStyle(RadioButton btn)
        {
            if (btn.Checked)
            {
                if (btn.Enabled)
                {
                    btn.FlatStyle = FlatStyle.Standard;
                    btn.BackColor = System.Drawing.Color.DarkSeaGreen;
                }
                else
                {
                    btn.FlatStyle = FlatStyle.Flat;
                    btn.BackColor = System.Drawing.SystemColors.Control;
                }
            }
            else
            {
                btn.FlatStyle = FlatStyle.Standard;
                btn.BackColor = System.Drawing.SystemColors.Control;
            }
        }

        /// <summary>
        /// Each grid handler is wired to both CheckedChanged and EnabledChanged, so style and
        /// preview refresh on selection and when the grid is enabled or disabled. The preview is
        /// shown only for the checked button in Custom mode.
        /// </summary>
        private void radioButton_OutsideAboveLeft_Changed(object sender, EventArgs e)
        {
            UpdateButtonStyle(radioButton_OutsideAboveLeft);
            label_AboveLeft.Visible = 
                radioButton_OutsideAboveLeft.Checked && radioButton_customNodeLabeling.Checked;
        }

        private void radioButton_OutsideAboveCenter_Changed(object sender, EventArgs e)
        {
            UpdateButtonStyle(radioButton_OutsideAboveCenter);
            label_AboveCenter.Visible =
                radioButton_OutsideAboveCenter.Checked && radioButton_customNodeLabeling.Checked;
        }

        private void radioButton_OutsideAboveRight_Changed(object sender, EventArgs e)
        {
            UpdateButtonStyle(radioButton_OutsideAboveRight);
            label_AboveRight.Visible =
                radioButton_OutsideAboveRight.Checked && radioButton_customNodeLabeling.Checked;
        }

        private void radioButton_OutsideLeftCenter_Changed(object sender, EventArgs e)
        {
            UpdateButtonStyle(radioButton_OutsideLeftCenter);
            label_LeftCenter.Visible =
                radioButton_OutsideLeftCenter.Checked && radioButton_customNodeLabeling.Checked;
        }

        /// <summary>
        /// Inside starts with a white background; once this handler runs, UpdateButtonStyle
        /// replaces it with green or the control color.
        /// </summary>
        private void radioButton_InsideCenterCenter_Changed(object sender, EventArgs e)
        {
            UpdateButtonStyle(radioButton_InsideCenterCenter);
            label_Inside.Visible =
                radioButton_InsideCenterCenter.Checked && radioButton_customNodeLabeling.Checked;
        }

        private void radioButton_OutsideRightCenter_Changed(object sender, EventArgs e)
        {
            UpdateButtonStyle(radioButton_OutsideRightCenter);
            label_RightCenter.Visible =
                radioButton_OutsideRightCenter.Checked && radioButton_customNodeLabeling.Checked;
        }

        private void radioButton_OutsideBelowLeft_Changed(object sender, EventArgs e)
        {
            UpdateButtonStyle(radioButton_OutsideBelowLeft);
            label_BelowLeft.Visible =
                radioButton_OutsideBelowLeft.Checked && radioButton_customNodeLabeling.Checked;
        }

        private void radioButton_OutsideBelowCenter_Changed(object sender, EventArgs e)
        {
            UpdateButtonStyle(radioButton_OutsideBelowCenter);
            label_BelowCenter.Visible =
                radioButton_OutsideBelowCenter.Checked && radioButton_customNodeLabeling.Checked;
        }

        private void radioButton_OutsideBelowRight_Changed(object sender, EventArgs e)
        {
            UpdateButtonStyle(radioButton_OutsideBelowRight);
            label_BelowRight.Visible =
                radioButton_OutsideBelowRight.Checked && radioButton_customNodeLabeling.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; child controls go through
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree: the top check box, the device-label section (Auto/Custom, the
        /// 3x3 grid placed at (column, row) matching each button's name, the preview labels and the
        /// image), and the link-label section. It also attaches every event handler used above.
        /// Images come from this type's embedded resources. Layout is suspended until all children
        /// are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LabelsSettingsControl));
            this.checkBoxLayoutNodeLabels = new CheckBox();
            this.checkBoxLayoutLinkLabels = new CheckBox();
            this.groupBoxLinkLabels = new GroupBox();
            this.comboBoxLinkLabelsAssociation = new ComboBox();
            this.comboBoxLinkLabelsRegion = new ComboBox();
            this.label5 = new Label();
            this.label4 = new Label();
            this.groupBox_deviceLabels = new GroupBox();
            this.radioButton_customNodeLabeling = new RadioButton();
            this.radioButton_autoNodeLabeling = new RadioButton();
            this.tableLayoutPanel_deviceLabels = new TableLayoutPanel();
            this.radioButton_OutsideBelowRight = new RadioButton();
            this.radioButton_OutsideAboveRight = new RadioButton();
            this.radioButton_OutsideBelowLeft = new RadioButton();
            this.radioButton_OutsideAboveCenter = new RadioButton();
            this.radioButton_OutsideAboveLeft = new RadioButton();
            this.radioButton_InsideCenterCenter = new RadioButton();
            this.radioButton_OutsideLeftCenter = new RadioButton();
            this.radioButton_OutsideRightCenter = new RadioButton();
            this.radioButton_OutsideBelowCenter = new RadioButton();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.label_AboveRight = new Label();
            this.label_AboveLeft = new Label();
            this.label_AboveCenter = new Label();
            this.label_RightCenter = new Label();
            this.label_LeftCenter = new Label();
            this.label_Inside = new Label();
            this.label_BelowLeft = new Label();
            this.label_BelowRight = new Label();
            this.label_BelowCenter = new Label();
            this.pictureBox1 = new PictureBox();
            this.checkBox_activeLabelingServiceDuringLayout = new CheckBox();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.groupBoxLinkLabels.SuspendLayout();
            this.groupBox_deviceLabels.SuspendLayout();
            this.tableLayoutPanel_deviceLabels.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxLayoutNodeLabels
            // 
            this.checkBoxLayoutNodeLabels.Location = new Point(3, 6);
            this.checkBoxLayoutNodeLabels.Margin = new Padding(3, 6, 3, 3);
            this.checkBoxLayoutNodeLabels.Name = "checkBoxLayoutNodeLabels";
            this.checkBoxLayoutNodeLabels.Size = new Size(123, 15);
            this.checkBoxLayoutNodeLabels.TabIndex = 3;
            this.checkBoxLayoutNodeLabels.Text = "Layout device labels";
            this.checkBoxLayoutNodeLabels.UseVisualStyleBackColor = true;
            this.checkBoxLayoutNodeLabels.CheckedChanged += new EventHandler(this.checkBoxFixedNodeLabels_CheckedChanged);
            // 
            // checkBoxLayoutLinkLabels
            // 
            this.checkBoxLayoutLinkLabels.AutoSize = true;
            this.checkBoxLayoutLinkLabels.Location = new Point(3, 3);
            this.checkBoxLayoutLinkLabels.Name = "checkBoxLayoutLinkLabels";
            this.checkBoxLayoutLinkLabels.Size = new Size(107, 17);
            this.checkBoxLayoutLinkLabels.TabIndex = 4;
            this.checkBoxLayoutLinkLabels.Text = "Layout link labels";
            this.checkBoxLayoutLinkLabels.UseVisualStyleBackColor = true;
            this.checkBoxLayoutLinkLabels.CheckedChanged += new EventHandler(this.checkBoxFixedLinkLabels_CheckedChanged);
            // 
            // groupBoxLinkLabels
            // 
            this.groupBoxLinkLabels.Controls.Add(this.comboBoxLinkLabelsAssociation);
            this.groupBoxLinkLabels.Controls.Add(this.comboBoxLinkLabelsRegion);
            this.groupBoxLinkLabels.Controls.Add(this.label5);
            this.groupBoxLinkLabels.Controls.Add(this.label4);
            this.groupBoxLinkLabels.Dock = DockStyle.Fill;
            this.groupBoxLinkLabels.Location = new Point(0, 24);
            this.groupBoxLinkLabels.Margin = new Padding(0);
            this.groupBoxLinkLabels.Name = "groupBoxLinkLabels";
            this.groupBoxLinkLabels.Size = new Size(319, 76);
            this.groupBoxLinkLabels.TabIndex = 1;
            this.groupBoxLinkLabels.TabStop = false;
            this.groupBoxLinkLabels.Text = "Link Labels";
            // 
            // comboBoxLinkLabelsAssociation
            // 
            this.comboBoxLinkLabelsAssociation.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxLinkLabelsAssociation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLinkLabelsAssociation.FormattingEnabled = true;
            this.comboBoxLinkLabelsAssociation.Location = new Point(74, 44);
            this.comboBoxLinkLabelsAssociation.Name = "comboBoxLinkLabelsAssociation";
            this.comboBoxLinkLabelsAssociation.Size = new Size(149, 21);
            this.comboBoxLinkLabelsAssociation.TabIndex = 3;
            // 
            // comboBoxLinkLabelsRegion
            // 
            this.comboBoxLinkLabelsRegion.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxLinkLabelsRegion.AutoCompleteCustomSource.AddRange(new string[] {
            "Any",
            "Below",
            "Left",
            "Over",
            "Right"});
            this.comboBoxLinkLabelsRegion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLinkLabelsRegion.FormattingEnabled = true;
            this.comboBoxLinkLabelsRegion.Location = new Point(74, 17);
            this.comboBoxLinkLabelsRegion.Name = "comboBoxLinkLabelsRegion";
            this.comboBoxLinkLabelsRegion.Size = new Size(149, 21);
            this.comboBoxLinkLabelsRegion.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(7, 48);
            this.label5.Name = "label5";
            this.label5.Size = new Size(64, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Association:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(7, 21);
            this.label4.Name = "label4";
            this.label4.Size = new Size(51, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Location:";
            // 
            // groupBox_deviceLabels
            // 
            this.groupBox_deviceLabels.Controls.Add(this.label_AboveRight);
            this.groupBox_deviceLabels.Controls.Add(this.label_AboveLeft);
            this.groupBox_deviceLabels.Controls.Add(this.label_AboveCenter);
            this.groupBox_deviceLabels.Controls.Add(this.label_RightCenter);
            this.groupBox_deviceLabels.Controls.Add(this.label_LeftCenter);
            this.groupBox_deviceLabels.Controls.Add(this.label_Inside);
            this.groupBox_deviceLabels.Controls.Add(this.label_BelowLeft);
            this.groupBox_deviceLabels.Controls.Add(this.label_BelowRight);
            this.groupBox_deviceLabels.Controls.Add(this.label_BelowCenter);
            this.groupBox_deviceLabels.Controls.Add(this.pictureBox1);
            this.groupBox_deviceLabels.Controls.Add(this.radioButton_customNodeLabeling);
            this.groupBox_deviceLabels.Controls.Add(this.radioButton_autoNodeLabeling);
            this.groupBox_deviceLabels.Controls.Add(this.tableLayoutPanel_deviceLabels);
            this.groupBox_deviceLabels.Dock = DockStyle.Top;
            this.groupBox_deviceLabels.Location = new Point(0, 24);
            this.groupBox_deviceLabels.Margin = new Padding(0);
            this.groupBox_deviceLabels.Name = "groupBox_deviceLabels";
            this.groupBox_deviceLabels.Size = new Size(319, 158);
            this.groupBox_deviceLabels.TabIndex = 0;
            this.groupBox_deviceLabels.TabStop = false;
            this.groupBox_deviceLabels.Text = "Device Labels";
            // 
            // radioButton_customNodeLabeling
            // 
            this.radioButton_customNodeLabeling.AutoSize = true;
            this.radioButton_customNodeLabeling.Location = new Point(11, 38);
            this.radioButton_customNodeLabeling.Name = "radioButton_customNodeLabeling";
            this.radioButton_customNodeLabeling.Size = new Size(60, 17);
            this.radioButton_customNodeLabeling.TabIndex = 9;
            this.radioButton_customNodeLabeling.TabStop = true;
            this.radioButton_customNodeLabeling.Text = "Custom";
            this.radioButton_customNodeLabeling.UseVisualStyleBackColor = true;
            this.radioButton_customNodeLabeling.CheckedChanged += new EventHandler(this.radioButton_customNodeLabeling_CheckedChanged);
            // 
            // radioButton_autoNodeLabeling
            // 
            this.radioButton_autoNodeLabeling.AutoSize = true;
            this.radioButton_autoNodeLabeling.Location = new Point(11, 19);
            this.radioButton_autoNodeLabeling.Name = "radioButton_autoNodeLabeling";
            this.radioButton_autoNodeLabeling.Size = new Size(47, 17);
            this.radioButton_autoNodeLabeling.TabIndex = 9;
            this.radioButton_autoNodeLabeling.TabStop = true;
            this.radioButton_autoNodeLabeling.Text = "Auto";
            this.radioButton_autoNodeLabeling.UseVisualStyleBackColor = true;
            this.radioButton_autoNodeLabeling.CheckedChanged += new EventHandler(this.radioButton_autoNodeLabeling_CheckedChanged);
            // 
            // tableLayoutPanel_deviceLabels
            // 
            this.tableLayoutPanel_deviceLabels.ColumnCount = 3;
            this.tableLayoutPanel_deviceLabels.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel_deviceLabels.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel_deviceLabels.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel_deviceLabels.Controls.Add(this.radioButton_OutsideBelowRight, 2, 2);
            this.tableLayoutPanel_deviceLabels.Controls.Add(this.radioButton_OutsideAboveRight, 2, 0);
            this.tableLayoutPanel_deviceLabels.Controls.Add(this.radioButton_OutsideBelowLeft, 0, 2);
            this.tableLayoutPanel_deviceLabels.Controls.Add(this.radioButton_OutsideAboveCenter, 1, 0);
            this.tableLayoutPanel_deviceLabels.Controls.Add(this.radioButton_OutsideAboveLeft, 0, 0);
            this.tableLayoutPanel_deviceLabels.Controls.Add(this.radioButton_InsideCenterCenter, 1, 1);
            this.tableLayoutPanel_deviceLabels.Controls.Add(this.radioButton_OutsideLeftCenter, 0, 1);
            this.tableLayoutPanel_deviceLabels.Controls.Add(this.radioButton_OutsideRightCenter, 2, 1);
            this.tableLayoutPanel_deviceLabels.Controls.Add(this.radioButton_OutsideBelowCenter, 1, 2);
            this.tableLayoutPanel_deviceLabels.Location = new Point(11, 57);
            this.tableLayoutPanel_deviceLabels.Name = "tableLayoutPanel_deviceLabels";
            this.tableLayoutPanel_deviceLabels.RowCount = 3;
            this.tableLayoutPanel_deviceLabels.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel_deviceLabels.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel_deviceLabels.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel_deviceLabels.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel_deviceLabels.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel_deviceLabels.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel_deviceLabels.Size = new Size(96, 96);
            this.tableLayoutPanel_deviceLabels.TabIndex = 8;
            // 
            // radioButton_OutsideBelowRight
            // 
            this.radioButton_OutsideBelowRight.Appearance = Appearance.Button;
            this.radioButton_OutsideBelowRight.Dock = DockStyle.Fill;
            this.radioButton_OutsideBelowRight.FlatAppearance.BorderColor = Color.MediumSeaGreen;
            this.radioButton_OutsideBelowRight.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.radioButton_OutsideBelowRight.Location = new Point(66, 66);
            this.radioButton_OutsideBelowRight.Margin = new Padding(2);
            this.radioButton_OutsideBelowRight.Name = "radioButton_OutsideBelowRight";
            this.radioButton_OutsideBelowRight.Size = new Size(28, 28);
            this.radioButton_OutsideBelowRight.TabIndex = 4;
            this.radioButton_OutsideBelowRight.UseVisualStyleBackColor = true;
            this.radioButton_OutsideBelowRight.CheckedChanged += new EventHandler(this.radioButton_OutsideBelowRight_Changed);
            this.radioButton_OutsideBelowRight.EnabledChanged += new EventHandler(this.radioButton_OutsideBelowRight_Changed);
            // 
            // radioButton_OutsideAboveRight
            // 
            this.radioButton_OutsideAboveRight.Appearance = Appearance.Button;
            this.radioButton_OutsideAboveRight.Dock = DockStyle.Fill;
            this.radioButton_OutsideAboveRight.FlatAppearance.BorderColor = Color.MediumSeaGreen;
            this.radioButton_OutsideAboveRight.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.radioButton_OutsideAboveRight.Location = new Point(64, 2);
            this.radioButton_OutsideAboveRight.Margin = new Padding(0, 2, 2, 0);
            this.radioButton_OutsideAboveRight.Name = "radioButton_OutsideAboveRight";
            this.radioButton_OutsideAboveRight.Size = new Size(30, 30);
            this.radioButton_OutsideAboveRight.TabIndex = 4;
            this.radioButton_OutsideAboveRight.UseVisualStyleBackColor = true;
            this.radioButton_OutsideAboveRight.CheckedChanged += new EventHandler(this.radioButton_OutsideAboveRight_Changed);
            this.radioButton_OutsideAboveRight.EnabledChanged += new EventHandler(this.radioButton_OutsideAboveRight_Changed);
            // 
            // radioButton_OutsideBelowLeft
            // 
            this.radioButton_OutsideBelowLeft.Appearance = Appearance.Button;
            this.radioButton_OutsideBelowLeft.Dock = DockStyle.Fill;
            this.radioButton_OutsideBelowLeft.FlatAppearance.BorderColor = Color.MediumSeaGreen;
            this.radioButton_OutsideBelowLeft.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.radioButton_OutsideBelowLeft.Location = new Point(2, 66);
            this.radioButton_OutsideBelowLeft.Margin = new Padding(2);
            this.radioButton_OutsideBelowLeft.Name = "radioButton_OutsideBelowLeft";
            this.radioButton_OutsideBelowLeft.Size = new Size(28, 28);
            this.radioButton_OutsideBelowLeft.TabIndex = 4;
            this.radioButton_OutsideBelowLeft.UseVisualStyleBackColor = true;
            this.radioButton_OutsideBelowLeft.CheckedChanged += new EventHandler(this.radioButton_OutsideBelowLeft_Changed);
            this.radioButton_OutsideBelowLeft.EnabledChanged += new EventHandler(this.radioButton_OutsideBelowLeft_Changed);
            // 
            // radioButton_OutsideAboveCenter
            // 
            this.radioButton_OutsideAboveCenter.Appearance = Appearance.Button;
            this.radioButton_OutsideAboveCenter.BackgroundImageLayout = ImageLayout.Center;
            this.radioButton_OutsideAboveCenter.Dock = DockStyle.Fill;
            this.radioButton_OutsideAboveCenter.FlatAppearance.BorderColor = Color.MediumSeaGreen;
            this.radioButton_OutsideAboveCenter.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.radioButton_OutsideAboveCenter.Location = new Point(34, 2);
            this.radioButton_OutsideAboveCenter.Margin = new Padding(2);
            this.radioButton_OutsideAboveCenter.Name = "radioButton_OutsideAboveCenter";
            this.radioButton_OutsideAboveCenter.Size = new Size(28, 28);
            this.radioButton_OutsideAboveCenter.TabIndex = 4;
            this.radioButton_OutsideAboveCenter.UseVisualStyleBackColor = true;
            this.radioButton_OutsideAboveCenter.CheckedChanged += new EventHandler(this.radioButton_OutsideAboveCenter_Changed);
            this.radioButton_OutsideAboveCenter.EnabledChanged += new EventHandler(this.radioButton_OutsideAboveCenter_Changed);
            // 
            // radioButton_OutsideAboveLeft
            // 
            this.radioButton_OutsideAboveLeft.Appearance = Appearance.Button;
            this.radioButton_OutsideAboveLeft.Dock = DockStyle.Fill;
            this.radioButton_OutsideAboveLeft.FlatAppearance.BorderColor = Color.MediumSeaGreen;
            this.radioButton_OutsideAboveLeft.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.radioButton_OutsideAboveLeft.Location = new Point(2, 2);
            this.radioButton_OutsideAboveLeft.Margin = new Padding(2);
            this.radioButton_OutsideAboveLeft.Name = "radioButton_OutsideAboveLeft";
            this.radioButton_OutsideAboveLeft.Size = new Size(28, 28);
            this.radioButton_OutsideAboveLeft.TabIndex = 4;
            this.radioButton_OutsideAboveLeft.UseVisualStyleBackColor = true;
            this.radioButton_OutsideAboveLeft.CheckedChanged += new EventHandler(this.radioButton_OutsideAboveLeft_Changed);
            this.radioButton_OutsideAboveLeft.EnabledChanged += new EventHandler(this.radioButton_OutsideAboveLeft_Changed);
            // 
            // radioButton_InsideCenterCenter
            // 
            this.radioButton_InsideCenterCenter.Appearance = Appearance.Button;
            this.radioButton_InsideCenterCenter.BackColor = Color.White;
            this.radioButton_InsideCenterCenter.BackgroundImageLayout = ImageLayout.None;
            this.radioButton_InsideCenterCenter.Dock = DockStyle.Fill;
            this.radioButton_InsideCenterCenter.FlatAppearance.BorderColor = Color.MediumSeaGreen;
            this.radioButton_InsideCenterCenter.FlatAppearance.CheckedBackColor = Color.White;
            this.radioButton_InsideCenterCenter.ForeColor = SystemColors.ControlText;
            this.radioButton_InsideCenterCenter.Image = ((Image)(resources.GetObject("radioButton_InsideCenterCenter.Image")));
            this.radioButton_InsideCenterCenter.Location = new Point(32, 32);
            this.radioButton_InsideCenterCenter.Margin = new Padding(0);
            this.radioButton_InsideCenterCenter.Name = "radioButton_InsideCenterCenter";
            this.radioButton_InsideCenterCenter.Size = new Size(32, 32);
            this.radioButton_InsideCenterCenter.TabIndex = 4;
            this.radioButton_InsideCenterCenter.UseVisualStyleBackColor = false;
            this.radioButton_InsideCenterCenter.CheckedChanged += new EventHandler(this.radioButton_InsideCenterCenter_Changed);
            this.radioButton_InsideCenterCenter.EnabledChanged += new EventHandler(this.radioButton_InsideCenterCenter_Changed);
            // 
            // radioButton_OutsideLeftCenter
            // 
            this.radioButton_OutsideLeftCenter.Appearance = Appearance.Button;
            this.radioButton_OutsideLeftCenter.BackgroundImageLayout = ImageLayout.Center;
            this.radioButton_OutsideLeftCenter.Dock = DockStyle.Fill;
            this.radioButton_OutsideLeftCenter.FlatAppearance.BorderColor = Color.MediumSeaGreen;
            this.radioButton_OutsideLeftCenter.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.radioButton_OutsideLeftCenter.Location = new Point(2, 34);
            this.radioButton_OutsideLeftCenter.Margin = new Padding(2);
            this.radioButton_OutsideLeftCenter.Name = "radioButton_OutsideLeftCenter";
            this.radioButton_OutsideLeftCenter.Size = new Size(28, 28);
            this.radioButton_OutsideLeftCenter.TabIndex = 4;
            this.radioButton_OutsideLeftCenter.UseVisualStyleBackColor = true;
            this.radioButton_OutsideLeftCenter.CheckedChanged += new EventHandler(this.radioButton_OutsideLeftCenter_Changed);
            this.radioButton_OutsideLeftCenter.EnabledChanged += new EventHandler(this.radioButton_OutsideLeftCenter_Changed);
            // 
            // radioButton_OutsideRightCenter
            // 
            this.radioButton_OutsideRightCenter.Appearance = Appearance.Button;
            this.radioButton_OutsideRightCenter.BackgroundImageLayout = ImageLayout.Center;
            this.radioButton_OutsideRightCenter.Dock = DockStyle.Fill;
            this.radioButton_OutsideRightCenter.FlatAppearance.BorderColor = Color.MediumSeaGreen;
            this.radioButton_OutsideRightCenter.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.radioButton_OutsideRightCenter.Location = new Point(66, 34);
            this.radioButton_OutsideRightCenter.Margin = new Padding(2);
            this.radioButton_OutsideRightCenter.Name = "radioButton_OutsideRightCenter";
            this.radioButton_OutsideRightCenter.Size = new Size(28, 28);
            this.radioButton_OutsideRightCenter.TabIndex = 4;
            this.radioButton_OutsideRightCenter.UseVisualStyleBackColor = true;
            this.radioButton_OutsideRightCenter.CheckedChanged += new EventHandler(this.radioButton_OutsideRightCenter_Changed);
            this.radioButton_OutsideRightCenter.EnabledChanged += new EventHandler(this.radioButton_OutsideRightCenter_Changed);
            // 
            // radioButton_OutsideBelowCenter
            // 
            this.radioButton_OutsideBelowCenter.Appearance = Appearance.Button;
            this.radioButton_OutsideBelowCenter.BackgroundImageLayout = ImageLayout.Center;
            this.radioButton_OutsideBelowCenter.Dock = DockStyle.Fill;
            this.radioButton_OutsideBelowCenter.FlatAppearance.BorderColor = Color.MediumSeaGreen;
            this.radioButton_OutsideBelowCenter.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.radioButton_OutsideBelowCenter.Location = new Point(34, 66);
            this.radioButton_OutsideBelowCenter.Margin = new Padding(2);
            this.radioButton_OutsideBelowCenter.Name = "radioButton_OutsideBelowCenter";
            this.radioButton_OutsideBelowCenter.Size = new Size(28, 28);
            this.radioButton_OutsideBelowCenter.TabIndex = 4;
            this.radioButton_OutsideBelowCenter.UseVisualStyleBackColor = true;
            this.radioButton_OutsideBelowCenter.CheckedChanged += new EventHandler(this.radioButton_OutsideBelowCenter_Changed);
            this.radioButton_OutsideBelowCenter.EnabledChanged += new EventHandler(this.radioButton_OutsideBelowCenter_Changed);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.checkBoxLayoutNodeLabels, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox_deviceLabels, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.Location = new Point(0, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(319, 189);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.checkBoxLayoutLinkLabels, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBoxLinkLabels, 0, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Top;
            this.tableLayoutPanel2.Location = new Point(0, 213);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(319, 100);
            this.tableLayoutPanel2.TabIndex = 8;
            // 
            // label_AboveRight
            // 
            this.label_AboveRight.BackColor = Color.White;
            this.label_AboveRight.BorderStyle = BorderStyle.FixedSingle;
            this.label_AboveRight.Location = new Point(245, 35);
            this.label_AboveRight.Name = "label_AboveRight";
            this.label_AboveRight.Size = new Size(51, 23);
            this.label_AboveRight.TabIndex = 15;
            this.label_AboveRight.Text = "Label";
            this.label_AboveRight.TextAlign = ContentAlignment.MiddleCenter;
            this.label_AboveRight.Visible = false;
            // 
            // label_AboveLeft
            // 
            this.label_AboveLeft.BackColor = Color.White;
            this.label_AboveLeft.BorderStyle = BorderStyle.FixedSingle;
            this.label_AboveLeft.Location = new Point(129, 35);
            this.label_AboveLeft.Name = "label_AboveLeft";
            this.label_AboveLeft.Size = new Size(51, 23);
            this.label_AboveLeft.TabIndex = 19;
            this.label_AboveLeft.Text = "Label";
            this.label_AboveLeft.TextAlign = ContentAlignment.MiddleCenter;
            this.label_AboveLeft.Visible = false;
            // 
            // label_AboveCenter
            // 
            this.label_AboveCenter.BackColor = Color.White;
            this.label_AboveCenter.BorderStyle = BorderStyle.FixedSingle;
            this.label_AboveCenter.Location = new Point(186, 35);
            this.label_AboveCenter.Name = "label_AboveCenter";
            this.label_AboveCenter.Size = new Size(51, 23);
            this.label_AboveCenter.TabIndex = 18;
            this.label_AboveCenter.Text = "Label";
            this.label_AboveCenter.TextAlign = ContentAlignment.MiddleCenter;
            this.label_AboveCenter.Visible = false;
            // 
            // label_RightCenter
            // 
            this.label_RightCenter.BackColor = Color.White;
            this.label_RightCenter.BorderStyle = BorderStyle.FixedSingle;
            this.label_RightCenter.Location = new Point(245, 76);
            this.label_RightCenter.Name = "label_RightCenter";
            this.label_RightCenter.Size = new Size(51, 23);
            this.label_RightCenter.TabIndex = 21;
            this.label_RightCenter.Text = "Label";
            this.label_RightCenter.TextAlign = ContentAlignment.MiddleCenter;
            this.label_RightCenter.Visible = false;
            // 
            // label_LeftCenter
            // 
            this.label_LeftCenter.BackColor = Color.White;
            this.label_LeftCenter.BorderStyle = BorderStyle.FixedSingle;
            this.label_LeftCenter.Location = new Point(129, 76);
            this.label_LeftCenter.Name = "label_LeftCenter";
            this.label_LeftCenter.Size = new Size(51, 23);
            this.label_LeftCenter.TabIndex = 20;
            this.label_LeftCenter.Text = "Label";
            this.label_LeftCenter.TextAlign = ContentAlignment.MiddleCenter;
            this.label_LeftCenter.Visible = false;
            // 
            // label_Inside
            // 
            this.label_Inside.BackColor = Color.White;
            this.label_Inside.BorderStyle = BorderStyle.FixedSingle;
            this.label_Inside.Location = new Point(186, 76);
            this.label_Inside.Name = "label_Inside";
            this.label_Inside.Size = new Size(51, 23);
            this.label_Inside.TabIndex = 17;
            this.label_Inside.Text = "Label";
            this.label_Inside.TextAlign = ContentAlignment.MiddleCenter;
            this.label_Inside.Visible = false;
            // 
            // label_BelowLeft
            // 
            this.label_BelowLeft.BackColor = Color.White;
            this.label_BelowLeft.BorderStyle = BorderStyle.FixedSingle;
            this.label_BelowLeft.Location = new Point(129, 117);
            this.label_BelowLeft.Name = "label_BelowLeft";
            this.label_BelowLeft.Size = new Size(51, 23);
            this.label_BelowLeft.TabIndex = 14;
            this.label_BelowLeft.Text = "Label";
            this.label_BelowLeft.TextAlign = ContentAlignment.MiddleCenter;
            this.label_BelowLeft.Visible = false;
            // 
            // label_BelowRight
            // 
            this.label_BelowRight.BackColor = Color.White;
            this.label_BelowRight.BorderStyle = BorderStyle.FixedSingle;
            this.label_BelowRight.Location = new Point(245, 117);
            this.label_BelowRight.Name = "label_BelowRight";
            this.label_BelowRight.Size = new Size(51, 23);
            this.label_BelowRight.TabIndex = 13;
            this.label_BelowRight.Text = "Label";
            this.label_BelowRight.TextAlign = ContentAlignment.MiddleCenter;
            this.label_BelowRight.Visible = false;
            // 
            // label_BelowCenter
            // 
            this.label_BelowCenter.BackColor = Color.White;
            this.label_BelowCenter.BorderStyle = BorderStyle.FixedSingle;
            this.label_BelowCenter.Location = new Point(186, 117);
            this.label_BelowCenter.Name = "label_BelowCenter";
            this.label_BelowCenter.Size = new Size(51, 23);
            this.label_BelowCenter.TabIndex = 16;
            this.label_BelowCenter.Text = "Label";
            this.label_BelowCenter.TextAlign = ContentAlignment.MiddleCenter;
            this.label_BelowCenter.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox1.Location = new Point(183, 58);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(56, 56);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // checkBox_activeLabelingServiceDuringLayout
            // 
            this.checkBox_activeLabelingServiceDuringLayout.Dock = DockStyle.Left;
            this.checkBox_activeLabelingServiceDuringLayout.ImageAlign = ContentAlignment.MiddleLeft;
            this.checkBox_activeLabelingServiceDuringLayout.Location = new Point(4, 4);
            this.checkBox_activeLabelingServiceDuringLayout.Name = "checkBox_activeLabelingServiceDuringLayout";
            this.checkBox_activeLabelingServiceDuringLayout.Size = new Size(276, 16);
            this.checkBox_activeLabelingServiceDuringLayout.TabIndex = 9;
            this.checkBox_activeLabelingServiceDuringLayout.Text = "Perform labeling as part of the graphical layout";
            this.checkBox_activeLabelingServiceDuringLayout.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel.Controls.Add(this.checkBox_activeLabelingServiceDuringLayout, 0, 0);
            this.tableLayoutPanel.Dock = DockStyle.Top;
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new Size(319, 24);
            this.tableLayoutPanel.TabIndex = 10;
            // 
            // LabelsSettingsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "LabelsSettingsControl";
            this.Size = new Size(319, 319);
            this.groupBoxLinkLabels.ResumeLayout(false);
            this.groupBoxLinkLabels.PerformLayout();
            this.groupBox_deviceLabels.ResumeLayout(false);
            this.groupBox_deviceLabels.PerformLayout();
            this.tableLayoutPanel_deviceLabels.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
