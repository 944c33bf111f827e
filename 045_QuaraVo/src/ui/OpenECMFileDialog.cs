using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaraVo.ui
{
    /// <summary>
    /// Asks how a project file kept in a document system is opened: checked out for editing, or
    /// as a read-only copy. Cancel opens nothing.
    /// </summary>
    public class OpenECMFileDialog : Form
    {
        private readonly RadioButton _radioEdit = new RadioButton();
        private readonly RadioButton _radioView = new RadioButton();

        public OpenECMFileDialog(string filePath, string systemName)
        {
            string fileName = filePath == null ? "" : filePath.Substring(filePath.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            Text = string.Format("Solbetia adapter for {0}", systemName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 150);

            Label label = new Label { AutoSize = false, Location = new Point(12, 12), Size = new Size(396, 32),
                Text = string.Format("How do you want to open '{0}' from {1}?", fileName, systemName) };
            _radioEdit.Text = "Check out and edit";
            _radioEdit.Location = new Point(24, 48);
            _radioEdit.AutoSize = true;
            _radioEdit.Checked = true;
            _radioView.Text = "Open a read-only copy";
            _radioView.Location = new Point(24, 74);
            _radioView.AutoSize = true;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, 112) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 112) };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { label, _radioEdit, _radioView, ok, cancel });
        }

        /// <summary>
        /// True when the user chose to check the file out and edit it
        /// </summary>
        public bool OpenInEditMode
        {
            get { return _radioEdit.Checked; }
            set { _radioEdit.Checked = value; _radioView.Checked = !value; }
        }
    }
}
