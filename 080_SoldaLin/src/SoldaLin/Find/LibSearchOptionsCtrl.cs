/*
 * A label and one auto-sized check box. No event is raised, so a change is seen only when the
 * owner reads checkBoxMatchString.
 */
using System.Windows.Forms;

namespace SoldaLin.Find
{
    /// <summary>
    /// Search options of the library find: whether the find text must match a whole string.
    /// The owning panel reads the check box directly.
    /// </summary>
    public class LibSearchOptionsCtrl : UserControl
    {
        private Label labelSearchOptions;
        public CheckBox checkBoxMatchString;

        public LibSearchOptionsCtrl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelSearchOptions = new System.Windows.Forms.Label();
            this.checkBoxMatchString = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelSearchOptions
            // 
            this.labelSearchOptions.AutoSize = true;
            this.labelSearchOptions.Location = new System.Drawing.Point(0, 3);
            this.labelSearchOptions.Name = "labelSearchOptions";
            this.labelSearchOptions.Size = new System.Drawing.Size(80, 13);
            this.labelSearchOptions.TabIndex = 0;
            this.labelSearchOptions.Text = "Search Options";
            // 
            // checkBoxMatchString
            // 
            this.checkBoxMatchString.AutoSize = true;
            this.checkBoxMatchString.Location = new System.Drawing.Point(10, 22);
            this.checkBoxMatchString.Name = "checkBoxMatchString";
            this.checkBoxMatchString.Size = new System.Drawing.Size(113, 17);
            this.checkBoxMatchString.TabIndex = 1;
            this.checkBoxMatchString.Text = "Match exact string";
            this.checkBoxMatchString.UseVisualStyleBackColor = true;
            // 
            // LibSearchOptionsCtrl
            // 
            this.AutoSize = true;
            this.Controls.Add(this.checkBoxMatchString);
            this.Controls.Add(this.labelSearchOptions);
            this.Name = "LibSearchOptionsCtrl";
            this.Size = new System.Drawing.Size(126, 45);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
