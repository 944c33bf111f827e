/*
 * A modal dialog that asks for a name under which to save a query, next to a list of query names
 * that already exist. Save stays disabled until the name box has text. Picking an existing name
 * copies it into the box, and double-clicking a name accepts the dialog at once. Save rejects
 * names that contain characters not allowed in file names, and asks before reusing a listed name.
 * The outcome is returned through DialogResult, and the chosen name through QueryName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalreTix;
using System.IO;

namespace SoldaLin.Find
{
    public class SaveQueryForm : Form
    {
        private System.ComponentModel.IContainer components;

        private Button buttonCancel;
        private Button buttonSave;
        private TextBox textBoxQueryName;
        private Label label1;
        private ListBox listBoxExistingQueries;
        private Label label2;

        public SaveQueryForm()
        {
            InitializeComponent();
        }

        private void textBoxQueryName_TextChanged(object sender, EventArgs e)
        {
            // Save starts disabled in InitializeComponent, and this handler keeps it enabled only
            // while the name box holds at least one character.
            buttonSave.Enabled = !textBoxQueryName.Text.Equals(string.Empty);
        }

        private void listBoxExistingQueries_SelectedIndexChanged(object sender, EventArgs e)
        {
            // another listbox getting item selected causes this to receive a null
            // here we just detect that and ignore it
            if (listBoxExistingQueries == null || listBoxExistingQueries.SelectedItem == null)
            {
                return;
            }

            // Setting the name box text below raises TextChanged, which is what enables Save after
            // a pick from the list.
            string selectedQuery = listBoxExistingQueries.SelectedItem.ToString();
            if (!string.IsNullOrEmpty(selectedQuery))
            {
                ElterixLogger.Instance.DefaultLogger.WriteDebug(
                    string.Format("Existing query selected: {0}", selectedQuery));
                this.textBoxQueryName.Text = selectedQuery;
            }
            else
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(
                    string.Format("Empty query selected"));
            }
        }

        private void listBoxExistingQueries_DoubleClick(object sender, EventArgs e)
        {
            if (listBoxExistingQueries.SelectedItem == null)
            {
                return;
            }

            // Accepting here skips both the file-name check and the replace prompt in
            // buttonSave_Click; QueryName returns whatever the name box holds at this point.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (!ValidFilePath(this.textBoxQueryName.Text))
            {
                MessageBox.Show(
                    Resource.IDS_INVALID_CHARS,
                    "Save Query",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
                // Clearing the box raises TextChanged, which disables Save again until a new name
                // is typed.
                this.textBoxQueryName.Text = string.Empty;
                return;
            }

            // FindStringExact ignores case, so typing "pumps" still finds a listed "Pumps"; -1
            // means that no listed name matches.
            int existingIndex = this.listBoxExistingQueries.FindStringExact(this.textBoxQueryName.Text);
            if (-1 != existingIndex)
            {
                string message = "Query '" + this.textBoxQueryName.Text + "' alredy exist.\r\n" +
                    "Do you want to replace it?";
                DialogResult messageDlgResult = MessageBox.Show(message, "Save Query", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (DialogResult.Cancel == messageDlgResult)
                {
                    // On Cancel the name is cleared, and the dialog stays open. On OK the code
                    // falls through and closes the dialog with OK, so the caller does the
                    // overwrite.
                    this.textBoxQueryName.Text = string.Empty;
                    return;
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private bool ValidFilePath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            // Splitting on the invalid file-name characters gives one piece for a clean name and
            // one extra piece for each bad character. For example, "a|b" splits into "a" and "b",
            // giving Length 2, so the name is rejected.
            string[] badChars = filePath.Split(Path.GetInvalidFileNameChars());
            if (badChars == null || badChars.Length > 1)
            {
                return false;
            }

            return true;
        }

        #region class properties

        public ListBox ExistingQueries
        {
            // Exposes the list box itself, not a copy, so code outside the dialog can fill or read
            // its items.
            get { return this.listBoxExistingQueries; }
        }

        public string QueryName
        {
            // The current text of the name box, read after the dialog closes with OK.
            get { return this.textBoxQueryName.Text; }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.textBoxQueryName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listBoxExistingQueries = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(202, 197);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(buttonCancel_Click);
            //
            // buttonSave
            //
            this.buttonSave.Enabled = false;
            this.buttonSave.Location = new System.Drawing.Point(121, 197);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 2;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(buttonSave_Click);
            //
            // textBoxQueryName
            //
            this.textBoxQueryName.Location = new System.Drawing.Point(12, 171);
            this.textBoxQueryName.Name = "textBoxQueryName";
            this.textBoxQueryName.Size = new System.Drawing.Size(265, 20);
            this.textBoxQueryName.TabIndex = 0;
            this.textBoxQueryName.TextChanged += new EventHandler(textBoxQueryName_TextChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 153);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Name:";
            //
            // listBoxExistingQueries
            //
            this.listBoxExistingQueries.FormattingEnabled = true;
            this.listBoxExistingQueries.IntegralHeight = false;
            this.listBoxExistingQueries.Location = new System.Drawing.Point(12, 28);
            this.listBoxExistingQueries.Name = "listBoxExistingQueries";
            this.listBoxExistingQueries.Size = new System.Drawing.Size(265, 116);
            this.listBoxExistingQueries.TabIndex = 1;
            this.listBoxExistingQueries.SelectedIndexChanged += new EventHandler(listBoxExistingQueries_SelectedIndexChanged);
            this.listBoxExistingQueries.DoubleClick += new EventHandler(listBoxExistingQueries_DoubleClick);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Overwrite Existing:";
            //
            // SaveQueryForm
            // 
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(289, 232);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listBoxExistingQueries);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxQueryName);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveQueryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Save Query";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
