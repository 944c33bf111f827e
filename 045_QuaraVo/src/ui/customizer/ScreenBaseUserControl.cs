/*
 * A base screen control for a stepped layout. It places a bold caption label at the top left and a
 * bold step label at the top right, and Initialize replaces their placeholder texts "Caption" and
 * "Step". The constructor builds both labels through InitializeComponent, so Initialize can be
 * called any time after construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RenveRix.common;

namespace QuaraVo.ui.customizer
{
    /// <summary>
    /// Summary description for ScreenBaseUserControl.
    /// </summary>
    public class ScreenBaseUserControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label   labelCaption;
        private System.Windows.Forms.DataGridViewComboBoxColumn ComboBoxBaseObject;
        private System.Windows.Forms.Label   labelStep;
        private System.ComponentModel.IContainer components = null;

        #region constructor
        public ScreenBaseUserControl()
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

        }
        #endregion

        #region Initialize
        /// <summary>
        /// Initialize the _screen_ layout.
        /// </summary>
        /// <param name="caption">Caption for the _screen_ i.e. "Base Information"</param>
        /// <param name="stepLabel">String for the step indicator i.e. "Step 1 of 3"</param>
        public void Initialize(string caption, string stepLabel)
        {
            // Both texts are set as given, with no check for null or empty. The labels are
            // AutoSize, so each one resizes to fit its new text.
            this.labelCaption.Text = caption;
            this.labelStep.Text = stepLabel;
        }
        #endregion

        #region OnPaint
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose. The base call runs in
            // both cases, and it also disposes the child labels.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCaption = new System.Windows.Forms.Label();
            this.labelStep = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.AutoSize = true;
            this.labelCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelCaption.Location = new System.Drawing.Point(4, 4);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(61, 16);
            this.labelCaption.TabIndex = 1;
            this.labelCaption.Text = "Caption";
            // 
            // labelStep
            // 
            this.labelStep.AutoSize = true;
            this.labelStep.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelStep.Location = new System.Drawing.Point(554, 4);
            this.labelStep.Name = "labelStep";
            this.labelStep.Size = new System.Drawing.Size(40, 16);
            this.labelStep.TabIndex = 21;
            this.labelStep.Text = "Step";
            // 
            // ScreenBaseUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelStep);
            this.Controls.Add(this.labelCaption);
            this.Name = "ScreenBaseUserControl";
            this.Size = new System.Drawing.Size(648, 452);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
