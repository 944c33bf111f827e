/*
 * Shows a fixed-size progress window for the export, with a row counting drawings, progress bars
 * for devices, attributes and links, and an Abort button. The constructor connects the form
 * events, and the controls are public properties so that other code can set their values. Load
 * shows the drawing total from mExport and sets every percent box to "0%". Abort, reached by the
 * button or the Escape key, asks for confirmation unless mUtils.gSilent is set. It then sets
 * mExport.BoolAbort, runs the mExport cleanup calls and ends the application. A close with reason
 * UserClosing is cancelled, so the window cannot simply be dismissed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ImportNIF;
using Microsoft.VisualBasic.CompilerServices;

namespace ExportNIF
{
    /// <summary>
    /// Each designer control sits in a private field behind a public virtual property whose
    /// accessors are synchronized, so each get or set locks on the form instance.
    /// </summary>
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    class fProgBar : System.Windows.Forms.Form
    {
        [DebuggerNonUserCode()]
        public fProgBar()
        {
            // These handlers run only once the form is shown, which is after InitializeComponent
            // below has created the controls they read and write.
            Activated += fProgBar_Activated;
            Load += fProgBar_Load;
            KeyPress += fProgBar_KeyPress;
            FormClosing += fProgBar_FormClosing;
            InitializeComponent();
        }

        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // On the managed path, components is disposed, which disposes ToolTip1 because it was
            // created with that container; the base class then disposes the child controls.
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(Disposing);
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        private Button _btnAbort;

        /// <summary>
        /// The setter moves the Click handler from the old button to the new one. Assigning the
        /// button in InitializeComponent is what connects btnAbort_Click, and swapping buttons
        /// later keeps exactly one subscription.
        /// </summary>
        public virtual Button btnAbort
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnAbort;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnAbort_Click;
                if (_btnAbort != null)
                {
                    _btnAbort.Click -= eventHandler;
                }

                _btnAbort = value;
                if (_btnAbort != null)
                {
                    _btnAbort.Click += eventHandler;
                }
            }
        }

        private ProgressBar _ProgBarDevices;

        /// <summary>
        /// This property and the ones after it only store and return the control; unlike btnAbort,
        /// they wire no events.
        /// </summary>
        public virtual ProgressBar ProgBarDevices
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _ProgBarDevices;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ProgBarDevices = value;
            }
        }

        private TextBox _txtDevices;

        public virtual TextBox txtDevices
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _txtDevices;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtDevices = value;
            }
        }

        private TextBox _txtDevicesCounter;

        public virtual TextBox txtDevicesCounter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _txtDevicesCounter;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtDevicesCounter = value;
            }
        }

        private TextBox _txtDevicesPercent;

        public virtual TextBox txtDevicesPercent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _txtDevicesPercent;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtDevicesPercent = value;
            }
        }

        private TextBox _txtAttribsPercent;

        public virtual TextBox txtAttribsPercent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _txtAttribsPercent;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtAttribsPercent = value;
            }
        }

        private ProgressBar _ProgBarAttribs;

        public virtual ProgressBar ProgBarAttribs
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _ProgBarAttribs;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ProgBarAttribs = value;
            }
        }

        private Label __lblDrwCounter_3;

        public virtual Label _lblDrwCounter_3
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return __lblDrwCounter_3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __lblDrwCounter_3 = value;
            }
        }

        private Label __lblDrwCounter_2;

        public virtual Label _lblDrwCounter_2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return __lblDrwCounter_2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __lblDrwCounter_2 = value;
            }
        }

        private Label __lblDrwCounter_1;

        public virtual Label _lblDrwCounter_1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return __lblDrwCounter_1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __lblDrwCounter_1 = value;
            }
        }

        private Label _Label7;

        public virtual Label Label7
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _Label7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label7 = value;
            }
        }

        private Label _Label5;

        public virtual Label Label5
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _Label5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }

        private GroupBox _Frame1;

        public virtual GroupBox Frame1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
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

        private TextBox _txtLinksPercent;

        public virtual TextBox txtLinksPercent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _txtLinksPercent;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtLinksPercent = value;
            }
        }

        private ProgressBar _ProgBarLinks;

        public virtual ProgressBar ProgBarLinks
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _ProgBarLinks;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ProgBarLinks = value;
            }
        }

        private Label _Label1;

        public virtual Label Label1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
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

        private GroupBox _Frame2;

        public virtual GroupBox Frame2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _Frame2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Frame2 = value;
            }
        }

        /// <summary>
        /// Builds two group boxes: Frame1 with the drawing counter and the device and attribute
        /// bars, Frame2 with the links bar. The attribute row starts hidden. KeyPreview is enabled
        /// so the form's KeyPress sees Escape before the focused control does.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fProgBar));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnAbort = new System.Windows.Forms.Button();
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this.ProgBarDevices = new System.Windows.Forms.ProgressBar();
            this.txtDevices = new System.Windows.Forms.TextBox();
            this.txtDevicesCounter = new System.Windows.Forms.TextBox();
            this.txtDevicesPercent = new System.Windows.Forms.TextBox();
            this.txtAttribsPercent = new System.Windows.Forms.TextBox();
            this.ProgBarAttribs = new System.Windows.Forms.ProgressBar();
            this._lblDrwCounter_3 = new System.Windows.Forms.Label();
            this._lblDrwCounter_2 = new System.Windows.Forms.Label();
            this._lblDrwCounter_1 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.Frame2 = new System.Windows.Forms.GroupBox();
            this.txtLinksPercent = new System.Windows.Forms.TextBox();
            this.ProgBarLinks = new System.Windows.Forms.ProgressBar();
            this.Label1 = new System.Windows.Forms.Label();
            this.Frame1.SuspendLayout();
            this.Frame2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAbort
            // 
            this.btnAbort.BackColor = System.Drawing.SystemColors.Control;
            this.btnAbort.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.btnAbort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAbort.Location = new System.Drawing.Point(184, 159);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAbort.Size = new System.Drawing.Size(81, 25);
            this.btnAbort.TabIndex = 0;
            this.btnAbort.Text = "&Abort";
            this.btnAbort.UseVisualStyleBackColor = false;
            // 
            // Frame1
            // 
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.ProgBarDevices);
            this.Frame1.Controls.Add(this.txtDevices);
            this.Frame1.Controls.Add(this.txtDevicesCounter);
            this.Frame1.Controls.Add(this.txtDevicesPercent);
            this.Frame1.Controls.Add(this.txtAttribsPercent);
            this.Frame1.Controls.Add(this.ProgBarAttribs);
            this.Frame1.Controls.Add(this._lblDrwCounter_3);
            this.Frame1.Controls.Add(this._lblDrwCounter_2);
            this.Frame1.Controls.Add(this._lblDrwCounter_1);
            this.Frame1.Controls.Add(this.Label7);
            this.Frame1.Controls.Add(this.Label5);
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(16, 8);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(416, 86);
            this.Frame1.TabIndex = 1;
            this.Frame1.TabStop = false;
            // 
            // ProgBarDevices
            // 
            this.ProgBarDevices.Location = new System.Drawing.Point(64, 48);
            this.ProgBarDevices.Name = "ProgBarDevices";
            this.ProgBarDevices.Size = new System.Drawing.Size(297, 17);
            this.ProgBarDevices.TabIndex = 12;
            // 
            // txtDevices
            // 
            this.txtDevices.AcceptsReturn = true;
            this.txtDevices.BackColor = System.Drawing.SystemColors.Control;
            this.txtDevices.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDevices.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtDevices.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDevices.Location = new System.Drawing.Point(224, 20);
            this.txtDevices.MaxLength = 0;
            this.txtDevices.Name = "txtDevices";
            this.txtDevices.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDevices.Size = new System.Drawing.Size(24, 13);
            this.txtDevices.TabIndex = 11;
            this.txtDevices.Text = "0";
            this.txtDevices.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtDevicesCounter
            // 
            this.txtDevicesCounter.AcceptsReturn = true;
            this.txtDevicesCounter.BackColor = System.Drawing.SystemColors.Control;
            this.txtDevicesCounter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDevicesCounter.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtDevicesCounter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDevicesCounter.Location = new System.Drawing.Point(168, 20);
            this.txtDevicesCounter.MaxLength = 0;
            this.txtDevicesCounter.Name = "txtDevicesCounter";
            this.txtDevicesCounter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDevicesCounter.Size = new System.Drawing.Size(24, 13);
            this.txtDevicesCounter.TabIndex = 10;
            this.txtDevicesCounter.Text = "0";
            this.txtDevicesCounter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtDevicesPercent
            // 
            this.txtDevicesPercent.AcceptsReturn = true;
            this.txtDevicesPercent.BackColor = System.Drawing.SystemColors.Control;
            this.txtDevicesPercent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDevicesPercent.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtDevicesPercent.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDevicesPercent.Location = new System.Drawing.Point(368, 48);
            this.txtDevicesPercent.MaxLength = 0;
            this.txtDevicesPercent.Name = "txtDevicesPercent";
            this.txtDevicesPercent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDevicesPercent.Size = new System.Drawing.Size(27, 13);
            this.txtDevicesPercent.TabIndex = 8;
            this.txtDevicesPercent.Text = "Text2";
            this.txtDevicesPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtAttribsPercent
            // 
            this.txtAttribsPercent.AcceptsReturn = true;
            this.txtAttribsPercent.BackColor = System.Drawing.SystemColors.Control;
            this.txtAttribsPercent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtAttribsPercent.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtAttribsPercent.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtAttribsPercent.Location = new System.Drawing.Point(368, 64);
            this.txtAttribsPercent.MaxLength = 0;
            this.txtAttribsPercent.Name = "txtAttribsPercent";
            this.txtAttribsPercent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtAttribsPercent.Size = new System.Drawing.Size(27, 13);
            this.txtAttribsPercent.TabIndex = 7;
            this.txtAttribsPercent.Text = "Text2";
            this.txtAttribsPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAttribsPercent.Visible = false;
            // 
            // ProgBarAttribs
            // 
            this.ProgBarAttribs.Location = new System.Drawing.Point(64, 64);
            this.ProgBarAttribs.Name = "ProgBarAttribs";
            this.ProgBarAttribs.Size = new System.Drawing.Size(297, 17);
            this.ProgBarAttribs.TabIndex = 13;
            this.ProgBarAttribs.Visible = false;
            // 
            // _lblDrwCounter_3
            // 
            this._lblDrwCounter_3.BackColor = System.Drawing.SystemColors.Control;
            this._lblDrwCounter_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDrwCounter_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblDrwCounter_3.Location = new System.Drawing.Point(260, 20);
            this._lblDrwCounter_3.Name = "_lblDrwCounter_3";
            this._lblDrwCounter_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDrwCounter_3.Size = new System.Drawing.Size(45, 17);
            this._lblDrwCounter_3.TabIndex = 16;
            this._lblDrwCounter_3.Text = "drawings";
            // 
            // _lblDrwCounter_2
            // 
            this._lblDrwCounter_2.BackColor = System.Drawing.SystemColors.Control;
            this._lblDrwCounter_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDrwCounter_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblDrwCounter_2.Location = new System.Drawing.Point(200, 20);
            this._lblDrwCounter_2.Name = "_lblDrwCounter_2";
            this._lblDrwCounter_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDrwCounter_2.Size = new System.Drawing.Size(18, 17);
            this._lblDrwCounter_2.TabIndex = 15;
            this._lblDrwCounter_2.Text = "of";
            // 
            // _lblDrwCounter_1
            // 
            this._lblDrwCounter_1.BackColor = System.Drawing.SystemColors.Control;
            this._lblDrwCounter_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDrwCounter_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblDrwCounter_1.Location = new System.Drawing.Point(120, 20);
            this._lblDrwCounter_1.Name = "_lblDrwCounter_1";
            this._lblDrwCounter_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDrwCounter_1.Size = new System.Drawing.Size(54, 21);
            this._lblDrwCounter_1.TabIndex = 4;
            this._lblDrwCounter_1.Text = "Drawing";
            // 
            // Label7
            // 
            this.Label7.BackColor = System.Drawing.SystemColors.Control;
            this.Label7.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label7.Location = new System.Drawing.Point(8, 48);
            this.Label7.Name = "Label7";
            this.Label7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label7.Size = new System.Drawing.Size(49, 17);
            this.Label7.TabIndex = 3;
            this.Label7.Text = "Devices:";
            // 
            // Label5
            // 
            this.Label5.BackColor = System.Drawing.SystemColors.Control;
            this.Label5.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label5.Location = new System.Drawing.Point(8, 64);
            this.Label5.Name = "Label5";
            this.Label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label5.Size = new System.Drawing.Size(49, 17);
            this.Label5.TabIndex = 2;
            this.Label5.Text = "Attributes:";
            this.Label5.Visible = false;
            // 
            // Frame2
            // 
            this.Frame2.BackColor = System.Drawing.SystemColors.Control;
            this.Frame2.Controls.Add(this.txtLinksPercent);
            this.Frame2.Controls.Add(this.ProgBarLinks);
            this.Frame2.Controls.Add(this.Label1);
            this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.Location = new System.Drawing.Point(16, 98);
            this.Frame2.Name = "Frame2";
            this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame2.Size = new System.Drawing.Size(417, 51);
            this.Frame2.TabIndex = 5;
            this.Frame2.TabStop = false;
            // 
            // txtLinksPercent
            // 
            this.txtLinksPercent.AcceptsReturn = true;
            this.txtLinksPercent.BackColor = System.Drawing.SystemColors.Control;
            this.txtLinksPercent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLinksPercent.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtLinksPercent.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtLinksPercent.Location = new System.Drawing.Point(368, 20);
            this.txtLinksPercent.MaxLength = 0;
            this.txtLinksPercent.Name = "txtLinksPercent";
            this.txtLinksPercent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtLinksPercent.Size = new System.Drawing.Size(27, 13);
            this.txtLinksPercent.TabIndex = 9;
            this.txtLinksPercent.Text = "Text2";
            this.txtLinksPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ProgBarLinks
            // 
            this.ProgBarLinks.Location = new System.Drawing.Point(64, 20);
            this.ProgBarLinks.Name = "ProgBarLinks";
            this.ProgBarLinks.Size = new System.Drawing.Size(297, 17);
            this.ProgBarLinks.TabIndex = 14;
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(8, 20);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(49, 17);
            this.Label1.TabIndex = 6;
            this.Label1.Text = "Links:";
            // 
            // fProgBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(447, 191);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.Frame2);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fProgBar";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Convert to SolbeTia Indepedent Format File";
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            this.Frame2.ResumeLayout(false);
            this.Frame2.PerformLayout();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Asks for confirmation and, on Yes, stops the export and ends the application; the Escape
        /// key also comes here through fProgBar_KeyPress.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void btnAbort_Click(object eventSender, EventArgs eventArgs)
        {
            // Starts as Yes, so in silent mode the abort proceeds with no prompt.
            var answer = MsgBoxResult.Yes;
            if (!mUtils.gSilent)
            {
                string argPrompt = "Do you really want to abort the export process?";
                MsgBoxStyle argButtons = MsgBoxStyle.YesNo | MsgBoxStyle.Information;
                string argTitle = "Export to Visio® file";
                // ShowMessage takes its arguments by ref, which is why the prompt, button style
                // and title are first copied into locals.
                answer = mUtils.ShowMessage(ref argPrompt, ref argButtons, ref argTitle);
            }

            if (answer == MsgBoxResult.Yes)
            {
                // The abort flag is set before the cleanup calls, and the mExport state is reset
                // before the form closes.
                mExport.BoolAbort = true;
                mExport.ClearExit();
                mExport.oApplication.ActionEnd();
                mExport.oGui.Enable(-1);
                Close();
                // Ends the whole application, so no code after this in the export runs.
                ProjectData.EndApp();
            }
        }

        private void fProgBar_Activated(object eventSender, EventArgs eventArgs)
        {
            Activate();
        }

        private void fProgBar_Load(object eventSender, EventArgs eventArgs)
        {
            // Shows the total number of drawings from mExport; for example, 12 shows as "12". The
            // percent boxes replace the "Text2" text set by the designer.
            txtDevices.Text = Conversions.ToString(mExport.NumberOfDrawings);
            txtDevicesPercent.Text = "0%";
            txtAttribsPercent.Text = "0%";
            txtLinksPercent.Text = "0%";
            // When mExport.bIsAutoCad is set, the whole "Drawing x of y drawings" row is hidden
            // and only the bars remain.
            if (mExport.bIsAutoCad)
            {
                _lblDrwCounter_1.Visible = false;
                _lblDrwCounter_2.Visible = false;
                _lblDrwCounter_3.Visible = false;
                txtDevicesCounter.Visible = false;
                txtDevices.Visible = false;
            }
        }

        private void fProgBar_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            // Converts the typed character to its character code. The checked cast throws if a
            // code does not fit in a short.
            short KeyAscii = checked((short) Strings.Asc(eventArgs.KeyChar));
            // Code 27 is Escape, which runs the same confirmation and abort as clicking the
            // button.
            if (KeyAscii == 27)
                btnAbort_Click(btnAbort, new EventArgs());
            // KeyAscii is never changed here, so the key is written back as it was typed. Handled
            // is set only when the typed character itself has code 0.
            eventArgs.KeyChar = Strings.Chr(KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
        }
        
        private void fProgBar_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
        {
            // Cancel starts from the incoming value, so a cancel already requested elsewhere is
            // kept.
            bool Cancel = eventArgs.Cancel;
            var UnloadMode = eventArgs.CloseReason;
            // UserClosing covers the title bar close button. Other reasons, such as Windows
            // shutting down or the application exiting, still let the form close.
            if (UnloadMode == CloseReason.UserClosing)
            {
                Cancel = true;
            }

            eventArgs.Cancel = Cancel;
        }
    }
}
