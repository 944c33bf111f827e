using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace QuaraVo.ui.customizer
{
	public class InitWaitMsgForm : Form
	{
		private Label labelWaitMessage;
		private Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public InitWaitMsgForm(string waitMessage)
		{
			InitializeComponent();
			// Sets the wait cursor on the thread that creates this form, the thread that shows it.
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			labelWaitMessage.Text = waitMessage;
		}

		/// <summary>
		/// Minimizes the wait window, so it does not stay over a dialog opened after it.
		/// </summary>
		public void Minimize()
		{
			WindowState = FormWindowState.Minimized;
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			labelWaitMessage = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			SuspendLayout();
			// 
			// labelWaitMessage
			// 
			labelWaitMessage.AutoSize = true;
			labelWaitMessage.Location = new Point(12, 9);
			labelWaitMessage.Name = "labelWaitMessage";
			labelWaitMessage.Size = new Size(179, 13);
			labelWaitMessage.TabIndex = 0;
			labelWaitMessage.Text = "Retrieving data from salesforce.com.";
			labelWaitMessage.UseWaitCursor = true;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(12, 24);
			label2.Name = "label2";
			label2.Size = new Size(70, 13);
			label2.TabIndex = 1;
			label2.Text = "Please wait...";
			label2.UseWaitCursor = true;
			// 
			// InitWaitMsgForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(210, 54);
			ControlBox = false;
			Controls.Add(label2);
			Controls.Add(labelWaitMessage);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "InitWaitMsgForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Initializing";
			UseWaitCursor = true;
			ResumeLayout(false);
			PerformLayout();

		}

		#endregion
	}
}
