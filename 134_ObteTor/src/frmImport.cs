/*
 * Runs a dialog that picks an Excel or CSV file, can create it from a template or open it for
 * editing, and on Import finds the sheet's header row. The constructor registers the required
 * headers in Mandatory according to Invoker.Mode. ImportClick converts a CSV to xls, opens the
 * workbook in a new Excel instance whose process id it records, and measures the used rows. It
 * then scans rows until every required header has a column. On success it leaves the workbook open
 * and stores the title row and column numbers for the caller to read through the public
 * properties, then sets DialogResult to OK.
 */
using DxAPI;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using NreAPI;
using ZenraFen;

namespace ObteTor
{
	#region frmImport
	public class frmImport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by ImportClick and left open after a successful import so the caller can read it
		/// through Workbook; on failure it is closed without saving.
		/// </summary>
		private Excel.Workbook m_Book;
		/// <summary>
		/// Maps each required header name to its slot in Columns, numbered 0, 1, 2… in the order
		/// the constructor adds them.
		/// </summary>
		private readonly System.Collections.Hashtable Mandatory = new System.Collections.Hashtable();
		/// <summary>
		/// Rows is the lowest data row found in any column; Title is the row where every required
		/// header was found.
		/// </summary>
		private int Rows, Title;
		/// <summary>
		/// Holds one sheet column number per header: required headers in their Mandatory slots
		/// first, then the optional headers. A value of 0 means the header was not found.
		/// </summary>
		private int[] Columns;
		/// <summary>
		/// Copied from the optional slots of Columns in Equipment mode only; otherwise they stay 0.
		/// </summary>
		private int Quantity, Index, ParentIndex, GroupItem, DeviceName, DrawingPath;
		private bool first = true;

		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.CheckBox chkIgnoreConfigurationRules;
		private System.Windows.Forms.GroupBox grpFile;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnCreate;
		private System.Windows.Forms.CheckBox chkAllowPartialConfigurations;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public string Filename { get { return txtFile.Text; } }
		public bool IgnoreConfigurationRules { get { return chkIgnoreConfigurationRules.Checked; } }
		public bool AllowPartialConfigurations { get { return chkAllowPartialConfigurations.Checked; } }
		/// <summary>
		/// These values are meaningful only after ImportClick has set DialogResult to OK.
		/// </summary>
		public Excel.Workbook Workbook { get { return m_Book; } }
		public int TitleRow { get { return Title; } }
		public int LastRow { get { return Rows; } }
		public int QuantityColumn { get { return Quantity; } }
		public int IndexColumn { get { return Index; } }
		public int ParentColumn { get { return ParentIndex; } }
		public int GroupColumn { get { return GroupItem; } }
		public int DeviceNameColumn { get { return DeviceName; } }
		public int DrawingPathColumn { get { return DrawingPath; } }

