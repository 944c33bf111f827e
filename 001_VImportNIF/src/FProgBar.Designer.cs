using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace VImportNIF
{
    [DesignerGenerated()]
    partial class fProgBar : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(Disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fProgBar));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this._Text2 = new System.Windows.Forms.TextBox();
            this._Text3 = new System.Windows.Forms.TextBox();
            this._ProgBarShapes = new System.Windows.Forms.ProgressBar();
            this._ProgBarMasters = new System.Windows.Forms.ProgressBar();
            this._Label4 = new System.Windows.Forms.Label();
            this._lblTaskDesc = new System.Windows.Forms.Label();
            this._Text1 = new System.Windows.Forms.TextBox();
            this.Command1 = new System.Windows.Forms.Button();
            this._Label2 = new System.Windows.Forms.Label();
            this.Frame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Frame1
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this._Text2);
            this.Frame1.Controls.Add(this._Text3);
            this.Frame1.Controls.Add(this._ProgBarShapes);
            this.Frame1.Controls.Add(this._ProgBarMasters);
            this.Frame1.Controls.Add(this._Label4);
            this.Frame1.Controls.Add(this._lblTaskDesc);
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(14, 54);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(407, 114);
            this.Frame1.TabIndex = 3;
            this.Frame1.TabStop = false;
            // 
            // Text2
            this._Text2.AcceptsReturn = true;
            this._Text2.BackColor = System.Drawing.SystemColors.Control;
            this._Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text2.Location = new System.Drawing.Point(360, 83);
            this._Text2.MaxLength = 0;
            this._Text2.Name = "Text2";
            this._Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text2.Size = new System.Drawing.Size(25, 13);
            this._Text2.TabIndex = 6;
            this._Text2.Text = "xx";
            this._Text2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Text3
            this._Text3.AcceptsReturn = true;
            this._Text3.BackColor = System.Drawing.SystemColors.Control;
            this._Text3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._Text3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text3.Location = new System.Drawing.Point(360, 35);
            this._Text3.MaxLength = 0;
            this._Text3.Name = "Text3";
            this._Text3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text3.Size = new System.Drawing.Size(25, 13);
            this._Text3.TabIndex = 4;
            this._Text3.Text = "xx";
            this._Text3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ProgBarShapes
            this._ProgBarShapes.Location = new System.Drawing.Point(16, 83);
            this._ProgBarShapes.Name = "ProgBarShapes";
            this._ProgBarShapes.Size = new System.Drawing.Size(337, 17);
            this._ProgBarShapes.TabIndex = 5;
            // 
            // ProgBarMasters
            this._ProgBarMasters.Location = new System.Drawing.Point(16, 35);
            this._ProgBarMasters.Name = "ProgBarMasters";
            this._ProgBarMasters.Size = new System.Drawing.Size(337, 17);
            this._ProgBarMasters.TabIndex = 7;
            // 
            // Label4
            this._Label4.BackColor = System.Drawing.SystemColors.Control;
            this._Label4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label4.Location = new System.Drawing.Point(16, 16);
            this._Label4.Name = "Label4";
            this._Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label4.Size = new System.Drawing.Size(129, 17);
            this._Label4.TabIndex = 9;
            this._Label4.Text = "Preparing masters:";
            // 
            // lblTaskDesc
            this._lblTaskDesc.BackColor = System.Drawing.SystemColors.Control;
            this._lblTaskDesc.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblTaskDesc.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblTaskDesc.Location = new System.Drawing.Point(16, 64);
            this._lblTaskDesc.Name = "lblTaskDesc";
            this._lblTaskDesc.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblTaskDesc.Size = new System.Drawing.Size(281, 17);
            this._lblTaskDesc.TabIndex = 8;
            this._lblTaskDesc.Text = "Creating document:";
            // 
            // Text1
            this._Text1.AcceptsReturn = true;
            this._Text1.BackColor = System.Drawing.SystemColors.Control;
            this._Text1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._Text1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1.Location = new System.Drawing.Point(14, 29);
            this._Text1.MaxLength = 0;
            this._Text1.Name = "Text1";
            this._Text1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1.Size = new System.Drawing.Size(393, 13);
            this._Text1.TabIndex = 2;
            this._Text1.Text = "File path";
            // 
            // Command1
            this._Command1.BackColor = System.Drawing.SystemColors.Control;
            this._Command1.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this._Command1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1.Location = new System.Drawing.Point(176, 180);
            this._Command1.Name = "Command1";
            this._Command1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1.Size = new System.Drawing.Size(73, 25);
            this._Command1.TabIndex = 0;
            this._Command1.Text = "&Abort";
            this._Command1.UseVisualStyleBackColor = false;

            // 
            // Label2
            this._Label2.BackColor = System.Drawing.SystemColors.Control;
            this._Label2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label2.Location = new System.Drawing.Point(14, 14);
            this._Label2.Name = "Label2";
            this._Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2.Size = new System.Drawing.Size(129, 17);
            this._Label2.TabIndex = 1;
            this._Label2.Text = "Importing NIF file:";

            // 
            // fProgBar
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(432, 215);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this._Text1);
            this.Controls.Add(this._Command1);
            this.Controls.Add(this._Label2);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fProgBar";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import from SolbeTia Independent Format File";
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [AccessedThroughProperty("Text2")]
        private TextBox _Text2;

        public virtual TextBox Text2
        {
            get => _Text2;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Text2 = value;
        }

        [AccessedThroughProperty("Text3")]
        private TextBox _Text3;

        public virtual TextBox Text3
        {
            get => _Text3;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Text3 = value;
        }

        [AccessedThroughProperty("ProgBarShapes")]
        private ProgressBar _ProgBarShapes;

        public virtual ProgressBar ProgBarShapes
        {
            get => _ProgBarShapes;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _ProgBarShapes = value;
        }

        [AccessedThroughProperty("ProgBarMasters")]
        private ProgressBar _ProgBarMasters;

        public virtual ProgressBar ProgBarMasters
        {
            get => _ProgBarMasters;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _ProgBarMasters = value;
        }

        [AccessedThroughProperty("Label4")]
        private Label _Label4;

        public virtual Label Label4
        {
            get => _Label4;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Label4 = value;
        }

        [AccessedThroughProperty("lblTaskDesc")]
        private Label _lblTaskDesc;

        public virtual Label lblTaskDesc
        {
            get => _lblTaskDesc;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _lblTaskDesc = value;
        }

        [AccessedThroughProperty("Frame1")]
        private GroupBox _Frame1;

        public virtual GroupBox Frame1
        {
            get => _Frame1;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Frame1 = value;
        }

        [AccessedThroughProperty("Text1")]
        private TextBox _Text1;

        public virtual TextBox Text1
        {
            get => _Text1;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Text1 = value;
        }

        [AccessedThroughProperty("Command1")]
        private Button _Command1;

        public virtual Button Command1
        {
            get => _Command1;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = Command1_Click;
                var obj = _Command1;
                if (obj is object)
                    obj.Click -= handler;
                _Command1 = value;
                obj = _Command1;
                if (obj is object)
                    obj.Click += handler;
            }
        }

        [AccessedThroughProperty("Label2")]
        private Label _Label2;

        public virtual Label Label2
        {
            get => _Label2;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Label2 = value;
        }
    }
}
