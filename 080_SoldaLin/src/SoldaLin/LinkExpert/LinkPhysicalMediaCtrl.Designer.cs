namespace SoldaLin.LinkExpert
{
    partial class LinkPhysicalMediaCtrl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.textBoxMediaType = new System.Windows.Forms.TextBox();
            this.labelPhysicalMedia = new System.Windows.Forms.Label();
            this.labelLinkSpeed = new System.Windows.Forms.Label();
            this.labelCableType = new System.Windows.Forms.Label();
            this.labelMediaType = new System.Windows.Forms.Label();
            this.comboBoxPhysicalMedia = new System.Windows.Forms.ComboBox();
            this.comboBoxLinkSpeed = new System.Windows.Forms.ComboBox();
            this.comboBoxCableLenght = new System.Windows.Forms.ComboBox();
            this.comboBoxCableType = new System.Windows.Forms.ComboBox();
            this.labelCableLenght = new System.Windows.Forms.Label();
            this.labelSpeedUnit = new System.Windows.Forms.Label();
            this.labelLenghtUnit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxMediaType
            // 
            this.textBoxMediaType.Location = new System.Drawing.Point(8, 21);
            this.textBoxMediaType.Name = "textBoxMediaType";
            this.textBoxMediaType.ReadOnly = true;
            this.textBoxMediaType.Size = new System.Drawing.Size(107, 20);
            this.textBoxMediaType.TabIndex = 0;
            // 
            // labelPhysicalMedia
            // 
            this.labelPhysicalMedia.AutoSize = true;
            this.labelPhysicalMedia.Location = new System.Drawing.Point(125, 2);
            this.labelPhysicalMedia.Name = "labelPhysicalMedia";
            this.labelPhysicalMedia.Size = new System.Drawing.Size(81, 13);
            this.labelPhysicalMedia.TabIndex = 1;
            this.labelPhysicalMedia.Text = "Physical Media:";
            // 
            // labelLinkSpeed
            // 
            this.labelLinkSpeed.AutoSize = true;
            this.labelLinkSpeed.Location = new System.Drawing.Point(245, 0);
            this.labelLinkSpeed.Name = "labelLinkSpeed";
            this.labelLinkSpeed.Size = new System.Drawing.Size(64, 13);
            this.labelLinkSpeed.TabIndex = 1;
            this.labelLinkSpeed.Text = "Link Speed:";
            // 
            // labelCableType
            // 
            this.labelCableType.AutoSize = true;
            this.labelCableType.Location = new System.Drawing.Point(485, 0);
            this.labelCableType.Name = "labelCableType";
            this.labelCableType.Size = new System.Drawing.Size(64, 13);
            this.labelCableType.TabIndex = 1;
            this.labelCableType.Text = "Cable Type:";
            // 
            // labelMediaType
            // 
            this.labelMediaType.AutoSize = true;
            this.labelMediaType.Location = new System.Drawing.Point(5, 2);
            this.labelMediaType.Name = "labelMediaType";
            this.labelMediaType.Size = new System.Drawing.Size(66, 13);
            this.labelMediaType.TabIndex = 2;
            this.labelMediaType.Text = "Media Type:";
            // 
            // comboBoxPhysicalMedia
            // 
            this.comboBoxPhysicalMedia.FormattingEnabled = true;
            this.comboBoxPhysicalMedia.Location = new System.Drawing.Point(128, 20);
            this.comboBoxPhysicalMedia.Name = "comboBoxPhysicalMedia";
            this.comboBoxPhysicalMedia.Size = new System.Drawing.Size(107, 21);
            this.comboBoxPhysicalMedia.TabIndex = 3;
            // 
            // comboBoxLinkSpeed
            // 
            this.comboBoxLinkSpeed.FormattingEnabled = true;
            this.comboBoxLinkSpeed.Location = new System.Drawing.Point(248, 20);
            this.comboBoxLinkSpeed.Name = "comboBoxLinkSpeed";
            this.comboBoxLinkSpeed.Size = new System.Drawing.Size(107, 21);
            this.comboBoxLinkSpeed.TabIndex = 4;
            // 
            // comboBoxCableLenght
            // 
            this.comboBoxCableLenght.FormattingEnabled = true;
            this.comboBoxCableLenght.Location = new System.Drawing.Point(368, 20);
            this.comboBoxCableLenght.Name = "comboBoxCableLenght";
            this.comboBoxCableLenght.Size = new System.Drawing.Size(107, 21);
            this.comboBoxCableLenght.TabIndex = 4;
            // 
            // comboBoxCableType
            // 
            this.comboBoxCableType.FormattingEnabled = true;
            this.comboBoxCableType.Location = new System.Drawing.Point(488, 20);
            this.comboBoxCableType.Name = "comboBoxCableType";
            this.comboBoxCableType.Size = new System.Drawing.Size(107, 21);
            this.comboBoxCableType.TabIndex = 4;
            // 
            // labelCableLenght
            // 
            this.labelCableLenght.AutoSize = true;
            this.labelCableLenght.Location = new System.Drawing.Point(365, 0);
            this.labelCableLenght.Name = "labelCableLenght";
            this.labelCableLenght.Size = new System.Drawing.Size(73, 13);
            this.labelCableLenght.TabIndex = 1;
            this.labelCableLenght.Text = "Cable Lenght:";
            // 
            // labelSpeedUnit
            // 
            this.labelSpeedUnit.AutoSize = true;
            this.labelSpeedUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelSpeedUnit.Location = new System.Drawing.Point(434, 1);
            this.labelSpeedUnit.Name = "labelSpeedUnit";
            this.labelSpeedUnit.Size = new System.Drawing.Size(48, 12);
            this.labelSpeedUnit.TabIndex = 5;
            this.labelSpeedUnit.Text = "SpeedUnit";
            // 
            // labelLenghtUnit
            // 
            this.labelLenghtUnit.AutoSize = true;
            this.labelLenghtUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelLenghtUnit.Location = new System.Drawing.Point(308, 1);
            this.labelLenghtUnit.Name = "labelLenghtUnit";
            this.labelLenghtUnit.Size = new System.Drawing.Size(50, 12);
            this.labelLenghtUnit.TabIndex = 5;
            this.labelLenghtUnit.Text = "LenghtUnit";
            // 
            // LinkPhysicalMediaCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelLenghtUnit);
            this.Controls.Add(this.labelSpeedUnit);
            this.Controls.Add(this.comboBoxPhysicalMedia);
            this.Controls.Add(this.comboBoxCableType);
            this.Controls.Add(this.textBoxMediaType);
            this.Controls.Add(this.comboBoxCableLenght);
            this.Controls.Add(this.labelPhysicalMedia);
            this.Controls.Add(this.comboBoxLinkSpeed);
            this.Controls.Add(this.labelLinkSpeed);
            this.Controls.Add(this.labelCableLenght);
            this.Controls.Add(this.labelMediaType);
            this.Controls.Add(this.labelCableType);
            this.Enabled = false;
            this.Name = "LinkPhysicalMediaCtrl";
            this.Size = new System.Drawing.Size(603, 48);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxMediaType;
        private System.Windows.Forms.Label labelPhysicalMedia;
        private System.Windows.Forms.Label labelLinkSpeed;
        private System.Windows.Forms.Label labelCableType;
        private System.Windows.Forms.Label labelMediaType;
        private System.Windows.Forms.ComboBox comboBoxPhysicalMedia;
        private System.Windows.Forms.ComboBox comboBoxLinkSpeed;
        private System.Windows.Forms.ComboBox comboBoxCableLenght;
        private System.Windows.Forms.ComboBox comboBoxCableType;
        private System.Windows.Forms.Label labelCableLenght;
        private System.Windows.Forms.Label labelSpeedUnit;
        private System.Windows.Forms.Label labelLenghtUnit;
    }
}