		#region Constructor & Destructor
		public frmImport()
		{
			InitializeComponent();
			InitToolTips();

			// configure for selected import type
			if (Invoker.Mode == ExecutionMode.Equipment)
			{
				Add(string.Format(Resource.IDS_STATUS_TITLE));
				Add(string.Format(Resource.IDS_DESCRIPTION_TITLE));
				Add(string.Format(Resource.IDS_ITEM_TITLE));
				Add(string.Format(Resource.IDS_VENDOR_TITLE));
			}
			else
			{
				// These two names become slots 0 and 1. This mode has no optional headers, so only
				// these columns are located.
				Add("DeviceName");
				Add("Description");
				Text = "Import User Defined Devices";
				chkIgnoreConfigurationRules.Text = "&Override existing devices";
			}

			// Force focus on the Browse button, for the tooltip
			btnBrowse.Focus();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		// initialize the tooltips
		private void InitToolTips()
		{
			ToolTip tool = new ToolTip();
			tool.SetToolTip(chkIgnoreConfigurationRules, string.Format(Resource.IGNORE_CONFIG_TOOLTIP));
			tool.SetToolTip(chkAllowPartialConfigurations, string.Format(Resource.ALLOW_PARTIAL_TOOLTIP));
		}

		#endregion

		#region EventHandlers
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			string sFile = null;
			string sFilter = @"Excel files (*.xls)|*.xls|CSV files (*.csv)|*.csv";

			if (ZenraFen.DXUtils.OpenFileBrowser(ref sFile,
													sFilter,
													null,
													dlgDir.xlsx_folder) == true)
			{
				// hold the new file name
				txtFile.Text = sFile;

				// force focus to the edit button for the tooltip
				btnEdit.Focus();
			}
		}
		private void btnCreate_Click(object sender, System.EventArgs e)
		{
			string fname = string.Empty;
			if (ZenraFen.DXUtils.SaveFileBrowser(ref fname,
													@"Excel files (*.xls)|*.xls",
													null))
			{
				// The template name depends on the mode, so Equipment mode gets
				// ImportEquipmentTemplate.xls under db\files\system in the application folder.
				string filepath = Path.Combine(DxAPI.Application.ActiveApplication.AppPath, $"db\\files\\system\\Import{(Invoker.Mode == ExecutionMode.Equipment ? "Equipment" : "UserDefinedDevices")}Template.xls");
				string newfilepath = fname;
				try
                {
					// Overwrites any existing file at the chosen path.
					File.Copy(filepath, newfilepath, true);
				}
				catch (FileNotFoundException)
				{
					MessageBox.Show(string.Format(Resource.IDS_FILE_NOT_FOUND, filepath, "\r\nPlease contact Solbetia customer support."), string.Format(Resource.IDS_DIALOG_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// hold the new file name
				txtFile.Text = newfilepath;
				// Clears attributes such as read-only that the copy may carry over from the
				// template, so the new file can be edited.
				File.SetAttributes(newfilepath, FileAttributes.Normal);
				EditExcel();

				// force focus to the edit button for the tooltip
				btnEdit.Focus();

			}
		}
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			EditExcel();
		}
		private void EditExcel()
		{
			string sOldFile = txtFile.Text;

			if (File.Exists(sOldFile) == false)
			{
				MessageBox.Show(string.Format(Resource.IDS_FILE_NOT_FOUND, sOldFile, ""), string.Format(Resource.IDS_DIALOG_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			Edit();
		}
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			ImportClick();
			GC.Collect();
		}
		private void frmImport_Activated(object sender, System.EventArgs e)
		{
			if (first)
			{
				// display the tooltip
				new ToolTip().SetToolTip(btnCreate, "Save an empty import file to the disk and then you may edit accordingly.");

				// force focus to the browse button for the tooltip
				btnBrowse.Focus();
				first = false;
			}
		}
		private void frmImport_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			RunHelp();
		}
		private void frmImport_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			RunHelp();
		}
		private void txtFile_TextChanged(object sender, System.EventArgs e)
		{
			// Edit and Import are enabled only while a file name is entered.
			btnEdit.Enabled = (txtFile.Text != "");
			btnImport.Enabled = btnEdit.Enabled;
		}
		#endregion

		#region Macros
		/// <summary>
		/// Hashtable.Add throws on a repeated name, so each header can be registered only once; its
		/// slot is the count before the add.
		/// </summary>
		private void Add(string ColumnName)
		{
			Mandatory.Add(ColumnName, Mandatory.Count);
		}
		/// <summary>
		/// Valid only after ImportClick has allocated Columns. An unregistered name gives a null
		/// lookup, and the int cast then throws.
		/// </summary>
		public int Column(string ColumnName)
		{
			return Columns[(int)Mandatory[ColumnName]];
		}
		/// <summary>
		/// Checks only the required slots, so optional headers may still be 0.
		/// </summary>
		private bool Complete()
		{
			for (int Count = Mandatory.Count, i = 0; i < Count; i++)
			{
				if (Columns[i] == 0)
				{
					return false;
				}
			}
			return true;
		}
		public void Edit()
		{
			try
			{
				ProcessStartInfo start = new ProcessStartInfo("Excel.exe");
				start.UseShellExecute = true;
				// This replaces the Excel.exe name given above, so the shell opens the file with
				// whatever application is associated with it.
				start.FileName = txtFile.Text;
				Process proc = System.Diagnostics.Process.Start(start);
				// Blocks the dialog until that process exits. Start errors and other system
				// exceptions are swallowed, leaving the dialog as it was.
				proc.WaitForExit();
			}
			catch (System.ComponentModel.Win32Exception)
			{
			}
			catch (System.SystemException)
			{
			}
		}
		private void ImportClick()
		{
			string Infile = Filename;
			Excel.Range OBJxlRange;
			Excel.Application OBJxlApp;


			if (File.Exists(Infile) == false)
			{
				MessageBox.Show(string.Format(Resource.IDS_FILE_NOT_FOUND, Infile, ""), string.Format(Resource.IDS_DIALOG_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// A CSV file is first converted to an xls, and the rest of the import reads that file
			// instead; an empty returned path aborts.
			if (Path.GetExtension(Infile).Equals(".csv", StringComparison.CurrentCultureIgnoreCase))
			{
				//we take the csv and export a new xls file from which we can populate the cells with data
				string wbFilePath = Infile;
				string newFileNamePrefix = Invoker.Mode == ExecutionMode.Equipment ? "ImportEquipment" : "ImportUserDefinedDevices";
				string newCreatedxlsFile = Invoker.CreateExcelFromCsv(wbFilePath, newFileNamePrefix);
				if (string.IsNullOrEmpty(newCreatedxlsFile))
				{
					MessageBox.Show("Failed to perform operation.", "Solbetia DesignXpert", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else
				{
					Infile = newCreatedxlsFile;
				}
			}
			Cursor OldCursor = Invoker.SetCursor();
			// The Excel process this starts is noted, so that an import kills no other program's Excel.
			int[] running = Process.GetProcessesByName("excel").Select(p => p.Id).ToArray();
			OBJxlApp = new Excel.ApplicationClass();
			// The set difference keeps only the process ids that appeared between the two
			// snapshots.
			Invoker.StartedExcel.AddRange(Process.GetProcessesByName("excel").Select(p => p.Id).Except(running));
			try
			{
				// Workbooks.Add with a file path makes a new workbook based on that file, so
				// closing it without saving leaves the file on disk unchanged.
				m_Book = OBJxlApp.Workbooks.Add(Infile);
				// Turns off Excel prompts, so the Close calls below do not ask to save.
				OBJxlApp.DisplayAlerts = false;

				Excel.Worksheet Sheet;
				Sheet = (Excel.Worksheet)m_Book.Sheets[1];
				Invoker.Worksheet = Sheet;
				int top, left, nextPos;
				int lastColumn = 0;
				// top and left are the full sheet size, not the used range.
				top = Sheet.Rows.Count;
				left = Sheet.Columns.Count;

				// find last cell
				#region find lastCell
				const Excel.XlDirection direction = Excel.XlDirection.xlDown;
				OBJxlRange = (Excel.Range)Sheet.Cells[1, 1];
				// For each column, get_End(xlDown) jumps from block to block, and lastrow keeps
				// the row before the jump that reaches the sheet's last row. With data in rows 1
				// to 5 the walk goes 1, then 5, then the bottom, giving lastrow 5. An empty column
				// goes straight to the bottom and leaves lastrow 0.
				for (int column = 1; column <= left; column++)
				{
					int lastrow = 0;
					OBJxlRange = (Excel.Range)Sheet.Cells[1, column];
					nextPos = 0;
					while (nextPos < top)
					{
						lastrow = nextPos;
						OBJxlRange = OBJxlRange.get_End(direction);
						nextPos = OBJxlRange.Row;
					}
					if (lastrow > 0)
					{
						lastColumn = column;
						if (Rows < lastrow)
						{
							Rows = lastrow;
						}
					}
				}
				#endregion

				AttemptResult Attempt = AttemptResult.OK;
				int i, j;
				string[] AllCols;

				if (Invoker.Mode == ExecutionMode.Equipment)
				{
					// These optional headers take slots starting at Mandatory.Count. In Equipment
					// mode, with four required headers, they are 4 QUANTITY, 5 INDEX, 6 PARENT
					// INDEX, 7 GROUP ITEM, 8 PATH and 9 the name title.
					AllCols = new string[] { "QUANTITY", "INDEX", "PARENT INDEX", "GROUP ITEM", "PATH", Resource.IDS_NAME_TITLE };
				}
				else
				{
					AllCols = new string[0];
				}

				Columns = new int[Mandatory.Count + AllCols.Length];

				// Find title row
				for (i = 1; i <= Rows; i++)
				{
					string cellValue;

					Quantity = Index = 0;
					Attempt = AttemptResult.OK;
					for (j = 0; j < Columns.Length; j++)
					{
                        Columns[j] = 0;
					}
					for (j = 1; j <= lastColumn && Attempt != AttemptResult.Reject; j++)
					{
						Attempt = AttemptResult.OK;
						// Both sides are upper-cased, so header matching ignores case.
						cellValue = (Invoker.ReadCellValue(i, j)).ToUpper();
						if (Mandatory != null)
						{
							foreach (DictionaryEntry Entry in Mandatory)
							{
								if (cellValue == ((string)(Entry.Key)).ToUpper())
								{
									int position = (int)Entry.Value;
									// The first match fills the slot. A second cell with the same
									// header rejects the whole row and stops scanning its columns.
									if (Columns[position] == 0)
									{
										Columns[position] = j;
										Attempt = AttemptResult.Accept;
										break;
									}
									// Duplicate
									Columns[0] = 0;
									Attempt = AttemptResult.Reject;
									break;
								}
							}
						}
						// Runs only when the cell matched no required header, because a match sets
						// Attempt to Accept or Reject.
						for (int k = 0; k < AllCols.Length && Attempt == AttemptResult.OK; k++)
						{
							if (cellValue == AllCols[k])
							{
								if (Columns[Mandatory.Count + k] == 0)
								{
									Columns[Mandatory.Count + k] = j;
									Attempt = AttemptResult.Accept;
									break;
								}
								// Duplicate
								Columns[0] = 0;
								Attempt = AttemptResult.Reject;
								break;
							}
						}
					}
					if (Attempt != AttemptResult.Reject)
					{
						if (Complete())
						{
							break;
						}
					}
				}
				if (Complete() == false)
				{
					// failed -- close and release unused column objects
					m_Book.Close(false, Infile, false);
					OBJxlApp.Quit();
					if (Sheet != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(Sheet);
					}
					System.Windows.Forms.Cursor.Current = OldCursor;

					string strHeaders = null;
					// The message lists the required headers in slot order. All but the last are
					// joined with a leading ", ", which Substring(2) strips, and the last is
					// passed on its own. With DeviceName and Description this gives "DeviceName"
					// and "Description".
					j = Mandatory.Count;
					string[] headers = new string[j];
					if (Mandatory != null)
					{
						foreach (DictionaryEntry Entry in Mandatory)
						{
							headers[(int)Entry.Value] = (string)Entry.Key;
						}
					}

					j--;
					for (i = 0; i < j; i++)
					{
						strHeaders += ", " + headers[i];
					}
					MessageBox.Show(string.Format(Resource.IDS_IMPORT_FAILED_MSG, Infile, strHeaders.Substring(2), headers[j]), Invoker.Mode == ExecutionMode.Equipment ? string.Format(Resource.IDS_DIALOG_TITLE) : "Import User Defined Devices", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// The search loop broke on the title row, so i still holds it.
				Title = i;

				if (Invoker.Mode == ExecutionMode.Equipment)
				{
					// These slots follow the AllCols order above, so PATH (slot 8) feeds
					// DrawingPath and the name title (slot 9) feeds DeviceName.
					Quantity = Columns[4];
					Index = Columns[5];
					ParentIndex = Columns[6];
					GroupItem = Columns[7];
					DeviceName = Columns[9];
					DrawingPath = Columns[8];
                }

				System.Windows.Forms.Cursor.Current = OldCursor;
				DialogResult = DialogResult.OK;
			}
			catch (COMException)
			{
				// Any COM failure while reading the workbook closes whatever is open and reports
				// the file as not a recognized Excel file.
				if (m_Book != null)
				{
					m_Book.Close(false, Infile, false);
				}
				if (OBJxlApp != null)
				{
					OBJxlApp.Quit();
				}
				System.Windows.Forms.Cursor.Current = OldCursor;
				MessageBox.Show(string.Format(Resource.IDS_NOT_RECOGNIZED_EXCEL_FILE, Infile), string.Format(Resource.IDS_DIALOG_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void RunHelp()
		{
			if (Invoker.Mode == ExecutionMode.Equipment)
			{
				DaldeTix.HelpManager.RunHelp("Import Equipment");
			}
			else
			{
				DaldeTix.HelpManager.RunHelp("Import User Defined Devices");
			}
		}
		#endregion

		#region Auto-Generated
		private void InitializeComponent()
		{
			this.btnImport = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.chkIgnoreConfigurationRules = new System.Windows.Forms.CheckBox();
			this.grpFile = new System.Windows.Forms.GroupBox();
			this.btnCreate = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.chkAllowPartialConfigurations = new System.Windows.Forms.CheckBox();
			this.grpFile.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnImport
			// 
			this.btnImport.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnImport.Enabled = false;
			this.btnImport.Location = new System.Drawing.Point(124, 144);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(75, 23);
			this.btnImport.TabIndex = 6;
			this.btnImport.Text = "&Import";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(205, 144);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// txtFile
			// 
			this.txtFile.Location = new System.Drawing.Point(6, 19);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(226, 20);
			this.txtFile.TabIndex = 2;
			this.txtFile.TextChanged += new System.EventHandler(this.txtFile_TextChanged);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(238, 19);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(24, 23);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// chkIgnoreConfigurationRules
			// 
			this.chkIgnoreConfigurationRules.AutoSize = true;
			this.chkIgnoreConfigurationRules.Location = new System.Drawing.Point(18, 95);
			this.chkIgnoreConfigurationRules.Name = "chkIgnoreConfigurationRules";
			this.chkIgnoreConfigurationRules.Size = new System.Drawing.Size(180, 17);
			this.chkIgnoreConfigurationRules.TabIndex = 5;
			this.chkIgnoreConfigurationRules.Text = "Ignore device configuration &rules";
			this.chkIgnoreConfigurationRules.UseVisualStyleBackColor = true;
			// 
			// grpFile
			// 
			this.grpFile.Controls.Add(this.btnCreate);
			this.grpFile.Controls.Add(this.btnEdit);
			this.grpFile.Controls.Add(this.txtFile);
			this.grpFile.Controls.Add(this.btnBrowse);
			this.grpFile.Location = new System.Drawing.Point(12, 12);
			this.grpFile.Name = "grpFile";
			this.grpFile.Size = new System.Drawing.Size(268, 77);
			this.grpFile.TabIndex = 9;
			this.grpFile.TabStop = false;
			this.grpFile.Text = "Excel / Csv File to Import";
			// 
			// btnCreate
			// 
			this.btnCreate.Location = new System.Drawing.Point(6, 48);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(75, 23);
			this.btnCreate.TabIndex = 4;
			this.btnCreate.Text = "Create &New";
			this.btnCreate.UseVisualStyleBackColor = true;
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Enabled = false;
			this.btnEdit.Location = new System.Drawing.Point(187, 48);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(75, 23);
			this.btnEdit.TabIndex = 3;
			this.btnEdit.Text = "&Edit";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// chkAllowPartialConfigurations
			// 
			this.chkAllowPartialConfigurations.AutoSize = true;
			this.chkAllowPartialConfigurations.Location = new System.Drawing.Point(18, 118);
			this.chkAllowPartialConfigurations.Name = "chkAllowPartialConfigurations";
			this.chkAllowPartialConfigurations.Size = new System.Drawing.Size(151, 17);
			this.chkAllowPartialConfigurations.TabIndex = 10;
			this.chkAllowPartialConfigurations.Text = "Allow partial configurations";
			this.chkAllowPartialConfigurations.UseVisualStyleBackColor = true;
			// 
			// frmImport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 179);
			this.Controls.Add(this.chkAllowPartialConfigurations);
			this.Controls.Add(this.grpFile);
			this.Controls.Add(this.chkIgnoreConfigurationRules);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnImport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmImport";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Import Equipment";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmImport_HelpButtonClicked);
			this.Activated += new System.EventHandler(this.frmImport_Activated);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmImport_HelpRequested);
			this.grpFile.ResumeLayout(false);
			this.grpFile.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
    #endregion
}
