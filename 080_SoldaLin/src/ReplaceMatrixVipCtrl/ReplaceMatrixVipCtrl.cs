/*
 * Three caption labels and three value labels sit in a two-column table filling the control, one
 * row per field; the three string properties read and write the value labels directly, and Clear
 * empties all three.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ReplaceMatrixVipCtrl
{
    /// <summary>
    /// Header of the design-to-profit replace matrix: the promotion program, its duration and when
    /// its data was last updated.
    /// </summary>
    public class ReplaceMatrixVipCtrl : UserControl
    {
        private TableLayoutPanel tableLayoutPanel;
        private Label labelProgramCaption;
        private Label labelProgram;
        private Label labelDurationCaption;
        private Label labelDuration;
        private Label labelUpdateCaption;
        private Label labelUpdate;

        public ReplaceMatrixVipCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DefaultValue lets the designer skip writing an empty text to generated code.
        /// </summary>
        [DefaultValue("")]
        public string ProgramData
        {
            get { return labelProgram.Text; }
            set { labelProgram.Text = value; }
        }

        [DefaultValue("")]
        public string ProgramDuration
        {
            get { return labelDuration.Text; }
            set { labelDuration.Text = value; }
        }

        [DefaultValue("")]
        public string LastUpdate
        {
            get { return labelUpdate.Text; }
            set { labelUpdate.Text = value; }
        }

        public void Clear()
        {
            ProgramData = string.Empty;
            ProgramDuration = string.Empty;
            LastUpdate = string.Empty;
        }

        /// <summary>
        /// Every label is auto-sized; captions get their text here, while value labels start empty,
        /// matching the DefaultValue of their properties.
        /// </summary>
        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Text = text;
            return label;
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.labelProgramCaption = NewLabel("Program:");
            this.labelProgram = NewLabel(string.Empty);
            this.labelDurationCaption = NewLabel("Duration:");
            this.labelDuration = NewLabel(string.Empty);
            this.labelUpdateCaption = NewLabel("Last update:");
            this.labelUpdate = NewLabel(string.Empty);
            this.SuspendLayout();
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Controls.Add(this.labelProgramCaption, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelProgram, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelDurationCaption, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.labelDuration, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.labelUpdateCaption, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.labelUpdate, 1, 2);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ReplaceMatrixVipCtrl";
            this.Size = new System.Drawing.Size(568, 135);
            this.ResumeLayout(false);
        }
    }
}
