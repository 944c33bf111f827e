#pragma warning disable 0162, 0219

using System;
using MSXML2;
using Microsoft.VisualBasic;
using System.Diagnostics;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Drawing;

#pragma warning disable 0162, 0219

namespace galtaTia
{



internal partial class bomExcelInterface
{
	/// <summary>
	/// Design rows between the table markers, keyed by their column A name;
	/// GetHeaderFooterDefinedStyles also adds "&lt;group&gt;.Header" and "&lt;group&gt;.Footer"
	/// blocks here, so it must run after GetTemplateDefinedStyles recreates this collection.
	/// </summary>
	public Collection m_colRowDefinedStyles; //RowDefinedStyles
	/// <summary>
	/// Total design rows found between the table markers, keyed by their column A name;
	/// PrintDataRow reads it when isTotal is set.
	/// </summary>
	public Collection m_colTotalDefinedStyles; //TotalDefinedStyles
	/// <summary>
	/// Header rows above the table marker, keyed by their column A name; PrintHeader and
	/// PrintDrawingHeader look up the target row here.
	/// </summary>
	public Collection m_colHeadersDefinedPos; //HeadersDefinedPos
	/// <summary>
	/// GroupFields design rows; this stays null until GetTemplateDefinedStyles creates it, so the
	/// old header/footer path of PrintDataRow needs that call first.
	/// </summary>
	public Collection m_colGroupFieldsDefinedPos; //GroupFieldsDefinedPos
	/// <summary>
	/// Looked up by SetReferenceCell with a data cell's Reference key; the item found gets its
	/// late-bound Reference property set to a Discounts sheet address.
	/// </summary>
	public Collection m_ColMap = new Collection(); //DefinedPrimaryGroupsPos
	public bool m_bQuit; //Quit the Application
	public bool m_DisplayAlerts; //Disable alerts
    public bool SupportNewHeaderFooter; //Support new header/footer layout
    /// <summary>
    /// Zero-based row on the active sheet where the next data row is written; it is -1 until
    /// GetFirstTableRow or OnNewDocSheet sets it to one below the table marker row.
    /// </summary>
    public int m_nextRowNum;
    /// <summary>
    /// Row of the marker cell found by GetFirstTableRow; the first data row is the row after it,
    /// and CleanMasterSheet keeps this row while deleting the design rows below it.
    /// </summary>
    public short m_firstTableRow;

    /// <summary>
    /// ProtectWorkbook protects every sheet with this password only when it trims to a non-empty
    /// string.
    /// </summary>
    public string m_Password;
    private Workbook _m_DiscActivWorkbook;
    public Workbook m_ActiveWorkbook;
    private Worksheet m_MasterSheet;
    private Worksheet m_DesignSheet;
    /// <summary>
    /// Design row of the block now being written; null means no block is open, so the next
    /// SetRowStyle starts a new block without copying any styles.
    /// </summary>
    private bomRow m_lastDesignRow;
    /// <summary>
    /// Queue of bomIndent items added by PrintRow and drained front to back by SetIndent after a
    /// block's styles are applied.
    /// </summary>
    private Collection m_colIndent;
    /// <summary>
    /// Row of the "endtable" marker; GetTemplateFooterPos starts looking for footer rows one row
    /// below it.
    /// </summary>
    public short m_lastTableRow;
    /// <summary>
    /// Holds one more than the value passed to SetLastCol; CleanDesignRows clears columns 1 through
    /// this column, and total rows have only this column cleared.
    /// </summary>
    private short m_LastCol;
    public string M_templatePath;
    public string m_FilePath;
    private bool m_bSilent;
    /// <summary>
    /// First and last footer rows on the design sheet; m_firstFooterRow stays -1 when the row after
    /// endtable is empty, and CopyFooter then copies nothing.
    /// </summary>
    private int m_firstFooterRow;
    private int m_lastFooterRow;
    /// <summary>
    /// Greatest end row of any group header/footer block; CleanMasterSheet deletes at least down to
    /// this row when it lies below the footer.
    /// </summary>
    private int m_lastHeaderFooterRow;
    /// <summary>
    /// First output row of the block now being written; CopyDefinedStyle styles rows from here to
    /// m_nextRowNum - 1.
    /// </summary>
    public int m_startDesignRow;
    private int m_endDesignRow;
    private short m_HeaderRow;
    private short m_DiscountCol;
    private short m_CatNumCol;
    private short m_TotalCol;
    private short m_LastTotalCol;
    private short m_FirstTotalCol;
    private short m_ProjDiscountCol;
    private short m_ProjDiscountRow;
    private short m_UseProjDiscountCol;
    private short m_ReportPages;
    private bool m_HasEditor;
    private bool m_IsEditor;
    private bool m_HasSheetBreak;
    private bool m_HasTotal;
    private bool m_SheetBreakUsed = false;
    private bool m_EditMode;
    private string m_MapperPath;
    private string m_RetVal;
    private string m_DefaultSheetName;
    private string m_SheetType;
    private string m_SheetName;
    private string m_PrefixCaption;
    private string m_ProjectName;
    /// <summary>
    /// First character of the user locale's list separator; it is placed between validation list
    /// values so Excel can split them.
    /// </summary>
    private string m_ListSeparator;
    public Worksheet m_ActiveSheet;
    private bool m_bNonOrderable = false;
    private bool m_Unified = false;
    private short m_objIndex;
    private short m_dSheetObjIndex;
    private Collection m_FileRows;
    private Collection m_Fields;
    private DOMDocument60 m_InputXML;
    private const string LEADING_ZERO_FORMAT = "000000000000";
    public frmProgress frmProgress;
    private string m_tmpDirPath;
    /// <summary>
    /// Maps each conditional-format collection on the design sheet to its copy on the active sheet.
    /// CopyConditionalFormating fills it and CopyDefinedStyle reads it with the indexer, so it must
    /// hold an entry for every design collection before styles are copied.
    /// </summary>
    public Dictionary<FormatConditionCollection, FormatConditionCollection> conditionsMap = new Dictionary<FormatConditionCollection, FormatConditionCollection>();
    /// <summary>
    /// Copy of the design sheet taken before its column A markers are cleared;
    /// CopyConditionalFormating still reads the row names from it afterwards.
    /// </summary>
    private Worksheet m_OrgDesignSheet;
    /// <summary>
    /// Excel's limit on sheet name length; CreateSheetNameString shortens longer names.
    /// </summary>
    private int EXCEL_SHEET_NAME_MAX_LENGTH = 31;
    private const string FILE_PATH_COUNTRY_ICONS = @"Db\Icons\CountryFlags\";
    private const string FILE_EXTESNSION_COUNTRY_FLAG = ".png";
    public string m_FormulaAliasParam = "";
    public bool m_ShowOnlyDrawingNameForSheet = false;
    public System.Collections.ArrayList m_sheetIndexTableInfoMap = new System.Collections.ArrayList();
    public bool m_TableInfoSuppot = false;
    public bool m_CultureSupport = false;

