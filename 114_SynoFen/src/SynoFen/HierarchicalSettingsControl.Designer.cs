namespace SynoFen
{
    partial class HierarchicalSettingsControl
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
            System.Windows.Forms.Label labelMax;
            System.Windows.Forms.Label labelMin;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HierarchicalSettingsControl));
	    	this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonDirectionRightToLeft = new System.Windows.Forms.RadioButton();
            this.radioButtonDirectionLeftToRight = new System.Windows.Forms.RadioButton();
            this.radioButtonDirectionBottomToTop = new System.Windows.Forms.RadioButton();
            this.radioButtonDirectionTopToBottom = new System.Windows.Forms.RadioButton();
            this.panelAlignVertical = new System.Windows.Forms.Panel();
            this.radioButtonAlignTop = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignVerticalCenter = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignBottom = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignRight = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignHorizontalCenter = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignLeft = new System.Windows.Forms.RadioButton();
            this.panelAlignHorizontal = new System.Windows.Forms.Panel();
            this.infoPictureControlVert = new SynoFen.InfoPictureControl();
            this.infoPictureControlHorz = new SynoFen.InfoPictureControl();
            this.hScrollBarNodesConstVertSpacing = new SynoFen.HScrollBarEx();
            this.hScrollBarNodesConstHorzSpacing = new SynoFen.HScrollBarEx();
            labelMax = new System.Windows.Forms.Label();
            labelMin = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panelAlignVertical.SuspendLayout();
            this.panelAlignHorizontal.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMax
            // 
            labelMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            labelMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelMax.Location = new System.Drawing.Point(271, 0);
            labelMax.Name = "labelMax";
            labelMax.Size = new System.Drawing.Size(28, 18);
            labelMax.TabIndex = 3;
            labelMax.Text = "Max";
            // 
            // labelMin
            // 
            labelMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            labelMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelMin.Location = new System.Drawing.Point(147, 0);
            labelMin.Name = "labelMin";
            labelMin.Size = new System.Drawing.Size(26, 18);
            labelMin.TabIndex = 2;
            labelMin.Text = "Min";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(124, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Horizontal node spacing:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Vertical node spacing:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Orientation:";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(141, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Alignment:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonDirectionRightToLeft);
            this.panel1.Controls.Add(this.radioButtonDirectionLeftToRight);
            this.panel1.Controls.Add(this.radioButtonDirectionBottomToTop);
            this.panel1.Controls.Add(this.radioButtonDirectionTopToBottom);
            this.panel1.Location = new System.Drawing.Point(66, 67);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(63, 61);
            this.panel1.TabIndex = 9;
            // 
            // radioButtonDirectionRightToLeft
            // 
            this.radioButtonDirectionRightToLeft.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonDirectionRightToLeft.FlatAppearance.BorderColor = System.Drawing.Color.MediumSeaGreen;
            this.radioButtonDirectionRightToLeft.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionRightToLeft.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionRightToLeft.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionRightToLeft.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonDirectionRightToLeft.Image")));
            this.radioButtonDirectionRightToLeft.Location = new System.Drawing.Point(6, 34);
            this.radioButtonDirectionRightToLeft.Name = "radioButtonDirectionRightToLeft";
            this.radioButtonDirectionRightToLeft.Size = new System.Drawing.Size(24, 24);
            this.radioButtonDirectionRightToLeft.TabIndex = 2;
            this.radioButtonDirectionRightToLeft.TabStop = true;
            this.radioButtonDirectionRightToLeft.UseVisualStyleBackColor = true;
            this.radioButtonDirectionRightToLeft.CheckedChanged += new System.EventHandler(this.radioButtonDirectionRightToLeft_CheckedChanged);
            // 
            // radioButtonDirectionLeftToRight
            // 
            this.radioButtonDirectionLeftToRight.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonDirectionLeftToRight.FlatAppearance.BorderColor = System.Drawing.Color.MediumSeaGreen;
            this.radioButtonDirectionLeftToRight.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionLeftToRight.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionLeftToRight.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionLeftToRight.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonDirectionLeftToRight.Image")));
            this.radioButtonDirectionLeftToRight.Location = new System.Drawing.Point(36, 34);
            this.radioButtonDirectionLeftToRight.Name = "radioButtonDirectionLeftToRight";
            this.radioButtonDirectionLeftToRight.Size = new System.Drawing.Size(24, 24);
            this.radioButtonDirectionLeftToRight.TabIndex = 3;
            this.radioButtonDirectionLeftToRight.TabStop = true;
            this.radioButtonDirectionLeftToRight.UseVisualStyleBackColor = true;
            this.radioButtonDirectionLeftToRight.CheckedChanged += new System.EventHandler(this.radioButtonDirectionLeftToRight_CheckedChanged);
            // 
            // radioButtonDirectionBottomToTop
            // 
            this.radioButtonDirectionBottomToTop.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonDirectionBottomToTop.FlatAppearance.BorderColor = System.Drawing.Color.MediumSeaGreen;
            this.radioButtonDirectionBottomToTop.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionBottomToTop.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionBottomToTop.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionBottomToTop.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonDirectionBottomToTop.Image")));
            this.radioButtonDirectionBottomToTop.Location = new System.Drawing.Point(36, 4);
            this.radioButtonDirectionBottomToTop.Name = "radioButtonDirectionBottomToTop";
            this.radioButtonDirectionBottomToTop.Size = new System.Drawing.Size(24, 24);
            this.radioButtonDirectionBottomToTop.TabIndex = 1;
            this.radioButtonDirectionBottomToTop.TabStop = true;
            this.radioButtonDirectionBottomToTop.UseVisualStyleBackColor = true;
            this.radioButtonDirectionBottomToTop.CheckedChanged += new System.EventHandler(this.radioButtonDirectionBottomToTop_CheckedChanged);
            // 
            // radioButtonDirectionTopToBottom
            // 
            this.radioButtonDirectionTopToBottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonDirectionTopToBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radioButtonDirectionTopToBottom.FlatAppearance.BorderColor = System.Drawing.Color.MediumSeaGreen;
            this.radioButtonDirectionTopToBottom.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionTopToBottom.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionTopToBottom.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonDirectionTopToBottom.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonDirectionTopToBottom.Image")));
            this.radioButtonDirectionTopToBottom.Location = new System.Drawing.Point(6, 4);
            this.radioButtonDirectionTopToBottom.Name = "radioButtonDirectionTopToBottom";
            this.radioButtonDirectionTopToBottom.Size = new System.Drawing.Size(24, 24);
            this.radioButtonDirectionTopToBottom.TabIndex = 0;
            this.radioButtonDirectionTopToBottom.TabStop = true;
            this.radioButtonDirectionTopToBottom.UseVisualStyleBackColor = true;
            this.radioButtonDirectionTopToBottom.CheckedChanged += new System.EventHandler(this.radioButtonDirectionTopToBottom_CheckedChanged);
            // 
            // panelAlignVertical
            // 
            this.panelAlignVertical.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAlignVertical.Controls.Add(this.radioButtonAlignTop);
            this.panelAlignVertical.Controls.Add(this.radioButtonAlignVerticalCenter);
            this.panelAlignVertical.Controls.Add(this.radioButtonAlignBottom);
            this.panelAlignVertical.Location = new System.Drawing.Point(196, 67);
            this.panelAlignVertical.Name = "panelAlignVertical";
            this.panelAlignVertical.Size = new System.Drawing.Size(99, 28);
            this.panelAlignVertical.TabIndex = 11;
            // 
            // radioButtonAlignTop
            // 
            this.radioButtonAlignTop.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonAlignTop.FlatAppearance.BorderColor = System.Drawing.Color.MediumSeaGreen;
            this.radioButtonAlignTop.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignTop.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignTop.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignTop.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAlignTop.Image")));
            this.radioButtonAlignTop.Location = new System.Drawing.Point(9, 4);
            this.radioButtonAlignTop.Name = "radioButtonAlignTop";
            this.radioButtonAlignTop.Size = new System.Drawing.Size(24, 24);
            this.radioButtonAlignTop.TabIndex = 0;
            this.radioButtonAlignTop.TabStop = true;
            this.radioButtonAlignTop.UseVisualStyleBackColor = true;
            this.radioButtonAlignTop.CheckedChanged += new System.EventHandler(this.radioButtonAlignTop_CheckedChanged);
            this.radioButtonAlignTop.EnabledChanged += new System.EventHandler(this.radioButtonAlignTop_EnabledChanged);
            // 
            // radioButtonAlignVerticalCenter
            // 
            this.radioButtonAlignVerticalCenter.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonAlignVerticalCenter.FlatAppearance.BorderColor = System.Drawing.Color.MediumSeaGreen;
            this.radioButtonAlignVerticalCenter.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignVerticalCenter.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignVerticalCenter.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignVerticalCenter.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAlignVerticalCenter.Image")));
            this.radioButtonAlignVerticalCenter.Location = new System.Drawing.Point(39, 4);
            this.radioButtonAlignVerticalCenter.Name = "radioButtonAlignVerticalCenter";
            this.radioButtonAlignVerticalCenter.Size = new System.Drawing.Size(24, 24);
            this.radioButtonAlignVerticalCenter.TabIndex = 1;
            this.radioButtonAlignVerticalCenter.TabStop = true;
            this.radioButtonAlignVerticalCenter.UseVisualStyleBackColor = true;
            this.radioButtonAlignVerticalCenter.CheckedChanged += new System.EventHandler(this.radioButtonAlignVerticalCenter_CheckedChanged);
            this.radioButtonAlignVerticalCenter.EnabledChanged += new System.EventHandler(this.radioButtonAlignVerticalCenter_EnabledChanged);
            // 
            // radioButtonAlignBottom
            // 
            this.radioButtonAlignBottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonAlignBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.radioButtonAlignBottom.FlatAppearance.BorderColor = System.Drawing.Color.MediumSeaGreen;
            this.radioButtonAlignBottom.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignBottom.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignBottom.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignBottom.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAlignBottom.Image")));
            this.radioButtonAlignBottom.Location = new System.Drawing.Point(70, 4);
            this.radioButtonAlignBottom.Name = "radioButtonAlignBottom";
            this.radioButtonAlignBottom.Size = new System.Drawing.Size(24, 24);
            this.radioButtonAlignBottom.TabIndex = 2;
            this.radioButtonAlignBottom.TabStop = true;
            this.radioButtonAlignBottom.UseVisualStyleBackColor = true;
            this.radioButtonAlignBottom.CheckedChanged += new System.EventHandler(this.radioButtonAlignBottom_CheckedChanged);
            this.radioButtonAlignBottom.EnabledChanged += new System.EventHandler(this.radioButtonAlignBottom_EnabledChanged);
            // 
            // radioButtonAlignRight
            // 
            this.radioButtonAlignRight.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonAlignRight.FlatAppearance.BorderColor = System.Drawing.Color.MediumSeaGreen;
            this.radioButtonAlignRight.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignRight.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignRight.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignRight.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAlignRight.Image")));
            this.radioButtonAlignRight.Location = new System.Drawing.Point(70, 1);
            this.radioButtonAlignRight.Name = "radioButtonAlignRight";
            this.radioButtonAlignRight.Size = new System.Drawing.Size(24, 24);
            this.radioButtonAlignRight.TabIndex = 2;
            this.radioButtonAlignRight.TabStop = true;
            this.radioButtonAlignRight.UseVisualStyleBackColor = true;
            this.radioButtonAlignRight.CheckedChanged += new System.EventHandler(this.radioButtonAlignRight_CheckedChanged);
            this.radioButtonAlignRight.EnabledChanged += new System.EventHandler(this.radioButtonAlignRight_EnabledChanged);
            // 
            // radioButtonAlignHorizontalCenter
            // 
            this.radioButtonAlignHorizontalCenter.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonAlignHorizontalCenter.FlatAppearance.BorderColor = System.Drawing.Color.MediumSeaGreen;
            this.radioButtonAlignHorizontalCenter.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignHorizontalCenter.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignHorizontalCenter.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignHorizontalCenter.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAlignHorizontalCenter.Image")));
            this.radioButtonAlignHorizontalCenter.Location = new System.Drawing.Point(39, 1);
            this.radioButtonAlignHorizontalCenter.Name = "radioButtonAlignHorizontalCenter";
            this.radioButtonAlignHorizontalCenter.Size = new System.Drawing.Size(24, 24);
            this.radioButtonAlignHorizontalCenter.TabIndex = 1;
            this.radioButtonAlignHorizontalCenter.TabStop = true;
            this.radioButtonAlignHorizontalCenter.UseVisualStyleBackColor = true;
            this.radioButtonAlignHorizontalCenter.CheckedChanged += new System.EventHandler(this.radioButtonAlignHorizontalCenter_CheckedChanged);
            this.radioButtonAlignHorizontalCenter.EnabledChanged += new System.EventHandler(this.radioButtonAlignHorizontalCenter_EnabledChanged);
            // 
            // radioButtonAlignLeft
            // 
            this.radioButtonAlignLeft.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonAlignLeft.FlatAppearance.BorderColor = System.Drawing.Color.MediumSeaGreen;
            this.radioButtonAlignLeft.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignLeft.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignLeft.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.radioButtonAlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAlignLeft.Image")));
            this.radioButtonAlignLeft.Location = new System.Drawing.Point(9, 1);
            this.radioButtonAlignLeft.Name = "radioButtonAlignLeft";
            this.radioButtonAlignLeft.Size = new System.Drawing.Size(24, 24);
            this.radioButtonAlignLeft.TabIndex = 0;
            this.radioButtonAlignLeft.TabStop = true;
            this.radioButtonAlignLeft.UseVisualStyleBackColor = true;
            this.radioButtonAlignLeft.CheckedChanged += new System.EventHandler(this.radioButtonAlignLeft_CheckedChanged);
            this.radioButtonAlignLeft.EnabledChanged += new System.EventHandler(this.radioButtonAlignLeft_EnabledChanged);
            // 
            // panelAlignHorizontal
            // 
            this.panelAlignHorizontal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAlignHorizontal.Controls.Add(this.radioButtonAlignRight);
            this.panelAlignHorizontal.Controls.Add(this.radioButtonAlignLeft);
            this.panelAlignHorizontal.Controls.Add(this.radioButtonAlignHorizontalCenter);
            this.panelAlignHorizontal.Location = new System.Drawing.Point(196, 100);
            this.panelAlignHorizontal.Name = "panelAlignHorizontal";
            this.panelAlignHorizontal.Size = new System.Drawing.Size(99, 28);
            this.panelAlignHorizontal.TabIndex = 12;
            this.panelAlignHorizontal.EnabledChanged += new System.EventHandler(this.radioButtonDirectionTopToBottom_CheckedChanged);
            // 
            // infoPictureControlVert
            // 
            this.infoPictureControlVert.Location = new System.Drawing.Point(129, 42);
            this.infoPictureControlVert.Name = "infoPictureControlVert";
            this.infoPictureControlVert.Size = new System.Drawing.Size(17, 17);
            this.infoPictureControlVert.TabIndex = 6;
            // 
            // infoPictureControlHorz
            // 
            this.infoPictureControlHorz.Location = new System.Drawing.Point(129, 16);
            this.infoPictureControlHorz.Name = "infoPictureControlHorz";
            this.infoPictureControlHorz.Size = new System.Drawing.Size(17, 17);
            this.infoPictureControlHorz.TabIndex = 1;
            // 
            // hScrollBarNodesConstVertSpacing
            // 
            this.hScrollBarNodesConstVertSpacing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBarNodesConstVertSpacing.Location = new System.Drawing.Point(150, 42);
            this.hScrollBarNodesConstVertSpacing.Maximum = 200;
            this.hScrollBarNodesConstVertSpacing.Minimum = -75;
            this.hScrollBarNodesConstVertSpacing.Name = "hScrollBarNodesConstVertSpacing";
            this.hScrollBarNodesConstVertSpacing.Size = new System.Drawing.Size(145, 16);
            this.hScrollBarNodesConstVertSpacing.TabIndex = 7;
            this.hScrollBarNodesConstVertSpacing.ValueChanged += new System.EventHandler(this.hScrollBarNodesConstVertSpacing_ValueChanged);
            // 
            // hScrollBarNodesConstHorzSpacing
            // 
            this.hScrollBarNodesConstHorzSpacing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBarNodesConstHorzSpacing.Location = new System.Drawing.Point(150, 16);
            this.hScrollBarNodesConstHorzSpacing.Maximum = 200;
            this.hScrollBarNodesConstHorzSpacing.Minimum = -75;
            this.hScrollBarNodesConstHorzSpacing.Name = "hScrollBarNodesConstHorzSpacing";
            this.hScrollBarNodesConstHorzSpacing.Size = new System.Drawing.Size(145, 16);
            this.hScrollBarNodesConstHorzSpacing.TabIndex = 4;
            this.hScrollBarNodesConstHorzSpacing.ValueChanged += new System.EventHandler(this.hScrollBarNodesConstHorzSpacing_ValueChanged);
            // 
            // HierarchicalSettingsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.infoPictureControlVert);
            this.Controls.Add(this.infoPictureControlHorz);
            this.Controls.Add(this.panelAlignHorizontal);
            this.Controls.Add(this.panelAlignVertical);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.hScrollBarNodesConstVertSpacing);
            this.Controls.Add(this.hScrollBarNodesConstHorzSpacing);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(labelMax);
            this.Controls.Add(labelMin);
            this.Name = "HierarchicalSettingsControl";
            this.Size = new System.Drawing.Size(301, 132);
            this.Load += new System.EventHandler(this.HierarchicalSettingsControl_Load);
            this.panel1.ResumeLayout(false);
            this.panelAlignVertical.ResumeLayout(false);
            this.panelAlignHorizontal.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private HScrollBarEx hScrollBarNodesConstHorzSpacing;
        private HScrollBarEx hScrollBarNodesConstVertSpacing;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButtonDirectionTopToBottom;
        private System.Windows.Forms.RadioButton radioButtonDirectionRightToLeft;
        private System.Windows.Forms.RadioButton radioButtonDirectionLeftToRight;
        private System.Windows.Forms.RadioButton radioButtonDirectionBottomToTop;
        private System.Windows.Forms.Panel panelAlignVertical;
        private System.Windows.Forms.RadioButton radioButtonAlignRight;
        private System.Windows.Forms.RadioButton radioButtonAlignHorizontalCenter;
        private System.Windows.Forms.RadioButton radioButtonAlignLeft;
        private System.Windows.Forms.RadioButton radioButtonAlignTop;
        private System.Windows.Forms.RadioButton radioButtonAlignVerticalCenter;
        private System.Windows.Forms.RadioButton radioButtonAlignBottom;
        private System.Windows.Forms.Panel panelAlignHorizontal;
        private InfoPictureControl infoPictureControlHorz;
        private InfoPictureControl infoPictureControlVert;
    }
}
