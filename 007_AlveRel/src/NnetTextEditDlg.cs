/*
 * Holds the given text, with null turned into an empty string, and shows it in a box that is
 * editable or read-only. In read-only mode Cancel is hidden. TextVal then picks the edited text or
 * the original, depending on how the dialog closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRel
{
    /// <summary>
    /// The dialog a large text field opens in: the whole text in a box of several lines, with OK
    /// and Cancel. Read-only shows the text only. TextVal is the text after the dialog: the edited
    /// one after OK, the one given otherwise.
    /// </summary>
    public class NnetTextEditDlg : Form
    {
        private readonly string m_strOriginal;
        private TextBox m_textBox;
        private Button m_okButton;
        private Button m_cancelButton;

        public NnetTextEditDlg(string text, bool readOnly)
        {
            m_strOriginal = text ?? "";
            InitializeComponent();
            m_textBox.Text = m_strOriginal;
            m_textBox.ReadOnly = readOnly;
            m_cancelButton.Visible = !readOnly;
        }

        public string TextVal
        {
            // Any close other than OK, and any read-only use, returns the text captured at
            // construction, so edits made before cancelling are dropped.
            get { return DialogResult == DialogResult.OK && !m_textBox.ReadOnly ? m_textBox.Text : m_strOriginal; }
        }

        private void InitializeComponent()
        {
            m_textBox = new TextBox();
            m_okButton = new Button();
            m_cancelButton = new Button();
            SuspendLayout();
            m_textBox.Multiline = true;
            m_textBox.ScrollBars = ScrollBars.Vertical;
            m_textBox.AcceptsReturn = true;
            m_textBox.Location = new Point(12, 12);
            m_textBox.Size = new Size(416, 200);
            m_textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_textBox.TabIndex = 0;
            m_okButton.Text = "OK";
            m_okButton.DialogResult = DialogResult.OK;
            m_okButton.Location = new Point(272, 222);
            m_okButton.Size = new Size(75, 23);
            m_okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_okButton.TabIndex = 1;
            m_cancelButton.Text = "Cancel";
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.Location = new Point(353, 222);
            m_cancelButton.Size = new Size(75, 23);
            m_cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_cancelButton.TabIndex = 2;
            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;
            ClientSize = new Size(440, 257);
            Controls.Add(m_textBox);
            Controls.Add(m_okButton);
            Controls.Add(m_cancelButton);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "NnetTextEditDlg";
            Text = "Text";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
