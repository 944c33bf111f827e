namespace SoldaLin
{
    partial class FillShapeControl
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
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxFillEffects = new System.Windows.Forms.ComboBox();
            this.panelFillEffect = new System.Windows.Forms.Panel();
            this.solidFillControl = new SoldaLin.SolidFillControl();
            this.patternControlPanel = new SoldaLin.PatternControlPanel();
            this.gradientControl = new SoldaLin.GradientControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.panelFillEffect.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Fill effects:";
            // 
            // comboBoxFillEffects
            // 
            this.comboBoxFillEffects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFillEffects.FormattingEnabled = true;
            this.comboBoxFillEffects.Items.AddRange(new object[] {
            "Solid Fill",
            "Gradient",
            "Pattern"});
            this.comboBoxFillEffects.Location = new System.Drawing.Point(76, 3);
            this.comboBoxFillEffects.Name = "comboBoxFillEffects";
            this.comboBoxFillEffects.Size = new System.Drawing.Size(103, 21);
            this.comboBoxFillEffects.TabIndex = 11;
            this.comboBoxFillEffects.SelectedIndexChanged += new System.EventHandler(this.comboBoxFillEffects_SelectedIndexChanged);
            // 
            // panelFillEffect
            // 
            this.panelFillEffect.Controls.Add(this.solidFillControl);
            this.panelFillEffect.Controls.Add(this.patternControlPanel);
            this.panelFillEffect.Controls.Add(this.gradientControl);
            this.panelFillEffect.Location = new System.Drawing.Point(3, 30);
            this.panelFillEffect.Name = "panelFillEffect";
            this.panelFillEffect.Size = new System.Drawing.Size(341, 203);
            this.panelFillEffect.TabIndex = 13;
            // 
            // solidFillControl
            // 
            this.solidFillControl.FillColor = System.Drawing.Color.Transparent;
            this.solidFillControl.Location = new System.Drawing.Point(99, 58);
            this.solidFillControl.Name = "solidFillControl";
            this.solidFillControl.Size = new System.Drawing.Size(245, 109);
            this.solidFillControl.TabIndex = 2;
            // 
            // patternControlPanel
            // 
            this.patternControlPanel.BGroundColor = System.Drawing.Color.Black;
            this.patternControlPanel.FGroundColor = System.Drawing.Color.White;
            this.patternControlPanel.Location = new System.Drawing.Point(57, 58);
            this.patternControlPanel.MaximumSize = new System.Drawing.Size(717, 508);
            this.patternControlPanel.MinimumSize = new System.Drawing.Size(341, 203);
            this.patternControlPanel.Name = "patternControlPanel";
            this.patternControlPanel.PatternIndex = -1;
            this.patternControlPanel.Size = new System.Drawing.Size(341, 203);
            this.patternControlPanel.TabIndex = 1;
            // 
            // gradientControl
            // 
            this.gradientControl.GradientColor_1 = System.Drawing.Color.White;
            this.gradientControl.GradientColor_2 = System.Drawing.Color.Black;
            this.gradientControl.GradientShadingStyle = SoldaLin.ShadingStyles.Horizontal;
            this.gradientControl.Location = new System.Drawing.Point(3, 3);
            this.gradientControl.MaximumSize = new System.Drawing.Size(900, 600);
            this.gradientControl.MinimumSize = new System.Drawing.Size(303, 203);
            this.gradientControl.Name = "gradientControl";
            this.gradientControl.Size = new System.Drawing.Size(303, 203);
            this.gradientControl.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBoxPreview);
            this.groupBox1.Location = new System.Drawing.Point(350, 110);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(110, 123);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Preview";
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.BackColor = System.Drawing.Color.White;
            this.pictureBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxPreview.InitialImage = null;
            this.pictureBoxPreview.Location = new System.Drawing.Point(3, 16);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(104, 104);
            this.pictureBoxPreview.TabIndex = 7;
            this.pictureBoxPreview.TabStop = false;
            this.pictureBoxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPreview_Paint);
            // 
            // FillShapeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panelFillEffect);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxFillEffects);
            this.Name = "FillShapeControl";
            this.Size = new System.Drawing.Size(472, 258);
            this.panelFillEffect.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxFillEffects;
        private System.Windows.Forms.Panel panelFillEffect;
        private SoldaLin.PatternControlPanel patternControlPanel;
        private SoldaLin.GradientControl gradientControl;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private SoldaLin.SolidFillControl solidFillControl;

    }
}
