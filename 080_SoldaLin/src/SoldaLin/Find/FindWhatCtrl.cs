/*
 * An editable combo for the search text. Every text change raises FindTextChanged. Enter raises
 * FindWhatEnterKeyDown and is consumed, but only while that event has a listener.
 */
using System;
using System.Windows.Forms;

namespace SoldaLin.Find
{
    /// <summary>
    /// The "Find what" box of the find panels: an editable combo that keeps the recent search texts.
    /// Its text changes raise FindTextChanged and Enter raises FindWhatEnterKeyDown.
    /// </summary>
    public class FindWhatCtrl : UserControl
    {
        private Label labelFindWhat;
        public ComboBox comboBoxFindWhat;

        public event FindWhatTextChangedEventHandler FindTextChanged;
        public event FindWhatEnterKeyDownEventHandler FindWhatEnterKeyDown;

        public FindWhatCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the list of recent texts when the find panel slides in.
        /// </summary>
        public void HideControls()
        {
            // The list is closed only when it is open.
            if (comboBoxFindWhat.DroppedDown)
                comboBoxFindWhat.DroppedDown = false;
        }

        private void comboBoxFindWhat_TextChanged(object sender, EventArgs e)
        {
            if (FindTextChanged != null)
                FindTextChanged(this, EventArgs.Empty);
        }

        private void comboBoxFindWhat_KeyDown(object sender, KeyEventArgs e)
        {
            // With no listener, Enter passes through untouched. With one, SuppressKeyPress also
            // stops the KeyPress for that key.
            if (e.KeyCode == Keys.Enter && FindWhatEnterKeyDown != null)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                FindWhatEnterKeyDown(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            this.labelFindWhat = new System.Windows.Forms.Label();
            this.comboBoxFindWhat = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelFindWhat
            // 
            this.labelFindWhat.AutoSize = true;
            this.labelFindWhat.Location = new System.Drawing.Point(0, 3);
            this.labelFindWhat.Name = "labelFindWhat";
            this.labelFindWhat.Size = new System.Drawing.Size(56, 13);
            this.labelFindWhat.TabIndex = 0;
            this.labelFindWhat.Text = "Find what:";
            // 
            // comboBoxFindWhat
            // 
            this.comboBoxFindWhat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFindWhat.FormattingEnabled = true;
            this.comboBoxFindWhat.Location = new System.Drawing.Point(3, 22);
            this.comboBoxFindWhat.Name = "comboBoxFindWhat";
            this.comboBoxFindWhat.Size = new System.Drawing.Size(232, 21);
            this.comboBoxFindWhat.TabIndex = 1;
            this.comboBoxFindWhat.TextChanged += new System.EventHandler(this.comboBoxFindWhat_TextChanged);
            this.comboBoxFindWhat.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxFindWhat_KeyDown);
            // 
            // FindWhatCtrl
            // 
            this.Controls.Add(this.comboBoxFindWhat);
            this.Controls.Add(this.labelFindWhat);
            this.Name = "FindWhatCtrl";
            this.Size = new System.Drawing.Size(238, 49);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
