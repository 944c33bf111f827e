using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ImportNIF
{
	[DesignerGenerated]
	internal class fProgBar : Form
	{
		[DebuggerNonUserCode]
		public fProgBar()
			: base()
		{
			this.Activated += new EventHandler(this.fProgBar_Activated);
			this.Load += new EventHandler(this.fProgBar_Load);
			this.KeyPress += new KeyPressEventHandler(this.fProgBar_KeyPress);
			this.FormClosing += new FormClosingEventHandler(this.fProgBar_FormClosing);
			this.InitializeComponent();
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		private IContainer components;

		public ToolTip ToolTip1;

		[AccessedThroughProperty("txtLinksPercent")]
		private TextBox _txtLinksPercent;

		public virtual TextBox txtLinksPercent
		{
			get
			{
				return this._txtLinksPercent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._txtLinksPercent = value;
			}
		}

		[AccessedThroughProperty("ProgBarLinks")]
		private ProgressBar _ProgBarLinks;

		public virtual ProgressBar ProgBarLinks
		{
			get
			{
				return this._ProgBarLinks;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._ProgBarLinks = value;
			}
		}

		[AccessedThroughProperty("Label4")]
		private Label _Label4;

		public virtual Label Label4
		{
			get
			{
				return this._Label4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Label4 = value;
			}
		}

		[AccessedThroughProperty("Label1")]
		private Label _Label1;

		public virtual Label Label1
		{
			get
			{
				return this._Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Label1 = value;
			}
		}

		[AccessedThroughProperty("Frame2")]
		private GroupBox _Frame2;

		public virtual GroupBox Frame2
		{
			get
			{
				return this._Frame2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Frame2 = value;
			}
		}

		[AccessedThroughProperty("txtAttribPercent")]
		private TextBox _txtAttribPercent;

		public virtual TextBox txtAttribPercent
		{
			get
			{
				return this._txtAttribPercent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._txtAttribPercent = value;
			}
		}

		[AccessedThroughProperty("txtDevicesPercent")]
		private TextBox _txtDevicesPercent;

		public virtual TextBox txtDevicesPercent
		{
			get
			{
				return this._txtDevicesPercent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._txtDevicesPercent = value;
			}
		}

		[AccessedThroughProperty("txtDevicesCounter")]
		private TextBox _txtDevicesCounter;

		public virtual TextBox txtDevicesCounter
		{
			get
			{
				return this._txtDevicesCounter;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._txtDevicesCounter = value;
			}
		}

		[AccessedThroughProperty("txtDevices")]
		private TextBox _txtDevices;

		public virtual TextBox txtDevices
		{
			get
			{
				return this._txtDevices;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._txtDevices = value;
			}
		}

		[AccessedThroughProperty("ProgBarDevices")]
		private ProgressBar _ProgBarDevices;

		public virtual ProgressBar ProgBarDevices
		{
			get
			{
				return this._ProgBarDevices;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._ProgBarDevices = value;
			}
		}

		[AccessedThroughProperty("ProgBarAttribs")]
		private ProgressBar _ProgBarAttribs;

		public virtual ProgressBar ProgBarAttribs
		{
			get
			{
				return this._ProgBarAttribs;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._ProgBarAttribs = value;
			}
		}

		[AccessedThroughProperty("_lblDrwCounter_3")]
		private Label __lblDrwCounter_3;

		public virtual Label _lblDrwCounter_3
		{
			get
			{
				return this.__lblDrwCounter_3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this.__lblDrwCounter_3 = value;
			}
		}

		[AccessedThroughProperty("_lblDrwCounter_2")]
		private Label __lblDrwCounter_2;

		public virtual Label _lblDrwCounter_2
		{
			get
			{
				return this.__lblDrwCounter_2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this.__lblDrwCounter_2 = value;
			}
		}

		[AccessedThroughProperty("Label5")]
		private Label _Label5;

		public virtual Label Label5
		{
			get
			{
				return this._Label5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Label5 = value;
			}
		}

		[AccessedThroughProperty("lblActionDesc")]
		private Label _lblActionDesc;

		public virtual Label lblActionDesc
		{
			get
			{
				return this._lblActionDesc;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._lblActionDesc = value;
			}
		}

		[AccessedThroughProperty("_lblDrwCounter_1")]
		private Label __lblDrwCounter_1;

		public virtual Label _lblDrwCounter_1
		{
			get
			{
				return this.__lblDrwCounter_1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this.__lblDrwCounter_1 = value;
			}
		}

		[AccessedThroughProperty("Label2")]
		private Label _Label2;

		public virtual Label Label2
		{
			get
			{
				return this._Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Label2 = value;
			}
		}

		[AccessedThroughProperty("Label3")]
		private Label _Label3;

		public virtual Label Label3
		{
			get
			{
				return this._Label3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Label3 = value;
			}
		}

		[AccessedThroughProperty("Frame1")]
		private GroupBox _Frame1;

		public virtual GroupBox Frame1
		{
			get
			{
				return this._Frame1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Frame1 = value;
			}
		}

		[AccessedThroughProperty("Command1")]
		private Button _Command1;

		public virtual Button Command1
		{
			get
			{
				return this._Command1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = new EventHandler(this.Command1_Click);
				if (this._Command1 != null)
				{
					this._Command1.Click -= value2;
				}
				this._Command1 = value;
				if (this._Command1 != null)
				{
					this._Command1.Click += value2;
				}
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fProgBar));
			this.ToolTip1 = new ToolTip(this.components);
			this.Frame2 = new GroupBox();
			this.txtLinksPercent = new TextBox();
			this.ProgBarLinks = new ProgressBar();
			this.Label4 = new Label();
			this.Label1 = new Label();
			this.Frame1 = new GroupBox();
			this.txtAttribPercent = new TextBox();
			this.txtDevicesPercent = new TextBox();
			this.txtDevicesCounter = new TextBox();
			this.txtDevices = new TextBox();
			this.ProgBarDevices = new ProgressBar();
			this.ProgBarAttribs = new ProgressBar();
			this._lblDrwCounter_3 = new Label();
			this._lblDrwCounter_2 = new Label();
			this.Label5 = new Label();
			this.lblActionDesc = new Label();
			this._lblDrwCounter_1 = new Label();
			this.Label2 = new Label();
			this.Label3 = new Label();
			this.Command1 = new Button();
			this.Frame2.SuspendLayout();
			this.Frame1.SuspendLayout();
			this.SuspendLayout();
			this.Frame2.BackColor = SystemColors.Control;
			this.Frame2.Controls.Add(this.txtLinksPercent);
			this.Frame2.Controls.Add(this.ProgBarLinks);
			this.Frame2.Controls.Add(this.Label4);
			this.Frame2.Controls.Add(this.Label1);
			this.Frame2.ForeColor = SystemColors.ControlText;
			this.Frame2.Location = new Point(8, 112);
			this.Frame2.Name = "Frame2";
			this.Frame2.RightToLeft = RightToLeft.No;
			this.Frame2.Size = new Size(425, 57);
			this.Frame2.TabIndex = 13;
			this.Frame2.TabStop = false;
			this.txtLinksPercent.AcceptsReturn = true;
			this.txtLinksPercent.BackColor = SystemColors.Control;
			this.txtLinksPercent.BorderStyle = BorderStyle.None;
			this.txtLinksPercent.Cursor = Cursors.IBeam;
			this.txtLinksPercent.ForeColor = SystemColors.WindowText;
			this.txtLinksPercent.Location = new Point(376, 24);
			this.txtLinksPercent.MaxLength = 0;
			this.txtLinksPercent.Name = "txtLinksPercent";
			this.txtLinksPercent.RightToLeft = RightToLeft.No;
			this.txtLinksPercent.Size = new Size(33, 13);
			this.txtLinksPercent.TabIndex = 14;
			this.txtLinksPercent.Text = "Text2";
			this.txtLinksPercent.TextAlign = HorizontalAlignment.Center;
			this.ProgBarLinks.Location = new Point(72, 24);
			this.ProgBarLinks.Name = "ProgBarLinks";
			this.ProgBarLinks.Size = new Size(297, 17);
			this.ProgBarLinks.TabIndex = 15;
			this.Label4.BackColor = SystemColors.Control;
			this.Label4.Cursor = Cursors.Default;
			this.Label4.ForeColor = SystemColors.ControlText;
			this.Label4.Location = new Point(392, 24);
			this.Label4.Name = "Label4";
			this.Label4.RightToLeft = RightToLeft.No;
			this.Label4.Size = new Size(17, 17);
			this.Label4.TabIndex = 17;
			this.Label4.Text = "%";
			this.Label1.BackColor = SystemColors.Control;
			this.Label1.Cursor = Cursors.Default;
			this.Label1.ForeColor = SystemColors.ControlText;
			this.Label1.Location = new Point(8, 24);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = RightToLeft.No;
			this.Label1.Size = new Size(65, 17);
			this.Label1.TabIndex = 16;
			this.Label1.Text = "Links:";
			this.Frame1.BackColor = SystemColors.Control;
			this.Frame1.Controls.Add(this.txtAttribPercent);
			this.Frame1.Controls.Add(this.txtDevicesPercent);
			this.Frame1.Controls.Add(this.txtDevicesCounter);
			this.Frame1.Controls.Add(this.txtDevices);
			this.Frame1.Controls.Add(this.ProgBarDevices);
			this.Frame1.Controls.Add(this.ProgBarAttribs);
			this.Frame1.Controls.Add(this._lblDrwCounter_3);
			this.Frame1.Controls.Add(this._lblDrwCounter_2);
			this.Frame1.Controls.Add(this.Label5);
			this.Frame1.Controls.Add(this.lblActionDesc);
			this.Frame1.Controls.Add(this._lblDrwCounter_1);
			this.Frame1.Controls.Add(this.Label2);
			this.Frame1.Controls.Add(this.Label3);
			this.Frame1.ForeColor = SystemColors.ControlText;
			this.Frame1.Location = new Point(8, 0);
			this.Frame1.Name = "Frame1";
			this.Frame1.RightToLeft = RightToLeft.No;
			this.Frame1.Size = new Size(425, 113);
			this.Frame1.TabIndex = 1;
			this.Frame1.TabStop = false;
			this.txtAttribPercent.AcceptsReturn = true;
			this.txtAttribPercent.BackColor = SystemColors.Control;
			this.txtAttribPercent.BorderStyle = BorderStyle.None;
			this.txtAttribPercent.Cursor = Cursors.IBeam;
			this.txtAttribPercent.ForeColor = SystemColors.WindowText;
			this.txtAttribPercent.Location = new Point(376, 80);
			this.txtAttribPercent.MaxLength = 0;
			this.txtAttribPercent.Name = "txtAttribPercent";
			this.txtAttribPercent.RightToLeft = RightToLeft.No;
			this.txtAttribPercent.Size = new Size(33, 13);
			this.txtAttribPercent.TabIndex = 6;
			this.txtAttribPercent.Text = "Text2";
			this.txtAttribPercent.TextAlign = HorizontalAlignment.Center;
			this.txtDevicesPercent.AcceptsReturn = true;
			this.txtDevicesPercent.BackColor = SystemColors.Control;
			this.txtDevicesPercent.BorderStyle = BorderStyle.None;
			this.txtDevicesPercent.Cursor = Cursors.IBeam;
			this.txtDevicesPercent.ForeColor = SystemColors.WindowText;
			this.txtDevicesPercent.Location = new Point(376, 48);
			this.txtDevicesPercent.MaxLength = 0;
			this.txtDevicesPercent.Name = "txtDevicesPercent";
			this.txtDevicesPercent.RightToLeft = RightToLeft.No;
			this.txtDevicesPercent.Size = new Size(33, 13);
			this.txtDevicesPercent.TabIndex = 5;
			this.txtDevicesPercent.Text = "Text2";
			this.txtDevicesPercent.TextAlign = HorizontalAlignment.Center;
			this.txtDevicesCounter.AcceptsReturn = true;
			this.txtDevicesCounter.BackColor = SystemColors.Control;
			this.txtDevicesCounter.BorderStyle = BorderStyle.None;
			this.txtDevicesCounter.Cursor = Cursors.IBeam;
			this.txtDevicesCounter.ForeColor = SystemColors.WindowText;
			this.txtDevicesCounter.Location = new Point(171, 24);
			this.txtDevicesCounter.MaxLength = 0;
			this.txtDevicesCounter.Name = "txtDevicesCounter";
			this.txtDevicesCounter.RightToLeft = RightToLeft.No;
			this.txtDevicesCounter.Size = new Size(24, 13);
			this.txtDevicesCounter.TabIndex = 4;
			this.txtDevicesCounter.Text = "0";
			this.txtDevicesCounter.TextAlign = HorizontalAlignment.Center;
			this.txtDevices.AcceptsReturn = true;
			this.txtDevices.BackColor = SystemColors.Control;
			this.txtDevices.BorderStyle = BorderStyle.None;
			this.txtDevices.Cursor = Cursors.IBeam;
			this.txtDevices.ForeColor = SystemColors.WindowText;
			this.txtDevices.Location = new Point(216, 24);
			this.txtDevices.MaxLength = 0;
			this.txtDevices.Name = "txtDevices";
			this.txtDevices.RightToLeft = RightToLeft.No;
			this.txtDevices.Size = new Size(24, 13);
			this.txtDevices.TabIndex = 3;
			this.txtDevices.Text = "0";
			this.txtDevices.TextAlign = HorizontalAlignment.Center;
			this.ProgBarDevices.Location = new Point(72, 48);
			this.ProgBarDevices.Name = "ProgBarDevices";
			this.ProgBarDevices.Size = new Size(297, 17);
			this.ProgBarDevices.TabIndex = 2;
			this.ProgBarAttribs.Location = new Point(71, 80);
			this.ProgBarAttribs.Name = "ProgBarAttribs";
			this.ProgBarAttribs.Size = new Size(297, 17);
			this.ProgBarAttribs.TabIndex = 7;
			this._lblDrwCounter_3.BackColor = SystemColors.Control;
			this._lblDrwCounter_3.Cursor = Cursors.Default;
			this._lblDrwCounter_3.ForeColor = SystemColors.ControlText;
			this._lblDrwCounter_3.Location = new Point(248, 24);
			this._lblDrwCounter_3.Name = "_lblDrwCounter_3";
			this._lblDrwCounter_3.RightToLeft = RightToLeft.No;
			this._lblDrwCounter_3.Size = new Size(48, 17);
			this._lblDrwCounter_3.TabIndex = 19;
			this._lblDrwCounter_3.Text = "drawings";
			this._lblDrwCounter_2.BackColor = SystemColors.Control;
			this._lblDrwCounter_2.Cursor = Cursors.Default;
			this._lblDrwCounter_2.ForeColor = SystemColors.ControlText;
			this._lblDrwCounter_2.Location = new Point(200, 24);
			this._lblDrwCounter_2.Name = "_lblDrwCounter_2";
			this._lblDrwCounter_2.RightToLeft = RightToLeft.No;
			this._lblDrwCounter_2.Size = new Size(20, 21);
			this._lblDrwCounter_2.TabIndex = 18;
			this._lblDrwCounter_2.Text = "of";
			this.Label5.BackColor = SystemColors.Control;
			this.Label5.Cursor = Cursors.Default;
			this.Label5.ForeColor = SystemColors.ControlText;
			this.Label5.Location = new Point(8, 80);
			this.Label5.Name = "Label5";
			this.Label5.RightToLeft = RightToLeft.No;
			this.Label5.Size = new Size(65, 17);
			this.Label5.TabIndex = 12;
			this.Label5.Text = "Attributes:";
			this.lblActionDesc.BackColor = SystemColors.Control;
			this.lblActionDesc.Cursor = Cursors.Default;
			this.lblActionDesc.ForeColor = SystemColors.ControlText;
			this.lblActionDesc.Location = new Point(8, 48);
			this.lblActionDesc.Name = "lblActionDesc";
			this.lblActionDesc.RightToLeft = RightToLeft.No;
			this.lblActionDesc.Size = new Size(65, 17);
			this.lblActionDesc.TabIndex = 11;
			this.lblActionDesc.Text = "Devices:";
			this._lblDrwCounter_1.BackColor = SystemColors.Control;
			this._lblDrwCounter_1.Cursor = Cursors.Default;
			this._lblDrwCounter_1.ForeColor = SystemColors.ControlText;
			this._lblDrwCounter_1.Location = new Point(120, 24);
			this._lblDrwCounter_1.Name = "_lblDrwCounter_1";
			this._lblDrwCounter_1.RightToLeft = RightToLeft.No;
			this._lblDrwCounter_1.Size = new Size(54, 17);
			this._lblDrwCounter_1.TabIndex = 10;
			this._lblDrwCounter_1.Text = "Drawing";
			this.Label2.BackColor = SystemColors.Control;
			this.Label2.Cursor = Cursors.Default;
			this.Label2.ForeColor = SystemColors.ControlText;
			this.Label2.Location = new Point(392, 48);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = RightToLeft.No;
			this.Label2.Size = new Size(17, 17);
			this.Label2.TabIndex = 9;
			this.Label2.Text = "%";
			this.Label3.BackColor = SystemColors.Control;
			this.Label3.Cursor = Cursors.Default;
			this.Label3.ForeColor = SystemColors.ControlText;
			this.Label3.Location = new Point(392, 80);
			this.Label3.Name = "Label3";
			this.Label3.RightToLeft = RightToLeft.No;
			this.Label3.Size = new Size(17, 17);
			this.Label3.TabIndex = 8;
			this.Label3.Text = "%";
			this.Command1.BackColor = SystemColors.Control;
			this.Command1.Cursor = Cursors.AppStarting;
			this.Command1.ForeColor = SystemColors.ControlText;
			this.Command1.Location = new Point(176, 184);
			this.Command1.Name = "Command1";
			this.Command1.RightToLeft = RightToLeft.No;
			this.Command1.Size = new Size(81, 25);
			this.Command1.TabIndex = 0;
			this.Command1.Text = "&Abort";
			this.Command1.UseVisualStyleBackColor = false;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size(441, 219);
			this.Controls.Add(this.Frame2);
			this.Controls.Add(this.Frame1);
			this.Controls.Add(this.Command1);
			this.Cursor = Cursors.Default;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.KeyPreview = true;
			this.Location = new Point(3, 22);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "fProgBar";
			this.RightToLeft = RightToLeft.No;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Import from SolbeTia Independent Format File";
			this.Frame2.ResumeLayout(false);
			this.Frame2.PerformLayout();
			this.Frame1.ResumeLayout(false);
			this.Frame1.PerformLayout();
			this.ResumeLayout(false);
		}
		public void Command1_Click(object eventSender, EventArgs eventArgs)
		{
			this.CloseForm();
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private bool CloseForm()
		{
			bool result = false;
			MsgBoxResult messageBoxResult;
			if (!mUtils.gSilent)
			{
				string prompt = "Do you really want to abort the import process?";
				MsgBoxStyle buttons = MsgBoxStyle.YesNo | MsgBoxStyle.Information;
				string title = "Import Visio® file";
				messageBoxResult = mUtils.ShowMessage(ref prompt, ref buttons, ref title);
			}
			else
			{
				messageBoxResult = MsgBoxResult.Yes;
			}
			if (messageBoxResult == MsgBoxResult.Yes)
			{
				result = true;
				if (Operators.CompareString(Versioned.TypeName(mImport.NIFDB), "Nothing", false) != 0)
				{
					mImport.NIFDB.Close();
				}
				mImport.oGui.EndProgressBar();
				mImport.oGui.Enable(-1);
				mImport.oApplication.ActionEnd();
				this.Close();
				ProjectData.EndApp();
			}
			return result;
		}

		private void fProgBar_Activated(object eventSender, EventArgs eventArgs)
		{
			this.Activate();
		}

		private void fProgBar_Load(object eventSender, EventArgs eventArgs)
		{
			this.txtDevices.Text = Conversions.ToString(mImport.NumberOfDrawings);
			this.txtDevicesPercent.Text = "0";
			this.txtAttribPercent.Text = "0";
			this.txtLinksPercent.Text = "0";
			this.Text = "Import Visio® file";
		}

		private void fProgBar_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int keyAscii = Strings.Asc(eventArgs.KeyChar);
			if (keyAscii == 27)
			{
				this.Command1_Click(this.Command1, new EventArgs());
			}
			eventArgs.KeyChar = Convert.ToChar(Strings.Chr(keyAscii));
			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}
		}

		private void fProgBar_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
		{
			bool Cancel = eventArgs.Cancel;
			CloseReason CloseMode = eventArgs.CloseReason;
			if (CloseMode == CloseReason.UserClosing)
			{
				Cancel = true;
			}
			eventArgs.Cancel = Cancel;
		}
	}
}