    /// <summary>
    /// The setter is synchronized, so two threads can't assign this workbook reference at the same
    /// time; the getter is not locked.
    /// </summary>
    private Workbook m_DiscActivWorkbook {
        get {
            return _m_DiscActivWorkbook;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set {
            _m_DiscActivWorkbook = value;
        }
    }

    public Worksheet DesignSheet {
        get {
            return m_DesignSheet;
        }
        set {
            m_DesignSheet = value;
        }
    }

    public Collection Fields {
        get {
            return m_Fields;
        }
        set {
            m_Fields = value;
        }
    }

    public DOMDocument60 InputXML {
        get {
            return m_InputXML;
        }
        set {
            m_InputXML = value;
        }
    }

    public string ProjectName
    {
        set
        {
            m_ProjectName = value;
        }
    }


    public short ReportPages
    {
        get
        {
            return m_ReportPages;
        }
        set
        {
            m_ReportPages = value;
        }
    }

    public short FirstTableRow
    {
        get
        {
            return m_firstTableRow;
        }
        set
        {
            m_firstTableRow = value;
        }
    }

    /// <summary>
    /// Reads and writes the output-row cursor m_nextRowNum, not m_lastTableRow; the getter's
    /// Convert.ToInt16 throws OverflowException once the cursor passes 32767.
    /// </summary>
    public short LastTableRow
    {
        get
        {
            return System.Convert.ToInt16(m_nextRowNum);
        }
        set
        {
            m_nextRowNum = value;
        }
    }

    public bool SheetBreakUsed
    {
        get
        {
            return m_SheetBreakUsed;
        }
        set
        {
            m_SheetBreakUsed = value;
        }
    }

    public bool Unified
    {
        get
        {
            return m_Unified;
        }
        set
        {
            m_Unified = value;
        }
    }

    public bool HasSheetBreak
    {
        get
        {
            return m_HasSheetBreak;
        }
        set
        {
            m_HasSheetBreak = value;
        }
    }

    public bool HasTotal
    {
        get
        {
            return m_HasTotal;
        }
        set
        {
            m_HasTotal = value;
        }
    }

    public string DefaultSheetName
    {
        get
        {
            return m_DefaultSheetName;
        }
        set
        {
            m_DefaultSheetName = value;
        }
    }

    public string SheetType
    {
        get
        {
            return m_SheetType;
        }
        set
        {
            m_SheetType = value;
        }
    }

    public string SheetName
    {
        get
        {
            return m_SheetName;
        }
        set
        {
            m_SheetName = value;
        }
    }

    public bool HasEditor
    {
        get
        {
            return m_HasEditor;
        }
        set
        {
            m_HasEditor = value;
        }
    }

    public bool IsEditor
    {
        get
        {
            return m_IsEditor;
        }
        set
        {
            m_IsEditor = value;
        }
    }

    public string ReturnDiscountsXML
    {
        get
        {
            return m_RetVal;
        }
        set
        {
            m_RetVal = value;
        }
    }

    /// <summary>
    /// The column and row properties below store shorts but are exposed as strings; each setter
    /// parses with Conversions.ToShort, so text that is not a number throws InvalidCastException.
    /// </summary>
    public string HeaderRow
    {
        get
        {
            return System.Convert.ToString(m_HeaderRow);
        }
        set
        {
            m_HeaderRow = Conversions.ToShort(value);
        }
    }

    public string DiscountCol
    {
        get
        {
            return System.Convert.ToString(m_DiscountCol);
        }
        set
        {
            m_DiscountCol = Conversions.ToShort(value);
        }
    }

    public string ProjDiscountCol
    {
        get
        {
            return System.Convert.ToString(m_ProjDiscountCol);
        }
        set
        {
            m_ProjDiscountCol = Conversions.ToShort(value);
        }
    }

    public string ProjDiscountRow
    {
        get
        {
            return System.Convert.ToString(m_ProjDiscountRow);
        }
        set
        {
            m_ProjDiscountRow = Conversions.ToShort(value);
        }
    }

    public string UseProjDiscountCol
    {
        get
        {
            return System.Convert.ToString(m_UseProjDiscountCol);
        }
        set
        {
            m_UseProjDiscountCol = Conversions.ToShort(value);
        }
    }

    public string CatNumCol
    {
        get
        {
            return System.Convert.ToString(m_CatNumCol);
        }
        set
        {
            m_CatNumCol = Conversions.ToShort(value);
        }
    }

    /// <summary>
    /// Kept as a short string; GetTotalCol turns it back into a number, and PrintDrawingHeader
    /// places location text and flag pictures in the column to its left.
    /// </summary>
    public string TotalCol
    {
        get
        {
            return System.Convert.ToString(m_TotalCol);
        }
        set
        {
            m_TotalCol = Conversions.ToShort(value);
        }
    }

    public short LastTotalCol
    {
        get
        {
            return m_LastTotalCol;
        }
        set
        {
            m_LastTotalCol = value;
        }
    }

    public short FirstTotalCol
    {
        get
        {
            return m_FirstTotalCol;
        }
        set
        {
            m_FirstTotalCol = value;
        }
    }

    public bool EditMode
    {
        get
        {
            return m_EditMode;
        }
        set
        {
            m_EditMode = value;
        }
    }

    public string MapperPath
    {
        get
        {
            return m_MapperPath;
        }
        set
        {
            m_MapperPath = value;
        }
    }

    /// <summary>
    /// CreateMasterSheet calls deleteNonOrderable only while this flag is false.
    /// </summary>
    public void SetNonOrderable(ref bool bNonOrdaerable)
    {
        m_bNonOrderable = bNonOrdaerable;
    }

/// <summary>
/// Copies the editor layout positions into the caller's variables; SetReturnVal uses them to find
/// the discount columns and rows on the first sheet.
/// </summary>
private void GetEditorProperties (ref short HeaderRow, ref short CatNumCol, ref short DiscountCol, ref short ProjectDiscountCol, ref short ProjectDiscountRow, ref short UseProjectDiscountCol)
{
   HeaderRow = this.m_HeaderRow;
   CatNumCol = this.m_CatNumCol;
   DiscountCol = this.m_DiscountCol;
   ProjectDiscountCol = this.m_ProjDiscountCol;
   ProjectDiscountRow = this.m_ProjDiscountRow;
   UseProjectDiscountCol = this.m_UseProjDiscountCol;
}

public short GetMasterSheetIndex ()
{
   return System.Convert.ToInt16(this.m_MasterSheet.Index);
}

/// <summary>
/// Stores one more than the given column, so 10 becomes 11; the checked cast throws at 32767.
/// </summary>
public void SetLastCol (ref short lastCol)
{
   this.m_LastCol = checked((short)(lastCol + 1));
}

public short GetLastCol ()
{
   return this.m_LastCol;
}

/// <summary>
/// Reads the column back through the TotalCol string property, so an unset value gives 0.
/// </summary>
public short GetTotalCol ()
{
   return Conversions.ToShort(this.TotalCol);
}

/// <summary>
/// Only stores the settings; m_tmpDirPath is later used by CopyTemplate as the target folder.
/// </summary>
public void Init (ref bool bSilent, ref bool bQuit, ref string templatePath, ref string FilePath, string tmpDirPath)
{
   this.M_templatePath = templatePath;
   this.m_FilePath = FilePath;
   this.m_bQuit = bQuit;
   this.m_bSilent = bSilent;
   this.m_tmpDirPath = tmpDirPath;
}

public bool IsSilent ()
{
   return this.m_bSilent;
}

private bool ValidateDesignSheet ()
{
   if (this.m_DesignSheet == null)
      return false;

   return true;
}

/// <summary>
/// Gives the cursors and footer rows their "not set" value of -1 and creates the collections the
/// writing methods need. m_colGroupFieldsDefinedPos is not created here.
/// </summary>
private void Class_Initialize_Renamed ()
{
   SheetBreakUsed = false;
   m_nextRowNum = -1;
   m_firstFooterRow = -1;
   m_lastFooterRow = -1;
   m_Unified = false;
   m_colHeadersDefinedPos = new Collection();
   m_colRowDefinedStyles = new Collection();
   m_colTotalDefinedStyles = new Collection();
   m_FileRows = new Collection();
   m_colIndent = new Collection();
   m_lastDesignRow = null;
   m_DiscActivWorkbook = null;
   m_objIndex = 0;
   m_dSheetObjIndex = 0;
   // The separator is read once per instance, so a change to the locale later is not picked up.
   m_ListSeparator = GetLocaleListSeparator();
}

public bomExcelInterface()
{
   Class_Initialize_Renamed();
}

/// <summary>
/// OnFinal, whose body is empty, runs only when both HasEditor and EditMode are false; the rest
/// only drops references.
/// </summary>
private void Class_Terminate_Renamed ()
{
   if (!this.HasEditor & !this.EditMode)
      OnFinal();
   this.m_colHeadersDefinedPos = null;
   this.m_colRowDefinedStyles = null;
   this.m_colTotalDefinedStyles = null;
   this.m_colIndent = null;
   this.m_DesignSheet = null;
   this.m_MasterSheet = null;
   this.m_ActiveWorkbook = null;
   this.m_lastDesignRow = null;
   this.m_DiscActivWorkbook = null;
   this.m_FileRows = null;
}

/// <summary>
/// AddCopy appends a copy of the sheet at index sheetNum and returns its index, so the new sheet is
/// always last. PrintRow and SetIndent depend on this because they write to Worksheets[Count - 1].
/// </summary>
public Worksheet CopyTemplateSheet (ref short sheetNum, [Optional] [DefaultParameterValue(false)] ref bool SetName)
{
   Worksheet xRetSheet = m_ActiveWorkbook.Worksheets[m_ActiveWorkbook.Worksheets.AddCopy(sheetNum)];
   if (SetName)
      xRetSheet.Name = this.DefaultSheetName;
   return xRetSheet;
}

/// <summary>
/// Searches column A, rows 0-99, of the sheet named PageName (by default the name SetDesignSheet
/// gives) for a cell containing "starttable", then ".Header.", then ".Footer.". The first hit sets
/// m_firstTableRow, and the cursor is set one row below it; for example, a marker in row 7 puts the
/// first data row at 8. It returns false when no marker is found or the lookup throws.
/// </summary>
public bool GetFirstTableRow (Workbook workbook, [Optional] [DefaultParameterValue(".DesignSheet")] ref string PageName)
{
    ProjectData.ClearProjectError();
   try {
      CellArea TemporaryCellArea = default(CellArea);
      TemporaryCellArea.StartRow = 0;
      TemporaryCellArea.StartColumn = 0;
      TemporaryCellArea.EndRow = 99;
      TemporaryCellArea.EndColumn = 0;

      FindOptions findOptions = new FindOptions();
      findOptions.SearchNext = true;
      findOptions.SetRange(TemporaryCellArea);
      findOptions.LookAtType = LookAtType.Contains;
      findOptions.LookInType = LookInType.Values;
      Cell TemporaryCell = workbook.Worksheets[PageName].Cells.FindStringContains("starttable", null, false, TemporaryCellArea);

      if (TemporaryCell == null)
      {
         TemporaryCell = workbook.Worksheets[PageName].Cells.FindStringContains(".Header.", null, false, TemporaryCellArea);
         if (TemporaryCell == null)
         {
               TemporaryCell = workbook.Worksheets[PageName].Cells.FindStringContains(".Footer.", null, false, TemporaryCellArea);
               if (TemporaryCell == null)
               {
                  return false;
               }
         }
      }
      m_firstTableRow = System.Convert.ToInt16(TemporaryCell.Row);
      m_nextRowNum = checked(m_firstTableRow + 1);
      TemporaryCell = null;
      return true;
   }
   catch (Exception e) {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
      return false;
   }
}

/// <summary>
/// Returns the row of the first column A cell in rows 0-99 whose text contains TableTag, or 0 when
/// none does.
/// </summary>
public int GetTableTag (Workbook workbook, ref string TableTag, ref string PageName)
{
   CellArea TemporaryCellArea = default(CellArea);
   TemporaryCellArea.StartRow = 0;
   TemporaryCellArea.StartColumn = 0;
   TemporaryCellArea.EndRow = 99;
   TemporaryCellArea.EndColumn = 0;
   Cell tmpCell = workbook.Worksheets[PageName].Cells.FindStringContains(TableTag, null, true, TemporaryCellArea);
   if (tmpCell == null)
      return 0;
   else
      return tmpCell.Row;
}

/// <summary>
/// Copies the template into m_tmpDirPath under the same file name. The substring keeps the last
/// backslash, so "dir\report.xlsx" with temp folder "tmp" gives "tmp\report.xlsx"; the temp path
/// must therefore not end in a backslash. An existing target has its attributes reset and is
/// deleted first. It returns "" when the name has no backslash after its first character, and
/// returns the target name even when the source file does not exist.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
public string CopyTemplate (string inFileName)
{
    string outFileName;
    int start = inFileName.LastIndexOf("\\");
   if (start > 0)
   {
      outFileName = this.m_tmpDirPath + inFileName.Substring(start);
      if (System.IO.File.Exists(inFileName))
      {
         if (File.Exists(outFileName))
         {
            System.IO.File.SetAttributes(outFileName, FileAttributes.Normal);
            FileSystem.Kill(outFileName);
         }
         File.Copy(inFileName, outFileName);
         File.SetAttributes(outFileName, FileAttributes.Normal);
      }
    }
    else
       return "";
    return outFileName;
}

public bool SetDesignSheet (ref string PageName)
{

   // "bom", "discount" or an empty name select the first sheet of the workbook; the compare is
   // case-sensitive.
   if (Operators.CompareString(PageName, "bom", false)==0 | Operators.CompareString(PageName, "discount", false)==0 | Operators.CompareString(PageName, "", false)==0)
      PageName = m_ActiveWorkbook.Worksheets[0].Name;

   this.m_DesignSheet = m_ActiveWorkbook.Worksheets[PageName];
    // Renaming to ".DesignSheet" and moving to index 0 lets GetFirstTableRow's default page name
    // and CreateMasterSheet's copy of sheet 0 both find this sheet.
    this.m_DesignSheet.Name = ".DesignSheet";
   this.m_DesignSheet.MoveTo(0);

   if (!ValidateDesignSheet())
   {
   }
   else
   {
      // Clearing the last design row makes the first PrintDataRow open a new block instead of
      // flushing one.
      this.m_lastDesignRow = null;
      return true;
   }
   return false;
}

/// <summary>
/// Scans column A from the row after m_firstTableRow down to the "endtable" cell (matched in any
/// case) and files each name as a total, a group-fields or a line design row, using
/// bomRow.GetRowType. It needs m_firstTableRow, m_LastCol and FirstTotalCol to be set first. If
/// "endtable" is not in column A rows 0-99, it returns true with HasTableDesign false and leaves
/// the collections unchanged. A duplicate name makes Collection.Add throw, which returns false.
/// </summary>
private bool GetTemplateDefinedStyles (ref bool hasProjTotal, ref string projTotalTag, ref bool HasTableDesign)
{
   bool result = default;
   ProjectData.ClearProjectError();
   try 
   {
      CellArea TemporaryCellArea = default(CellArea);
      TemporaryCellArea.StartRow = 0;
      TemporaryCellArea.StartColumn = 0;
      TemporaryCellArea.EndRow = 99;
      TemporaryCellArea.EndColumn = 0;
      // Only checks that the end marker exists; the loop below finds its row again by walking down
      // from the table start.
      Cell TemporaryCell = m_DesignSheet.Cells.FindString("endtable", null, TemporaryCellArea);
      if ((TemporaryCell == null))
      {
         HasTableDesign = false;
         result = true;
         TemporaryCell = null;
         return result;

      }
      short currLine = System.Convert.ToInt16(checked(m_firstTableRow + 1));
      string cellReference = Strings.Trim(Conversions.ToString(m_DesignSheet.Cells[currLine, 0].Value));
      
      m_colRowDefinedStyles = null;
      m_colRowDefinedStyles = new Collection();
      m_colGroupFieldsDefinedPos = null;
      m_colGroupFieldsDefinedPos = new Collection();
      m_colTotalDefinedStyles = null;
      m_colTotalDefinedStyles = new Collection();
      // Stops only at "endtable", so every non-empty and empty name between the markers becomes a
      // design row.
      while (string.Compare(Strings.LCase(cellReference), "endtable", false)!=0)
      {
         var TemporaryRow = new bomRow();
         TemporaryRow.m_Name = cellReference;
         TemporaryRow.m_Row = currLine;
         TemporaryRow.m_EndRow = currLine;
         if (TemporaryRow.GetRowType() == mdlConstants.RowType.Total)
         {
            m_colTotalDefinedStyles.Add(TemporaryRow, cellReference);
            if (string.Compare(cellReference, "project.total", false)==0)
            {
               hasProjTotal = true;
               // The project total tag is the value in the column just left of FirstTotalCol on
               // the "project.total" row.
               projTotalTag = Conversions.ToString(this.m_DesignSheet.Cells[currLine, checked(this.FirstTotalCol - 1)].Value);

            }
            // Clears only the single cell at m_LastCol on a total row, so the rest of the row's
            // content stays in the design.
            m_DesignSheet.Cells.ClearContents(currLine, m_LastCol, currLine, m_LastCol);
         }
         else if (TemporaryRow.GetRowType() == mdlConstants.RowType.GroupFields)
         {
            TemporaryRow.m_DisplayName = Conversions.ToString(m_DesignSheet.Cells[currLine, 1].Value);
            m_colGroupFieldsDefinedPos.Add(TemporaryRow, cellReference);
            // Group-fields rows keep their display text from column B, then columns 0-1000 of the
            // row are emptied.
            m_DesignSheet.Cells.ClearContents(currLine, 0, currLine, 1000);
         }
         else
         {
            m_colRowDefinedStyles.Add(TemporaryRow, cellReference);
            CleanDesignRows(ref currLine);
         }

         currLine = checked((short)(currLine + 1));
         cellReference = Strings.Trim(Conversions.ToString(m_DesignSheet.Cells[currLine, 0].Value));
         result = true;
      }
      // m_lastTableRow ends on the "endtable" row, where the loop stopped; GetTemplateFooterPos
      // depends on this.
      m_lastTableRow = currLine;
      HasTableDesign = true;
   }
   catch (Exception e)
   {
      ProjectData.SetProjectError(e);
      result = false;
      ProjectData.ClearProjectError();
   }
   return result;
}

    /// <summary>
    /// For each group, finds the "&lt;name&gt;.Header.Begin"/".Header.End" and
    /// ".Footer.Begin"/".Footer.End" marker cells in column A, rows 0-1000, ignoring case, and
    /// records the rows strictly between each pair as one design block. For example, Begin in row
    /// 10 and End in row 14 give a block of rows 11-13. A pair with no row between them is skipped.
    /// The largest end row is kept in m_lastHeaderFooterRow.
    /// </summary>
    public bool GetHeaderFooterDefinedStyles(ref Collection ColGroups)
    {
        bool result;
        bomRow bomRow;
        bomGroup bomGroup;
        Cell cell;
        Cell cell2;
        CellArea cellArea = default(CellArea);
        cellArea.StartRow = 0;
        cellArea.StartColumn = 0;
        cellArea.EndRow = 1000;
        cellArea.EndColumn = 0;
        FindOptions findOptions = new FindOptions();
        findOptions.SetRange(cellArea);
        findOptions.LookInType = LookInType.Values;
        findOptions.CaseSensitive = false;
        // Writes the design sheet's cells A5 and A21 to the trace listeners; this has no effect on
        // the result.
        Trace.WriteLine(DesignSheet.Cells[4, 0].Value);
        Trace.WriteLine(DesignSheet.Cells[20, 0].Value);
        m_lastHeaderFooterRow = 0;
        ProjectData.ClearProjectError();
        try
        {
            foreach (bomGroup item in ColGroups)
            {
                bomGroup = item;
                cell = null;
                cell2 = null;
                cell = DesignSheet.Cells.FindString(bomGroup.m_Name + ".Header.Begin", null, findOptions);
                if (cell != null)
                {
                    cell2 = DesignSheet.Cells.FindString(bomGroup.m_Name + ".Header.End", null, findOptions);
                    if (cell2 != null && checked(cell2.Row - cell.Row) > 1)
                    {
                        bomRow = new bomRow();
                        bomRow.m_Name = bomGroup.m_Name + ".Header";
                        bomRow.m_Row = checked((short)(cell.Row + 1));
                        bomRow.m_EndRow = checked((short)(cell2.Row - 1));
                        if (bomRow.m_EndRow > m_lastHeaderFooterRow)
                        {
                            m_lastHeaderFooterRow = bomRow.m_EndRow;
                        }
                        // Blocks go into the same collection as ordinary design rows, under names
                        // ending in ".Header" or ".Footer", which is where RowDefined and
                        // ConnectHeaderFooterToFields look for them.
                        m_colRowDefinedStyles.Add(bomRow, bomRow.m_Name);
                    }
                }
                cell = null;
                cell2 = null;
                cell = DesignSheet.Cells.FindString(bomGroup.m_Name + ".Footer.Begin", null, findOptions);
                if (cell != null)
                {
                    cell2 = DesignSheet.Cells.FindString(bomGroup.m_Name + ".Footer.End", null, findOptions);
                    if (cell2 != null && checked(cell2.Row - cell.Row) > 1)
                    {
                        bomRow = new bomRow();
                        bomRow.m_Name = bomGroup.m_Name + ".Footer";
                        bomRow.m_Row = checked((short)(cell.Row + 1));
                        bomRow.m_EndRow = checked((short)(cell2.Row - 1));
                        if (bomRow.m_EndRow > m_lastHeaderFooterRow)
                        {
                            m_lastHeaderFooterRow = bomRow.m_EndRow;
                        }
                        m_colRowDefinedStyles.Add(bomRow, bomRow.m_Name);
                    }
                }
            }
            result = true;
        }
        catch (Exception e8)
        {
            ProjectData.SetProjectError(e8);
            result = false;
            ProjectData.ClearProjectError();
        }
        return result;
    }

/// <summary>
/// Records every non-empty column A name in rows 0 through m_firstTableRow - 1 as a header
/// position. The result starts true, so the method returns true even when nothing is found, and
/// false only when an exception occurs, such as a duplicate name.
/// </summary>
private bool GetTemplateHeadersPos ()
{
   ProjectData.ClearProjectError();
   try 
   {
      bool result = true;
      this.m_colHeadersDefinedPos = null;
      this.m_colHeadersDefinedPos = new Collection();
      short currRow = 0;
      // With m_firstTableRow at 0, max_row is -1 and no rows are read.
      var max_row = checked((short)(this.m_firstTableRow - 1));
      while (currRow <= max_row)
      {
         string CellRef = Strings.Trim(Conversions.ToString(this.m_DesignSheet.Cells[currRow, 0].Value));
         if (string.Compare(CellRef, "", false)!=0)
         {
            var TemporaryRow = new bomRow();
            TemporaryRow.m_Name = CellRef;
            TemporaryRow.m_Row = currRow;
            this.m_colHeadersDefinedPos.Add(TemporaryRow, CellRef);
            if (!result)
               result = true;
         }

         currRow = checked((short)unchecked(currRow + 1));
      }
      return result;
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
      return false;
   }
}

/// <summary>
/// The footer starts in the row after endtable only if its column A is not empty, and it runs down
/// to the last row before the first empty column A cell. For example, endtable in row 20 with
/// A22-A24 filled and A25 empty gives footer rows 21-23. With no footer, m_lastFooterRow keeps its
/// earlier value.
/// </summary>
private void GetTemplateFooterPos ()
{
    //Get the footer range from the template
    //The first item in the footer is the Total Level cell (row r) and then the following rows in the footer (not empty row).
   this.m_firstFooterRow = -1;
   short fstCol;
   short currLine = checked((short)(this.m_lastTableRow + 1));
   var CurrCell = Strings.Trim(Conversions.ToString(this.m_DesignSheet.Cells[currLine, 0].Value));
    if (string.Compare(CurrCell, "", false)!=0)
   {
      this.m_firstFooterRow = currLine;
      fstCol = currLine;
   }
   else
    {
        return;
    }
   while (string.Compare(Strings.LCase(CurrCell), "", false)!=0)
   {
      fstCol = checked((short)(fstCol + 1));
      CurrCell = Strings.Trim(Conversions.ToString(this.m_DesignSheet.Cells[fstCol, 0].Value));
   }
   this.m_lastFooterRow = checked(fstCol - 1);
}

/// <summary>
/// Removes the design rows from the master copy, from the row after the table marker down to the
/// footer end, or the endtable row, or the last group block row, whichever is lowest. For example,
/// m_firstTableRow 5 and lastFooterLine 23 delete 18 rows starting at row 6, so rows 6-23 go. The
/// column A markers are then cleared.
/// </summary>
private void CleanMasterSheet ()
{
   short lastFooterLine ;
   if (this.m_firstFooterRow == -1)
      lastFooterLine = this.m_lastTableRow;
   else
   {
      lastFooterLine = checked((short)this.m_lastFooterRow);
   }
   if (this.m_lastHeaderFooterRow > 0 & lastFooterLine < this.m_lastHeaderFooterRow)
      lastFooterLine = checked((short)this.m_lastHeaderFooterRow);
    checked
    { this.m_MasterSheet.Cells.DeleteRows(this.m_firstTableRow + 1, (int)(short)unchecked(lastFooterLine - this.m_firstTableRow)); }
    this.m_MasterSheet.Cells.ClearContents(0, 0, this.m_MasterSheet.Cells.GetLastDataRow(0), 0);
}

/// <summary>
/// Only column A is emptied, so design styles, formulas and values in other columns stay for
/// CopyDefinedStyle and CopyFooter.
/// </summary>
private void CleanDesignSheet ()
{
   //Delete from DesignSheet
   this.m_DesignSheet.Cells.ClearContents(0, 0, this.m_DesignSheet.Cells.GetLastDataRow(0), 0);
}

/// <summary>
/// Appends a copy of sheet 0 (the design sheet once SetDesignSheet has run), names it ".Master" and
/// strips its design rows. OnNewDocSheet later copies every output sheet from this one. xmlDoc is
/// not read.
/// </summary>
public bool CreateMasterSheet (ref DOMDocument60 xmlDoc)
{
   ProjectData.ClearProjectError();
   try 
   {
      short sheetToCopy = 0;
      bool dummy = false;
      m_MasterSheet = CopyTemplateSheet(ref sheetToCopy, ref dummy);

      if (!m_bNonOrderable)
         this.deleteNonOrderable();

      m_MasterSheet.Name = ".Master";
      CleanMasterSheet();
      // Narrows column A after cleaning, since it only holds the marker names.
      m_MasterSheet.Cells.SetColumnWidth(0, 1.31); //column A used only for styles control;
      return true;
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
      return false;
   }
}

/// <summary>
/// Applies a design block (source rows) to a block of written rows (destination rows) on
/// m_ActiveSheet. Group fields under the new header/footer layout are copied as a whole range. All
/// other rows get each column's style, merges and conditional-format areas from the first source
/// row. Line items then get design formulas in their empty cells and values in hidden columns, and
/// totals get merged label cells. Every type gets the design comments. Destination rows are
/// expected to be already written, since formulas are only filled into cells that are still null.
/// </summary>
private void CopyDefinedStyle (int sourceRowStart, int sourceRowStop, int destRowStart, int destRowStop, ref mdlConstants.RowType lineType)
{
    bool isHeaderAndFooterGroupFields = lineType == mdlConstants.RowType.GroupFields & this.SupportNewHeaderFooter;
    short Index;
    string[] sArr;
    Workbook xlTmpWorkbook = new Workbook();
    Worksheet tmpSheet = xlTmpWorkbook.Worksheets[0];
    int rowsCount = checked(sourceRowStop - sourceRowStart + 1);
    Aspose.Cells.Range FRange = m_DesignSheet.Cells.CreateRange(sourceRowStart, rowsCount, false);

    // Number of destination rows, for example 4 for rows 5-8; it sizes the range that receives the
    // copied block.
    int destExclusiveEdgedIndex = checked(destRowStop - destRowStart + 1);

    if (!isHeaderAndFooterGroupFields)
    { 
        int destLine = destRowStart;
        for (short col = 0; col <= m_DesignSheet.Cells.MaxDataColumn; col = checked((short)(col + 1)))
        {
            Style tmpSourceStyle = m_DesignSheet.Cells[sourceRowStart, col].GetStyle();
            // Each column's style is copied into a new workbook style before it is applied, so the
            // destination cells don't share the design cell's style object.
            int sIndex = m_DesignSheet.Workbook.Styles.Add();
            Style copyRowStyle = m_DesignSheet.Workbook.Styles[sIndex];
            copyRowStyle.Copy(tmpSourceStyle);
            
            var iCounter = destRowStart;
            int loopTo = destRowStop;
            for (destLine = iCounter; destLine <= loopTo; destLine = checked(destLine + 1))
            {
                m_ActiveSheet.Cells[destLine, col].SetStyle(copyRowStyle);

                // A merge is only created when the destination cell is not merged yet. The range
                // starts at the current destination row, so each row of the block gets its own
                // merge.
                if (m_DesignSheet.Cells[sourceRowStart, col].IsMerged & !m_ActiveSheet.Cells[destLine, col].IsMerged)
                {
                    Range range1 = m_DesignSheet.Cells[sourceRowStart, col].GetMergedRange();
                    Range range2 = m_ActiveSheet.Cells.CreateRange(destLine, range1.FirstColumn, range1.RowCount, range1.ColumnCount);
                    range2.Merge();
                }
            }

            // Conditional formats are extended, not copied again: the clone made by
            // CopyConditionalFormating gains an area over this column of the destination rows.
            FormatConditionCollection fcc = m_DesignSheet.Cells[sourceRowStart, col].GetFormatConditions();
            if (fcc != null)
            {
                FormatConditionCollection clonedFCC = conditionsMap[fcc];
                // When the clone already holds 1000 areas, a new collection is started with the
                // clone's first area and copies of every condition and its style. It replaces the
                // map entry, so later areas go to the new collection.
                if (clonedFCC.RangeCount == 1000)
                {
                    CellArea area = new CellArea();
                    area = clonedFCC.GetCellArea(0);
                    clonedFCC = m_ActiveSheet.ConditionalFormattings[m_ActiveSheet.ConditionalFormattings.Add()];
                    clonedFCC.AddArea(area);
                    conditionsMap[fcc] = clonedFCC;
                    int cCounter = fcc.Count - 1;
                    for (int c = 0; c <= cCounter; c++)
                    {
                        FormatCondition cond = fcc[c];
                        if (cond != null)
                        {
                            FormatCondition condCopy = clonedFCC[clonedFCC.AddCondition(cond.Type, cond.Operator, cond.Formula1, cond.Formula2)];
                            var conditionStyleIndex = m_ActiveSheet.Workbook.Styles.Add();
                            Style condStyle = m_ActiveSheet.Workbook.Styles[conditionStyleIndex];
                            condStyle.Copy(cond.Style);
                            condCopy.Style = condStyle;
                        }
                    }
                }
                CellArea clearRowArea = new CellArea();
                clearRowArea.StartRow = destRowStart;
                clearRowArea.EndRow = destRowStop;
                clearRowArea.StartColumn = col;
                clearRowArea.EndColumn = col;
                // No area is added when the block starts at row 0 or is empty, for example when
                // m_nextRowNum - 1 is below m_startDesignRow.
                if (destRowStart > 0 && destRowStart <= destRowStop)
                    clonedFCC.AddArea(clearRowArea);
            }
        }

        //Use this for design changes in rows height/autofit.
        bool hidden = this.m_DesignSheet.Cells.Rows[sourceRowStart].IsHidden;
        // Autofit can shrink a row, so the height is raised back to the design row's height when
        // needed; rows are never made lower than the design.
        for (destLine = destRowStart; destLine <= destRowStop; destLine = checked(destLine + 1))
        {
            m_ActiveSheet.AutoFitRow(destLine);
            if (m_DesignSheet.Cells.Rows[sourceRowStart].Height > m_ActiveSheet.Cells.Rows[destLine].Height)
                m_ActiveSheet.Cells.Rows[destLine].Height = m_DesignSheet.Cells.Rows[sourceRowStart].Height;

            if (hidden)
                this.m_ActiveSheet.Cells.Rows[destLine].IsHidden = true;
        }

        // Indents are applied after the styles above, because SetStyle on those cells would
        // replace their indent level.
        this.SetIndent();
    }

    if (isHeaderAndFooterGroupFields)
    {
        try
        {
            // The destination range has one row per destination row and spans the design's data
            // columns; a failed copy is swallowed and the height pass below still runs.
            Range destRange = m_ActiveSheet.Cells.CreateRange(destRowStart, 0, destExclusiveEdgedIndex, checked(m_DesignSheet.Cells.MaxDataColumn + 1));
            destRange.Copy(FRange);
        }
        catch (Exception e)
        {
            ProjectData.SetProjectError(e);
            Exception ex = e;
            ProjectData.ClearProjectError();
        }

        for (int i = destRowStart; i <= destRowStop; i = checked(i + 1))
        {
            this.m_ActiveSheet.AutoFitRow(i);
            if (this.m_DesignSheet.Cells.Rows[sourceRowStart].Height > this.m_ActiveSheet.Cells.Rows[i].Height)
                this.m_ActiveSheet.Cells.Rows[i].Height = this.m_DesignSheet.Cells.Rows[sourceRowStart].Height;

            // The hidden state is read row by row from the source offset, so in this path the
            // source block must be at least as tall as the destination block.
            if (this.m_DesignSheet.Cells.Rows[checked(i - destRowStart + sourceRowStart)].IsHidden)
                this.m_ActiveSheet.Cells.Rows[i].IsHidden = true;
        }
    }

    // Design formulas are placed only in destination cells that PrintRow left empty. Setting the
    // R1C1 formula, then the A1 formula, then copying the design cell makes relative references
    // follow the destination row.
    if (lineType == mdlConstants.RowType.LineItem)
    {
        int maxCol = m_DesignSheet.Cells.MaxDataColumn;
        for (int formulaCol = 0; formulaCol <= maxCol; formulaCol = checked(formulaCol + 1))
        {
            if (m_DesignSheet.Cells[sourceRowStart, formulaCol].IsFormula)
            {
                for (int formulaRow = destRowStart; formulaRow <= destRowStop; formulaRow = checked(formulaRow + 1))
                {
                    if (m_ActiveSheet.Cells[formulaRow, formulaCol].Type == CellValueType.IsNull)
                    {
                        Cell formulaCell = m_ActiveSheet.Cells[formulaRow, formulaCol];
                        formulaCell.R1C1Formula = m_DesignSheet.Cells[sourceRowStart, formulaCol].R1C1Formula;
                        formulaCell.Formula = m_DesignSheet.Cells[sourceRowStart, formulaCol].Formula;
                        // This Copy then copies the design cell into the same empty destination
                        // cell.
                        m_ActiveSheet.Cells[formulaRow, formulaCol].Copy(m_DesignSheet.Cells[sourceRowStart, formulaCol]);
                    }
                    //Replace the formula parameter alias
                    if (!string.IsNullOrEmpty(m_FormulaAliasParam))
                        if (m_ActiveSheet.Cells[formulaRow, formulaCol].R1C1Formula.ToUpper().Contains("dxformulaParam".ToUpper()))
                            m_ActiveSheet.Cells[formulaRow, formulaCol].R1C1Formula = m_ActiveSheet.Cells[formulaRow, formulaCol].R1C1Formula.Replace("dxformulaParam".ToUpper(), m_FormulaAliasParam);
                }
            }

            //Copy values of hidden columns
            for (int formulaRow = destRowStart; formulaRow <= destRowStop; formulaRow = checked(formulaRow + 1))
                if (m_DesignSheet.Cells.Columns[formulaCol].IsHidden & m_ActiveSheet.Cells[formulaRow, formulaCol].Value == null & m_DesignSheet.Cells[sourceRowStart, formulaCol].Value != null)
                    m_ActiveSheet.Cells[formulaRow, formulaCol].Copy(m_DesignSheet.Cells[sourceRowStart, formulaCol]);
        }
        // Rows whose cells are still queued in m_FileRows are set to a fixed height after the
        // formula pass.
        SetFilesRowHeight(m_ActiveSheet.Cells);
    }

    if (lineType == mdlConstants.RowType.Total)
    {
        // The array holds the first and last rows of the block. Each merge spans one row from column 2
        // up to just before FirstTotalCol, which is why FirstTotalCol must be at least 3.
        sArr = new string[2];
        // The rows pass through strings and back through Conversion.Val. For a one-row total in
        // row 12 with FirstTotalCol 6, row 12 is merged twice over columns 2-5, a count of 4.
        sArr[0] = destRowStart.ToString();
        sArr[1] = destRowStop.ToString();
        short upper = checked((short)Information.UBound(sArr, 1));
        for (Index = checked((short)Information.LBound(sArr, 1)); Index <= upper; Index = checked((short)unchecked(Index + 1)))
            this.m_ActiveSheet.Cells.Merge(checked((int)Math.Round(Conversion.Val(sArr[Index]))), 2, 1, checked(this.FirstTotalCol - 2));
    }

    //Set all comments in defined rows to new rows
    int i2 = destRowStart;
    int loopTo1 = destRowStop;
    for (int iDestRow = i2; iDestRow <= loopTo1; iDestRow = checked(iDestRow + 1))
    {
        int iCol;
        int loopTo2 = this.m_ActiveSheet.Cells.MaxColumn;
        for (iCol = 0; iCol <= loopTo2; iCol = checked(iCol + 1))
        {
                    // The design comment is read at the source row that matches this destination
                    // row, wrapping within the source block, so a one-row design applies to every
                    // row.
                    Comment comment = this.m_DesignSheet.Comments[checked(sourceRowStart + (iDestRow - destRowStart) % rowsCount), iCol];
            if (comment != null)
            {
                        // Removes any active-sheet comment at the source-offset position without
                        // wrapping; for source row 10 and destination rows 20-22 it removes rows
                        // 10, 11 and 12.
                        this.m_ActiveSheet.Comments.RemoveAt(checked(iDestRow - destRowStart + sourceRowStart), iCol);
                this.m_ActiveSheet.Comments[this.m_ActiveSheet.Comments.Add(iDestRow, iCol)].HtmlNote = comment.HtmlNote;
                this.m_ActiveSheet.Comments[this.m_ActiveSheet.Comments.Add(iDestRow, iCol)].AutoSize = true;
            }
        }
    }
}

//Resize rows that contain embedded files
private void SetFilesRowHeight (Aspose.Cells.Cells cells)
{
   if (this.m_FileRows != null)
   {
      foreach (Cell row in this.m_FileRows)
      {
         cells.SetRowHeight(row.Row, 55.5);
         m_FileRows.Remove(1);
      }
   }
}

/// <summary>
/// Works through the queue in insertion order. For each item it finds the cell on the last
/// worksheet from the late-bound GetRow/GetCol values, applies the indent (which InsertIndent may
/// clamp), and writes the clamped value back before removing the item.
/// </summary>
private void SetIndent ()
{
   short indent;
    
   while (m_colIndent.Count > 0)
   {

      Cell iCell = m_ActiveWorkbook.Worksheets[checked(m_ActiveWorkbook.Worksheets.Count - 1)].Cells[Conversions.ToInteger(NewLateBinding.LateGet(m_colIndent[1], null, "GetRow", new object[0], null, null, null)), Conversions.ToInteger(NewLateBinding.LateGet(m_colIndent[1], null, "GetCol", new object[0], null, null, null))];
      object indentItem = m_colIndent[1];
      indent = Conversions.ToShort(NewLateBinding.LateGet(indentItem, null, "GetIndent", new object[0], null, null, null));
      InsertIndent(ref iCell, ref indent);
      NewLateBinding.LateSetComplex(indentItem, null, "GetIndent", new object[]{indent}, null, null, true, true);
      m_colIndent.Remove(1);
   }
}

    /// <summary>
    /// Builds a "first:last" text key; for example, rows 21 and 23 give "21:23".
    /// </summary>
    private string GetRowKey(ref int firstRow, ref int lastRow)
    {
        return Conversions.ToString(firstRow) + ":" + Conversions.ToString(lastRow);
    }

    /// <summary>
    /// The order matters: the design sheet is snapshotted while its column A names still exist,
    /// then those names are cleared, and only then is the master sheet copied, so
    /// CopyConditionalFormating can still read names from the snapshot. Any exception returns
    /// false.
    /// </summary>
    public bool PrepDocBeforeDataInsertion(ref DOMDocument60 xmlDoc)
    {
        ProjectData.ClearProjectError();
        try
        {
            CopyOrgDesignSheet();
            CleanDesignSheet();
            if (!CreateMasterSheet(ref xmlDoc))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        catch (Exception e)
        {
            ProjectData.SetProjectError(e);
            ProjectData.ClearProjectError();
            return false;
        }
    }

    /// <summary>
    /// Reads header positions, then the table design rows (only if headers succeeded), then the
    /// footer range. The footer search always runs and starts from m_lastTableRow, which only
    /// GetTemplateDefinedStyles sets.
    /// </summary>
    public bool GetTemplateStyles (ref bool hasProjTotal, ref string projTotalTag, ref bool HasTableDesign)
{
   //Create Columns collection with defined styles collection & Total collection
   var xlSuccess = this.GetTemplateHeadersPos();
   if (xlSuccess)
      xlSuccess = this.GetTemplateDefinedStyles(ref hasProjTotal, ref projTotalTag, ref HasTableDesign);
   this.GetTemplateFooterPos();
   return xlSuccess;
}

/// <summary>
/// Chooses the design row by key and writes the data at the cursor. Totals use the total
/// collection. Headers and footers use the row collection under the new layout, or the group-fields
/// collection otherwise. All other rows use the row collection. An unknown key makes the Collection
/// indexer throw, so it returns false and the cursor does not move.
/// </summary>
public bool PrintDataRow (ref elterixReport.DataCell[] data, ref string key, [Optional] [DefaultParameterValue((short)0)] ref short indent, [Optional] [DefaultParameterValue(false)] ref bool isTotal, [Optional] [DefaultParameterValue(false)] ref bool IsHeaderOrFooter)
{
   ProjectData.ClearProjectError();
   try 
   {
      bomRow DesignRow;
      if (isTotal)
         DesignRow =(bomRow)this.m_colTotalDefinedStyles[key];
      else if (IsHeaderOrFooter)
         if (SupportNewHeaderFooter)
         DesignRow = (bomRow)this.m_colRowDefinedStyles[key];
         else
         DesignRow = (bomRow)this.m_colGroupFieldsDefinedPos[key];
        else
           DesignRow = (bomRow)this.m_colRowDefinedStyles[key];

      this.PrintRow(ref data, ref DesignRow, ref indent);
      // The cursor moves past the whole block height for a header/footer under the new layout
      // (rows 11-13 give 3) and by 1 otherwise. IIf evaluates both branches before choosing.
      this.m_nextRowNum = Conversions.ToInteger(Operators.AddObject(this.m_nextRowNum, Interaction.IIf(SupportNewHeaderFooter & IsHeaderOrFooter, checked((short)unchecked(DesignRow.m_EndRow - DesignRow.m_Row) + 1), 1)));
      return true;
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
      return false;
   }
}

/// <summary>
/// Clears non-formula cells in columns 1 through m_LastCol of a design row, so design formulas
/// survive. Column A keeps its name until CleanDesignSheet runs.
/// </summary>
private void CleanDesignRows (ref short row)
{
        //Delete from designsheet all rows that will be created from master sheet - the shopping list. But dont delete formulas.
        for (short i = 1; i <= m_LastCol; i = checked((short)unchecked(i + 1)))
        {
            if (m_DesignSheet.Cells[row, i].IsFormula == false)
            {
                    m_DesignSheet.Cells.ClearContents(row, i, row, i);
            }
        }
}

    /// <summary>
    /// Returns null when the icon can't be extracted, for example when the file does not exist.
    /// </summary>
    public System.Drawing.Icon IconFromFilePath(string filePath) {
        System.Drawing.Icon result = null;
        try {
            result = System.Drawing.Icon.ExtractAssociatedIcon( filePath);
        }
        catch (Exception e) {
            ProjectData.SetProjectError(e);
            ProjectData.ClearProjectError();
        }
        return result;
    }

    /// <summary>
    /// Reads an icon image from the assembly's manifest resource and the whole file at path, then
    /// adds an OLE object showing that icon and carrying the file's bytes. It returns the new
    /// object's index, or 0 when anything fails, such as a resource name that is not found.
    /// </summary>
    public int SetEmbededFile(string iconPathName, string path, Aspose.Cells.Worksheet sheet, int upperLeftBound,
            int upperToBound, int w, int h)
    {
        ProjectData.ClearProjectError();
        int result = 0;
        try {
            System.IO.Stream resourceStream = this.GetType().Assembly.GetManifestResourceStream(iconPathName);

                // The buffer is exactly Length bytes long; the checked cast throws for streams
                // over 2 GB.
                byte[] image1 = new byte[checked((int)unchecked(resourceStream.Length - 1L) + 1)];
            resourceStream.Read(image1, 0, image1.Length);
            resourceStream.Close();

            var fs = File.OpenRead(path);
            var buffer = new byte[checked((int)unchecked(fs.Length - 1L) + 1)];
            fs.Read(buffer, 0, buffer.Length);
            fs.Close();
            var idx = 0;

            idx = sheet.OleObjects.Add(upperLeftBound, upperToBound, w, h, image1);
            sheet.OleObjects[idx].FileType = Aspose.Cells.Drawing.OleFileType.File;
            sheet.OleObjects[idx].ObjectData = buffer;
            sheet.OleObjects[idx].SourceFullName = path;
            result = idx;
        }
        catch (Exception e) {
            ProjectData.SetProjectError(e);
            string sError = Conversions.ToString(Information.Err().LastDllError);
            ProjectData.ClearProjectError();
        }
        return result;
    }

/// <summary>
/// Flushes the previous block's styles first through SetRowStyle, then writes each data cell at row
/// m_nextRowNum. Cells whose data trims to empty are skipped, except for their merge. Only the
/// first cell takes the row indent, which is queued until SetIndent runs. Lookup lists, read-only
/// rules and comments are attached to the cell after its value is written.
/// </summary>
private void PrintRow (ref elterixReport.DataCell[] data, ref bomRow DesignRow, ref short indent)
{
   SetRowStyle(ref DesignRow); //Check if style change from last line: row style is in the current row

   //iterate the  line designed row cells
   bomIndent cellIndent = new bomIndent();

        for (short i = checked((short)Information.LBound(data, 1)); i <= checked((short)Information.UBound(data, 1)); i = checked((short)unchecked(i + 1)))
    {
        // True when the cell has text other than whitespace.
        bool noThepty = (Strings.Trim(data[i].data) != "");
        if (noThepty)
        {
            Workbook SheetsInNewWorkbook = m_ActiveWorkbook;
            Cell targetCell;

            if (Operators.CompareString(data[i].Reference, "", false) != 0)
            {
                // References are resolved on the last worksheet, the sheet OnNewDocSheet copied.
                // Once the reference is set the data is blanked, so a blank value is written to
                // this cell below.
                targetCell = SheetsInNewWorkbook.Worksheets[SheetsInNewWorkbook.Worksheets.Count - 1].Cells[this.m_nextRowNum, data[i].col];
                object tmp2Arg = data[i].Reference;
                this.SetReferenceCell(ref targetCell, ref tmp2Arg);
                data[i].Reference = Conversions.ToString(tmp2Arg);
                data[i].data = "";
            }

            if (data[i].IsFormula)
            {
                m_ActiveSheet.Cells[m_nextRowNum, data[i].col].Formula = data[i].data;
            }
            else
            {
                Style style = m_ActiveSheet.Cells[m_nextRowNum, data[i].col].GetStyle();
                //   xlNumberAsText = 49
                style.Number = 49;
                m_ActiveSheet.Cells[m_nextRowNum, data[i].col].SetStyle(style);

                object cellValue;
                // Numeric text becomes a double unless the cell is marked as Text, so "0012" is
                // stored as 12 even though the cell's format was just set to text.
                if (Versioned.IsNumeric(data[i].data) & !(data[i].dFormat == elterixReport.eFormatType.Text))
                    cellValue = Conversions.ToDouble(data[i].data);
                else
                    cellValue = Strings.Trim(data[i].data);

                if (data[i].IsFile)
                {
                    bool embedFlag = false;
                    this.SetEmbededFile(ref data[i], ref embedFlag);
                }
                else
                    m_ActiveSheet.Cells[m_nextRowNum, data[i].col].PutValue(RuntimeHelpers.GetObjectValue(cellValue));
            }

            // Only the first data cell takes the indent, and only when indent is above 0; the same
            // bomIndent object is queued once per row.
            if (i == Information.LBound(data, 1) & indent > 0)
            {
                cellIndent.SetIndent(ref m_nextRowNum, ref data[i].col, ref indent);
                m_colIndent.Add(cellIndent);
            }

            if (data[i].IsLookup)
            {
                Worksheet lookupSheet = SheetsInNewWorkbook.Worksheets[SheetsInNewWorkbook.Worksheets.Count - 1];
                targetCell = lookupSheet.Cells[m_nextRowNum, data[i].col];
                this.SetLookupCell(lookupSheet, ref targetCell, ref data[i].LookupValues);
            }

            if (data[i].IsReadOnly)
            {
                string t1 = "";
                // The two messages differ only in where the user is told to change the discount,
                // chosen by IsEditor.
                string t2 = "Non discountable";
                string t3 = Conversions.ToString(Interaction.IIf(m_IsEditor, "Read only cell - To change the product discount go to the Specific Discounts or Project Discount column.", "Read only cell - To change the product discount go to the Discounts sheet."));
                targetCell = m_ActiveSheet.Cells[m_nextRowNum, data[i].col];
                this.SetReadOnlyCell(m_ActiveSheet, ref targetCell, ref t1, ref t2, ref t3);
            }

            //Set comment if exist
            if (!string.IsNullOrEmpty(data[i].Comment))
            {

                // The comment is placed by the cell's A1 name, such as "D9".
                var idx = m_ActiveSheet.Comments.Add(m_ActiveSheet.Cells[m_nextRowNum, data[i].col].Name);
                var comment = m_ActiveSheet.Comments[idx];
                comment.Note = data[i].Comment;
                comment.AutoSize = true;
            }

            SheetsInNewWorkbook = null;
        }

        // The merge runs even for skipped blank cells and spans MergedCells columns from this
        // cell's column on the current row.
        bool isMergedAdded = data[i].MergedCells != 0;
        if (isMergedAdded)
        {
            m_ActiveSheet.Cells.Merge(m_nextRowNum, data[i].col, 1, data[i].MergedCells);
        }
    }
   m_lastDesignRow = DesignRow;
}

/// <summary>
/// Replaces any validation on the one cell with an in-cell drop-down list that rejects other
/// values. An empty LookupValues gives the list Yes and No; otherwise commas become the locale
/// separator, so "A,B,C" with ";" becomes "A;B;C".
/// </summary>
private void SetLookupCell (Worksheet ws, ref Cell rCell, ref string LookupValues)
{
   //Delete Validation if exists
   ws.Validations.RemoveACell(rCell.Row, rCell.Column);
   // Adds a new validation area.
   int index1 = ws.Validations.Add();
   Validation valid = ws.Validations[index1];
    CellArea ca;
    ca.StartRow = rCell.Row;
   ca.EndRow = rCell.Row;
   ca.StartColumn = rCell.Column;
   ca.EndColumn = rCell.Column;
   // Adds the cell range or area of the cells of the top left 
   //one and area cell to create the validation area.
   valid.AreaList.Add(ca);

      //Set validation list values. The optional value for merged cells except country combobox is Yes/No
    if (string.Compare(Strings.Trim(LookupValues), "", false) == 0)
    {
            valid.Type = Aspose.Cells.ValidationType.List;
            valid.AlertStyle = Aspose.Cells.ValidationAlertType.Stop;
            valid.Operator = Aspose.Cells.OperatorType.None;
            valid.Formula1 = "Yes" + m_ListSeparator + "No";
            valid.ErrorMessage = "The optional values are: 'Yes' or 'No'.";
    }
    else
    {
            valid.Type = Aspose.Cells.ValidationType.List;
            valid.AlertStyle = Aspose.Cells.ValidationAlertType.Stop;
            valid.Operator = Aspose.Cells.OperatorType.None;
            valid.Formula1 = Strings.Replace(LookupValues, ",", m_ListSeparator, 1, -1, CompareMethod.Binary);
            valid.ErrorMessage = "The optional values are: " + Strings.Replace(LookupValues, ",", m_ListSeparator, 1, -1, CompareMethod.Binary) + ".";
    }
            valid.IgnoreBlank = true;
            valid.InCellDropDown = true;
            valid.InputTitle = "";
            valid.ErrorTitle = "Optional Values";
            valid.InputMessage = "";
    // Display Input message when cell is selected.
            valid.ShowInput = false;
    //Displays error when invalid data has been entered in the cell.
            valid.ShowError = true;
}

/// <summary>
/// Asks the Windows locale API for the list separator of locale 0 into a 255-space buffer and keeps
/// its first character. Since the buffer starts non-empty, "," is used only when the call returns
/// an empty string.
/// </summary>
private string GetLocaleListSeparator ()
{
    string sRet;
	sRet = Strings.Space(255);
	
   mdlRegistry.GetLocaleInfo(0, 12, ref sRet, Strings.Len(sRet)); // LOCALE_SLIST
   if (Strings.Len(sRet) > 0)
		 sRet = Strings.Left(sRet, 1);
    else
	      sRet = ",";
   return sRet;
}

/// <summary>
/// Opens a block on the first row of a sheet. When the design name changes, the previous block is
/// styled over rows m_startDesignRow through m_nextRowNum - 1 and a new block starts at the cursor.
/// For example, line items in rows 8-9 followed by a total in row 10 are styled as rows 8-9 when
/// the total is printed. PrintRow then stores DesignRow as the last design row.
/// </summary>
public void SetRowStyle (ref bomRow DesignRow)
{
   if (this.m_lastDesignRow == null)
   {
      this.m_startDesignRow = this.m_nextRowNum;
      this.m_lastDesignRow = DesignRow;
   }
   else
   {
      if (string.Compare(this.m_lastDesignRow.m_Name, DesignRow.m_Name, false) != 0)
      {
         this.CopyLastDefinedStyle();
         this.m_startDesignRow = this.m_nextRowNum;
      }
   }
}

/// <summary>
/// Returns false when MSXML reports a parse failure or throws.
/// </summary>
private bool loadXML (ref DOMDocument60 doc, ref string XML)
{
   ProjectData.ClearProjectError();
   try 
   {
      if (!doc.loadXML(XML))
      {
         return false;
      }
      else
      {
         return true;
      }
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
      return false;
   }
}

/// <summary>
/// Clamps so the cell's current level plus the indent does not pass 15, then sets the level to the
/// clamped indent itself. For example, current level 3 and indent 14 give 17, so the level becomes
/// 12. The clamped value is passed back through ref.
/// </summary>
private void InsertIndent (ref Cell iCell, ref short indent)
{
   var tmp = checked(iCell.GetStyle().IndentLevel + indent);
   if (tmp > 15)
      indent = checked((short)(15 - iCell.GetStyle().IndentLevel));

   var style = iCell.GetStyle();
   style.IndentLevel = indent;
   iCell.SetStyle(style);
}

/// <summary>
/// Writes the header value into column C of the named header row on the master sheet, so every
/// output sheet copied afterwards shows it; unknown names return false.
/// </summary>
public bool PrintHeader(ref elterixReport.HeaderCell hData)
{
    ProjectData.ClearProjectError();
        try
        {
            //the header line for printing
            if (!this.m_colHeadersDefinedPos.Contains(hData.Name))
                return false;

            bomRow TemporaryHeader = (bomRow)this.m_colHeadersDefinedPos[hData.Name];
            //Print the data
            this.m_MasterSheet.Cells[TemporaryHeader.m_Row, 2].PutValue(hData.data);
            return true;
        }
        catch (Exception e)
        {
            ProjectData.SetProjectError(e);
            ProjectData.ClearProjectError();
            return false;
        }
}

/// <summary>
/// Writes header values to the active sheet instead of the master. Location descriptions go to row
/// 1 in the column left of TotalCol. A country code adds the flag image from the application's icon
/// folder, if the file exists. Any other header goes to column C of its row.
/// </summary>
public bool PrintDrawingHeader(ref elterixReport.HeaderCell hData)
{
    ProjectData.ClearProjectError();
    try
    {
        //the header line for printing
        if (!this.m_colHeadersDefinedPos.Contains(hData.Name))
            return false;
        Cell cell;
        bomRow TemporaryHeader = (bomRow)m_colHeadersDefinedPos[hData.Name];
        int upperLeftRow = 1;
        cell = m_ActiveSheet.Cells[upperLeftRow, GetTotalCol() - 1];
        if (IsAttributeLocationDesc(ref hData.Name))
        {
            cell.PutValue(hData.data);
        }
        else if (IsAttributeCountryCode(ref hData.Name))
        {
            string tmp = galtaTia.My.MyProject.Application.Info.DirectoryPath + "\\" + FILE_PATH_COUNTRY_ICONS + hData.data.ToLower() + FILE_EXTESNSION_COUNTRY_FLAG;
            if(System.IO.File.Exists(tmp)){
                if (cell.IsMerged)
                {
                    // For a merged range starting at row 1 with 3 rows, the picture goes to row 3
                    // - 1 = 2.
                    upperLeftRow = checked((cell.GetMergedRange().RowCount) - cell.GetMergedRange().FirstRow);
                }
                m_ActiveSheet.Pictures.Add(upperLeftRow, GetTotalCol() - 1, tmp);
            }
        }
        else
            m_ActiveSheet.Cells[TemporaryHeader.m_Row, 2].PutValue(hData.data);
        return true;
    }
    catch (Exception e)
    {
        ProjectData.SetProjectError(e);
        ProjectData.ClearProjectError();
        return false;
    }
}

public bool IsAttributeLocationDesc(ref string attrName)
{
   if (string.IsNullOrEmpty(attrName))
      return false;
   else
   {
      if (attrName.Equals("LocationInstallDesc") | attrName.Equals("LocationBillingDesc") | attrName.Equals("LocationShippingDesc") | attrName.Equals("LocationSoldDesc"))
         return true;
      else
      {
         return false;
      }
   }
}
public bool IsAttributeCountryCode(ref string attrName)
{
    if (string.IsNullOrEmpty(attrName))
        return false;
    else
    {
        if (attrName.Equals("InstallCountryCode"))
            return true;
        else
        {
            return false;
        }
    }
}

/// <summary>
/// Leaves one empty row after the data, then copies all the design footer rows there, with their
/// content and formats. For footer rows 21-23 and cursor 40, the cursor becomes 41 and rows 41-43
/// are filled. The cursor is not moved past the footer.
/// </summary>
public bool CopyFooter ()
{
    if (this.m_firstFooterRow == -1)
      return true;
    string lastRowKey;
        // Get MasterSheet Footer range (with + 1 for the gap)
        string firstRowKey = GetRowKey(ref this.m_firstFooterRow, ref this.m_lastFooterRow);
        short footerRowsCount = checked((short)(m_lastFooterRow - m_firstFooterRow));
        m_nextRowNum = checked(m_nextRowNum + 1); //Set one row empty
        int lastFooterRow = checked(m_nextRowNum + footerRowsCount);
        lastRowKey = GetRowKey(ref m_nextRowNum, ref lastFooterRow);
    m_ActiveSheet.Cells.CopyRows(m_DesignSheet.Cells, m_firstFooterRow, m_nextRowNum,checked(footerRowsCount + 1));


    return true;
}

/// <summary>
/// Joins the master sheet cell names of two rows in one column, for example "F9:F20".
/// </summary>
private string GetTotalRange (ref int startRow, ref int lastRow, ref short colNum)
{
   return Strings.Trim(this.m_MasterSheet.Cells[startRow, colNum].Name) + ":" + Strings.Trim(this.m_MasterSheet.Cells[lastRow, colNum].Name);
}

/// <summary>
/// Sums SummingCol over rows whose HiddenCol equals totalLevel, for example
/// =SUMIF(H9:H20,"=2",F9:F20).
/// </summary>
public string GetSubTotalFormula (ref int startRow, ref int lastRow, ref string totalLevel, ref short SummingCol, ref short HiddenCol)
{
   return Strings.Trim("=SUMIF(" + this.GetTotalRange(ref startRow, ref lastRow, ref HiddenCol) + ",\"=" + totalLevel + "\"," + this.GetTotalRange(ref startRow, ref lastRow, ref SummingCol) + ")");
}

/// <summary>
/// Gives 0 instead of a division error when the divisor cell is 0, for example
/// =IF(G30=0,0,F30/G30).
/// </summary>
public string GetSubTotalFormulaPrecentage (ref int totalRow, ref short SummingCol, ref short DivCol)
{
   return Strings.Trim("=IF(" + Strings.Trim(this.m_MasterSheet.Cells[totalRow, DivCol].Name) + "=0,0," + Strings.Trim(this.m_MasterSheet.Cells[totalRow, SummingCol].Name) + "/" + Strings.Trim(this.m_MasterSheet.Cells[totalRow, DivCol].Name) + ")");
}

/// <summary>
/// The order matters: the open block is styled and the footer copied onto the current sheet before
/// a new sheet replaces m_ActiveSheet.
/// </summary>
public void OnSheetBraek ()
{
    SheetBreakUsed = true;

   CopyLastDefinedStyle();
   CopyFooter();
   OnNewDocSheet();
}

public void OnPageBraek(){
      // Adds a page break at the cursor row, spanning columns 0-1000.
      m_ActiveSheet.HorizontalPageBreaks.Add(this.m_nextRowNum, 0, 1000);
}

/// <summary>
/// Removes only the first sheet whose name matches exactly, with case counted.
/// </summary>
public void DeleteWorksheet(ref string WorksheetName)
{
   for (short INDX = 0; INDX < m_ActiveWorkbook.Worksheets.Count; INDX = checked((short)(INDX + 1)))
   {
      if (string.Compare(m_ActiveWorkbook.Worksheets[INDX].Name, WorksheetName, false) == 0)
      {
         m_ActiveWorkbook.Worksheets.RemoveAt(INDX);
         break;
      }
   }
}

/// <summary>
/// Appends a copy of the master sheet as the new active sheet and resets the cursor to the row
/// after the table marker. No block is open afterwards.
/// </summary>
public void OnNewDocSheet ()
{
   this.m_lastDesignRow = null;
   this.m_nextRowNum = checked(this.m_firstTableRow + 1);
   short masterIndex = checked((short)m_MasterSheet.Index);
   bool setName = false;
   m_ActiveSheet = CopyTemplateSheet(ref masterIndex, ref setName);
}

public void ProtectWorkbook ()
{

    if (string.Compare(Strings.Trim(this.m_Password), "", false)!=0)
   {
      short count;
      var loopTo = checked((short)m_ActiveWorkbook.Worksheets.Count);
      for (count = 1; count <= loopTo; count = checked((short)unchecked(count + 1)))
               m_ActiveWorkbook.Worksheets[count - 1].Protect(Aspose.Cells.ProtectionType.Windows, this.m_Password, "");
   }
}

/// <summary>
/// Styles the open block up to the row before the cursor; with no open block it does nothing.
/// </summary>
public void CopyLastDefinedStyle ()
{
   if (this.m_lastDesignRow != null)
   {
           mdlConstants.RowType rowType = m_lastDesignRow.GetRowType();
           CopyDefinedStyle(m_lastDesignRow.m_Row, m_lastDesignRow.m_EndRow, m_startDesignRow, checked(m_nextRowNum - 1), ref rowType);
   }
}

/// <summary>
/// Boxes the sheet because CreateSheetNameString sets the name through late binding.
/// </summary>
public void SetActiveSheetName (string strName)
{
   object activeSheet = m_ActiveSheet;
   this.CreateSheetNameString(strName, ref activeSheet);
   m_ActiveSheet = (Worksheet)activeSheet;
}

/// <summary>
/// Compares names in upper case, matching the sheet rule noted in CreateSheetNameString.
/// </summary>
private bool SheetExist (ref string SheetName)
{
   bool functionReturnValue = false;
   functionReturnValue = false;
   short iResI;

   short loopTo = checked((short)m_ActiveWorkbook.Worksheets.Count);
   for (iResI = 1; iResI <= loopTo; iResI = checked((short)unchecked(iResI + 1)))
   {
            if (string.Compare(Strings.UCase(m_ActiveWorkbook.Worksheets[iResI - 1].Name), Strings.UCase(SheetName), false)==0)
         {
            functionReturnValue = true;
            break;
         }
   }

   return functionReturnValue;
}

/// <summary>
/// True when the key exists and its item has a readable Name member; any failure returns false.
/// </summary>
public bool ItemExist (ref Collection col, ref string ItemKey)
{
   ProjectData.ClearProjectError();
   try 
   {
      string itemName = Conversions.ToString(NewLateBinding.LateGet(col[ItemKey], null, "Name", new object[0], null, null, null));
      return true;
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
      return false;
   }
}

/// <summary>
/// Linear scan by the late-bound m_Name of each item, over the Collection's 1-based indexes.
/// </summary>
public bool RowDefined (ref string ItemKey)
{
   ProjectData.ClearProjectError();
   try 
   {
      bool result = false;
      var loopTo = checked((short)this.m_colRowDefinedStyles.Count);
      for (short i = 1; i <= loopTo; i = checked((short)unchecked(i + 1)))
      {
         if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.m_colRowDefinedStyles[i], null, "m_Name", new object[0], null, null, null), ItemKey, false))
         {
            result = true;
            return result;
         }
      }
      return result;
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
      return false;
   }
}

/// <summary>
/// Returns the block's first row, or 0 when the name is not found or the lookup fails.
/// </summary>
public short GetStartOfHeaderFooter (ref string ItemKey)
{
   short result = default;
   ProjectData.ClearProjectError();
   try 
   {

      var loopTo = checked((short)this.m_colRowDefinedStyles.Count);
      for (short i = 1; i <= loopTo; i = checked((short)unchecked(i + 1)))
      {
         if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(this.m_colRowDefinedStyles[i], null, "m_Name", new object[0], null, null, null), ItemKey, false))
         {
            result = Conversions.ToShort(NewLateBinding.LateGet(this.m_colRowDefinedStyles[i], null, "m_Row", new object[0], null, null, null));
            return result;
         }
      }

