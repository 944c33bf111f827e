/*
 * Imports device rows from an Excel sheet into a Netedit application through COM automation.
 * GetXlsData drives each run: it starts a hidden Excel, opens the file as a new workbook, finds
 * the header row, maps header names to column numbers, and then creates one user device per
 * complete row. Afterwards it closes the workbook, quits Excel and releases the wrappers. The
 * steps share state through static fields (the Excel instance, the sheet, the header row and the
 * column numbers), so they must run in that order and only one import at a time.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ImportMyLibrary
{
	internal static class MdlGeneral
	{
		public static string strXLPath; // contains the path to the exchange file
		/// <summary>
		/// Row of the DeviceName header cell, or -1 when that header or the Description header is
		/// missing from a1:z100; data rows start one row below.
		/// </summary>
		private static int m_firstTableRow;
		private static Excel.Workbook m_ActiveWorkbook;
		/// <summary>
		/// Worksheet read by GetCellText; GetXlsData sets it before any cell is read.
		/// </summary>
		private static Excel.Worksheet m_DesignSheet;
		public static Excel.Application m_objExcel;

		/// <summary>
		/// Count of created devices; it rises for every non-null CreateUserDevice result and is
		/// never reset here, so it accumulates across imports.
		/// </summary>
		public static int ImportStat;
		// CAT_NUM holds the string for the attribute "Catalog Nummer"
		public const string DEVICE_NAME = "DeviceName";
		public const string DESCRIPTION = "Description";
		public const string CAT_NUM = "CatalogNumber";
		public const string SYMBOL = "Symbol";
		public const string FOLDER = "Folder";
		public const string VENDOR = "Vendor";
		public const string PLATFORM = "Platform";
		public const string CATEGORY = "Category";
		public const string PRICE = "Price";
		public const string WIDTH = "Width";

		/// <summary>
		/// Column numbers are 1-based; 0 means the header was not found and the column is not read,
		/// and m_DeviceNameCol is -1 when DeviceName is missing.
		/// </summary>
		private static int m_DeviceNameCol; // col of DEVICE_NAME
		private static int m_DescriptionCol; // col of DESCRIPTION
		private static int m_CatNumCol; // col of CAT_NUM
		private static int m_SymbolCol; // col of SYMBOL
		private static int m_FolderCol; // col of FOLDER
		private static int m_VendorCol; // col of VENDOR
		private static int m_PlatformCol; // col of PLATFORM
		private static int m_CategoryCol; // col of CATEGORY
		private static int m_PriceCol; // col of PRICE
		private static int m_WidthCol; // col of WIDTH

		/// <summary>
		/// Forwards both arguments to GetXlsData and does nothing else.
		/// </summary>
		public static void Main_Renamed(ref string FileName, ref bool Override)
		{
			GetXlsData(ref FileName, ref Override);
		}

		/// <summary>
		/// Returns true only when the trimmed path is non-empty and Dir finds a match; any
		/// exception, such as one from a malformed path, yields false. Dir accepts wildcards, so a
		/// pattern that matches any file also passes.
		/// </summary>
		public static bool ValidatePath(ref string strPath)
		{
			try
			{
				if (Strings.Trim(strPath) != "")
				{
					return !string.IsNullOrEmpty(FileSystem.Dir(strPath));
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		public static void Class_Init()
		{
			// Initializes the Excel object
			m_objExcel = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
			// With alerts off, Excel takes the default answer to its own prompts, so Close and
			// Quit in GetXlsData do not wait on a dialog.
			m_objExcel.DisplayAlerts = false;
			m_objExcel.WindowState = Excel.XlWindowState.xlMinimized;
			m_objExcel.Visible = false;
			m_objExcel.ScreenUpdating = false;
		}

		/// <summary>
		/// Searches the block a1:z100 of the first sheet for a cell whose whole text is DeviceName
		/// and records its row and column; a header in C5, for example, gives row 5 and column 3. A
		/// Description cell must also exist somewhere in that block, otherwise the row becomes -1
		/// and GetTableMapping returns false.
		/// </summary>
		public static void GetFirstTableRow(ref string XlsPath)
		{
			Excel.Range FirstTableRange;
			Excel.Range DescriptionRange;
			Excel.Range oFirstSheetRange;
			// Application.Sheets refers to the active workbook, which is the one GetXlsData has
			// just added.
			oFirstSheetRange = (Excel.Range)NewLateBinding.LateGet(m_objExcel.Sheets[1], null, "Range", new object[] { "a1:z100" }, null, null, null);

			FirstTableRange = oFirstSheetRange.Find(DEVICE_NAME, LookAt: Excel.XlLookAt.xlWhole);
			if (FirstTableRange != null)
			{
				m_firstTableRow = FirstTableRange.Row;
			}
			else
			{
				m_firstTableRow = -1;
			}

			if (FirstTableRange != null)
			{
				m_DeviceNameCol = FirstTableRange.Column;
			}
			else
			{
				m_DeviceNameCol = -1;
			}

			DescriptionRange = oFirstSheetRange.Find(DESCRIPTION, LookAt: Excel.XlLookAt.xlWhole);
			if (DescriptionRange == null) m_firstTableRow = -1;

			NAR(FirstTableRange);
			FirstTableRange = null;
			NAR(DescriptionRange);
			DescriptionRange = null;
			NAR(oFirstSheetRange);
			oFirstSheetRange = null;
		}

		/// <summary>
		/// Searches only the header row, for example a5:z5 when the row is 5, so every header must
		/// share the DeviceName row; an absent header leaves its column at 0. Returns false only
		/// when no header row was found.
		/// </summary>
		public static bool GetTableMapping() // determines what col is what column
		{
			Excel.Range FirstTableRange;
			Excel.Range oFirstSheetRange;
			bool MapRetVal;

			MapRetVal = false;
			if (m_firstTableRow == -1) return MapRetVal;
			oFirstSheetRange = (Excel.Range)NewLateBinding.LateGet(m_objExcel.Sheets[1], null, "Range", new object[] { "a" + Conversions.ToString(m_firstTableRow) + ":z" + Conversions.ToString(m_firstTableRow) }, null, null, null);

			// Columns not found stay 0.
			m_DescriptionCol = m_CatNumCol = m_FolderCol = m_SymbolCol = m_VendorCol = m_CategoryCol = m_PlatformCol = m_PriceCol = m_WidthCol = 0;
			FirstTableRange = oFirstSheetRange.Find(DESCRIPTION, LookAt: Excel.XlLookAt.xlWhole);
			if (FirstTableRange != null) m_DescriptionCol = FirstTableRange.Column;
			FirstTableRange = oFirstSheetRange.Find(CAT_NUM, LookAt: Excel.XlLookAt.xlWhole);
			if (FirstTableRange != null) m_CatNumCol = FirstTableRange.Column;

			FirstTableRange = oFirstSheetRange.Find(FOLDER, LookAt: Excel.XlLookAt.xlWhole);
			if (FirstTableRange != null) m_FolderCol = FirstTableRange.Column;

			FirstTableRange = oFirstSheetRange.Find(SYMBOL, LookAt: Excel.XlLookAt.xlWhole);
			if (FirstTableRange != null) m_SymbolCol = FirstTableRange.Column;

			FirstTableRange = oFirstSheetRange.Find(VENDOR, LookAt: Excel.XlLookAt.xlWhole);
			if (FirstTableRange != null) m_VendorCol = FirstTableRange.Column;

			FirstTableRange = oFirstSheetRange.Find(CATEGORY, LookAt: Excel.XlLookAt.xlWhole);
			if (FirstTableRange != null) m_CategoryCol = FirstTableRange.Column;

			FirstTableRange = oFirstSheetRange.Find(PLATFORM, LookAt: Excel.XlLookAt.xlWhole);
			if (FirstTableRange != null) m_PlatformCol = FirstTableRange.Column;

			FirstTableRange = oFirstSheetRange.Find(PRICE, LookAt: Excel.XlLookAt.xlWhole);
			if (FirstTableRange != null) m_PriceCol = FirstTableRange.Column;

			FirstTableRange = oFirstSheetRange.Find(WIDTH, LookAt: Excel.XlLookAt.xlWhole);
			if (FirstTableRange != null) m_WidthCol = FirstTableRange.Column;

			NAR(FirstTableRange);
			FirstTableRange = null;
			NAR(oFirstSheetRange);
			oFirstSheetRange = null;

			MapRetVal = true;

			return MapRetVal;
		}

		/// <summary>
		/// Decrements the wrapper's COM reference count and swallows any error, such as a null or
		/// non-COM argument, so cleanup goes on. Clearing o changes only the parameter, which is
		/// why callers null their own variables afterwards.
		/// </summary>
		private static void NAR(object o)
		{
			// release the object
			try
			{
				Marshal.ReleaseComObject(o);
			}
			catch
			{
			}
			finally
			{
				o = null;
			}
		}

		public static void GetXlsData(ref string XlsPath, ref bool Override)
		{
			// Reads the data from the Xls file
			Class_Init();
			// Creates a new workbook from the file; it becomes the active workbook that
			// GetFirstTableRow searches.
			m_ActiveWorkbook = m_objExcel.Workbooks.Add(XlsPath);
			m_DesignSheet = (Excel.Worksheet)m_ActiveWorkbook.Sheets[1];
			// Must run before GetTableMapping, which reads m_firstTableRow.
			GetFirstTableRow(ref XlsPath);

			if (GetTableMapping())
			{
				CreateUserDefinedDevice(ref XlsPath, ref Override);
			}

			// Cleanup runs in this order: the sheet is released, the workbook is closed without
			// saving and released, then Excel quits and is released.
			NAR(m_DesignSheet);
			m_DesignSheet = null;
			((Excel._Workbook)m_ActiveWorkbook).Close(false);
			NAR(m_ActiveWorkbook);
			m_ActiveWorkbook = null;

			m_objExcel.Quit();
			NAR(m_objExcel);
			m_objExcel = null;
			// Collects unreachable wrappers, such as those left by earlier Find calls, so that
			// their references to Excel are released.
			GC.Collect();
		}

		/// <summary>
		/// Reads the cell's Value through late binding and returns it as trimmed text; an empty
		/// cell gives "".
		/// </summary>
		private static string GetCellText(short Row, int Col)
		{
			return Strings.Trim(Conversions.ToString(NewLateBinding.LateGet(m_DesignSheet.Cells[Row, Col], null, "Value", new object[0], null, null, null)));
		}

		/// <summary>
		/// Creates a Netedit application by ProgID and reads rows starting one below the header. A
		/// row with both a device name and a description becomes a device; a row missing either
		/// counts as empty, and 50 empty rows in a row end the loop. With the header on row 5 and
		/// devices on rows 6 to 20, reading stops after row 70. Any exception, including a row
		/// number past 32767, ends the import silently.
		/// </summary>
		public static void CreateUserDefinedDevice(ref string XlsPath, ref bool Override)
		{
			string Dev_Name;
			string Cat_Num;
			string Symbol;
			string Folder;
			string Width;
			string Price;
			string Vendor;
			string Platform;
			string Category;
			string Description;
			short EmptyRowCount;
			NeteditLib.NApplication XLApp;
			short LastReadRow;
			int Retval;

			Symbol = "";
			Folder = "";
			Description = "";
			Platform = "";
			Vendor = "";
			Category = "";
			Price = "";
			Width = "";
			EmptyRowCount = 0;

			XLApp = (NeteditLib.NApplication)Interaction.CreateObject("Netedit.NApplication", "");

			try
			{
				NXDBIntfLib.NDevice NewDevice;
				Dev_Name = "";
				Cat_Num = "";
				LastReadRow = checked((short)(m_firstTableRow + 1));
				while (EmptyRowCount < 50) // Quit when 50 empty rows are in a row
				{
					// A column at 0 is not read, so its variable keeps the "" set above.
					if (m_DeviceNameCol != 0)
					{
						Dev_Name = GetCellText(LastReadRow, m_DeviceNameCol);
					}
					if (m_DescriptionCol != 0)
					{
						Description = GetCellText(LastReadRow, m_DescriptionCol);
					}
					if (m_CatNumCol != 0)
					{
						Cat_Num = GetCellText(LastReadRow, m_CatNumCol);
					}
					if (m_FolderCol != 0)
					{
						Folder = GetCellText(LastReadRow, m_FolderCol);
					}
					if (m_SymbolCol != 0)
					{
						Symbol = GetCellText(LastReadRow, m_SymbolCol);
					}
					if (m_CategoryCol != 0)
					{
						Category = GetCellText(LastReadRow, m_CategoryCol);
					}
					if (m_VendorCol != 0)
					{
						Vendor = GetCellText(LastReadRow, m_VendorCol);
					}
					if (m_PlatformCol != 0)
					{
						Platform = GetCellText(LastReadRow, m_PlatformCol);
					}
					if (m_PriceCol != 0)
					{
						Price = GetCellText(LastReadRow, m_PriceCol);
					}
					if (m_WidthCol != 0)
					{
						Width = GetCellText(LastReadRow, m_WidthCol);
					}

					// Applies when the symbol cell is empty or the Symbol column is not mapped.
					if (Symbol == "")
					{
						Symbol = "db\\symbols\\Generic\\BIGHUB.WMF";
					}

					// If the Description header sits on a different row from DeviceName,
					// m_DescriptionCol stays 0 and every row comes here.
					if ((Dev_Name == "") || (Description == ""))
					{
						EmptyRowCount += 1;
					}
					else
					{
						NXDBIntfLib.NDrawing oNdrawingObjNothing = null;

						// Override becomes 2 or 1 and is passed as the last argument of
						// CreateUserDevice.
						if (Override) Retval = 2; else Retval = 1;
						NewDevice = XLApp.CreateUserDevice(Dev_Name, Symbol, Folder, ref oNdrawingObjNothing, Cat_Num, Description, Vendor, Category, Platform, Price, Width, Retval);

						// A null result is not counted, but the row still resets the run of empty
						// rows.
						if (NewDevice != null) ImportStat = checked(ImportStat + 1);
						EmptyRowCount = 0;
					}
					LastReadRow = checked((short)(LastReadRow + 1));
				}
			}
			catch
			{
			}
		}
	}
}
