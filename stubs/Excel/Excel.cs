// Stand-in for the Excel primary interop assembly (Microsoft.Office.Interop.Excel): Excel is a host program not to
// be had here. The interfaces are the automation objects the parts call, shaped as the interop assembly gives
// them (a default member and values typed as objects come back dynamic, as embedded interop types give them);
// ApplicationClass and the classes in Workbooks.cs do the work on the workbook files through ClosedXML.
using System.Collections;
using System.Runtime.InteropServices;

[assembly: ImportedFromTypeLib("Excel")]
[assembly: Guid("00020813-0000-0000-C000-000000000046")]

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlMacintosh = 1, xlWindows = 2, xlMSDOS = 3 }
    public enum XlAutoFilterOperator { xlAnd = 1, xlOr = 2 }
    public enum XlBordersIndex { xlInsideHorizontal = 12, xlInsideVertical = 11 }
    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlMedium = -4138, xlThick = 4 }
    public enum XlLineStyle { xlContinuous = 1, xlLineStyleNone = -4142 }
    public enum XlColorIndex { xlColorIndexAutomatic = -4105, xlColorIndexNone = -4142 }
    public enum XlDirection { xlDown = -4121, xlToLeft = -4159, xlToRight = -4161, xlUp = -4162 }
    public enum XlFileFormat { xlCSV = 6, xlTemplate = 17, xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52, xlOpenXMLTemplate = 54, xlWorkbookNormal = -4143 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    public enum XlRangeValueDataType { xlRangeValueDefault = 10, xlRangeValueXMLSpreadsheet = 11, xlRangeValueMSPersistXML = 12 }
    public enum XlLookAt { xlWhole = 1, xlPart = 2 }
    public enum XlSearchDirection { xlNext = 1, xlPrevious = 2 }
    public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143 }

    public interface _Application
    {
        int Hwnd { get; }
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }
        bool ScreenUpdating { get; set; }
        XlWindowState WindowState { get; set; }
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        Sheets Sheets { get; }
        Window ActiveWindow { get; }
        void Quit();
    }

    /// <summary>`new Application()` makes the stand-in application (the coclass ApplicationClass).</summary>
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application : _Application
    {
    }

    /// <summary>The Excel Global object: nothing of it is called.</summary>
    [ComImport, Guid("000208D9-0000-0000-C000-000000000046")]
    public interface Global
    {
    }

    public interface Workbooks : IEnumerable
    {
        int Count { get; }
        Workbook this[object Index] { get; }
        Workbook Add([Optional] object Template);
        Workbook Open(string Filename, [Optional] object UpdateLinks, [Optional] object ReadOnly, [Optional] object Format,
            [Optional] object Password, [Optional] object WriteResPassword, [Optional] object IgnoreReadOnlyRecommended,
            [Optional] object Origin, [Optional] object Delimiter, [Optional] object Editable, [Optional] object Notify,
            [Optional] object Converter, [Optional] object AddToMru, [Optional] object Local, [Optional] object CorruptLoad);
        void Close();
    }

    public interface _Workbook
    {
        string Name { get; }
        string FullName { get; }
        Application Application { get; }
        Sheets Worksheets { get; }
        Sheets Sheets { get; }
        dynamic ActiveSheet { get; }
        void Save();
        void SaveAs([Optional] object Filename, [Optional] object FileFormat, [Optional] object Password,
            [Optional] object WriteResPassword, [Optional] object ReadOnlyRecommended, [Optional] object CreateBackup,
            [Optional] XlSaveAsAccessMode AccessMode, [Optional] object ConflictResolution,
            [Optional] object AddToMru, [Optional] object TextCodepage, [Optional] object TextVisualLayout, [Optional] object Local);
        void Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook);
    }

    public interface Workbook : _Workbook
    {
    }

    public interface Sheets : IEnumerable
    {
        int Count { get; }
        /// <summary>A sheet by its 1-based number or its name.</summary>
        dynamic this[object Index] { get; }
    }

    public interface _Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range UsedRange { get; }
        /// <summary>The sheet's cells addressed as `Range["A1:F30"]` or `Range[cell1, cell2]`.</summary>
        Range Range { get; }
        Range get_Range(object Cell1, [Optional] object Cell2);
        PageSetup PageSetup { get; }
        Hyperlinks Hyperlinks { get; }
        /// <summary>The chart objects (no index) or one of them (1-based index).</summary>
        dynamic ChartObjects([Optional] object Index);
    }

    public interface Worksheet : _Worksheet
    {
    }

    public interface Window
    {
        bool FreezePanes { get; set; }
    }

    public interface PageSetup
    {
        string PrintArea { get; set; }
    }

    public interface Range : IEnumerable
    {
        /// <summary>A cell relative to the range's top-left cell (row, column), or the range an address names.</summary>
        dynamic this[[Optional] object RowIndex, [Optional] object ColumnIndex] { get; set; }
        /// <summary>The value: one cell's value, or a 1-based two-dimensional array for several cells.</summary>
        RangeValue Value { get; }
        object Value2 { get; set; }
        /// <summary>The formula of the top-left cell ("=D8*E8"), or its value when it has none; set on every cell.</summary>
        object Formula { get; set; }
        object Text { get; }
        int Row { get; }
        int Column { get; }
        int Count { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range Cells { get; }
        dynamic Hidden { get; set; }
        dynamic MergeCells { get; set; }
        object WrapText { get; set; }
        object NumberFormat { get; set; }
        Borders Borders { get; }
        Font Font { get; }
        Interior Interior { get; }
        object Activate();
        /// <summary>Empties the cells of values, formulas and formats.</summary>
        object Clear();
        object Copy([Optional] object Destination);
        Range get_End(XlDirection Direction);
        Range Find(object What, [Optional] object After, [Optional] object LookIn, [Optional] object LookAt,
            [Optional] object SearchOrder, [Optional] XlSearchDirection SearchDirection,
            [Optional] object MatchCase, [Optional] object MatchByte, [Optional] object SearchFormat);
        object AutoFilter(object Field, object Criteria1, XlAutoFilterOperator Operator, object Criteria2, object VisibleDropDown);
        object BorderAround(object LineStyle, XlBorderWeight Weight, XlColorIndex ColorIndex, object Color);
    }

    public interface Borders
    {
        Border this[XlBordersIndex Index] { get; }
    }

    public interface Border
    {
        object ColorIndex { get; set; }
        object LineStyle { get; set; }
        object Weight { get; set; }
    }

    public interface Font
    {
        object Size { get; set; }
        object Color { get; set; }
    }

    public interface Interior
    {
        object ColorIndex { get; set; }
    }

    public interface Hyperlinks
    {
        object Add(object Anchor, string Address, object SubAddress, object ScreenTip, object TextToDisplay);
    }
}
