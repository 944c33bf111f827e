namespace SoldaLin
{
	partial class LanvoroLoginControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton radioButtonInternalUser;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.RadioButton radioButtonOEM;
		private System.Windows.Forms.Button buttonSubmit;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonSubmit = new System.Windows.Forms.Button();
			this.radioButtonInternalUser = new System.Windows.Forms.RadioButton();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.radioButtonOEM = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.buttonSubmit);
			this.groupBox1.Controls.Add(this.radioButtonInternalUser);
			this.groupBox1.Controls.Add(this.textBoxPassword);
			this.groupBox1.Controls.Add(this.radioButtonOEM);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(4, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(393, 101);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Lanvoro user type";
			// 
			// buttonSubmit
			// 
			this.buttonSubmit.Location = new System.Drawing.Point(271, 47);
			this.buttonSubmit.Name = "buttonSubmit";
			this.buttonSubmit.Size = new System.Drawing.Size(75, 23);
			this.buttonSubmit.TabIndex = 7;
			this.buttonSubmit.Text = "Apply";
			this.buttonSubmit.UseVisualStyleBackColor = true;
			this.buttonSubmit.Click += new System.EventHandler(this.buttonSubmit_Click);
			// 
			// radioButtonInternalUser
			// 
			this.radioButtonInternalUser.AutoSize = true;
			this.radioButtonInternalUser.Location = new System.Drawing.Point(9, 33);
			this.radioButtonInternalUser.Name = "radioButtonInternalUser";
			this.radioButtonInternalUser.Size = new System.Drawing.Size(83, 17);
			this.radioButtonInternalUser.TabIndex = 6;
			this.radioButtonInternalUser.TabStop = true;
			this.radioButtonInternalUser.Text = "Internal user";
			this.radioButtonInternalUser.UseVisualStyleBackColor = true;
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(98, 49);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new System.Drawing.Size(167, 20);
			this.textBoxPassword.TabIndex = 5;
			this.textBoxPassword.UseSystemPasswordChar = true;
			this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
			// 
			// radioButtonOEM
			// 
			this.radioButtonOEM.AutoSize = true;
			this.radioButtonOEM.Location = new System.Drawing.Point(9, 69);
			this.radioButtonOEM.Name = "radioButtonOEM";
			this.radioButtonOEM.Size = new System.Drawing.Size(72, 17);
			this.radioButtonOEM.TabIndex = 3;
			this.radioButtonOEM.TabStop = true;
			this.radioButtonOEM.Text = "OEM user";
			this.radioButtonOEM.UseVisualStyleBackColor = true;
			this.radioButtonOEM.CheckedChanged += new System.EventHandler(this.radioButtonOEM_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(36, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Password:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Select user type:";
			// 
			// LanvoroLoginControl
			// 
			this.Controls.Add(this.groupBox1);
			this.MinimumSize = new System.Drawing.Size(394, 205);
			this.Name = "LanvoroLoginControl";
			this.Size = new System.Drawing.Size(400, 216);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
