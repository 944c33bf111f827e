/*
 * Shows the given comment text in a read-only, multiline text box that fills a fixed-size dialog
 * centred on its parent. The public constructor runs the designer layout first and then sets the
 * text. It then moves the caret to the start; because HideSelection is off, this keeps any text
 * from showing as highlighted.
 */
using System.Windows.Forms;
using System.Drawing;

namespace NnetRevisionControl
{
	/// <summary>
	/// Summary description for AccumulatedComments.
	/// </summary>
	public class AccumulatedComments : System.Windows.Forms.Form
	{
		private TextBox Comments;
		private System.ComponentModel.IContainer components;

		private AccumulatedComments()
		{
			InitializeComponent();
		}

		public AccumulatedComments(string comments): this()
		{
			InitializeForm(comments);
		}

		private void InitializeForm(string comments)
		{
			Comments.Text = comments;
			Comments.Select(0,0);
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.Comments = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // Comments
            // 
            this.Comments.BackColor = System.Drawing.SystemColors.Control;
            this.Comments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Comments.HideSelection = false;
            this.Comments.Location = new System.Drawing.Point(0, 0);
            this.Comments.Multiline = true;
            this.Comments.Name = "Comments";
            this.Comments.ReadOnly = true;
            this.Comments.Size = new System.Drawing.Size(348, 342);
            this.Comments.TabIndex = 2;
            // 
            // AccumulatedComments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(348, 342);
            this.Controls.Add(this.Comments);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccumulatedComments";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Accumulated Comments";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion

	}
}