      return result;
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
      return 0;
   }
}

/// <summary>
/// Replaces characters that can't appear in sheet names. A name over 31 characters keeps its last
/// 27 characters behind "..." (30 characters in all). While the name is taken, a suffix "#2", "#3"
/// and so on is tried, each time after the last characters of the cleaned name shortened by the
/// suffix length. For example, a taken "Plan" is retried as "...an#2".
/// </summary>
private string CreateSheetNameString (string NameStr, ref object xSheet)
{
   short IDX = 1;
   string tmpName;
   string retName;
   string addStr;

   // Workbook sheet names are not case sensitive.
   tmpName = FormateSheetName(ref NameStr);

   if (Strings.Len(tmpName) > this.EXCEL_SHEET_NAME_MAX_LENGTH)
   {
      tmpName = Strings.Right(tmpName, 27);
      retName = "..." + tmpName;
   }
   else
   {
      retName = tmpName;
   }

   while (this.SheetExist(ref retName))
   {
      IDX = checked((short)(IDX + 1));
      addStr = "#" + Conversions.ToString(IDX);
      retName = "..." + Strings.Right(tmpName, checked(Strings.Len(tmpName) - Strings.Len(addStr))) + addStr;
   }

   NewLateBinding.LateSet(xSheet, null, "Name", new object[]{retName}, null, null);

   return retName;
}

