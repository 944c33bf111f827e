namespace SharePointConnectorDesktopUtils.ui.customizer
{
    partial class AutomaticPublishLocationSummaryUserControl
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
            this.labelUploadPathValue = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelVersionTypeValue = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelLibraryValue = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelUploadPathValue
            // 
            this.labelUploadPathValue.AutoSize = true;
            this.labelUploadPathValue.Location = new System.Drawing.Point(91, 60);
            this.labelUploadPathValue.Name = "labelUploadPathValue";
            this.labelUploadPathValue.Size = new System.Drawing.Size(69, 13);
            this.labelUploadPathValue.TabIndex = 36;
            this.labelUploadPathValue.Text = "Upload Path:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(-1, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 35;
            this.label4.Text = "Upload Path:";
            // 
            // labelVersionTypeValue
            // 
            this.labelVersionTypeValue.AutoSize = true;
            this.labelVersionTypeValue.Location = new System.Drawing.Point(91, 42);
            this.labelVersionTypeValue.Name = "labelVersionTypeValue";
            this.labelVersionTypeValue.Size = new System.Drawing.Size(72, 13);
            this.labelVersionTypeValue.TabIndex = 34;
            this.labelVersionTypeValue.Text = "Version Type:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-1, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 33;
            this.label3.Text = "Version Type:";
            // 
            // labelLibraryValue
            // 
            this.labelLibraryValue.AutoSize = true;
            this.labelLibraryValue.Location = new System.Drawing.Point(91, 24);
            this.labelLibraryValue.Name = "labelLibraryValue";
            this.labelLibraryValue.Size = new System.Drawing.Size(41, 13);
            this.labelLibraryValue.TabIndex = 32;
            this.labelLibraryValue.Text = "Library:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-1, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 31;
            this.label2.Text = "Library:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(91, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 38;
            this.label1.Text = "Automatic.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(-1, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 37;
            this.label5.Text = "Mode:";
            // 
            // AutomaticPublishLocationSummaryUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelUploadPathValue);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelVersionTypeValue);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelLibraryValue);
            this.Controls.Add(this.label2);
            this.Name = "AutomaticPublishLocationSummaryUserControl";
            this.Size = new System.Drawing.Size(449, 82);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label labelUploadPathValue;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.Label labelVersionTypeValue;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label labelLibraryValue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
    }
}
