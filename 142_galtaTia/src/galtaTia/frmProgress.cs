/*
 * Shows a small borderless wait dialog that holds a progress bar and a fixed wait message. The
 * constructor subscribes frmProgress_Load before building the controls, so the placement logic
 * runs when the form first loads. Callers may set m_ParentLeft and m_ParentTop beforehand to
 * choose where the dialog appears, and they push progress in through SetProgressBar, which clamps
 * the value and repaints at once.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Compatibility;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using VB6 = Microsoft.VisualBasic.Compatibility.VB6;

namespace galtaTia
{
    [DesignerGenerated()]
    public partial class frmProgress : System.Windows.Forms.Form
    {
        [DebuggerNonUserCode()]
        public frmProgress()
        {
            Load += new EventHandler(frmProgress_Load);
            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(Disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private IContainer components;
        public ToolTip ToolTip1;
        [AccessedThroughProperty("ProgressBar1")]
        private ProgressBar _ProgressBar1;

        public virtual ProgressBar ProgressBar1
        {
            get
            {
                return _ProgressBar1;
            }

            // Synchronized makes each control setter lock on the form instance, so concurrent
            // assignments of the backing field are serialized.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ProgressBar1 = value;
            }
        }

        [AccessedThroughProperty("Label1")]
        private Label _Label1;

        public virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        [AccessedThroughProperty("Frame1")]
        private GroupBox _Frame1;

        public virtual GroupBox Frame1
        {
            get
            {
                return _Frame1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Frame1 = value;
            }
        }

        public string m_XML;

        public string M_templatePath;

        public bool m_bSilent;

        public string m_path;

        /// <summary>
        /// frmProgress_Load reads this and m_ParentTop as pixel coordinates for the form's top-left
        /// corner, and when both are zero it places the form from the primary screen size instead;
        /// Load then overwrites both with twip values.
        /// </summary>
        public int m_ParentLeft;

        public int m_ParentTop;
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.ToolTip1 = new ToolTip(this.components);
            this.Frame1 = new GroupBox();
            this.ProgressBar1 = new ProgressBar();
            this.Label1 = new Label();
            this.Frame1.SuspendLayout();
            SuspendLayout();
            this.Frame1.BackColor = SystemColors.Control;
            this.Frame1.Controls.Add(this.ProgressBar1);
            this.Frame1.Controls.Add(this.Label1);
            this.Frame1.Font = new Font("Arial", 8.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Frame1.ForeColor = SystemColors.ControlText;
            this.Frame1.Location = new Point(10, 0);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = RightToLeft.No;
            this.Frame1.Size = new Size(340, 78);
            this.Frame1.TabIndex = 0;
            this.Frame1.TabStop = false;
            this.ProgressBar1.Cursor = Cursors.WaitCursor;
            this.ProgressBar1.Location = new Point(10, 43);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new Size(315, 22);
            this.ProgressBar1.TabIndex = 2;
            this.Label1.BackColor = SystemColors.Control;
            this.Label1.Cursor = Cursors.WaitCursor;
            this.Label1.Font = new Font("Arial", 8.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Label1.ForeColor = SystemColors.ControlText;
            this.Label1.Location = new Point(28, 19);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = RightToLeft.No;
            this.Label1.Size = new Size(275, 17);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "Please wait while formatting the Excel spreadsheet...";
            this.Label1.TextAlign = ContentAlignment.TopCenter;
            this.AutoScaleDimensions = new SizeF(6.0f, 14.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(359, 84);
            Controls.Add(this.Frame1);
            this.Cursor = Cursors.WaitCursor;
            this.Font = new Font("Arial", 8.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(402, 447);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProgress";
            this.RightToLeft = RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Generating Report...";
            this.Frame1.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Clamps val first to -32767..32767, where anything below that range is reset to 0 rather
        /// than to the bound, then to the bar's Minimum..Maximum, and writes the result back
        /// through the ref argument; with a 0..100 bar, 250 becomes 100 and -40000 becomes 0.
        /// Refresh forces an immediate repaint instead of waiting for the next paint message.
        /// </summary>
        public void SetProgressBar(ref int val)
        {
            if (val < -32767)
                val = 0;
            if (val > 32767)
                val = 32767;
            if (val > ProgressBar1.Maximum)
                val = ProgressBar1.Maximum;
            if (val < ProgressBar1.Minimum)
                val = ProgressBar1.Minimum;
            ProgressBar1.Value = val;
            Refresh();
        }

        private void frmProgress_Load(object eventSender, EventArgs eventArgs)
        {
            checked
            {
                // When both are zero, the position is computed in twips as half the screen width
                // minus the whole form width, and likewise for height; otherwise the stored pixel
                // values are multiplied by twips per pixel. Either way SetBounds turns the twips
                // back into pixels and changes only Location, and checked makes any overflow
                // throw.
                if (m_ParentTop == 0 & m_ParentLeft == 0)
                {
                    m_ParentLeft = (int)Math.Round(VB6.Support.PixelsToTwipsX(Screen.PrimaryScreen.Bounds.Width) * 0.5 - VB6.Support.PixelsToTwipsX(Width));
                    m_ParentTop = (int)Math.Round(VB6.Support.PixelsToTwipsY(Screen.PrimaryScreen.Bounds.Height) * 0.5 - VB6.Support.PixelsToTwipsY(Height));
                }
                else
                {
                    m_ParentLeft = (int)Math.Round(m_ParentLeft * VB6.Support.TwipsPerPixelX());
                    m_ParentTop = (int)Math.Round(m_ParentTop * VB6.Support.TwipsPerPixelY());
                }
                SetBounds((int)Math.Round(VB6.Support.TwipsToPixelsX(m_ParentLeft)), (int)Math.Round(VB6.Support.TwipsToPixelsY(m_ParentTop)), 0, 0, BoundsSpecified.Location);
                // One OLE color value is translated and applied to the form, the frame and the
                // label, so all three share the same background.
                var argOLE_COLOR = -2147483633;
                this.BackColor = System.Drawing.ColorTranslator.FromOle(argOLE_COLOR);
                this.Frame1.BackColor = System.Drawing.ColorTranslator.FromOle(argOLE_COLOR);
                this.Label1.BackColor = System.Drawing.ColorTranslator.FromOle(argOLE_COLOR);
            }
        }

        /// <summary>
        /// Packs three color components into one integer as blue + green*256 + red*65536; red=1,
        /// green=2, blue=3 gives 3 + 512 + 65536 = 66051. The arithmetic is late-bound on object,
        /// so each argument must convert to a number.
        /// </summary>
        private object RevRGB(ref object red, ref object green, ref object blue)
        {
            return Conversions.ToInteger(Operators.AddObject(Operators.AddObject(blue, Operators.MultiplyObject(green, 256)), Operators.MultiplyObject(red, 65536)));
        }
    }
}