/// <summary>
/// Each of \ / ? : [ ] ' * becomes a dot, for example "A/B" becomes "A.B".
/// </summary>
private string FormateSheetName (ref string SheetName)
{
   string strRet = SheetName;

   strRet = Strings.Replace(strRet, "\\", ".", 1, -1, CompareMethod.Binary);
   strRet = Strings.Replace(strRet, "/", ".", 1, -1, CompareMethod.Binary);
   strRet = Strings.Replace(strRet, "?", ".", 1, -1, CompareMethod.Binary);
   strRet = Strings.Replace(strRet, ":", ".", 1, -1, CompareMethod.Binary);
   strRet = Strings.Replace(strRet, "[", ".", 1, -1, CompareMethod.Binary);
   strRet = Strings.Replace(strRet, "]", ".", 1, -1, CompareMethod.Binary);
   strRet = Strings.Replace(strRet, "'", ".", 1, -1, CompareMethod.Binary);
   strRet = Strings.Replace(strRet, "*", ".", 1, -1, CompareMethod.Binary);

   return strRet;
}

/// <summary>
/// Returns the 1-based position of the earliest \ / ? : [ ] or ' at or after start, or 0 when none
/// appears. The value 600 only marks "not found"; '*' is not searched for.
/// </summary>
private short SearchChars (ref short start, ref string str_Renamed)
{
   short start1 = 600;
   if (Strings.InStr(start, str_Renamed, "\\", CompareMethod.Binary) > 0 & Strings.InStr(start, str_Renamed, "\\", CompareMethod.Binary) < start1)
      start1 = checked((short)Strings.InStr(start, str_Renamed, "\\", CompareMethod.Binary));
   if (Strings.InStr(start, str_Renamed, "/", CompareMethod.Binary) > 0 & Strings.InStr(start, str_Renamed, "/", CompareMethod.Binary) < start1)
      start1 = checked((short)Strings.InStr(start, str_Renamed, "/", CompareMethod.Binary));
   if (Strings.InStr(start, str_Renamed, "?", CompareMethod.Binary) > 0 & Strings.InStr(start, str_Renamed, "?", CompareMethod.Binary) < start1)
      start1 = checked((short)Strings.InStr(start, str_Renamed, "?", CompareMethod.Binary));
   if (Strings.InStr(start, str_Renamed, ":", CompareMethod.Binary) > 0 & Strings.InStr(start, str_Renamed, ":", CompareMethod.Binary) < start1)
      start1 = checked((short)Strings.InStr(start, str_Renamed, ":", CompareMethod.Binary));
   if (Strings.InStr(start, str_Renamed, "[", CompareMethod.Binary) > 0 & Strings.InStr(start, str_Renamed, "[", CompareMethod.Binary) < start1)
      start1 = checked((short)Strings.InStr(start, str_Renamed, "[", CompareMethod.Binary));
   if (Strings.InStr(start, str_Renamed, "]", CompareMethod.Binary) > 0 & Strings.InStr(start, str_Renamed, "]", CompareMethod.Binary) < start1)
      start1 = checked((short)Strings.InStr(start, str_Renamed, "]", CompareMethod.Binary));
   if (Strings.InStr(start, str_Renamed, "'", CompareMethod.Binary) > 0 & Strings.InStr(start, str_Renamed, "'", CompareMethod.Binary) < start1)
      start1 = checked((short)Strings.InStr(start, str_Renamed, "'", CompareMethod.Binary));
   if (start1 == 600)
      start1 = 0;

   return start1;
}

