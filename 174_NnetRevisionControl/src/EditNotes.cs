/*
 * Shows a fixed-size dialog with a revision's version, date and user as read-only labels and its
 * label and notes as editable text boxes. The constructor builds the whole layout, and the caller
 * reads the edited text back through Comment and Label. OK and Cancel close the form with their
 * DialogResult, and Enter and Escape press them through AcceptButton and CancelButton.
 */
using System.Windows.Forms;

namespace NnetRevisionControl
{
	/// <summary>
	/// Edits a revision's notes (comment) and label; version, date and user are shown read-only.
	/// The caller reads Comment and Label after OK.
	/// </summary>
	public class EditNotes : Form
	{
		private readonly TextBox txtLabel = new TextBox();
		private readonly TextBox txtComment = new TextBox();

		public EditNotes(string version, string date, string user, string label, string comment)
		{
			Text = "Edit Notes";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(400, 260);

			// Six rows: the five caption and value pairs fill rows 0 to 4, and row 5 holds the
			// buttons across both columns. The first column is a fixed 80 pixels for the captions.
			var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 6, Padding = new Padding(8) };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			AddRow(layout, "Version:", new Label { Text = version, AutoSize = true });
			AddRow(layout, "Date:", new Label { Text = date, AutoSize = true });
			AddRow(layout, "User:", new Label { Text = user, AutoSize = true });
			txtLabel.Text = label;
			txtLabel.Dock = DockStyle.Fill;
			AddRow(layout, "Label:", txtLabel);
			txtComment.Text = comment;
			txtComment.Multiline = true;
			txtComment.Height = 80;
			txtComment.Dock = DockStyle.Fill;
			AddRow(layout, "Notes:", txtComment);

			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			// With right-to-left flow, the first control added sits at the right edge, so Cancel
			// ends up to the right of OK.
			var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			layout.Controls.Add(buttons, 0, 5);
			layout.SetColumnSpan(buttons, 2);
			Controls.Add(layout);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public string Comment => txtComment.Text;

		public string Label => txtLabel.Text;

		/// <summary>
		/// The table places each added control in the next free cell, so captions land in column 0
		/// and values in column 1.
		/// </summary>
		private static void AddRow(TableLayoutPanel layout, string caption, Control value)
		{
			layout.Controls.Add(new System.Windows.Forms.Label { Text = caption, AutoSize = true });
			layout.Controls.Add(value);
		}
	}
}
