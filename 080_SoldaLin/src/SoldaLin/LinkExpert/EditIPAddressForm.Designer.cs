namespace SoldaLin.LinkExpert
{
    partial class EditIPAddressForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private IPAddressTextBox textBoxAddress;
        private System.Windows.Forms.Label labelIPAddress;
        private System.Windows.Forms.TextBox textBoxPrefix;
        private System.Windows.Forms.Label labelIPVPrefix;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            buttonCancel = new System.Windows.Forms.Button();
            buttonOk = new System.Windows.Forms.Button();
            labelIPAddress = new System.Windows.Forms.Label();
            textBoxPrefix = new System.Windows.Forms.TextBox();
            labelIPVPrefix = new System.Windows.Forms.Label();
            textBoxAddress = new IPAddressTextBox();
            SuspendLayout();
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new System.Drawing.Point(199, 72);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // buttonOk
            // 
            buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonOk.Enabled = false;
            buttonOk.Location = new System.Drawing.Point(118, 72);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(75, 23);
            buttonOk.TabIndex = 3;
            buttonOk.Text = "Ok";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += buttonOk_Click;
            // 
            // labelIPAddress
            // 
            labelIPAddress.AutoSize = true;
            labelIPAddress.Location = new System.Drawing.Point(12, 18);
            labelIPAddress.Name = "labelIPAddress";
            labelIPAddress.Size = new System.Drawing.Size(61, 13);
            labelIPAddress.TabIndex = 4;
            labelIPAddress.Text = "IP Address:";
            // 
            // textBoxPrefix
            // 
            textBoxPrefix.Location = new System.Drawing.Point(242, 36);
            textBoxPrefix.Name = "textBoxPrefix";
            textBoxPrefix.Size = new System.Drawing.Size(32, 20);
            textBoxPrefix.TabIndex = 1;
            textBoxPrefix.TextChanged += textBoxPrefix_TextChanged;
            textBoxPrefix.KeyPress += textBoxPrefix_KeyPress;
            // 
            // labelIPVPrefix
            // 
            labelIPVPrefix.AutoSize = true;
            labelIPVPrefix.Location = new System.Drawing.Point(244, 18);
            labelIPVPrefix.Name = "labelIPVPrefix";
            labelIPVPrefix.Size = new System.Drawing.Size(36, 13);
            labelIPVPrefix.TabIndex = 5;
            labelIPVPrefix.Text = "Prefix:";
            // 
            // textBoxAddress
            // 
            textBoxAddress.Location = new System.Drawing.Point(12, 36);
            textBoxAddress.Name = "textBoxAddress";
            textBoxAddress.Size = new System.Drawing.Size(221, 20);
            textBoxAddress.TabIndex = 0;
            textBoxAddress.TextChanged += textBoxAddress_TextChanged;
            // 
            // EditIPAddressForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(284, 105);
            Controls.Add(labelIPVPrefix);
            Controls.Add(labelIPAddress);
            Controls.Add(textBoxPrefix);
            Controls.Add(textBoxAddress);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EditIPAddressForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "IP Address";
            Load += IPAddressForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
