using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ImportNIF
{
    internal partial class fFileDialog : System.Windows.Forms.Form
    {
        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components is object)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        private TextBox _txtExternalLib;

        public virtual TextBox txtExternalLib
        {
            get
            {
                return _txtExternalLib;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtExternalLib = value;
            }
        }

        private Button _Command1;

        public virtual Button Command1
        {
            get
            {
                return _Command1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_Click = new EventHandler(Command1_Click);
                if (_Command1 != null)
                {
                    _Command1.Click -= value_Click;
                }

                _Command1 = value;
                if (_Command1 != null)
                {
                    _Command1.Click += value_Click;
                }
            }
        }

        private CheckBox _Check2;

        public virtual CheckBox Check2
        {
            get
            {
                return _Check2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_CheckStateChanged = new EventHandler(Check2_CheckStateChanged);
                if (_Check2 != null)
                {
                    _Check2.CheckStateChanged -= value_CheckStateChanged;
                }

                _Check2 = value;
                if (_Check2 != null)
                {
                    _Check2.CheckStateChanged += value_CheckStateChanged;
                }
            }
        }

        private Label _Label3;

        public virtual Label Label3
        {
            get
            {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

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

        private CheckBox _Check1;

        public virtual CheckBox Check1
        {
            get
            {
                return _Check1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Check1 = value;
            }
        }

        public System.Windows.Forms.OpenFileDialog CommonDialog1Open;
        private Button _Cancel;

        public virtual Button Cancel
        {
            get
            {
                return _Cancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_Click = new EventHandler(Cancel_Click);
                if (_Cancel != null)
                {
                    _Cancel.Click -= value_Click;
                }

                _Cancel = value;
                if (_Cancel != null)
                {
                    _Cancel.Click += value_Click;
                }
            }
        }

        private Button _Import;

        public virtual Button Import
        {
            get
            {
                return _Import;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_Click = new EventHandler(Import_Click);
                if (_Import != null)
                {
                    _Import.Click -= value_Click;
                }

                _Import = value;
                if (_Import != null)
                {
                    _Import.Click += value_Click;
                }
            }
        }

        private Button _Browse;

        public virtual Button Browse
        {
            get
            {
                return _Browse;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_Click = new EventHandler(Browse_Click);
                if (_Browse != null)
                {
                    _Browse.Click -= value_Click;
                }

                _Browse = value;
                if (_Browse != null)
                {
                    _Browse.Click += value_Click;
                }
            }
        }

        private TextBox _txtFileName;

        public virtual TextBox txtFileName
        {
            get
            {
                return _txtFileName;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_Enter = new EventHandler(txtFileName_Enter);
                if (_txtFileName != null)
                {
                    _txtFileName.Enter -= value_Enter;
                }

                _txtFileName = value;
                if (_txtFileName != null)
                {
                    _txtFileName.Enter += value_Enter;
                }
            }
        }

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

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(fFileDialog));
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            Frame1 = new GroupBox();
            txtExternalLib = new TextBox();
            Command1 = new Button();
            Check2 = new CheckBox();
            Label3 = new Label();
            Check1 = new CheckBox();
            CommonDialog1Open = new System.Windows.Forms.OpenFileDialog();
            Cancel = new Button();
            Import = new Button();
            Browse = new Button();
            txtFileName = new TextBox();
            Label1 = new Label();
            Frame1.SuspendLayout();
            SuspendLayout();
            // 
            // Frame1
            // 
            Frame1.BackColor = System.Drawing.SystemColors.Control;
            Frame1.Controls.Add(txtExternalLib);
            Frame1.Controls.Add(Command1);
            Frame1.Controls.Add(Check2);
            Frame1.Controls.Add(Label3);
            Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            Frame1.Location = new System.Drawing.Point(8, 144);
            Frame1.Name = "Frame1";
            Frame1.RightToLeft = RightToLeft.No;
            Frame1.Size = new System.Drawing.Size(385, 89);
            Frame1.TabIndex = 6;
            Frame1.TabStop = false;
            Frame1.Visible = false;
            // 
            // txtExternalLib
            // 
            txtExternalLib.AcceptsReturn = true;
            txtExternalLib.BackColor = System.Drawing.SystemColors.Control;
            txtExternalLib.Cursor = Cursors.IBeam;
            txtExternalLib.ForeColor = System.Drawing.SystemColors.WindowText;
            txtExternalLib.Location = new System.Drawing.Point(8, 56);
            txtExternalLib.MaxLength = 0;
            txtExternalLib.Name = "txtExternalLib";
            txtExternalLib.ReadOnly = true;
            txtExternalLib.RightToLeft = RightToLeft.No;
            txtExternalLib.Size = new System.Drawing.Size(297, 20);
            txtExternalLib.TabIndex = 9;
            txtExternalLib.TabStop = false;
            // 
            // Command1
            // 
            Command1.BackColor = System.Drawing.SystemColors.Control;
            Command1.Cursor = Cursors.Default;
            Command1.ForeColor = System.Drawing.SystemColors.ControlText;
            Command1.Location = new System.Drawing.Point(312, 55);
            Command1.Name = "Command1";
            Command1.RightToLeft = RightToLeft.No;
            Command1.Size = new System.Drawing.Size(65, 23);
            Command1.TabIndex = 8;
            Command1.Text = "B&rowse...";
            Command1.UseVisualStyleBackColor = false;
            // 
            // Check2
            // 
            Check2.BackColor = System.Drawing.SystemColors.Control;
            Check2.Cursor = Cursors.Default;
            Check2.ForeColor = System.Drawing.SystemColors.ControlText;
            Check2.Location = new System.Drawing.Point(8, 16);
            Check2.Name = "Check2";
            Check2.RightToLeft = RightToLeft.No;
            Check2.Size = new System.Drawing.Size(265, 17);
            Check2.TabIndex = 7;
            Check2.Text = "Import devices &automatically during process";
            Check2.UseVisualStyleBackColor = false;
            // 
            // Label3
            // 
            Label3.BackColor = System.Drawing.SystemColors.Control;
            Label3.Cursor = Cursors.Default;
            Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            Label3.Location = new System.Drawing.Point(8, 40);
            Label3.Name = "Label3";
            Label3.RightToLeft = RightToLeft.No;
            Label3.Size = new System.Drawing.Size(265, 17);
            Label3.TabIndex = 10;
            Label3.Text = "&Path to full library file:";
            // 
            // Check1
            // 
            Check1.BackColor = System.Drawing.SystemColors.Control;
            Check1.Checked = true;
            Check1.CheckState = CheckState.Checked;
            Check1.Cursor = Cursors.Default;
            Check1.ForeColor = System.Drawing.SystemColors.ControlText;
            Check1.Location = new System.Drawing.Point(16, 72);
            Check1.Name = "Check1";
            Check1.RightToLeft = RightToLeft.No;
            Check1.Size = new System.Drawing.Size(129, 17);
            Check1.TabIndex = 5;
            Check1.Text = "&Use Visio® symbols";
            Check1.UseVisualStyleBackColor = false;
            // 
            // Cancel
            // 
            Cancel.BackColor = System.Drawing.SystemColors.Control;
            Cancel.Cursor = Cursors.Default;
            Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            Cancel.Location = new System.Drawing.Point(208, 104);
            Cancel.Name = "Cancel";
            Cancel.RightToLeft = RightToLeft.No;
            Cancel.Size = new System.Drawing.Size(81, 25);
            Cancel.TabIndex = 2;
            Cancel.Text = "Cancel";
            Cancel.UseVisualStyleBackColor = false;
            // 
            // Import
            // 
            Import.BackColor = System.Drawing.SystemColors.Control;
            Import.Cursor = Cursors.Default;
            Import.ForeColor = System.Drawing.SystemColors.ControlText;
            Import.Location = new System.Drawing.Point(120, 104);
            Import.Name = "Import";
            Import.RightToLeft = RightToLeft.No;
            Import.Size = new System.Drawing.Size(81, 25);
            Import.TabIndex = 1;
            Import.Text = "&Import";
            Import.UseVisualStyleBackColor = false;
            // 
            // Browse
            // 
            Browse.BackColor = System.Drawing.SystemColors.Control;
            Browse.Cursor = Cursors.Default;
            Browse.ForeColor = System.Drawing.SystemColors.ControlText;
            Browse.Location = new System.Drawing.Point(320, 35);
            Browse.Name = "Browse";
            Browse.RightToLeft = RightToLeft.No;
            Browse.Size = new System.Drawing.Size(65, 23);
            Browse.TabIndex = 0;
            Browse.Text = "&Browse...";
            Browse.UseVisualStyleBackColor = false;
            // 
            // txtFileName
            // 
            txtFileName.AcceptsReturn = true;
            txtFileName.BackColor = System.Drawing.SystemColors.Window;
            txtFileName.Cursor = Cursors.IBeam;
            txtFileName.ForeColor = System.Drawing.SystemColors.WindowText;
            txtFileName.Location = new System.Drawing.Point(16, 35);
            txtFileName.MaxLength = 0;
            txtFileName.Name = "txtFileName";
            txtFileName.RightToLeft = RightToLeft.No;
            txtFileName.Size = new System.Drawing.Size(297, 20);
            txtFileName.TabIndex = 3;
            // 
            // Label1
            // 
            Label1.BackColor = System.Drawing.SystemColors.Control;
            Label1.Cursor = Cursors.Default;
            Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            Label1.Location = new System.Drawing.Point(16, 19);
            Label1.Name = "Label1";
            Label1.RightToLeft = RightToLeft.No;
            Label1.Size = new System.Drawing.Size(265, 17);
            Label1.TabIndex = 4;
            Label1.Text = "&Select file to import from:";
            // 
            // fFileDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(401, 143);
            ControlBox = false;
            Controls.Add(Frame1);
            Controls.Add(Check1);
            Controls.Add(Cancel);
            Controls.Add(Import);
            Controls.Add(Browse);
            Controls.Add(txtFileName);
            Controls.Add(Label1);
            Cursor = Cursors.Default;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            Location = new System.Drawing.Point(3, 22);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "fFileDialog";
            RightToLeft = RightToLeft.No;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import from Visio";
            Frame1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