/// <summary>
/// Deletes a sheet and the names scoped to it. A Name's SheetIndex is the sheet index plus 1, with
/// 0 meaning the whole workbook. The matching indexes are collected with AddFirst, so the highest
/// is removed first and the lower indexes stay valid. A name that can't be removed has "_" put
/// before its text. After the sheet is removed, names whose text is print_area or print_titles get
/// the same prefix.
/// </summary>
public static void DeleteSheet(ref Worksheet xSheet) 
{
    //Defined Names
    if (xSheet != null)
    {
        Workbook wb = xSheet.Workbook;
        LinkedList<int> routes = new LinkedList<int>();
        int n = 0;
        foreach (Name name in wb.Worksheets.Names)
        {
            if (name.SheetIndex == checked(xSheet.Index + 1))
                routes.AddFirst(n);
            n = checked(n + 1);
        }
        foreach (int tmp in routes)
        {
            try
            {
                if(wb.Worksheets.Names.Count>tmp&&wb.Worksheets.Names[tmp]!=null)
                    wb.Worksheets.Names.RemoveAt(tmp);
            }
            catch (Exception ef)
            {
                ProjectData.SetProjectError(ef);
                try
                {
                    wb.Worksheets.Names[tmp].Text = "_" + wb.Worksheets.Names[tmp].Text;
                }
                catch (Exception e3)
                {
                    ProjectData.SetProjectError(e3);
		            ProjectData.ClearProjectError();
                }
                ProjectData.ClearProjectError();
            }
        }

        //Sheet
        try
        {
            wb.Worksheets.RemoveAt(xSheet.Index);
        }
        catch (Exception e4)
        {
            ProjectData.SetProjectError(e4);
            Exception err = e4;
            ProjectData.ClearProjectError();
        }
        
        //Print Titles
        foreach (Name name in wb.Worksheets.Names)
        {
            if (string.Compare(name.Text.ToLower(), "print_area", false) == 0 | string.Compare(name.Text.ToLower(), "print_titles", false) == 0)
                name.Text = "_" + name.Text;
        }
    }
}


