/*
 * Hosts a find-and-replace form that passes the user's search options to the grid control given to
 * its constructor. Each action handler checks that the find text is not empty, reads the case,
 * whole-word, direction and scope options, and calls the grid's Find, Replace or ReplaceAll
 * starting at the grid's ActiveCell. When the call returns false, a message box reports the
 * outcome. Enter and Escape in the text boxes reuse the button handlers. Closing the form clears
 * the grid's FindAndReplaceDialog reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRel
{
    public class NnetFindReplaceDialog : Form
    {
        /// <summary>
        /// The grid every search runs against. It is assigned once in the constructor and read on
        /// each button press and on close.
        /// </summary>
        private AlveRelControl m_GridControl;
        #region User Defined Functions and Events

        public NnetFindReplaceDialog(AlveRelControl gridControl)
        {
            // Creates the controls and wires the Click, KeyDown and FormClosed handlers before the
            // grid reference is stored.
            InitializeComponent();

            m_GridControl = gridControl;
        }

        /// <summary>
        /// Find Next rejects an empty search string with a prompt and never calls the grid in that
        /// case.
        /// </summary>
        private void FindNextButton_Click(object sender, EventArgs e)
        {
            if (this.FindWhatTextBox.Text.Length > 0)
            {
                // perform the search
                bool searchNextOnly = false;

                // Scope is chosen by comparing the combo's text exactly. Only "Current column"
                // restricts the search. "Whole table", or any text typed into the editable combo,
                // searches everything.
                if (this.SearchInComboBox.Text == "Current column")
                {
                    searchNextOnly = true;
                }

                // Down checked passes true. Up checked passes false, because the two radio buttons
                // share a group box and only one can be checked. A false result means no match was
                // found from the active cell.
                if (!m_GridControl.Find(m_GridControl.ActiveCell, this.FindWhatTextBox.Text, this.MatchWholeWordCheckBox.Checked, this.MatchCaseCheckBox.Checked,
                    this.SearchDownRadioButton.Checked, searchNextOnly))
                {
                    MessageBox.Show("Finished search, item not found.", "DesignXpert Information Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("Please Insert value in to the find text box.", "DesignXpert Information Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Replace follows the same checks as Find Next and also sends the Replace with text, which
        /// may be empty.
        /// </summary>
        private void ReplaceButton_Click(object sender, EventArgs e)
        {
            if (this.FindWhatTextBox.Text.Length > 0)
            { 
                // perform the search
                String description = null;
                bool searchNextOnly = false;

                if (this.SearchInComboBox.Text == "Current column")
                {
                    searchNextOnly = true;
                }

                // The grid fills description through the ref argument, and it is displayed only
                // when Replace returns false.
                if (!m_GridControl.Replace(m_GridControl.ActiveCell, this.FindWhatTextBox.Text, this.ReplaceWithTextBox.Text, this.MatchWholeWordCheckBox.Checked, this.MatchCaseCheckBox.Checked,
                    this.SearchDownRadioButton.Checked, searchNextOnly, ref description))
                {
                    MessageBox.Show(description, "DesignXpert Information Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("Please Insert value in to the find text box.", "DesignXpert Information Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Replace All uses the same option mapping as Replace, with ReplaceAll receiving the same
        /// arguments and description handling.
        /// </summary>
        private void ReplaceAllButton_Click(object sender, EventArgs e)
        {
            if (this.FindWhatTextBox.Text.Length > 0)
            {
                // perform the search
                String description = null;
                bool searchNextOnly = false;

                if (this.SearchInComboBox.Text == "Current column")
                {
                    searchNextOnly = true;
                }

                if (!m_GridControl.ReplaceAll(m_GridControl.ActiveCell, this.FindWhatTextBox.Text, this.ReplaceWithTextBox.Text, this.MatchWholeWordCheckBox.Checked, this.MatchCaseCheckBox.Checked,
                    this.SearchDownRadioButton.Checked, searchNextOnly, ref description))
                {
                    MessageBox.Show(description, "DesignXpert Information Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("Please Insert value in to the find text box.", "DesignXpert Information Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Shared by the Close button and the Escape handlers. Close raises FormClosed, so the grid
        /// reference is cleared on every close path.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// In the Replace with box, Enter performs a single replace instead of Find Next.
        /// </summary>
        private void ReplaceWithTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.ReplaceButton_Click(sender, e);
            }

            if (e.KeyCode == Keys.Escape)
            {
                this.CancelButton_Click(sender, e);
            }
        }

        /// <summary>
        /// In the Find what box, Enter runs Find Next, the same action as the form's AcceptButton.
        /// </summary>
        private void FindWhatTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.FindNextButton_Click(sender, e);
            }

            if (e.KeyCode == Keys.Escape)
            {
                this.CancelButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Drops the grid's reference to this form once it has closed.
        /// </summary>
        private void NnetFindReplaceDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
           m_GridControl.FindAndReplaceDialog = null;
        }

        #endregion User Defined Functions and Events

        #region Windows Forms code

        private System.ComponentModel.IContainer components;		
        private Label FindWhatLabel;
        private Label ReplaceWithLabel;
        private TextBox ReplaceWithTextBox;
        private CheckBox MatchCaseCheckBox;
        private CheckBox MatchWholeWordCheckBox;
        private Button FindNextButton;
        private Button ReplaceButton;
        private Button ReplaceAllButton;
        private Button CloseButton;
        private RadioButton SearchUpRadioButton;
        private RadioButton SearchDownRadioButton;
        private GroupBox SearchDirectionGroupBox;
        private ComboBox SearchInComboBox;
        private Label SearchLabel;
        private TextBox FindWhatTextBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The component container is disposed only during explicit disposal, not during
            // finalization.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.FindWhatLabel = new System.Windows.Forms.Label();
            this.ReplaceWithLabel = new System.Windows.Forms.Label();
            this.ReplaceWithTextBox = new System.Windows.Forms.TextBox();
            this.MatchCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.MatchWholeWordCheckBox = new System.Windows.Forms.CheckBox();
            this.FindNextButton = new System.Windows.Forms.Button();
            this.ReplaceButton = new System.Windows.Forms.Button();
            this.ReplaceAllButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SearchUpRadioButton = new System.Windows.Forms.RadioButton();
            this.SearchDownRadioButton = new System.Windows.Forms.RadioButton();
            this.SearchDirectionGroupBox = new System.Windows.Forms.GroupBox();
            this.SearchInComboBox = new System.Windows.Forms.ComboBox();
            this.SearchLabel = new System.Windows.Forms.Label();
            this.FindWhatTextBox = new System.Windows.Forms.TextBox();
            this.SearchDirectionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // FindWhatLabel
            // 
            this.FindWhatLabel.AutoSize = true;
            this.FindWhatLabel.Location = new System.Drawing.Point(12, 10);
            this.FindWhatLabel.Name = "FindWhatLabel";
            this.FindWhatLabel.Size = new System.Drawing.Size(56, 13);
            this.FindWhatLabel.TabIndex = 0;
            this.FindWhatLabel.Text = "Find what:";
            // 
            // ReplaceWithLabel
            // 
            this.ReplaceWithLabel.AutoSize = true;
            this.ReplaceWithLabel.Location = new System.Drawing.Point(12, 53);
            this.ReplaceWithLabel.Name = "ReplaceWithLabel";
            this.ReplaceWithLabel.Size = new System.Drawing.Size(72, 13);
            this.ReplaceWithLabel.TabIndex = 0;
            this.ReplaceWithLabel.Text = "Replace with:";
            // 
            // ReplaceWithTextBox
            // 
            this.ReplaceWithTextBox.AcceptsTab = true;
            this.ReplaceWithTextBox.Location = new System.Drawing.Point(14, 69);
            this.ReplaceWithTextBox.Name = "ReplaceWithTextBox";
            this.ReplaceWithTextBox.Size = new System.Drawing.Size(341, 20);
            this.ReplaceWithTextBox.TabIndex = 2;
            this.ReplaceWithTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReplaceWithTextBox_KeyDown);
            // 
            // MatchCaseCheckBox
            // 
            this.MatchCaseCheckBox.AutoSize = true;
            this.MatchCaseCheckBox.Location = new System.Drawing.Point(16, 124);
            this.MatchCaseCheckBox.Name = "MatchCaseCheckBox";
            this.MatchCaseCheckBox.Size = new System.Drawing.Size(82, 17);
            this.MatchCaseCheckBox.TabIndex = 4;
            this.MatchCaseCheckBox.Text = "&Match case";
            this.MatchCaseCheckBox.UseVisualStyleBackColor = true;
            // 
            // MatchWholeWordCheckBox
            // 
            this.MatchWholeWordCheckBox.AutoSize = true;
            this.MatchWholeWordCheckBox.Location = new System.Drawing.Point(104, 124);
            this.MatchWholeWordCheckBox.Name = "MatchWholeWordCheckBox";
            this.MatchWholeWordCheckBox.Size = new System.Drawing.Size(113, 17);
            this.MatchWholeWordCheckBox.TabIndex = 5;
            this.MatchWholeWordCheckBox.Text = "Match &whole word";
            this.MatchWholeWordCheckBox.UseVisualStyleBackColor = true;
            // 
            // FindNextButton
            // 
            this.FindNextButton.Location = new System.Drawing.Point(12, 152);
            this.FindNextButton.Name = "FindNextButton";
            this.FindNextButton.Size = new System.Drawing.Size(82, 23);
            this.FindNextButton.TabIndex = 8;
            this.FindNextButton.Text = "&Find Next";
            this.FindNextButton.UseVisualStyleBackColor = true;
            this.FindNextButton.Click += new System.EventHandler(this.FindNextButton_Click);
            // 
            // ReplaceButton
            // 
            this.ReplaceButton.Location = new System.Drawing.Point(100, 152);
            this.ReplaceButton.Name = "ReplaceButton";
            this.ReplaceButton.Size = new System.Drawing.Size(82, 23);
            this.ReplaceButton.TabIndex = 9;
            this.ReplaceButton.Text = "&Replace";
            this.ReplaceButton.UseVisualStyleBackColor = true;
            this.ReplaceButton.Click += new System.EventHandler(this.ReplaceButton_Click);
            // 
            // ReplaceAllButton
            // 
            this.ReplaceAllButton.Location = new System.Drawing.Point(188, 152);
            this.ReplaceAllButton.Name = "ReplaceAllButton";
            this.ReplaceAllButton.Size = new System.Drawing.Size(81, 23);
            this.ReplaceAllButton.TabIndex = 10;
            this.ReplaceAllButton.Text = "Replace &All";
            this.ReplaceAllButton.UseVisualStyleBackColor = true;
            this.ReplaceAllButton.Click += new System.EventHandler(this.ReplaceAllButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(275, 152);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(80, 23);
            this.CloseButton.TabIndex = 11;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // SearchUpRadioButton
            // 
            this.SearchUpRadioButton.AutoSize = true;
            this.SearchUpRadioButton.Location = new System.Drawing.Point(8, 17);
            this.SearchUpRadioButton.Name = "SearchUpRadioButton";
            this.SearchUpRadioButton.Size = new System.Drawing.Size(39, 17);
            this.SearchUpRadioButton.TabIndex = 6;
            this.SearchUpRadioButton.Text = "&Up";
            this.SearchUpRadioButton.UseVisualStyleBackColor = true;
            // 
            // SearchDownRadioButton
            // 
            this.SearchDownRadioButton.AutoSize = true;
            this.SearchDownRadioButton.Checked = true;
            this.SearchDownRadioButton.Location = new System.Drawing.Point(53, 17);
            this.SearchDownRadioButton.Name = "SearchDownRadioButton";
            this.SearchDownRadioButton.Size = new System.Drawing.Size(53, 17);
            this.SearchDownRadioButton.TabIndex = 7;
            this.SearchDownRadioButton.TabStop = true;
            this.SearchDownRadioButton.Text = "&Down";
            this.SearchDownRadioButton.UseVisualStyleBackColor = true;
            // 
            // SearchDirectionGroupBox
            // 
            this.SearchDirectionGroupBox.Controls.Add(this.SearchDownRadioButton);
            this.SearchDirectionGroupBox.Controls.Add(this.SearchUpRadioButton);
            this.SearchDirectionGroupBox.Location = new System.Drawing.Point(250, 97);
            this.SearchDirectionGroupBox.Name = "SearchDirectionGroupBox";
            this.SearchDirectionGroupBox.Size = new System.Drawing.Size(105, 40);
            this.SearchDirectionGroupBox.TabIndex = 12;
            this.SearchDirectionGroupBox.TabStop = false;
            this.SearchDirectionGroupBox.Text = "Search direction";
            // 
            // SearchInComboBox
            // 
            this.SearchInComboBox.FormattingEnabled = true;
            this.SearchInComboBox.Items.AddRange(new object[] {
            "Current column",
            "Whole table"});
            this.SearchInComboBox.Location = new System.Drawing.Point(75, 97);
            this.SearchInComboBox.Name = "SearchInComboBox";
            this.SearchInComboBox.Size = new System.Drawing.Size(107, 21);
            this.SearchInComboBox.TabIndex = 3;
            this.SearchInComboBox.Text = "Current column";
            // 
            // SearchLabel
            // 
            this.SearchLabel.AutoSize = true;
            this.SearchLabel.Location = new System.Drawing.Point(14, 100);
            this.SearchLabel.Name = "SearchLabel";
            this.SearchLabel.Size = new System.Drawing.Size(55, 13);
            this.SearchLabel.TabIndex = 0;
            this.SearchLabel.Text = "Search in:";
            // 
            // FindWhatTextBox
            // 
            this.FindWhatTextBox.Location = new System.Drawing.Point(14, 27);
            this.FindWhatTextBox.Name = "FindWhatTextBox";
            this.FindWhatTextBox.Size = new System.Drawing.Size(341, 20);
            this.FindWhatTextBox.TabIndex = 1;
            // 
            // NnetFindReplaceDialog
            // 
            this.AcceptButton = this.FindNextButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(367, 184);
            this.Controls.Add(this.FindWhatTextBox);
            this.Controls.Add(this.SearchLabel);
            this.Controls.Add(this.SearchInComboBox);
            this.Controls.Add(this.SearchDirectionGroupBox);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ReplaceAllButton);
            this.Controls.Add(this.ReplaceButton);
            this.Controls.Add(this.FindNextButton);
            this.Controls.Add(this.MatchWholeWordCheckBox);
            this.Controls.Add(this.MatchCaseCheckBox);
            this.Controls.Add(this.ReplaceWithTextBox);
            this.Controls.Add(this.ReplaceWithLabel);
            this.Controls.Add(this.FindWhatLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NnetFindReplaceDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Find and Replace";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NnetFindReplaceDialog_FormClosed);
            this.SearchDirectionGroupBox.ResumeLayout(false);
            this.SearchDirectionGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows Forms code
    }
}
