// Stand-in for the Excel primary interop assembly (Microsoft.Office.Interop.Excel): the automation objects 174's
// grid export drives (open the exported sheet, format it, save). Excel does not run here: the export checks
// first that Excel is registered and stops with its own message when it is not, so these are declarations
// only, as in the interop assembly, with no Excel behind them.
using System.Collections;

[assembly: System.Runtime.InteropServices.ImportedFromTypeLib("Excel")]
[assembly: System.Runtime.InteropServices.Guid("00020813-0000-0000-C000-000000000046")]

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlMacintosh = 1, xlWindows = 2, xlMSDOS = 3 }
    public enum XlAutoFilterOperator { xlAnd = 1, xlOr = 2 }
    public enum XlBordersIndex { xlInsideHorizontal = 12, xlInsideVertical = 11 }
    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlMedium = -4138, xlThick = 4 }
    public enum XlLineStyle { xlContinuous = 1, xlLineStyleNone = -4142 }
    public enum XlColorIndex { xlColorIndexAutomatic = -4105, xlColorIndexNone = -4142 }

    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("000208D5-0000-0000-C000-000000000046"),
     System.Runtime.InteropServices.CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        int Hwnd { get; }
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
        Window ActiveWindow { get; }
        void Quit();
    }

    /// <summary>The Excel.Application COM class; creating it needs Excel registered, which it is not here.</summary>
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("00024500-0000-0000-C000-000000000046")]
    public class ApplicationClass
    {
    }

    public interface Workbooks : IEnumerable
    {
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad);
    }

    public interface Workbook
    {
        object ActiveSheet { get; }
        void Save();
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Worksheet
    {
        string Name { get; set; }
        Range Rows { get; }
        Range Cells { get; }
        Hyperlinks Hyperlinks { get; }
        Range get_Range(object Cell1, object Cell2);
    }

    public interface Window
    {
        bool FreezePanes { get; set; }
    }

    public interface Range : IEnumerable
    {
        Range this[object RowIndex, object ColumnIndex] { get; }
        object Text { get; }
        object WrapText { get; set; }
        object NumberFormat { get; set; }
        Borders Borders { get; }
        Font Font { get; }
        Interior Interior { get; }
        object Activate();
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
