namespace SalesforceConnectorDesktopUtils.Customizer
{
    partial class AmazonS3UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxAccessKey = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSecretKey = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxBucketName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Access Key:";
            // 
            // textBoxAccessKey
            // 
            this.textBoxAccessKey.Location = new System.Drawing.Point(134, 0);
            this.textBoxAccessKey.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.textBoxAccessKey.Name = "textBoxAccessKey";
            this.textBoxAccessKey.Size = new System.Drawing.Size(327, 20);
            this.textBoxAccessKey.TabIndex = 9;
            this.textBoxAccessKey.TextChanged += new System.EventHandler(this.textBoxAccessKey_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Secret Key:";
            // 
            // textBoxSecretKey
            // 
            this.textBoxSecretKey.Location = new System.Drawing.Point(134, 23);
            this.textBoxSecretKey.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.textBoxSecretKey.Name = "textBoxSecretKey";
            this.textBoxSecretKey.Size = new System.Drawing.Size(327, 20);
            this.textBoxSecretKey.TabIndex = 10;
            this.textBoxSecretKey.TextChanged += new System.EventHandler(this.textBoxSecretKey_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Bucket Name:";
            // 
            // textBoxBucketName
            // 
            this.textBoxBucketName.Location = new System.Drawing.Point(134, 46);
            this.textBoxBucketName.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.textBoxBucketName.Name = "textBoxBucketName";
            this.textBoxBucketName.Size = new System.Drawing.Size(327, 20);
            this.textBoxBucketName.TabIndex = 11;
            this.textBoxBucketName.TextChanged += new System.EventHandler(this.textBoxBucketName_TextChanged);
            // 
            // AmazonS3UserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxBucketName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxSecretKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxAccessKey);
            this.Controls.Add(this.label1);
            this.Name = "AmazonS3UserControl";
            this.Size = new System.Drawing.Size(539, 298);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxAccessKey;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxSecretKey;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxBucketName;
    }
}
