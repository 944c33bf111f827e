/*
 * A small fixed-size dialog that picks the target path for exporting the current project as a .vsd
 * or .nif file, working through the shared state in mExport and the helpers in mUtils. On Load it
 * resets the export settings, picks a starting folder and proposes that folder plus the project
 * name with a .vsd extension. Browse runs a save dialog and records in browseClicked whether it
 * changed the name. Export checks the extension and path, asks before overwriting, and remembers
 * the folder in a text file under ApplicationData for the next Load before closing. Cancel ends
 * the application.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using ImportNIF;
using Microsoft.VisualBasic.CompilerServices;

namespace ExportNIF
{
	[DesignerGenerated()]
	internal class fFileDialog : Form
	{

		[DebuggerNonUserCode()]
		public fFileDialog()
		{
			// Load and Activated are wired here rather than in InitializeComponent, so the default
			// path is filled in each time the form is loaded.
			Activated += new EventHandler(fFileDialog_Activated);
			Load += new EventHandler(fFileDialog_Load);
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// The managed components, including ToolTip1, are disposed only when Dispose is called
			// explicitly, not during finalization.
			if (Disposing)
			{
				if (components is object)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer

		private System.ComponentModel.IContainer components;
		public ToolTip ToolTip1;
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
				_txtFileName = value;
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
				// InitializeComponent assigns the buttons through these setters, so this is where
				// Click handlers get attached; replacing a button detaches the handler from the
				// old one first.
				EventHandler eventHandler = this.Browse_Click;
				if (_Browse != null)
				{
					_Browse.Click -= eventHandler;
				}

				_Browse = value;
				if (_Browse != null)
				{
					_Browse.Click += eventHandler;
				}
			}
		}

		public OpenFileDialog CommonDialog1Open;
		public SaveFileDialog CommonDialog1Save;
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
				EventHandler eventHandler = this.Cancel_Click;
				if (_Cancel != null)
				{
					_Cancel.Click -= eventHandler;
				}

				_Cancel = value;
				if (_Cancel != null)
				{
					_Cancel.Click += eventHandler;
				}
			}
		}

		private Button _Export;

		public virtual Button Export
		{
			get
			{
				return _Export;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = this.Export_Click;
				// Export gets both Click and KeyPress handlers, and both are moved together when
				// the button is replaced.
				KeyPressEventHandler keyEventHandler = this.Export_KeyPress;
				if (_Export != null)
				{
					_Export.Click -= eventHandler;
					_Export.KeyPress -= keyEventHandler;
				}

				_Export = value;
				if (_Export != null)
				{
					_Export.Click += eventHandler;
					_Export.KeyPress += keyEventHandler;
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
		private CheckBox _usePlaneTextCHb;
		/// <summary>
		/// Reset to false on Load, set by Browse_Click only when the save dialog produced a name
		/// different from the box, and read by Export_Click to decide whether to prompt about
		/// overwriting.
		/// </summary>
		private bool browseClicked;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fFileDialog));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.Browse = new System.Windows.Forms.Button();
			this.CommonDialog1Open = new System.Windows.Forms.OpenFileDialog();
			this.CommonDialog1Save = new System.Windows.Forms.SaveFileDialog();
			this.Cancel = new System.Windows.Forms.Button();
			this.Export = new System.Windows.Forms.Button();
			this.Label1 = new System.Windows.Forms.Label();
			this.usePlaneTextCHb = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// txtFileName
			// 
			this.txtFileName.AcceptsReturn = true;
			this.txtFileName.BackColor = System.Drawing.SystemColors.Window;
			this.txtFileName.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtFileName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtFileName.Location = new System.Drawing.Point(8, 29);
			this.txtFileName.MaxLength = 0;
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtFileName.Size = new System.Drawing.Size(281, 20);
			this.txtFileName.TabIndex = 0;
			// 
			// Browse
			// 
			this.Browse.BackColor = System.Drawing.SystemColors.Control;
			this.Browse.Cursor = System.Windows.Forms.Cursors.Default;
			this.Browse.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Browse.Location = new System.Drawing.Point(294, 29);
			this.Browse.Name = "Browse";
			this.Browse.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Browse.Size = new System.Drawing.Size(25, 24);
			this.Browse.TabIndex = 1;
			this.Browse.Text = "...";
			this.Browse.UseVisualStyleBackColor = false;
			// 
			// Cancel
			// 
			this.Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.Cancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Cancel.Location = new System.Drawing.Point(243, 62);
			this.Cancel.Name = "Cancel";
			this.Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Cancel.Size = new System.Drawing.Size(77, 25);
			this.Cancel.TabIndex = 4;
			this.Cancel.Text = "Cancel";
			this.Cancel.UseVisualStyleBackColor = false;
			// 
			// Export
			// 
			this.Export.BackColor = System.Drawing.SystemColors.Control;
			this.Export.Cursor = System.Windows.Forms.Cursors.Default;
			this.Export.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Export.Location = new System.Drawing.Point(160, 62);
			this.Export.Name = "Export";
			this.Export.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Export.Size = new System.Drawing.Size(77, 25);
			this.Export.TabIndex = 2;
			this.Export.Text = "&Export";
			this.Export.UseVisualStyleBackColor = false;
			// 
			// Label1
			// 
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label1.Location = new System.Drawing.Point(8, 11);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(273, 17);
			this.Label1.TabIndex = 3;
			this.Label1.Text = "&Select new file name:";
			// 
			// usePlaneTextCHb
			// 
			this.usePlaneTextCHb.AutoSize = true;
			this.usePlaneTextCHb.Location = new System.Drawing.Point(11, 62);
			this.usePlaneTextCHb.Name = "CheckBox1";
			this.usePlaneTextCHb.Size = new System.Drawing.Size(131, 17);
			this.usePlaneTextCHb.TabIndex = 5;
			this.usePlaneTextCHb.Text = "Use plain text in labels";
			this.usePlaneTextCHb.UseVisualStyleBackColor = true;
			// 
			// fFileDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.Cancel;
			this.ClientSize = new System.Drawing.Size(328, 100);
			this.ControlBox = false;
			this.Controls.Add(this.usePlaneTextCHb);
			this.Controls.Add(this.txtFileName);
			this.Controls.Add(this.Browse);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.Export);
			this.Controls.Add(this.Label1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(3, 22);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "fFileDialog";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export to Visio";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		internal virtual CheckBox usePlaneTextCHb
		{
			get
			{
				return _usePlaneTextCHb;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_usePlaneTextCHb = value;
			}
		}

		private void Browse_Click(object eventSender, EventArgs eventArgs)
		{
			ProjectData.ClearProjectError();
			try
			{
				string sLastName;
				CommonDialog1Save.Filter = "Visio® file (*.vsd)|*.vsd|SolbeTia Independent Format file (*.nif)|*.nif";
				// FilterIndex is 1-based, so the save dialog opens on the .vsd filter.
				CommonDialog1Save.FilterIndex = 1;
				CommonDialog1Save.Title = "Export to Visio® file";

				if ((Strings.Trim(txtFileName.Text) ?? "") != (""))
				{
					// The save dialog starts from the text before the first dot. For example,
					// "C:\Docs\Plan.vsd" has its dot at position 13, so Mid keeps 12 characters,
					// "C:\Docs\Plan". Without a dot, FileName keeps whatever it held before.
					if (Strings.InStr(txtFileName.Text, ".", CompareMethod.Binary) > 0)
						CommonDialog1Save.FileName = Strings.Mid(txtFileName.Text, 1, Strings.InStr(txtFileName.Text, ".", CompareMethod.Binary) - 1);
				}

				// On cancel the text box is left as it was.
				if (CommonDialog1Save.ShowDialog() != DialogResult.OK)
					return;
				// The old text is kept so the flag is raised only on a real change; picking the
				// same name again leaves browseClicked as it was.
				sLastName = txtFileName.Text;
				txtFileName.Text = CommonDialog1Save.FileName;
				if ((sLastName ?? "") != (txtFileName.Text ?? ""))
					browseClicked = true;
			}
			catch (Exception exc)
			{
				// Any failure is recorded and cleared at once, so the dialog stays open and no
				// message is shown.
				ProjectData.SetProjectError(exc);
				ProjectData.ClearProjectError();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private void Cancel_Click(object eventSender, EventArgs eventArgs)
		{
			// TypeName returns "Nothing" for a null reference, so the GUI is re-enabled only when
			// a database object exists.
			if ((Information.TypeName(mExport.DB) ?? "") != ("Nothing"))
				mExport.oGui.Enable(-1);
			ProjectData.EndApp();
		}
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		private void Export_Click(object eventSender, EventArgs eventArgs)
		{
			ProjectData.ClearProjectError();
			// Stage marker for the catch block. At 10, a failure is reported as a bad path or file
			// name. At 20, reached after the last-used folder is saved, the exception's own
			// description is shown instead.
			short iErr = default;
			try
			{
				string sDir;
				string sDocsPath;
				string sFile;
				MsgBoxResult iMB;
				bool BlnSilent;
				const string KS_ROAMING_PATH = @"Solbetia\DesignXpert";
				sDir = KS_ROAMING_PATH;

				// Usage tracking is reported only when the tracker says it is enabled.
				if (JalreTix.Analytics.UsageTracker.Instance.IsUsageTrackerEnabled())
				{
					JalreTix.Analytics.UsageTracker.Instance.TrackEvent("Export", "Export project to Visio");
				}

				iErr = 10;
				mExport.NIFPath = Strings.Trim(txtFileName.Text);
				// The test is case-insensitive on the last four characters, so "Plan.NIF" selects
				// .nif output. Any other ending shows an error and returns, leaving the dialog
				// open.
				if (Strings.LCase(Strings.Right(mExport.NIFPath, 4)) == ".nif")
					mExport.bSaveNIF = true;
				else
				{
					if (Strings.LCase(Strings.Right(mExport.NIFPath, 4)) == ".vsd")
						mExport.bSaveNIF = false;
					else
					{
						object argmessage = "Incorrect file format.";
						string argstrModule = "fFileDialog.frm";
						string argsProcedure = "Export_Click";
						MsgBoxStyle argeButtonStyle = MsgBoxStyle.Critical;
						string argsTitle = "Export to Visio® file";
						bool argblnLogErr = true;
						short argiLogSource = -1;
						string argsMessagePrefix = "Error Description  : ";
						string argsLogFile = "Errors.Txt";
						mUtils.ErrorMsgLog(ref argmessage, ref argstrModule, ref argsProcedure, ref argeButtonStyle, ref argsTitle, ref argblnLogErr, ref argiLogSource, ref argsMessagePrefix, ref argsLogFile);
						return;
					}
				}

				// A name with a valid extension can still be rejected here by
				// mUtils.FileNameValidation, and the dialog again stays open.
				if (!mUtils.FileNameValidation(mExport.NIFPath))
				{
					object argmessage1 = "Incorrect path or file name.";
					string argstrModule1 = "Form1.frm";
					string argsProcedure1 = "Export_Click";
					MsgBoxStyle argeButtonStyle1 = MsgBoxStyle.Critical;
					string argsTitle1 = "Export to Visio® file";
					bool argblnLogErr1 = true;
					short argiLogSource1 = -1;
					string argsMessagePrefix1 = "Error Description  : ";
					string argsLogFile1 = "Errors.Txt";
					mUtils.ErrorMsgLog(ref argmessage1, ref argstrModule1, ref argsProcedure1, ref argeButtonStyle1, ref argsTitle1, ref argblnLogErr1, ref argiLogSource1, ref argsMessagePrefix1, ref argsLogFile1);
					return;
				}
				// The global silent flag is saved so it can be forced off for the overwrite prompt
				// and then restored.
				BlnSilent = mUtils.gSilent;
				// The overwrite prompt is skipped only when Browse changed the name and the box
				// still holds it, since the save dialog has already handled that choice. Typing
				// a name by hand, or keeping the default, always reaches the prompt when the file exists.
				if (!browseClicked || (CommonDialog1Save.FileName ?? "") != (mExport.NIFPath ?? ""))
				{
					// Dir returns the matching file name when a normal file exists at the path,
					// and an empty string otherwise.
					if ((Microsoft.VisualBasic.FileSystem.Dir(mExport.NIFPath, FileAttribute.Normal) ?? "") != (""))
					{
						mUtils.gSilent = false;
						string argPrompt1 = mExport.NIFPath + " already exists.\r\n\r\nDo you want to replace the existing file? ";
						MsgBoxStyle argButtons3 = MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question;
						string argTitle1 = "Export to Visio® file";
						iMB = mUtils.ShowMessage(ref argPrompt1, ref argButtons3, ref argTitle1);
						// The flag is restored before the answer is checked, so answering No does
						// not leave gSilent forced off.
						mUtils.gSilent = BlnSilent;
						if (iMB != MsgBoxResult.Yes)
							return;
					}
				}

				// The value mUtils.GetFilePath derives from the chosen path gets a trailing
				// backslash and is written to ExportNifPath.txt. fFileDialog_Load reads this file
				// back to choose its starting folder.
				sDocsPath = mUtils.GetFilePath(ref mExport.NIFPath);
				sDocsPath = sDocsPath + Interaction.IIf(Strings.Right(sDocsPath, 1) == @"\", "", @"\");
				sFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + sDir;
				var argsRoamingPath = sFile;
				const string KS_ROAMING_FILE_NAME = @"ExportNifPath.txt";
				var argsFileName = KS_ROAMING_FILE_NAME;
				mUtils.SaveLastFileUsed(ref sDocsPath, ref argsRoamingPath, ref argsFileName);
				iErr = 20;
				if ((Information.TypeName(mExport.DB) ?? "") != ("Nothing"))
					mExport.oGui.Enable(-1);
				// The export is flagged to use filtering, and Close hands control back with
				// mExport.NIFPath and bSaveNIF already set.
				mExport.m_UseFiltering = true;

				Close();
			}
			catch (Exception e)
			{
				ProjectData.SetProjectError(e);
				if (iErr == 10)
				{
					object argmessage2 = "Incorrect path or file name.";
					string argstrModule2 = "Form1.frm";
					string argsProcedure2 = "Export_Click";
					MsgBoxStyle argeButtonStyle2 = MsgBoxStyle.Critical;
					string argsTitle2 = "Export to Visio® file";
					bool argblnLogErr2 = true;
					short argiLogSource2 = -1;
					string argsMessagePrefix2 = "Error Description  : ";
					string argsLogFile2 = "Errors.Txt";
					mUtils.ErrorMsgLog(ref argmessage2, ref argstrModule2, ref argsProcedure2, ref argeButtonStyle2, ref argsTitle2, ref argblnLogErr2, ref argiLogSource2, ref argsMessagePrefix2, ref argsLogFile2);
				}
				else
				{
					// The error description is passed by reference to the logger, and whatever it
					// leaves there is copied back onto the Err object.
					ErrObject tempLoc = Information.Err();
					object tempLoc2 = tempLoc.Description;
					string argstrModule3 = "Form1.frm";
					string argsProcedure3 = "Export_Click";
					MsgBoxStyle argeButtonStyle3 = MsgBoxStyle.Critical;
					string argsTitle3 = "Export to Visio® file";
					bool argblnLogErr3 = true;
					short argiLogSource3 = -1;
					string argsMessagePrefix3 = "Error Description  : ";
					string argsLogFile3 = "Errors.Txt";
					mUtils.ErrorMsgLog(ref tempLoc2, ref argstrModule3, ref argsProcedure3, ref argeButtonStyle3, ref argsTitle3, ref argblnLogErr3, ref argiLogSource3, ref argsMessagePrefix3, ref argsLogFile3);
					tempLoc.Description = Conversions.ToString(tempLoc2);
				}

				ProjectData.ClearProjectError();
			}
		}
		private void fFileDialog_Activated(object eventSender, EventArgs eventArgs)
		{
			Activate();
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public void fFileDialog_Load(object eventSender, EventArgs eventArgs)
		{
			ProjectData.ClearProjectError();

			try
			{
				string sLastFileName;
				string sDir;
				const string KS_ROAMING_PATH = @"Solbetia\DesignXpert";
				sDir = KS_ROAMING_PATH;
				// Shared export settings are reset on every load, so a previous run's abort flag
				// or attribute setting does not carry over.
				this.Text = "Export to Visio® file";
				mExport.BoolAbort = false;
				mExport.ProcessFactor[0] = 5.0f;
				mExport.ProcessFactor[1] = 8.5f;
				mExport.ProcessFactor[2] = 150;
				mExport.ProcessAllAttribute = 0;

				browseClicked = false;
				// Lets pending window messages run before the file-system work below.
				System.Windows.Forms.Application.DoEvents();

				// Starts from the user's Personal folder. If Dir finds no such directory, the
				// current directory is used instead.
				mExport.NIFPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				if (Microsoft.VisualBasic.FileSystem.Dir(mExport.NIFPath, FileAttribute.Directory) == "")
					mExport.NIFPath = Microsoft.VisualBasic.FileSystem.CurDir();

				// For a drive-letter path such as "C:\Docs", the current drive is switched to "C"
				// before ChDir so the change applies to the right drive.
				if (Strings.InStr(mExport.NIFPath, ":", CompareMethod.Binary) > 0)
					FileSystem.ChDrive(Strings.Left(mExport.NIFPath, 1));

				FileSystem.ChDir(mExport.NIFPath);
				// With no project loaded the default name is "Drawing1". Otherwise the project
				// name is made file-safe by FormateDocName.
				if ((Information.TypeName(mExport.Proj) ?? "") == ("Nothing"))
					mExport.ProjName = "Drawing1";
				else
				{
					string argDocName = mExport.Proj.Name;
					mExport.ProjName = FormateDocName(ref argDocName);
				}

				string argsRoamingPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + sDir;
				const string KS_ROAMING_FILE_NAME = @"ExportNifPath.txt";
				string argsFileName = KS_ROAMING_FILE_NAME;
				sLastFileName = mUtils.GetLastFileUsed(ref argsRoamingPath, ref argsFileName);
				// With no remembered file, the start folder gets a trailing backslash. Otherwise
				// the remembered value is reduced by mUtils.GetFilePath, and the next line makes
				// sure a backslash ends it. For example, with no file, "C:\Docs" and project
				// "A/B", the box ends up as "C:\Docs\A-B.vsd".
				if ((sLastFileName ?? "") == ("")) sLastFileName = mExport.NIFPath + Interaction.IIf(Strings.Right(mExport.NIFPath, 1) == @"\", "", @"\");
				else sLastFileName = mUtils.GetFilePath(ref sLastFileName);
				sLastFileName = sLastFileName + Interaction.IIf(Strings.Right(sLastFileName, 1) == @"\", "", @"\");
				txtFileName.Text = mExport.NIFPath = sLastFileName + mExport.ProjName + ".vsd";
				// Set after the text is filled, so Enter in the text box triggers Export.
				this.AcceptButton = this.Export;
			}
			catch (Exception e)
			{
				ProjectData.SetProjectError(e);
				ErrObject tempLoc = Information.Err();
				object tempLoc2 = tempLoc.Description;
				string argsModule = "fFileDialog.frm";
				string argsProcedure = "Form_Load";
				MsgBoxStyle argeButtonStyle1 = MsgBoxStyle.Critical;
				string argsTitle = "Export to Visio® file";
				bool argblnLogErr = true;
				short argiLogSource = -1;
				string argsMessagePrefix = "Error Description  : ";
				string argsLogFile = "Errors.Txt";
				mUtils.ErrorMsgLog(ref tempLoc2, ref argsModule, ref argsProcedure, ref argeButtonStyle1, ref argsTitle, ref argblnLogErr, ref argiLogSource, ref argsMessagePrefix, ref argsLogFile);
				tempLoc.Description = Conversions.ToString(tempLoc2);
				ProjectData.ClearProjectError();
			}
		}
		/// <summary>
		/// This handler only sees keys typed while the Export button has focus. Enter keeps focus
		/// on Export, and Escape runs Cancel_Click, which ends the application.
		/// </summary>
		private void Export_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			short KeyAscii = (short)Strings.Asc(eventArgs.KeyChar);
			if (KeyAscii == 13)
				Export.Focus();
			else
			{
				if (KeyAscii == 27)
					Cancel_Click(Cancel, new System.EventArgs());
			}

			// The key is written back unchanged, and only a null character is marked as handled.
			eventArgs.KeyChar = Strings.Chr(KeyAscii);
			if ((KeyAscii == 0))
				eventArgs.Handled = true;
		}

		/// <summary>
		/// Replaces each of the eight characters \ / ? : [ ] ' , with '-'. For example, "Site: A/B
		/// [v1]" becomes "Site- A-B -v1-". The ref argument itself is not changed.
		/// </summary>
		private string FormateDocName(ref string DocName)
		{
			string FormateDocNameRet = DocName;
			FormateDocNameRet = Strings.Replace(FormateDocNameRet, @"\", "-");
			FormateDocNameRet = Strings.Replace(FormateDocNameRet, "/", "-");
			FormateDocNameRet = Strings.Replace(FormateDocNameRet, "?", "-");
			FormateDocNameRet = Strings.Replace(FormateDocNameRet, ":", "-");
			FormateDocNameRet = Strings.Replace(FormateDocNameRet, "[", "-");
			FormateDocNameRet = Strings.Replace(FormateDocNameRet, "]", "-");
			FormateDocNameRet = Strings.Replace(FormateDocNameRet, "'", "-");
			FormateDocNameRet = Strings.Replace(FormateDocNameRet, ",", "-");
			return FormateDocNameRet;
		}
	}
}
