/*
 * A label over three stacked, auto-sized check boxes. No events of its own are raised, so owners
 * see a choice only when they read the public boxes.
 */
using System.Windows.Forms;

namespace SoldaLin.Find
{
    /// <summary>
    /// Search options of the project and favorites find: match case, match whole word and look in
    /// the children of containers. The owning panel reads the check boxes directly.
    /// </summary>
    public class ProjSearchOptionsCtrl : UserControl
    {
        private Label labelSearchOptions;
        public CheckBox checkBoxMatchCase;
        public CheckBox checkBoxMatchWord;
        public CheckBox checkBoxLookInChilds;

        public ProjSearchOptionsCtrl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelSearchOptions = new System.Windows.Forms.Label();
            this.checkBoxMatchCase = new System.Windows.Forms.CheckBox();
            this.checkBoxMatchWord = new System.Windows.Forms.CheckBox();
            this.checkBoxLookInChilds = new System.Windows.Forms.CheckBox();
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
            // checkBoxMatchCase
            // 
            this.checkBoxMatchCase.AutoSize = true;
            this.checkBoxMatchCase.Location = new System.Drawing.Point(10, 22);
            this.checkBoxMatchCase.Name = "checkBoxMatchCase";
            this.checkBoxMatchCase.Size = new System.Drawing.Size(83, 17);
            this.checkBoxMatchCase.TabIndex = 1;
            this.checkBoxMatchCase.Text = "Match case";
            this.checkBoxMatchCase.UseVisualStyleBackColor = true;
            // 
            // checkBoxMatchWord
            // 
            this.checkBoxMatchWord.AutoSize = true;
            this.checkBoxMatchWord.Location = new System.Drawing.Point(10, 45);
            this.checkBoxMatchWord.Name = "checkBoxMatchWord";
            this.checkBoxMatchWord.Size = new System.Drawing.Size(113, 17);
            this.checkBoxMatchWord.TabIndex = 2;
            this.checkBoxMatchWord.Text = "Match whole word only";
            this.checkBoxMatchWord.UseVisualStyleBackColor = true;
            // 
            // checkBoxLookInChilds
            // 
            this.checkBoxLookInChilds.AutoSize = true;
            this.checkBoxLookInChilds.Location = new System.Drawing.Point(10, 68);
            this.checkBoxLookInChilds.Name = "checkBoxLookInChilds";
            this.checkBoxLookInChilds.Size = new System.Drawing.Size(106, 17);
            this.checkBoxLookInChilds.TabIndex = 3;
            this.checkBoxLookInChilds.Text = "Look in children";
            this.checkBoxLookInChilds.UseVisualStyleBackColor = true;
            // 
            // ProjSearchOptionsCtrl
            // 
            this.AutoSize = true;
            this.Controls.Add(this.checkBoxLookInChilds);
            this.Controls.Add(this.checkBoxMatchWord);
            this.Controls.Add(this.checkBoxMatchCase);
            this.Controls.Add(this.labelSearchOptions);
            this.Name = "ProjSearchOptionsCtrl";
            this.Size = new System.Drawing.Size(126, 91);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