/// <summary>
/// Removes the design and master sheets once all output sheets are copied; the ref arguments pass
/// the fields themselves.
/// </summary>
public void DeleteDesignSheets ()
{
   //Delete Sheets
   DeleteSheet(ref m_DesignSheet);
   DeleteSheet(ref m_MasterSheet);
}

private void OnFinal ()
{
}

/// <summary>
/// Turns an A1 name into an absolute address, so "B12" becomes "$B$12". It returns "" when no digit
/// is found or the name starts with a digit.
/// </summary>
public string ToAddressLocal (string name)
{
   string result = "";

        char[] attr_1 = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '\0' };

        // index of the first digit of the cell address
        var idx = name.IndexOfAny(attr_1);

   if (idx <= 0)
      return result;

    result = "$";
    result += name.Substring(0, idx);
    result += "$";
    result += name.Substring(idx);

    return result;
}

/// <summary>
/// Builds the project total formula. The caller's sSumRange is replaced by the absolute address of
/// the hidden column at the cursor, and its old value is used here. With one page the result is
/// "=$F$40". Otherwise it is =SUM over the old address on the second-last sheet and the summing
/// cell on the last sheet.
/// </summary>
public string GetSavedProjTotal (ref string sSumRange, ref short HiddenCol, ref short SummingCol)
{
   string functionReturnValue;
   string tmpSumRange = sSumRange;
   sSumRange = this.ToAddressLocal(m_ActiveSheet.Cells[m_nextRowNum, HiddenCol].Name);
   string tmpSummingRange = this.ToAddressLocal(m_ActiveSheet.Cells[m_nextRowNum, SummingCol].Name);
   Workbook SheetsInNewWorkbook = m_ActiveWorkbook;

   if (this.ReportPages == 1)
      functionReturnValue = "=" + tmpSummingRange;
   else
   {
      functionReturnValue = "=SUM('" + SheetsInNewWorkbook.Worksheets[SheetsInNewWorkbook.Worksheets.Count - 2].Name + "'!" + tmpSumRange + ", '" + SheetsInNewWorkbook.Worksheets[SheetsInNewWorkbook.Worksheets.Count - 1].Name + "'!" + tmpSummingRange + ")";
   }
   SheetsInNewWorkbook = null;
   return functionReturnValue;
}

