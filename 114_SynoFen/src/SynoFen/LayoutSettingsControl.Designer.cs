using System.Drawing;
using System.Windows.Forms;

namespace SynoFen
{
    partial class LayoutSettingsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.groupBoxLinksRouting = new System.Windows.Forms.GroupBox();
            this.checkBoxSpreadLinks = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonPolylineRouting = new System.Windows.Forms.RadioButton();
            this.radioButtonOrthogonalRouting = new System.Windows.Forms.RadioButton();
            this.radioButtonStraightLinesRouting = new System.Windows.Forms.RadioButton();
            this.radioButtonNoRouting = new System.Windows.Forms.RadioButton();
            this.groupBoxQuality = new System.Windows.Forms.GroupBox();
            this.radioButtonProof = new System.Windows.Forms.RadioButton();
            this.radioButtonMedium = new System.Windows.Forms.RadioButton();
            this.radioButtonDraft = new System.Windows.Forms.RadioButton();
            this.comboBoxLayoutStyle = new System.Windows.Forms.ComboBox();
            this.tableMutualPropertiesPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.hierarchicalSettings = new SynoFen.HierarchicalSettingsControl();
            this.orthogonalSettings = new SynoFen.OrthogonalSettingsControl();
            this.circularSettings = new SynoFen.CircularSettingsControl();
            this.symmetricSettings = new SynoFen.SymmetricSettingsControl();
            this.groupBoxLinksRouting.SuspendLayout();
            this.groupBoxQuality.SuspendLayout();
            this.tableMutualPropertiesPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxLinksRouting
            // 
            this.groupBoxLinksRouting.Controls.Add(this.checkBoxSpreadLinks);
            this.groupBoxLinksRouting.Controls.Add(this.label1);
            this.groupBoxLinksRouting.Controls.Add(this.radioButtonPolylineRouting);
            this.groupBoxLinksRouting.Controls.Add(this.radioButtonOrthogonalRouting);
            this.groupBoxLinksRouting.Controls.Add(this.radioButtonStraightLinesRouting);
            this.groupBoxLinksRouting.Controls.Add(this.radioButtonNoRouting);
            this.groupBoxLinksRouting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxLinksRouting.Location = new System.Drawing.Point(3, 3);
            this.groupBoxLinksRouting.Name = "groupBoxLinksRouting";
            this.groupBoxLinksRouting.Size = new System.Drawing.Size(173, 128);
            this.groupBoxLinksRouting.TabIndex = 0;
            this.groupBoxLinksRouting.TabStop = false;
            this.groupBoxLinksRouting.Text = "Links";
            // 
            // checkBoxSpreadLinks
            // 
            this.checkBoxSpreadLinks.AutoSize = true;
            this.checkBoxSpreadLinks.Location = new System.Drawing.Point(9, 102);
            this.checkBoxSpreadLinks.Name = "checkBoxSpreadLinks";
            this.checkBoxSpreadLinks.Size = new System.Drawing.Size(84, 17);
            this.checkBoxSpreadLinks.TabIndex = 5;
            this.checkBoxSpreadLinks.Text = "Spread links";
            this.checkBoxSpreadLinks.UseVisualStyleBackColor = true;
            this.checkBoxSpreadLinks.CheckedChanged += new System.EventHandler(this.checkBoxSpreadLinks_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Routing:";
            // 
            // radioButtonPolylineRouting
            // 
            this.radioButtonPolylineRouting.AutoSize = true;
            this.radioButtonPolylineRouting.Location = new System.Drawing.Point(63, 79);
            this.radioButtonPolylineRouting.Name = "radioButtonPolylineRouting";
            this.radioButtonPolylineRouting.Size = new System.Drawing.Size(61, 17);
            this.radioButtonPolylineRouting.TabIndex = 4;
            this.radioButtonPolylineRouting.TabStop = true;
            this.radioButtonPolylineRouting.Text = "Polyline";
            this.radioButtonPolylineRouting.UseVisualStyleBackColor = true;
            this.radioButtonPolylineRouting.CheckedChanged += new System.EventHandler(this.radioButtonPolylineRouting_CheckedChanged);
            // 
            // radioButtonOrthogonalRouting
            // 
            this.radioButtonOrthogonalRouting.AutoSize = true;
            this.radioButtonOrthogonalRouting.Location = new System.Drawing.Point(63, 59);
            this.radioButtonOrthogonalRouting.Name = "radioButtonOrthogonalRouting";
            this.radioButtonOrthogonalRouting.Size = new System.Drawing.Size(77, 17);
            this.radioButtonOrthogonalRouting.TabIndex = 3;
            this.radioButtonOrthogonalRouting.TabStop = true;
            this.radioButtonOrthogonalRouting.Text = "Orthogonal";
            this.radioButtonOrthogonalRouting.UseVisualStyleBackColor = true;
            this.radioButtonOrthogonalRouting.CheckedChanged += new System.EventHandler(this.radioButtonOrthogonalRouting_CheckedChanged);
            // 
            // radioButtonStraightLinesRouting
            // 
            this.radioButtonStraightLinesRouting.AutoSize = true;
            this.radioButtonStraightLinesRouting.Location = new System.Drawing.Point(63, 39);
            this.radioButtonStraightLinesRouting.Name = "radioButtonStraightLinesRouting";
            this.radioButtonStraightLinesRouting.Size = new System.Drawing.Size(85, 17);
            this.radioButtonStraightLinesRouting.TabIndex = 2;
            this.radioButtonStraightLinesRouting.TabStop = true;
            this.radioButtonStraightLinesRouting.Text = "Straight lines";
            this.radioButtonStraightLinesRouting.UseVisualStyleBackColor = true;
            this.radioButtonStraightLinesRouting.CheckedChanged += new System.EventHandler(this.radioButtonStraightLinesRouting_CheckedChanged);
            // 
            // radioButtonNoRouting
            // 
            this.radioButtonNoRouting.AutoSize = true;
            this.radioButtonNoRouting.Location = new System.Drawing.Point(63, 19);
            this.radioButtonNoRouting.Name = "radioButtonNoRouting";
            this.radioButtonNoRouting.Size = new System.Drawing.Size(51, 17);
            this.radioButtonNoRouting.TabIndex = 1;
            this.radioButtonNoRouting.TabStop = true;
            this.radioButtonNoRouting.Text = "None";
            this.radioButtonNoRouting.UseVisualStyleBackColor = true;
            this.radioButtonNoRouting.CheckedChanged += new System.EventHandler(this.radioButtonNoRouting_CheckedChanged);
            // 
            // groupBoxQuality
            // 
            this.groupBoxQuality.Controls.Add(this.radioButtonProof);
            this.groupBoxQuality.Controls.Add(this.radioButtonMedium);
            this.groupBoxQuality.Controls.Add(this.radioButtonDraft);
            this.groupBoxQuality.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxQuality.Location = new System.Drawing.Point(182, 3);
            this.groupBoxQuality.Name = "groupBoxQuality";
            this.groupBoxQuality.Size = new System.Drawing.Size(128, 128);
            this.groupBoxQuality.TabIndex = 1;
            this.groupBoxQuality.TabStop = false;
            this.groupBoxQuality.Text = "Quality";
            // 
            // radioButtonProof
            // 
            this.radioButtonProof.AutoSize = true;
            this.radioButtonProof.Location = new System.Drawing.Point(19, 59);
            this.radioButtonProof.Name = "radioButtonProof";
            this.radioButtonProof.Size = new System.Drawing.Size(50, 17);
            this.radioButtonProof.TabIndex = 2;
            this.radioButtonProof.TabStop = true;
            this.radioButtonProof.Text = "Proof";
            this.radioButtonProof.UseVisualStyleBackColor = true;
            this.radioButtonProof.CheckedChanged += new System.EventHandler(this.radioButtonProof_CheckedChanged);
            // 
            // radioButtonMedium
            // 
            this.radioButtonMedium.AutoSize = true;
            this.radioButtonMedium.Location = new System.Drawing.Point(19, 39);
            this.radioButtonMedium.Name = "radioButtonMedium";
            this.radioButtonMedium.Size = new System.Drawing.Size(62, 17);
            this.radioButtonMedium.TabIndex = 1;
            this.radioButtonMedium.TabStop = true;
            this.radioButtonMedium.Text = "Medium";
            this.radioButtonMedium.UseVisualStyleBackColor = true;
            this.radioButtonMedium.CheckedChanged += new System.EventHandler(this.radioButtonMedium_CheckedChanged);
            // 
            // radioButtonDraft
            // 
            this.radioButtonDraft.AutoSize = true;
            this.radioButtonDraft.Location = new System.Drawing.Point(19, 19);
            this.radioButtonDraft.Name = "radioButtonDraft";
            this.radioButtonDraft.Size = new System.Drawing.Size(48, 17);
            this.radioButtonDraft.TabIndex = 0;
            this.radioButtonDraft.TabStop = true;
            this.radioButtonDraft.Text = "Draft";
            this.radioButtonDraft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonDraft.UseVisualStyleBackColor = true;
            this.radioButtonDraft.CheckedChanged += new System.EventHandler(this.radioButtonDraft_CheckedChanged);
            // 
            // comboBoxLayoutStyle
            // 
            this.comboBoxLayoutStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayoutStyle.FormattingEnabled = true;
            this.comboBoxLayoutStyle.Items.AddRange(new object[] {
            "Symmetric",
            "Circular",
            "Hierarchical",
            "Orthogonal"});
            this.comboBoxLayoutStyle.Location = new System.Drawing.Point(122, 4);
            this.comboBoxLayoutStyle.Name = "comboBoxLayoutStyle";
            this.comboBoxLayoutStyle.Size = new System.Drawing.Size(117, 21);
            this.comboBoxLayoutStyle.TabIndex = 1;
            this.comboBoxLayoutStyle.SelectedIndexChanged += new System.EventHandler(this.comboBoxLayoutStyle_SelectedIndexChanged);
            // 
            // tableMutualPropertiesPanel
            // 
            this.tableMutualPropertiesPanel.ColumnCount = 2;
            this.tableMutualPropertiesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 57.28477F));
            this.tableMutualPropertiesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 42.71523F));
            this.tableMutualPropertiesPanel.Controls.Add(this.groupBoxQuality, 1, 0);
            this.tableMutualPropertiesPanel.Controls.Add(this.groupBoxLinksRouting, 0, 0);
            this.tableMutualPropertiesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableMutualPropertiesPanel.Location = new System.Drawing.Point(0, 30);
            this.tableMutualPropertiesPanel.Name = "tableMutualPropertiesPanel";
            this.tableMutualPropertiesPanel.RowCount = 1;
            this.tableMutualPropertiesPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 41.10429F));
            this.tableMutualPropertiesPanel.Size = new System.Drawing.Size(313, 134);
            this.tableMutualPropertiesPanel.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(50, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Layout style:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.comboBoxLayoutStyle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(313, 30);
            this.panel1.TabIndex = 0;
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxOptions.Controls.Add(this.hierarchicalSettings);
            this.groupBoxOptions.Controls.Add(this.orthogonalSettings);
            this.groupBoxOptions.Controls.Add(this.circularSettings);
            this.groupBoxOptions.Controls.Add(this.symmetricSettings);
            this.groupBoxOptions.Location = new System.Drawing.Point(3, 167);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new System.Drawing.Size(307, 144);
            this.groupBoxOptions.TabIndex = 2;
            this.groupBoxOptions.TabStop = false;
            this.groupBoxOptions.Text = "Options";
            // 
            // hierarchicalSettings
            // 
            this.hierarchicalSettings.Location = new System.Drawing.Point(160, -9);
            this.hierarchicalSettings.Name = "hierarchicalSettings";
            this.hierarchicalSettings.Size = new System.Drawing.Size(301, 132);
            this.hierarchicalSettings.TabIndex = 0;
            // 
            // orthogonalSettings
            // 
            this.orthogonalSettings.Location = new System.Drawing.Point(-161, 61);
            this.orthogonalSettings.Name = "orthogonalSettings";
            this.orthogonalSettings.Size = new System.Drawing.Size(301, 120);
            this.orthogonalSettings.TabIndex = 1;
            // 
            // circularSettings
            // 
            this.circularSettings.Location = new System.Drawing.Point(9, 53);
            this.circularSettings.Name = "circularSettings";
            this.circularSettings.Size = new System.Drawing.Size(301, 128);
            this.circularSettings.TabIndex = 2;
            // 
            // symmetricSettings
            // 
            this.symmetricSettings.Location = new System.Drawing.Point(-20, 19);
            this.symmetricSettings.Name = "symmetricSettings";
            this.symmetricSettings.Size = new System.Drawing.Size(301, 41);
            this.symmetricSettings.TabIndex = 3;
            // 
            // LayoutSettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxOptions);
            this.Controls.Add(this.tableMutualPropertiesPanel);
            this.Controls.Add(this.panel1);
            this.Name = "LayoutSettingsControl";
            this.Size = new System.Drawing.Size(313, 314);
            this.groupBoxLinksRouting.ResumeLayout(false);
            this.groupBoxLinksRouting.PerformLayout();
            this.groupBoxQuality.ResumeLayout(false);
            this.groupBoxQuality.PerformLayout();
            this.tableMutualPropertiesPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox groupBoxLinksRouting;
        private Label label1;
        private RadioButton radioButtonPolylineRouting;
        private RadioButton radioButtonOrthogonalRouting;
        private RadioButton radioButtonStraightLinesRouting;
        private RadioButton radioButtonNoRouting;
        private CheckBox checkBoxSpreadLinks;
        private GroupBox groupBoxQuality;
        private RadioButton radioButtonProof;
        private RadioButton radioButtonMedium;
        private RadioButton radioButtonDraft;
        private ComboBox comboBoxLayoutStyle;
        private TableLayoutPanel tableMutualPropertiesPanel;
        private Label label2;
        private Panel panel1;
        private GroupBox groupBoxOptions;
        private HierarchicalSettingsControl hierarchicalSettings;
        private OrthogonalSettingsControl orthogonalSettings;
        private CircularSettingsControl circularSettings;
        private SymmetricSettingsControl symmetricSettings;
    }
}
