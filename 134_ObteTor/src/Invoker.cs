/*
 * Imports an Excel worksheet, picked in an import dialog, as a tree of device instances attached
 * under the "SCOPE" device found from a given device index, and writes each row's status back to
 * the sheet. Proceed reads every data row below the title row into DeviceInstance objects and
 * keeps them in Indexed (keyed by the row's index cell) or Unindexed. It then links children to
 * parents by their parent cell, runs cycle and marking passes, collects valid parentless roots and
 * attaches them. The static fields (sheet, column numbers, error count, row lists) are shared by
 * all methods for one run and are rebuilt by each Proceed call. ReadCellValue, Read and Write use
 * the sheet set through the Worksheet setter. CreateExcelFromCsv separately converts a CSV file
 * into a new .xls file under the application data folder.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using JalreTix;
using ZenraFen;
using NreAPI;

namespace ObteTor
{
	/// <summary>
	/// Serves both the end-of-import prompt (OK with no errors, Accept when errors are kept,
	/// Reject) and the save loop (Accept means retry).
	/// </summary>
	public enum AttemptResult { OK, Accept, Reject }

	public class Invoker
	{
		/// <summary>
		/// Proceed sets this to Equipment and ImportUserDefinedDevices sets it to
		/// UserDefinedDevices; Mode exposes it.
		/// </summary>
		private static ExecutionMode ExecMode;

		/// <summary>
		/// Sheet column numbers looked up by title in Proceed; Write puts the status text and the
		/// error text into these two columns of a row.
		/// </summary>
		private static int Status;
		private static int Description;

		private static int Errors;
		/// <summary>
		/// Rows with an empty index cell go to Unindexed; the others go to Indexed under their
		/// index text, each value being a List&lt;DeviceInstance&gt; because several rows may share
		/// one index.
		/// </summary>
		private static List<DeviceInstance> Unindexed;
		private static Hashtable Indexed;

		private static Excel.Worksheet Sheet;

		private static bool _ignoreConfigurationRules;
		private static bool _allowPartialConfigurations;

		/// <summary>
		/// Row numbers passed to Add; after a non-rejected import each of them gets "Done" in the
		/// status column. Proceed creates the list, so Add must not be called before Proceed runs.
		/// </summary>
		private static List<int> Successful;

		/// <summary>Ids of the Excel processes the import dialog started.</summary>
		internal static readonly List<int> StartedExcel = new List<int>();

		/// <summary>
		/// Subfolder under the roaming application data folder where CreateExcelFromCsv writes its
		/// files.
		/// </summary>
		private const string DX_APP_DATA = "Solbetia\\DesignXpert";
		private const string REGISTRY_KEY = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\SolbeTia.exe";
		private const string REGISTRY_VALUE = "Path";

		/// <summary>
		/// Null until the first Proceed call creates the table.
		/// </summary>
		public static Hashtable Items
		{
			get { return Indexed; }
		}

		public static bool IgnoreConfigurationRules
		{
			get { return _ignoreConfigurationRules; }
		}

		public static bool AllowPartialConfigurations
		{
			get { return _allowPartialConfigurations; }
		}

		public static Excel.Worksheet Worksheet
		{
			set { Sheet = value; }
		}

		public static ExecutionMode Mode
		{
			get { return ExecMode; }
		}

		public static void Add (int Row) { Successful.Add(Row); }

		/// <summary>
		/// With AllowPartialConfigurations a Marked instance counts as Valid. Otherwise a Marked
		/// instance gets an error written straight to the instance, so Errors is not raised. Only
		/// Valid instances with an empty parent cell become roots; Invalid ones are dropped.
		/// </summary>
		private static void AddRoot (DeviceInstance Instance, ref List<DeviceInstance> Roots)
		{
			ValidityState State = Instance.GetState;

			if ( (State == ValidityState.Marked) && (AllowPartialConfigurations) )
				State = ValidityState.Valid;

			if (State == ValidityState.Marked)
				Instance.WriteError(string.Format(Resource.IDS_INVALID_CONFIGURATION_ERROR), "Error");
			else if ( (State == ValidityState.Valid) && (Instance.Parent == "") )
				Roots.Add(Instance);
		}

		private static void Attach (DeviceInstance Instance)
		{
			string Parent;
			List<DeviceInstance> Parents;

			Parent = Instance.Parent;

			if (Parent == "")
				return;

			// The Hashtable indexer yields null for an unknown key, which is how a missing parent
			// index is detected.
			Parents = ((List<DeviceInstance>)Indexed[Parent]);

			if (Parents == null)
			{
				if (Instance.GetState == ValidityState.Valid)
					WriteError(string.Format(Resource.PARENT_INDEX_NOT_FOUND_ERROR), Instance);
			}
			else
			{
				// Every row sharing the parent index receives the child, even when the index is
				// ambiguous; the ambiguity is reported only for instances that are still Valid.
				foreach (DeviceInstance P in Parents)
					P.Add(Instance);

				if ( (Parents.Count > 1) && (Instance.GetState == ValidityState.Valid) )
					WriteError(string.Format(Resource.PARENT_INDEX_AMBIGUOUS_ERROR), Instance);
			}
		}

		/// <summary>
		/// Returns false if the device or its SCOPE child is missing, the dialog is cancelled, the
		/// import is rejected, or a COM error occurs before the summary prompt.
		/// </summary>
		public static bool Proceed(int devIndex, ref string errMsg)
		{
			ExecMode = ExecutionMode.Equipment;

			Device Baseboard;

			Baseboard = Device.GetDevice(devIndex);
			if (Baseboard == null) { return false; }

			// The roots found below are attached under this SCOPE device.
			Baseboard = Baseboard.Find("SCOPE");
			if (Baseboard == null) { return false; }

			CultureInfo Original;
			AttemptResult Reload;

			//How many Excel processes are open before we start this?
			Process[] excelProcessesBeforeLoad = Process.GetProcessesByName("excel");
			
			// An Excel process with no main window title that the import dialog started (left from
			// an earlier import) is killed before the import starts; other programs' Excel is left.
			foreach (Process process in excelProcessesBeforeLoad)
			{
				if (process.MainWindowTitle == "" && StartedExcel.Contains(process.Id))//The user does not see this window (it is hidden)....so we must kill it.

				{
					process.Kill();
				}
			}

			// en-US culture governs how cell values are turned into text and how int.TryParse
			// reads quantities; the finally block restores the thread's original culture.
			Original = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");

			// Starting at Reject makes any exit before the summary prompt return false.
			Reload = AttemptResult.Reject;

			try
			{

				frmImport Import = new frmImport();

				Import.ShowDialog();
				if (Import.DialogResult == DialogResult.Cancel)
					return false;

                System.Windows.Forms.Cursor Cur = SetCursor();

                //WARNING! ReadExcel uses the fact and depends on the fact that the First Row : must contain titles. This is due to the reliance on Titles to get the column indices.
                int FirstRow = Import.TitleRow + 1;
				// Data starts one row below the dialog's title row, e.g. TitleRow 1 reads rows 2
				// through LastRow inclusive.
				int Row = 0;
				int VendorID = 0;
				bool Group = false;
				int LastRow = Import.LastRow;
				int VendorColumn = Import.Column(string.Format(Resource.IDS_VENDOR_TITLE));
				int ItemColumn = Import.Column(string.Format(Resource.IDS_ITEM_TITLE));

				// For these optional columns a value of 0 means the column is absent, as
				// ReadOptional and the checks below treat it.
				int QuantityColumn = Import.QuantityColumn;
				int IndexColumn = Import.IndexColumn;
				int ParentColumn = Import.ParentColumn;
				int GroupColumn = Import.GroupColumn;
                int DeviceNameColumn = Import.DeviceNameColumn;
				int DrawingPathColumn = Import.DrawingPathColumn;
				Unindexed = new List<DeviceInstance>();
				Indexed = new Hashtable();
				Successful = new List<int>();

				DeviceInstance Instance = null;

				List<DeviceInstance> Parents = null;

				Status = Import.Column(string.Format(Resource.IDS_STATUS_TITLE));
				Description = Import.Column(string.Format(Resource.IDS_DESCRIPTION_TITLE));
				_ignoreConfigurationRules = Import.IgnoreConfigurationRules;
				_allowPartialConfigurations = Import.AllowPartialConfigurations;

				// Counts every WriteError call in this run; the summary prompt depends on it.
				Errors = 0;
				string Vendor = string.Empty;
				string Item = string.Empty;
				string Value;
				string Index = string.Empty;
				string Parent = string.Empty;
				string DevName = string.Empty;
				string DrawingPath = string.Empty;
				//WARNING! ReadExcel uses the fact and depends on the fact that the First Row : must contain titles.This is due to the reliance on Titles to get the column indices. In our function we are obtaining and using the values based on the column indices.
				for (Row = FirstRow; Row <= LastRow; Row++)
				{
					// A status of "Error" left from an earlier run is blanked before the row is
					// checked again; whether the status reads "Done" is passed to the
					// DeviceInstance constructor.
					Value = ReadCellValue(Row, Status);
					if (Value.Equals("Error"))
						Write(Row, null, null);

					// A row with an empty item cell is skipped entirely, and no instance is
					// created for it.
					Item = ReadCellValue(Row, ItemColumn);
					if (Item.Equals(string.Empty)) continue;

					Index = string.Empty;
					Parent = string.Empty;

					Index = ReadOptional(Row, IndexColumn);
					Parent = ReadOptional(Row, ParentColumn);
					// The instance is created and indexed before the vendor and quantity checks,
					// so a row that fails those checks still takes part in linking and can carry
					// errors.
					Instance = new DeviceInstance(Parent, Row, Value.Equals("Done"));

					if ( Index.Equals(string.Empty))
						Unindexed.Add(Instance);
					else
					{
						// The first row with a given index creates the list. For example, two rows
						// indexed "A" share one list of two, and any child pointing to "A" gets
						// the ambiguity error.
						Parents = ((List<DeviceInstance>)Indexed[Index]);

						if (Parents == null)
						{
							Parents = new List<DeviceInstance>();
							Indexed[Index] = Parents;
						}

						Parents.Add(Instance);
					}

					// An empty vendor cell reuses the last non-empty vendor from an earlier row.
					// For example, vendors "X", "", "" all resolve to X; the missing-vendor error
					// is raised only when no vendor has been seen yet.
					Value = ReadCellValue(Row, VendorColumn);
					if ( (Value.Equals(string.Empty)) && (Vendor.Equals(string.Empty)) )
						WriteError(string.Format(Resource.VENDOR_MISSING_ERROR), Instance);
					else
					{
						if (!Value.Equals(string.Empty))
							Vendor = Value;

						if (!Device.GetVendorID(Vendor, ref VendorID))
							WriteError(string.Format(Resource.VEDNOR_NOT_FOUND_ERROR), Instance);
						else
						{
							// The item cell is turned into a product name by catalog and vendor. A
							// null or empty result leaves the row without InitDeviceData and
							// without an error here.
							Item = Device.GetProductNameByCatalogAndVendor(Item, Vendor);
							if ( (Item != null) && (!Item.Equals(string.Empty)) )
							{
								// From here VendorID holds the row quantity passed to
								// InitDeviceData. An absent column or blank cell gives 1, "3"
								// gives 3, while "2.5" or "0" records an error and skips the row.
								if (QuantityColumn == 0)
									VendorID = 1;
								else
								{
									Value = ReadCellValue(Row, QuantityColumn);
									if (Value.Equals(string.Empty))
										VendorID = 1;
									else
									{
										if (!int.TryParse(Value, out VendorID))
										{
											WriteError(string.Format(Resource.NON_INTEGER_QTY_ERROR), Instance);
											continue;
										}

										if (VendorID <= 0)
										{
											WriteError(string.Format(Resource.NON_POSITIVE_QTY_ERROR), Instance);
											continue;
										}
									}
								}

								// Group stays false unless the column exists; when it does, it is
								// true only if the cell reads YES in any letter case.
								if (GroupColumn != 0)
								{
									Value = ReadCellValue(Row, GroupColumn);
									Group = (Value.ToUpper().Equals("YES"));
								}

                                // Without this column DevName is never assigned and stays empty
                                // for every row.
                                if (DeviceNameColumn != 0)
                                {
                                    Value = ReadCellValue(Row, DeviceNameColumn);
                                    if (!string.IsNullOrEmpty(Value))
                                    {
                                        DevName = Value;
                                    }
                                    else
                                    {
                                        DevName = string.Empty;
                                    }
                                }

								// A row whose path breaks the CheckDrawingPath rules is not
								// initialised.
								DrawingPath = ReadCellValue(Row, DrawingPathColumn);
								if (CheckDrawingPath(Instance, DrawingPath, DrawingPathColumn, Parent))
									Instance.InitDeviceData(Item, VendorID, Group, DevName, DrawingPath);
								else
									continue;
							}
						}
					}
				}

				// Linking waits until every row has been read, so a parent row may appear after
				// its children in the sheet.
				if (Indexed != null)
				{
					foreach (DictionaryEntry DE in Indexed)
					{
						if (DE.Value == null)
							continue;

						foreach (DeviceInstance DI in ((List<DeviceInstance>)DE.Value))
							Attach(DI);
					}
				}

				if (Unindexed != null)
				{
					foreach (DeviceInstance DI in Unindexed)
						Attach(DI);
				}

				// Cycles are searched only from indexed instances: an unindexed instance has no
				// key, so it can never be a parent and so cannot lie on a cycle.
				if (Indexed != null)
				{
					foreach (DictionaryEntry DE in Indexed)
					{
						if (DE.Value == null)
							continue;

						foreach (DeviceInstance DI in ((List<DeviceInstance>)DE.Value))
							DI.FindCycles();
					}
				}

				// Marking runs after all links and cycle checks exist, over indexed and unindexed
				// instances alike.
				if (Indexed != null)
				{
					foreach (DictionaryEntry DE in Indexed)
					{
						if (DE.Value == null)
							continue;

						foreach (DeviceInstance DI in ((List<DeviceInstance>)DE.Value))
							DI.MarkIfNeeded();
					}
				}

				if (Unindexed != null)
				{
					foreach (DeviceInstance DI in Unindexed)
						DI.MarkIfNeeded();
				}

				List<DeviceInstance> Roots = new List<DeviceInstance>();

				if (Indexed != null)
				{
					foreach (DictionaryEntry DE in Indexed)
					{
						if (DE.Value == null)
							continue;

						foreach (DeviceInstance DI in ((List<DeviceInstance>)DE.Value))
							AddRoot(DI, ref Roots);
					}
				}

				if (Unindexed != null)
				{
					foreach (DeviceInstance DI in Unindexed)
						AddRoot(DI, ref Roots);
				}

				// Each importable root is attached under the SCOPE device with Success starting
				// true; Finalize receives whatever value Attach leaves in it.
				if (Roots != null)
				{
					foreach (DeviceInstance DI in Roots)
					{
						if (DI.ShouldImport())
						{
							bool Success = true;
							DI.Attach(Baseboard, ref Success, true);
							DI.Finalize(Success);
						}
					}
				}

				Cursor.Current = Cur;// reset the cursor back

				// With no errors the result is OK; otherwise Yes keeps the import (Accept) and No
				// rejects it.
				if (Errors == 0)
				{
					System.Windows.Forms.MessageBox.Show("Import completed successfully.", string.Format(Resource.IDS_DIALOG_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					Reload = AttemptResult.OK;
				}
				else
				{
					//Shows two buttons.
					if (MessageBox.Show(string.Format(Resource.IDS_IMPORT_ERRORS, (Errors == 1) ? "as 1 error" : "ere " + Errors.ToString() + " errors"), string.Format(Resource.IDS_DIALOG_TITLE), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						Reload = AttemptResult.Accept;
					else
						Reload = AttemptResult.Reject;
				}

				// "Done" is written only for rows recorded through Add, and only when the import
				// was not rejected.
				if (Reload != AttemptResult.Reject)
				{
				   foreach (Int32 i in Successful)
						Write(i, "Done", null);
				}

				// The workbook is saved back under its own file name. A COMException asks to
				// retry: Retry loops again and Cancel leaves the loop with Reject.
				Excel.Workbook Workbook;
				Workbook = Import.Workbook;

				Value = Import.Filename;

				AttemptResult Result;
				do
				{
					try
					{
						Workbook.SaveAs(Value, Excel.XlFileFormat.xlWorkbookNormal, null, null, null, null, Excel.XlSaveAsAccessMode.xlNoChange, null, null, null, null, null);
						Result = AttemptResult.OK;
					}
					catch (COMException)
					{
						if (MessageBox.Show(string.Format(Resource.IDS_UNABLE_TO_SAVE_FILE, Value), string.Format(Resource.IDS_DIALOG_TITLE), MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Retry)
							Result = AttemptResult.Accept;
						else
							Result = AttemptResult.Reject;
					}
				} while (Result == AttemptResult.Accept);

				// The workbook is closed without saving again, whether or not the save succeeded.
				Workbook.Close(false, Value, false);

				// The dialog's Edit is called only when the import had errors and the save worked.
				if ( (Reload != AttemptResult.OK) && (Result == AttemptResult.OK) )
					Import.Edit();
			}
			catch (COMException)
			{
				// Reload keeps whatever value it had when the COM error occurred, and that value
				// decides the return.
				MessageBox.Show("Failed to perform operation.", "Solbetia DesignXpert", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = Original;
			}

		    return (Reload != AttemptResult.Reject);
		}

		/// <summary>
		/// Returns false and counts an error when the path column is missing, when a root row
		/// (empty parent) has no path, or when a child row has a path. Only roots carry a path.
		/// </summary>
		private static bool CheckDrawingPath (DeviceInstance device, string drawingPath, int drawingPathColumn, string parent)
		{
			if (drawingPathColumn == 0)
			{
				WriteError("The Path column is missing from the Excel template. Please contact Solbetia technical support for assistance.", device);
				return false;
			}

			if (string.IsNullOrEmpty(parent))
			{
				if (string.IsNullOrEmpty(drawingPath))
				{
					WriteError("You must enter a path of the drawing where the parent device should be placed with the DesignXpert project in the Path column.", device);
					return false;
				}
			}
			else if (!string.IsNullOrEmpty(drawingPath))
			{
				WriteError("The path of the parent device will be used for all of the children devices. The paths entered for the children devices will be ignored.", device);
				return false;
			}
			return true;
		}

		public static string ReadCellValue (int Row, int Column)
		{
			Excel.Range Location;
			object Object;

			// Returns an empty string for a null cell or value; otherwise Value2 is turned into
			// text under the current culture, e.g. a numeric 3 reads "3".
			Object = Sheet.Cells[Row, Column];

			if (Object == null)
				return string.Empty;

			Location = (Excel.Range)Object;
			if (Location == null)
				return string.Empty;

			if (Location.Value2 == null)
				return string.Empty;

			return Location.Value2.ToString();
		}

		/// <summary>
		/// Reads a cell's Value2 as text, giving an empty string when the cell or its value is
		/// null.
		/// </summary>
		public static string Read(int Row, int Column)
		{
			Excel.Range Location;
			object Object;

			Object = Sheet.Cells[Row, Column];

			if (Object == null)
				return string.Empty;

			Location = (Excel.Range)Object;
			if (Location == null)
				return string.Empty;

			if (Location.Value2 == null)
				return string.Empty;

			return Location.Value2.ToString();
		}

		/// <summary>
		/// Column 0 marks an absent optional column, so the sheet is not touched and an empty
		/// string is returned.
		/// </summary>
		private static string ReadOptional (Int32 Row, Int32 Column)
		{
			if (Column == 0)
				return string.Empty;

			return ReadCellValue(Row, Column);
		}

        /// <summary>
        /// Returns the previous cursor so that the caller can restore it, as Proceed does after the
        /// import.
        /// </summary>
        public static System.Windows.Forms.Cursor SetCursor ()
		{
            System.Windows.Forms.Cursor Original = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			return Original;
		}

		/// <summary>
		/// Shows the same import dialog but imports nothing. On cancel both outputs are null and
		/// the method returns false. Otherwise it returns the chosen file name and
		/// IgnoreConfigurationRules as "True" or "False", then closes the workbook without saving.
		/// </summary>
		public static bool ImportUserDefinedDevices (out string Path, out string Override)
		{
			Path = string.Empty;
			Override = string.Empty;
			ExecMode = ExecutionMode.UserDefinedDevices;

			// Same cleanup as Proceed: only hidden Excel processes recorded in StartedExcel are
			// killed.
			Process[] excelProcessesBeforeLoad = Process.GetProcessesByName("excel");//How many Excel processes are open before we start this?
			if (excelProcessesBeforeLoad != null && excelProcessesBeforeLoad.Length > 0)
			{
				foreach (Process process in excelProcessesBeforeLoad)
				{
					if (process.MainWindowTitle == "" && StartedExcel.Contains(process.Id))//The user does not see this window (it is hidden)....so we must kill it.

					{
						process.Kill();
					}
				}
			}

			CultureInfo Original;
			Original = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");

			try
			{
				frmImport Import = new frmImport();

				Import.ShowDialog();
				if (Import.DialogResult == DialogResult.Cancel)
				{
					Path = null;
					Override = null;
					return false;
				}

				Path = Import.Filename;
				Override = Import.IgnoreConfigurationRules.ToString();

				Import.Workbook.Close(false, Path, false);
			}
			catch (COMException)
			{
				MessageBox.Show("Failed to perform operation.", "Solbetia DesignXpert", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = Original;
			}
			return true;
		}

		/// <summary>
		/// Proceed passes null for both values to blank a row that earlier held "Error".
		/// </summary>
		public static void Write(int Row, string StatusString, string Error)
		{
			Sheet.Cells[Row, Status] = StatusString;
			Sheet.Cells[Row, Description] = Error;
		}

		/// <summary>
		/// Unlike DeviceInstance.WriteError alone, this also raises Errors, which decides the
		/// summary prompt in Proceed.
		/// </summary>
		public static void WriteError(string Error, DeviceInstance Instance)
		{
			Instance.WriteError(Error, "Error");
			Errors++;
		}

		/// <summary>
		/// Returns null, logging the exception, when any step fails or either argument is null or
		/// empty.
		/// </summary>
		public static string CreateExcelFromCsv(string csvFileName, string importFolder)
		{
			string fileNameBase;
			string excelFile;
			string excelDirectory;

			if (string.IsNullOrEmpty(csvFileName) || string.IsNullOrEmpty(importFolder))
				return null;

			try
			{
				fileNameBase = Path.GetFileName(csvFileName);
			}
			catch (Exception e)
			{
				ElterixLogger.Instance.DefaultLogger.WriteError(e);
				return null;
			}

			try
			{
				// The target is the application data folder, then DX_APP_DATA, then importFolder,
				// with the CSV file name given an .xls extension.
				excelDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DX_APP_DATA, importFolder);
				excelFile = Path.ChangeExtension(Path.Combine(excelDirectory, fileNameBase), "xls");
			}
			catch (Exception e)
			{
				ElterixLogger.Instance.DefaultLogger.WriteError(e);
				return null;
			}

			// Make sure the target directory exists.
			try
			{
				if (!Directory.Exists(excelDirectory))
				{
					DirectoryInfo dir = new DirectoryInfo(excelDirectory);
					dir.Create();
				}
			}
			catch (Exception e)
			{
				ElterixLogger.Instance.DefaultLogger.WriteError(e);
				return null;
			}

			// Find an Excel File that does not already exist
			try
			{
				// Name clashes get "-Copy" added before the four-character extension until the
				// name is free, e.g. "a.xls", then "a-Copy.xls", then "a-Copy-Copy.xls"; the
				// read-only flag is cleared and then set back.
				while (File.Exists(excelFile))
				{
					FileInfo currentFile = new FileInfo(excelFile);
					bool isReadOnly = currentFile.IsReadOnly;

					if (isReadOnly)
						currentFile.IsReadOnly = false;

					int lenName = currentFile.Name.Length;
					string newName = currentFile.Name.Substring(0,(lenName-4))+"-Copy.xls";

					if (isReadOnly)
						currentFile.IsReadOnly = true;

					excelFile = Path.Combine(excelDirectory, newName);
				}
			}
			catch (Exception e)
			{
				ElterixLogger.Instance.DefaultLogger.WriteError(e);
				return null;
			}

			// The AsposeWrapper conversion writes the free path chosen above; on failure the path
			// is not returned.
			if (!AsposeWrapper.ConvertCsvToExcel(csvFileName, excelFile))
			{
				ElterixLogger.Instance.DefaultLogger.WriteError("ObteTor - Couldn't convert csv to xlsx");
				return null;
			}

			return excelFile;
		}
	}
}
