/*
 * Displays progress for the drawing export: a "Drawing X of N" row, a status line, a progress bar
 * and an Abort button. On load, the total comes from mVExport.NumberOfDrawings. Abort is reached
 * by the button or, because KeyPreview is on, by the Escape key. Unless mUtils.gSilent is set, the
 * user must confirm. The export state is then cleared and the application ends. Closes reported as
 * UserClosing are cancelled, so the title-bar close cannot dismiss the window. HideHeader drops
 * the counter row for runs that need only the status and bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ImportNIF;

namespace VExportNIF
{
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	partial class fProgBar : Form
	{
		
		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fProgBar));
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtDrawsCount = new System.Windows.Forms.TextBox();
            this.txtDrawsCounter = new System.Windows.Forms.TextBox();
            this.ProgBarShapes = new System.Windows.Forms.ProgressBar();
            this.Picture1 = new System.Windows.Forms.PictureBox();
            this.txtStatusDesc = new System.Windows.Forms.TextBox();
            this.Command1 = new System.Windows.Forms.Button();
            this._lblDrwCounter_2 = new System.Windows.Forms.Label();
            this._lblDrwCounter_3 = new System.Windows.Forms.Label();
            this._lblDrwCounter_1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.Picture1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtDrawsCount
            // 
            this.txtDrawsCount.AcceptsReturn = true;
            this.txtDrawsCount.BackColor = System.Drawing.SystemColors.Control;
            this.txtDrawsCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDrawsCount.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtDrawsCount.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDrawsCount.Location = new System.Drawing.Point(194, 16);
            this.txtDrawsCount.MaxLength = 0;
            this.txtDrawsCount.Name = "txtDrawsCount";
            this.txtDrawsCount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDrawsCount.Size = new System.Drawing.Size(25, 13);
            this.txtDrawsCount.TabIndex = 6;
            this.txtDrawsCount.Text = "0";
            this.txtDrawsCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtDrawsCounter
            // 
            this.txtDrawsCounter.AcceptsReturn = true;
            this.txtDrawsCounter.BackColor = System.Drawing.SystemColors.Control;
            this.txtDrawsCounter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDrawsCounter.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtDrawsCounter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDrawsCounter.Location = new System.Drawing.Point(144, 16);
            this.txtDrawsCounter.MaxLength = 0;
            this.txtDrawsCounter.Name = "txtDrawsCounter";
            this.txtDrawsCounter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDrawsCounter.Size = new System.Drawing.Size(25, 13);
            this.txtDrawsCounter.TabIndex = 5;
            this.txtDrawsCounter.Text = "0";
            this.txtDrawsCounter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ProgBarShapes
            // 
            this.ProgBarShapes.Location = new System.Drawing.Point(16, 64);
            this.ProgBarShapes.Name = "ProgBarShapes";
            this.ProgBarShapes.Size = new System.Drawing.Size(377, 17);
            this.ProgBarShapes.TabIndex = 3;
            // 
            // Picture1
            // 
            this.Picture1.BackColor = System.Drawing.SystemColors.Control;
            this.Picture1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Picture1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Picture1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Picture1.Location = new System.Drawing.Point(344, 120);
            this.Picture1.Name = "Picture1";
            this.Picture1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Picture1.Size = new System.Drawing.Size(33, 9);
            this.Picture1.TabIndex = 2;
            this.Picture1.TabStop = false;
            this.Picture1.Visible = false;
            // 
            // txtStatusDesc
            // 
            this.txtStatusDesc.AcceptsReturn = true;
            this.txtStatusDesc.BackColor = System.Drawing.SystemColors.Control;
            this.txtStatusDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtStatusDesc.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtStatusDesc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtStatusDesc.Location = new System.Drawing.Point(16, 40);
            this.txtStatusDesc.MaxLength = 0;
            this.txtStatusDesc.Name = "txtStatusDesc";
            this.txtStatusDesc.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtStatusDesc.Size = new System.Drawing.Size(377, 13);
            this.txtStatusDesc.TabIndex = 1;
            // 
            // Command1
            // 
            this.Command1.BackColor = System.Drawing.SystemColors.Control;
            this.Command1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Command1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Command1.Location = new System.Drawing.Point(160, 96);
            this.Command1.Name = "Command1";
            this.Command1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Command1.Size = new System.Drawing.Size(89, 25);
            this.Command1.TabIndex = 0;
            this.Command1.Text = "&Abort";
            this.Command1.UseVisualStyleBackColor = false;
            // 
            // _lblDrwCounter_2
            // 
            this._lblDrwCounter_2.BackColor = System.Drawing.SystemColors.Control;
            this._lblDrwCounter_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDrwCounter_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblDrwCounter_2.Location = new System.Drawing.Point(176, 16);
            this._lblDrwCounter_2.Name = "_lblDrwCounter_2";
            this._lblDrwCounter_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDrwCounter_2.Size = new System.Drawing.Size(17, 17);
            this._lblDrwCounter_2.TabIndex = 8;
            this._lblDrwCounter_2.Text = "of";
            // 
            // _lblDrwCounter_3
            // 
            this._lblDrwCounter_3.BackColor = System.Drawing.SystemColors.Control;
            this._lblDrwCounter_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDrwCounter_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblDrwCounter_3.Location = new System.Drawing.Point(224, 16);
            this._lblDrwCounter_3.Name = "_lblDrwCounter_3";
            this._lblDrwCounter_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDrwCounter_3.Size = new System.Drawing.Size(56, 21);
            this._lblDrwCounter_3.TabIndex = 7;
            this._lblDrwCounter_3.Text = "drawings";
            // 
            // _lblDrwCounter_1
            // 
            this._lblDrwCounter_1.BackColor = System.Drawing.SystemColors.Control;
            this._lblDrwCounter_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDrwCounter_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblDrwCounter_1.Location = new System.Drawing.Point(96, 16);
            this._lblDrwCounter_1.Name = "_lblDrwCounter_1";
            this._lblDrwCounter_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDrwCounter_1.Size = new System.Drawing.Size(51, 21);
            this._lblDrwCounter_1.TabIndex = 4;
            this._lblDrwCounter_1.Text = "Drawing";
            // 
            // fProgBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(407, 134);
            this.Controls.Add(this.txtDrawsCount);
            this.Controls.Add(this.txtDrawsCounter);
            this.Controls.Add(this.ProgBarShapes);
            this.Controls.Add(this.Picture1);
            this.Controls.Add(this.txtStatusDesc);
            this.Controls.Add(this.Command1);
            this.Controls.Add(this._lblDrwCounter_2);
            this.Controls.Add(this._lblDrwCounter_3);
            this.Controls.Add(this._lblDrwCounter_1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fProgBar";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export to SolbeTia Independent Format File";
            ((System.ComponentModel.ISupportInitialize)(this.Picture1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		/// <summary>
		/// Plain wrappers: these setters only store the control, and the Synchronized attribute
		/// locks on the form while they do.
		/// </summary>
		private System.Windows.Forms.TextBox _txtDrawsCount;
		
		public virtual System.Windows.Forms.TextBox txtDrawsCount
		{
			get
			{
				return _txtDrawsCount;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtDrawsCount = value;
			}
		}
		private System.Windows.Forms.TextBox _txtDrawsCounter;
		
		public virtual System.Windows.Forms.TextBox txtDrawsCounter
		{
			get
			{
				return _txtDrawsCounter;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtDrawsCounter = value;
			}
		}
		private System.Windows.Forms.ProgressBar _ProgBarShapes;
		
		public virtual System.Windows.Forms.ProgressBar ProgBarShapes
		{
			get
			{
				return _ProgBarShapes;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ProgBarShapes = value;
			}
		}
		private System.Windows.Forms.PictureBox _Picture1;
		
		public virtual System.Windows.Forms.PictureBox Picture1
		{
			get
			{
				return _Picture1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Picture1 = value;
			}
		}
		private System.Windows.Forms.TextBox _txtStatusDesc;
		
		public virtual System.Windows.Forms.TextBox txtStatusDesc
		{
			get
			{
				return _txtStatusDesc;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtStatusDesc = value;
			}
		}
		private System.Windows.Forms.Button _Command1;
		
		public virtual System.Windows.Forms.Button Command1
		{
			get
			{
				return _Command1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Detach-then-attach keeps exactly one Command1_Click subscription on whichever
				// button is current.
				EventHandler eventHandler = Command1_Click;
				if (_Command1 != null)
				{
					_Command1.Click -= eventHandler;
				}
				_Command1 = value;
				if (_Command1 != null)
				{
					_Command1.Click += eventHandler;
				}
			}
		}
		private System.Windows.Forms.Label __lblDrwCounter_2;
		
		public virtual System.Windows.Forms.Label _lblDrwCounter_2
		{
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
		private System.Windows.Forms.Label __lblDrwCounter_3;
		
		public virtual System.Windows.Forms.Label _lblDrwCounter_3
		{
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
		private System.Windows.Forms.Label __lblDrwCounter_1;
		
		public virtual System.Windows.Forms.Label _lblDrwCounter_1
		{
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
		[DebuggerNonUserCode()]
		public fProgBar()
		{
			// Form events are subscribed before InitializeComponent, while Command1's click is
			// wired by its property setter during InitializeComponent.
			this.Activated += new System.EventHandler(this.fProgBar_Activated);
			this.Load += new System.EventHandler(this.fProgBar_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fProgBar_KeyPress);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fProgBar_FormClosing);
			InitializeComponent();
		}
		private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			object rRetour = null;
			// In silent mode no prompt appears and the answer is treated as Yes, so an abort
			// always proceeds.
			if (!mUtils.gSilent)
			{
				string strMsg = "Do you wish to quit?";
				MsgBoxStyle strStyle = MsgBoxStyle.YesNo | MsgBoxStyle.Information;
				string strTitle = "Convert to NIF";
				rRetour = mUtils.ShowMessage(ref strMsg, ref strStyle, ref strTitle);
			}
			else
			{
				rRetour = MsgBoxResult.Yes;
			}
			// rRetour is an object, so the comparison uses VB late-bound equality; false selects
			// binary rather than text comparison.
			if (Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectEqual(rRetour, MsgBoxResult.Yes, false))
			{
				// RealeseELTERIX runs only when the export was started from an import. ClearAll
				// runs in every confirmed abort, before the process ends.
				if (mVExport.bComeFromImport)
				{
					mVExport.RealeseELTERIX();
				}
				mVExport.ClearAll();
				Microsoft.VisualBasic.CompilerServices.ProjectData.EndApp();
			}
		}
		private void fProgBar_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.Activate();
		}
		private void fProgBar_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The total is read only once, when the form loads, so a later change to
			// NumberOfDrawings does not show here.
			txtDrawsCount.Text = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(mVExport.NumberOfDrawings);
		}
		private void fProgBar_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			short KeyAscii = (short) Strings.Asc(eventArgs.KeyChar);
			// Code 27 is Escape, which routes to the same confirmation path as the Abort button.
			if (KeyAscii == 27)
			{
				Command1_Click(Command1, new System.EventArgs());
			}
			eventArgs.KeyChar = Strings.Chr(KeyAscii);
			// KeyAscii is never changed in this handler, so the key is swallowed only when the
			// typed character itself has code 0.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
		}
		private void fProgBar_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			bool Cancel = eventArgs.Cancel;
			System.Windows.Forms.CloseReason UnloadMode = eventArgs.CloseReason;
			// Only UserClosing is cancelled. Other reasons, such as application exit or Windows
			// shutdown, still let the form close.
			if (UnloadMode == System.Windows.Forms.CloseReason.UserClosing)
			{
				Cancel = true;
			}
			eventArgs.Cancel = Cancel;
		}
		
		/// <summary>
		/// Hides the three counter labels and both count boxes, leaving the status text, progress
		/// bar and Abort button visible.
		/// </summary>
		public void HideHeader()
		{
			_lblDrwCounter_1.Visible = false;
			_lblDrwCounter_2.Visible = false;
			_lblDrwCounter_3.Visible = false;
			txtDrawsCount.Visible = false;
			txtDrawsCounter.Visible = false;
		}
	}
}