/// <summary>
/// Replaces any validation on the one cell with a Custom rule whose formula is the empty text
/// literal. The rule shows errTitle and errMassage when it rejects an entry. The formula argument
/// is not read.
/// </summary>
private void SetReadOnlyCell (Worksheet ws, ref Cell rCell, ref string formula, ref string errTitle, ref string errMassage)
{
    //Delete Validation if exists
    ws.Validations.RemoveACell(rCell.Row, rCell.Column);
    // Adds a new validation area.
    int index1 = ws.Validations.Add();
   // As in SetLookupCell, the cell area built below is added to AreaList.
   Validation valid = ws.Validations[index1];
    CellArea ca;
    ca.StartRow = rCell.Row;
      ca.EndRow = rCell.Row;
      ca.StartColumn = rCell.Column;
      ca.EndColumn = rCell.Column;
      valid.AreaList.Add(ca);

   //Set validation read. empty and  error massage
   valid.Type = Aspose.Cells.ValidationType.Custom;
   valid.AlertStyle = Aspose.Cells.ValidationAlertType.Stop;
   valid.Operator = Aspose.Cells.OperatorType.None;
   valid.Formula1 = "\"\"";
   valid.IgnoreBlank = true;
   valid.InCellDropDown = true;
   valid.InputTitle = "";
   valid.ErrorTitle = errTitle;
   valid.InputMessage = "";
   valid.ErrorMessage = errMassage;
   // Display Input message when cell is selected.
   valid.ShowInput = true;
   //Displays error when invalid data has been entered in the cell.
   valid.ShowError = true;
}

/// <summary>
/// Sets the mapped item's Reference to a Discounts sheet address built from the cell's column
/// letter and its zero-based row; column 3 and row 9 give "=Discounts!D9".
/// </summary>
private void SetReferenceCell (ref Cell rCell, ref object ItemKey){
    object mappedItem = m_ColMap[RuntimeHelpers.GetObjectValue(ItemKey)];
    short column = checked((short)rCell.Column);
    NewLateBinding.LateSetComplex(mappedItem, null, "Reference", new object[] { "=Discounts!" + GetColumnChar(ref column) + Conversions.ToString(rCell.Row) }, null, null, false, true);
}

    /// <summary>
    /// Turns a zero-based column index into at most two letters: 0 gives A, 25 gives Z, 26 gives
    /// AA. For 51: 52 / 26 = 2 with remainder 0, so the remainder becomes 26 and the quotient 1,
    /// giving "AZ". Only indexes up to 701 ("ZZ") map to letters.
    /// </summary>
    internal string GetColumnChar(ref short Index)
    {
        string Char1;
        string Char2 = null;
        int modVal;
        int multVal = checked(Index + 1) / 26;
        modVal = checked(Index + 1) % 26;
        if (modVal == 0)
        {
            modVal = 26;
            multVal = checked(multVal - 1);
        }
        Char1 = Conversions.ToString(Strings.Chr(checked(modVal + 64)));
        if (multVal > 0)
            Char2 = Conversions.ToString(Strings.Chr(checked(multVal + 64)));
        return Char2 + Char1;
    }

/// <summary>
/// Uses only the first character: "A" gives 1, "C" gives 3.
/// </summary>
internal string GetColumnIndex (ref string Char_Renamed)
{
   return Conversions.ToString(checked(Strings.Asc(Char_Renamed) - 64));
}

/// <summary>
/// Builds a &lt;discounts projectDiscount="..."&gt; document from the first sheet. There is one
/// &lt;node&gt; per row, from the row after the editor header row down to the first row whose
/// column B compares equal to "". Each node carries the catalogue number, the discount and the
/// use-project-discount value. Attributes are filled by position, following the order they were
/// added to the template node. On failure it returns false and the result is set to "?".
/// </summary>
private bool SetReturnVal ()
{
   bool functionReturnValue = false;

        DOMDocument60 xmlDoc = new DOMDocument60();
    ProjectData.ClearProjectError();
   try 
   {
            IXMLDOMElement nodeListElem;
            IXMLDOMNode newNode;
            IXMLDOMNode newNodeAttr;
            short startRow = 0;
            short prodCol = 0;
            short dicsCol = 0;
            short prodDisRow = 0;
            short prodDisCol = 0;
            short useCol = 0;
      this.GetEditorProperties(ref startRow, ref prodCol, ref dicsCol, ref prodDisCol, ref prodDisRow, ref useCol);
            short rowCount;
      Worksheet xWS = m_ActiveWorkbook.Worksheets[0];
            nodeListElem = xmlDoc.createElement("discounts");

            newNodeAttr = xmlDoc.createNode(tagDOMNodeType.NODE_ATTRIBUTE, "projectDiscount", "");
            newNodeAttr.nodeValue = xWS.Cells[prodDisRow, prodDisCol].Value;

            nodeListElem.attributes.setNamedItem(newNodeAttr);
            xmlDoc.appendChild(nodeListElem);

            newNode = xmlDoc.createNode(tagDOMNodeType.NODE_ELEMENT, "node", "");
            newNodeAttr = xmlDoc.createNode(tagDOMNodeType.NODE_ATTRIBUTE, "modelCatalogNum", "");

            newNode.attributes.setNamedItem(newNodeAttr);
            newNodeAttr = xmlDoc.createNode(tagDOMNodeType.NODE_ATTRIBUTE, "discount", "");

            newNode.attributes.setNamedItem(newNodeAttr);
            newNodeAttr = xmlDoc.createNode(tagDOMNodeType.NODE_ATTRIBUTE, "useProjectDiscount", "");

            newNode.attributes.setNamedItem(newNodeAttr);
            rowCount = checked((short)(startRow + 1));
            // Late-bound compare treats an empty cell like "", so the loop stops at the first
            // empty column B cell.
            while (Operators.ConditionalCompareObjectNotEqual(xWS.Cells[rowCount, 1].Value, "", false))
            {
                IXMLDOMNode docNode;
                docNode = newNode.cloneNode(true);

                docNode.attributes[0].nodeValue = xWS.Cells[rowCount, prodCol].Value;

                docNode.attributes[1].nodeValue = xWS.Cells[rowCount, dicsCol].Value;

                docNode.attributes[2].nodeValue = xWS.Cells[rowCount, useCol].Value;

                xmlDoc.childNodes[0].appendChild(docNode);

                rowCount = checked((short)(rowCount + 1));
            }
            xWS = null;

            ReturnDiscountsXML = xmlDoc.xml;
            functionReturnValue = true;
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      functionReturnValue = false;
      ReturnDiscountsXML = "?";
      ProjectData.ClearProjectError();
   }
   return functionReturnValue;
}

/// <summary>
/// Stores the XML of a new, empty document; MapperFilePath is not read.
/// </summary>
public bool SetOutputXML (ref string MapperFilePath)
{
   bool functionReturnValue = false;

        DOMDocument60 xmlDoc = new DOMDocument60();
   ProjectData.ClearProjectError();
   try 
   {
      ReturnDiscountsXML = xmlDoc.xml;
      functionReturnValue = true;
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      functionReturnValue = false;
      ReturnDiscountsXML = "?";
      ProjectData.ClearProjectError();
   }
   return functionReturnValue;
}

    /// <summary>
    /// Edits InputXML itself, not a copy. If the first "node" element has a group attribute, it is
    /// replaced by a childless clone, which is passed back as groupElement. Otherwise the first
    /// "nodeList" is replaced by a childless clone. It returns 0, or 1015 when anything throws, for
    /// example when no nodeList exists.
    /// </summary>
    private int InitRootXML(ref DOMDocument60 objRetXML, ref IXMLDOMNode groupElement)
    {
        ProjectData.ClearProjectError();
        try
        {
                objRetXML = InputXML;
                IXMLDOMNode bodyNode = objRetXML.selectSingleNode("//node");
                if (bodyNode != null)
                {
                    var type1 = bodyNode.attributes.getNamedItem("group");
                    if (type1 != null)
                    {
                        groupElement = bodyNode.cloneNode(false);
                        bodyNode.parentNode.replaceChild(groupElement, bodyNode);
                    }
                    else
                    {
                        IXMLDOMNode tmpNode = objRetXML.selectSingleNode("//nodeList").cloneNode(false);
                        objRetXML.selectSingleNode("//nodeList").parentNode.replaceChild(tmpNode, objRetXML.selectSingleNode("//nodeList"));
                    }
                }

                return 0;
        }
        catch (Exception e)
        {
            ProjectData.SetProjectError(e);
            ProjectData.ClearProjectError();
            return 1015;
        }
    }

    /// <summary>
    /// Returns the attribute's typed value as text, or "" when it is absent or reading fails;
    /// DefaultVal is not read.
    /// </summary>
    private string GetNodeAttr (ref IXMLDOMElement oNode, ref string Attr, [Optional] [DefaultParameterValue("0")] ref string DefaultVal)
{
   ProjectData.ClearProjectError();
   try 
   {
      if (oNode.attributes.getNamedItem(Attr) != null)
      {
         return Conversions.ToString(oNode.attributes.getNamedItem(Attr).nodeTypedValue);
      }
      else
      {
         return "";
      }
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
      return "";
   }
}

/// <summary>
/// Finds a top-level window by class name, posts message 5144 to it with zero parameters, then
/// looks the window up again and brings it to the foreground.
/// </summary>
public void ReleaseApp ()
{
    string classStr = "CANEMainWindow";
    string nameStr = null;
    int hWnd = mdlRegistry.FindWindow(ref classStr, ref nameStr);
    mdlRegistry.PostMessage(hWnd, 5144, 0, 0);

    //Set focus
    classStr = "CANEMainWindow";
    nameStr = null;
    int setHWnd = mdlRegistry.FindWindow(ref classStr, ref nameStr);
    mdlRegistry.SetForegroundWindow(setHWnd);
}

public void SetDiscountActiveWorkgroup ()
{
   m_DiscActivWorkbook = m_ActiveWorkbook;
}

/// <summary>
/// True as soon as any sheet does not allow editing content; a failure returns false.
/// </summary>
public bool IsProtected ()
{
   ProjectData.ClearProjectError();
   try 
   {
      bool result = false;
      var loopTo = checked((short)(m_ActiveWorkbook.Worksheets.Count - 1));
      for (short ct = 0; ct <= loopTo; ct = checked((short)unchecked(ct + 1)))
      {
         if (!m_ActiveWorkbook.Worksheets[ct].Protection.AllowEditingContent)
         {
            result = true;
            return result;
         }
      }
      return result;
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
      return false;
   }
}

/// <summary>
/// For each priceList that has both vendorName and priceListDescription1, with a description other
/// than "N/A(Offline)", it appends "vendor - description^" and counts it. Vendor "V" with
/// description "D" adds "V - D^". It returns false when there is no document or no price list at
/// all, and true otherwise, even if nothing was appended.
/// </summary>
private bool GetPLDescription (ref DOMDocument60 xmlDoc, ref string sPlDescription, ref short plcount)
{
    IXMLDOMNodeList nodeList;
    IXMLDOMAttribute nodeAttr;
    short nIndex;
    string sCurr;
    bool result = true;
    plcount = 0;
    if (xmlDoc == null)
    {
        return false;
    }
    else
    {
        nodeList = xmlDoc.selectNodes("*/body/priceLists/priceList");
        if (nodeList == null)
        {
            return false;
        }
        else
        {
            if (nodeList.length == 0)
                return false;

            short loopTo = checked((short)(nodeList.length - 1));
            for (nIndex = 0; nIndex <= loopTo; nIndex = checked((short)unchecked(nIndex + 1)))
            {
                nodeAttr = (IXMLDOMAttribute)nodeList[nIndex].attributes.getNamedItem("vendorName");
                if (nodeAttr != null)
                        sCurr = Conversions.ToString(Operators.ConcatenateObject(nodeAttr.nodeValue, " - "));
                else
                    continue;
            
                    nodeAttr = (IXMLDOMAttribute)nodeList[nIndex].attributes.getNamedItem("priceListDescription1");
                if (nodeAttr != null)
                {
                    if (Operators.ConditionalCompareObjectEqual(nodeAttr.nodeValue, "N/A(Offline)", false))
                    {
                        continue;
                    }

                    sCurr = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(sCurr, nodeAttr.nodeValue), "^"));
                }
                else
                {
                    continue;
                }

                sPlDescription = sPlDescription + sCurr;
                plcount = checked((short)(plcount + 1));
                    result = true;
            }
        }
    }
    return result;
}

    /// <summary>
    /// Returns the nodeList's freezePriceDate text through sFreezeDate, or false when the document,
    /// the node or the attribute is missing.
    /// </summary>
    private bool SetFreezePricesDate(ref DOMDocument60 xmlDoc, ref string sFreezeDate)
    {
        IXMLDOMAttribute nodeAttr;
        if (xmlDoc == null)
        {
            return false;
        }
        var nodeList = xmlDoc.selectSingleNode("*/body/nodeList");
        if (nodeList == null)
        {
            return false;
        }
        else
        {
            nodeAttr = (IXMLDOMAttribute)nodeList.attributes.getNamedItem("freezePriceDate");
            if (nodeAttr != null)
            {
                sFreezeDate = Conversions.ToString(nodeAttr.value);
                return true;
            }
            return false;
        }

    }

/// <summary>
/// Empties the queue and drops it, so SetFilesRowHeight does nothing until m_FileRows is set again.
/// </summary>
public void ClearEmbededRows ()
{
   if (this.m_FileRows != null)
   {
      var loopTo = checked((short)(this.m_FileRows.Count - 1));
      for (short i = 0; i <= loopTo; i = checked((short)unchecked(i + 1)))
         this.m_FileRows.Remove(1);
      this.m_FileRows = null;
   }
}

/// <summary>
/// Finds a defined name matching name, ignoring case, that is workbook-level (SheetIndex 0) or
/// scoped to ws (Index + 1) and not "=#REF!". The name's target is parsed from the part after "!"
/// with the $ signs removed, so "=S!$B$4:$D$6" gives B4:D6. A single cell is used as both corners.
/// It returns null when nothing matches.
/// </summary>
public Range GetRangeByName (Worksheet ws, string name)
{
   Range result = null;
   ProjectData.ClearProjectError();
   try 
   {
      foreach (Name tmpName in ws.Workbook.Worksheets.Names)
      {
                string name_Renamed = tmpName.Text;
                
                if (string.Compare(name_Renamed.ToLower(), name.ToLower(), false)==0)
            {
                if ((tmpName.SheetIndex == 0 | tmpName.SheetIndex == checked(ws.Index + 1)) & Operators.CompareString(tmpName.RefersTo, "=#REF!", false)!=0)
               {
                  string RefRange = tmpName.RefersTo;
                  int rangeIndex = RefRange.IndexOf("!");
                  if (rangeIndex > 0)
                  {
                     RefRange = RefRange.Substring(checked(rangeIndex + 1));
                     RefRange = RefRange.Replace("$", "");
                     if (string.Compare(RefRange, "", false)!=0)
                     {
                        rangeIndex = RefRange.IndexOf(":");
                        string R1, R2;
                        if (rangeIndex > 0)
                        {
                           R1 = RefRange.Substring(0, rangeIndex);
                           R2 = RefRange.Substring(checked(rangeIndex + 1));
                        }
                        else
                        {
                           R1 = RefRange;
                           R2 = RefRange;
                        }
                        result = ws.Cells.CreateRange(R1, R2);
                        //A sheet level name wins over a workbook level name
                        if (tmpName.SheetIndex == checked(ws.Index + 1))
                              break;
                     }
                  }
               }
            }
         }
   }
   catch (Exception e) 
   {
      ProjectData.SetProjectError(e);
      ProjectData.ClearProjectError();
   }
   return result;
}

/// <summary>
/// For each group with a Body, finds the group's header and footer blocks. It then moves each field
/// whose named range on the design sheet starts inside the header block rows into Header, or inside
/// the footer block rows into Footer. headerRow and footerRow are not reset between groups, so a
/// group with no block of its own uses the previous group's rows. It returns 0, or 1 when anything
/// throws, such as a duplicate field key.
/// </summary>
public short ConnectHeaderFooterToFields (ref Collection Groups)
{
    ProjectData.ClearProjectError();
    try
    {
        //The Range returned is a copy of the original template range, so the styles are taken from the template
        bomRow headerRow = null;
        bomRow footerRow = null;
        //Models Groups
        foreach (bomGroup objGrp in Groups)
        {
            if (objGrp.Body != null)
            {
                string tmpName = objGrp.m_Name + ".Header";
                if (RowDefined(ref tmpName))
                    headerRow = (bomRow)m_colRowDefinedStyles[objGrp.m_Name + ".Header"];

                tmpName = objGrp.m_Name + ".Footer";
                if (RowDefined(ref tmpName))
                    footerRow = (bomRow)m_colRowDefinedStyles[objGrp.m_Name + ".Footer"];

                //Fields
                foreach (bomField objFld in objGrp.Body)
                {
                    Range r = GetRangeByName(this.DesignSheet, objFld.m_Name);

                    if (r != null)
                    {
                        if (objGrp.Header != null)
                            if (r.FirstRow >= headerRow.m_Row & r.FirstRow <= headerRow.m_EndRow)
                            {
                                objGrp.Header.Add(objFld, objFld.m_Name);
                                continue;
                            }
                        if (objGrp.Footer != null)
                            if (r.FirstRow >= footerRow.m_Row & r.FirstRow <= footerRow.m_EndRow)
                                objGrp.Footer.Add(objFld, objFld.m_Name);
                    }
                }
             }

                }
        return 0;
    }
    catch (Exception e)
    {
        ProjectData.SetProjectError(e);
        ProjectData.ClearProjectError();
        return 1;
    }
}

/// <summary>
/// For every conditional-format collection on the design sheet, adds an empty collection on the
/// active sheet and records the pair in conditionsMap, replacing any older pair. It then copies
/// each condition that has a Formula1, with its own new style. It must run for each new active
/// sheet before CopyDefinedStyle reads the map.
/// </summary>
public void CopyConditionalFormating()
{
    //Iterate all conditionalFormattings of the current sheet
    var lastIndex = m_DesignSheet.ConditionalFormattings.Count - 1;
    for (int i = 0; i <= lastIndex; i = checked(i + 1))
    {
        FormatConditionCollection condCollection = m_ActiveSheet.ConditionalFormattings[m_ActiveSheet.ConditionalFormattings.Add()];
        FormatConditionCollection origCondCollection = m_DesignSheet.ConditionalFormattings[i];
        if (conditionsMap.ContainsKey(origCondCollection))
            conditionsMap.Remove(origCondCollection);
        conditionsMap.Add(origCondCollection, condCollection);
        int condCounter = origCondCollection.Count - 1;
        for (int j = 0; j <= condCounter; j = checked(j + 1))
        {
            FormatCondition cond = origCondCollection[j];
            if (cond != null)
            {
                // Compared with Operators.CompareString, a null formula counts as equal to an
                // empty one, so conditions with an empty Formula1 are skipped too.
                if (Operators.CompareString(cond.Formula1, null, false) != 0)
                {
                    FormatCondition condCopy = condCollection[condCollection.AddCondition(cond.Type, cond.Operator, cond.Formula1, cond.Formula2)];
                    var conditionStyleIndex = m_ActiveSheet.Workbook.Styles.Add();
                    Style condStyle = m_ActiveSheet.Workbook.Styles[conditionStyleIndex];
                    condStyle.Copy(cond.Style);
                    condCopy.Style = condStyle;
                }
            }
        }
        // For each original area and each of its rows, column A of the snapshot decides the area.
        // A name containing sitename, options, lineitem or chassis adds the whole original area
        // again, once per matching row. Other names add an empty default CellArea, and rows with
        // no name add nothing.
        if (condCollection.RangeCount == 0)
        {
            int rangesCounter = origCondCollection.RangeCount - 1;
            for (int cR = 0; cR <= rangesCounter; cR = checked(cR + 1))
            {
                CellArea area = origCondCollection.GetCellArea(cR);
                for (int r = area.StartRow; r <= area.EndRow; r = checked(r + 1))
                    if (Conversions.ToBoolean(Operators.NotObject(Operators.CompareObjectEqual(m_OrgDesignSheet.Cells[r, 0].Value, null, false))))
                    {
                        var t = m_OrgDesignSheet.Cells[r, 0].Value.ToString();
                        if (t.ToLower().Trim().Contains("sitename") || t.ToLower().Trim().Contains("options") || t.ToLower().Trim().Contains("lineitem") || t.ToLower().Trim().Contains("chassis"))
                            condCollection.AddArea(origCondCollection.GetCellArea(cR));
                        else
                        {
                            CellArea clearRowArea = new CellArea();
                            condCollection.AddArea(clearRowArea);
                        }
                    }
            }
        }
    }
}

    /// <summary>
    /// Drops every map entry, then strips all conditions from active-sheet collections that never
    /// gained an area, removing index 0 until each is empty.
    /// </summary>
    public void DeleteConditionalFormating()
    {
        conditionsMap.Clear();
        var lastIndex = m_ActiveSheet.ConditionalFormattings.Count - 1;
        for (int i = 0; i <= lastIndex; i = checked(i + 1))
        {
            FormatConditionCollection condCollection = m_ActiveSheet.ConditionalFormattings[i];
            if (condCollection.RangeCount < 1)
            {
                var condCounter = condCollection.Count - 1;
                for (int j = 0; j <= condCounter; j = checked(j + 1))
                    m_ActiveSheet.ConditionalFormattings[i].RemoveCondition(0);
            }
        }
    }

    /// <summary>
    /// The snapshot lives in its own new workbook as "OriginalSheet", so later changes to the
    /// design sheet don't reach it; it must run before CleanDesignSheet clears column A.
    /// </summary>
    public void CopyOrgDesignSheet()
    {
        Workbook org_Wb = new Workbook();
        m_OrgDesignSheet = org_Wb.Worksheets.Add("OriginalSheet");
        m_OrgDesignSheet.Copy(m_DesignSheet);
    }
}

}
