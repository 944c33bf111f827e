// Stand-in for Excel's automation objects (Microsoft.Office.Interop.Excel): the application, its workbooks,
// sheets and ranges, kept on the workbook files through ClosedXML. Workbooks are read and written in the Open XML
// format (.xlsx and the like, whatever the name's extension: a binary .xls is refused as Excel refuses a file it
// cannot read); there is no window, no calculation beyond ClosedXML's, and charts are not read (ClosedXML keeps
// none). Range.Copy without a destination puts the cells on the clipboard as Excel does (tab-separated text and an
// HTML table). Failures are COMExceptions with Excel's HRESULT.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        private readonly WorkbooksClass workbooks;

        public ApplicationClass()
        {
            workbooks = new WorkbooksClass(this);
        }

        /// <summary>Excel's main window handle: there is no window here.</summary>
        public int Hwnd => 0;
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public bool ScreenUpdating { get; set; } = true;
        public XlWindowState WindowState { get; set; } = XlWindowState.xlNormal;
        public Workbooks Workbooks => workbooks;
        public Workbook ActiveWorkbook => workbooks.Active;
        public Sheets Sheets => workbooks.Active == null ? null : workbooks.Active.Sheets;
        public Window ActiveWindow => new WindowClass(this);

        public void Quit()
        {
            // Closes every workbook without saving. DisplayAlerts is only stored and never read
            // here, so no prompt appears; Excel, with alerts on, asks whether to save each changed
            // workbook.
            workbooks.Close();
        }

        internal static COMException Error(string message)
        {
            return new COMException(message, unchecked((int)0x800A03EC));
        }
    }

    public class WorkbooksClass : Workbooks
    {
        private readonly ApplicationClass app;
        private readonly List<WorkbookClass> books = new List<WorkbookClass>();
        private int created;

        internal WorkbooksClass(ApplicationClass app) { this.app = app; }

        internal WorkbookClass Active => books.LastOrDefault();

        public int Count => books.Count;

        public Workbook this[object Index]
        {
            get
            {
                string name = Index as string;
                WorkbookClass book = name != null ? books.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase))
                    : books.ElementAtOrDefault(Convert.ToInt32(Index, CultureInfo.InvariantCulture) - 1);
                if (book == null) throw ApplicationClass.Error("Subscript out of range");
                return book;
            }
        }

        /// <summary>A new workbook: empty, or a copy of the template file given; it has no file until SaveAs.</summary>
        public Workbook Add([Optional] object Template)
        {
            XLWorkbook content;
            if (Template is string path)
                content = WorkbookClass.Load(path);
            else
            {
                content = new XLWorkbook();
                content.AddWorksheet("Sheet1");
            }
            created++;
            return Keep(new WorkbookClass(app, content, null, "Book" + created));
        }

        public Workbook Open(string Filename, [Optional] object UpdateLinks, [Optional] object ReadOnly, [Optional] object Format,
            [Optional] object Password, [Optional] object WriteResPassword, [Optional] object IgnoreReadOnlyRecommended,
            [Optional] object Origin, [Optional] object Delimiter, [Optional] object Editable, [Optional] object Notify,
            [Optional] object Converter, [Optional] object AddToMru, [Optional] object Local, [Optional] object CorruptLoad)
        {
            // Only Filename is used. ReadOnly, Password, UpdateLinks and every other argument have
            // no effect here, whereas Excel honours them.
            string path = Path.GetFullPath(Filename);
            return Keep(new WorkbookClass(app, WorkbookClass.Load(path), path, Path.GetFileName(path)));
        }

        public void Close()
        {
            foreach (WorkbookClass book in books.ToList()) book.Close(false);
        }

        internal void Forget(WorkbookClass book) { books.Remove(book); }

        private WorkbookClass Keep(WorkbookClass book)
        {
            books.Add(book);
            return book;
        }

        public IEnumerator GetEnumerator() { return books.ToList().GetEnumerator(); }
    }

    public class WorkbookClass : Workbook
    {
        private readonly ApplicationClass app;
        private readonly Dictionary<IXLWorksheet, WorksheetClass> sheets = new Dictionary<IXLWorksheet, WorksheetClass>();
        private string path;
        private string name;
        internal readonly XLWorkbook Content;

        internal WorkbookClass(ApplicationClass app, XLWorkbook content, string path, string name)
        {
            this.app = app;
            Content = content;
            this.path = path;
            this.name = name;
        }

        /// <summary>Reads a workbook file; one that is missing or not an Open XML workbook is refused.</summary>
        internal static XLWorkbook Load(string path)
        {
            if (!File.Exists(path))
                throw ApplicationClass.Error("'" + path + "' could not be found. Check the spelling of the file name, and verify that the file location is correct.");
            try
            {
                return new XLWorkbook(new MemoryStream(File.ReadAllBytes(path)));
            }
            catch (Exception e) when (!(e is COMException))
            {
                throw ApplicationClass.Error("Excel cannot open the file '" + Path.GetFileName(path) + "' because the file format or file extension is not valid.");
            }
        }

        public string Name => name;
        public string FullName => path ?? name;
        public Application Application => app;
        public Sheets Worksheets => new SheetsClass(this);
        public Sheets Sheets => new SheetsClass(this);
        public dynamic ActiveSheet => Sheet(Content.Worksheets.FirstOrDefault(s => s.TabActive) ?? Content.Worksheets.First());

        internal WorksheetClass Sheet(IXLWorksheet sheet)
        {
            WorksheetClass result;
            if (!sheets.TryGetValue(sheet, out result)) sheets[sheet] = result = new WorksheetClass(this, sheet);
            return result;
        }

        public void Save()
        {
            if (path == null) throw ApplicationClass.Error("The workbook " + name + " has no file yet: save it with SaveAs.");
            Write(path);
        }

        public void SaveAs([Optional] object Filename, [Optional] object FileFormat, [Optional] object Password,
            [Optional] object WriteResPassword, [Optional] object ReadOnlyRecommended, [Optional] object CreateBackup,
            [Optional] XlSaveAsAccessMode AccessMode, [Optional] object ConflictResolution,
            [Optional] object AddToMru, [Optional] object TextCodepage, [Optional] object TextVisualLayout, [Optional] object Local)
        {
            // Only Filename is read, so the file is always written in the Open XML format. Excel
            // would instead write the format asked for in FileFormat and apply Password and
            // ReadOnlyRecommended.
            string target = Filename as string;
            if (string.IsNullOrEmpty(target)) { Save(); return; }
            target = Path.GetFullPath(target);
            Write(target);
            path = target;
            name = Path.GetFileName(target);
        }

        private void Write(string file)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    Content.SaveAs(stream);
                    File.WriteAllBytes(file, stream.ToArray());
                }
            }
            catch (IOException e)
            {
                throw ApplicationClass.Error("Cannot access '" + Path.GetFileName(file) + "'. " + e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                throw ApplicationClass.Error("Cannot access '" + Path.GetFileName(file) + "'. " + e.Message);
            }
        }

        public void Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook)
        {
            // Only a SaveChanges of true saves. When it is missing or false, the workbook is
            // closed and unsaved changes are dropped; Excel instead prompts for a changed workbook
            // when SaveChanges is omitted. RouteWorkbook is ignored.
            if (SaveChanges is bool save && save)
            {
                if (Filename is string file && file.Length > 0) SaveAs(file);
                else Save();
            }
            ((WorkbooksClass)app.Workbooks).Forget(this);
            Content.Dispose();
        }
    }

    public class SheetsClass : Sheets
    {
        private readonly WorkbookClass book;
        internal SheetsClass(WorkbookClass book) { this.book = book; }

        public int Count => book.Content.Worksheets.Count;

        public dynamic this[object Index]
        {
            get
            {
                IXLWorksheet sheet;
                string name = Index as string;
                if (name != null ? !book.Content.TryGetWorksheet(name, out sheet)
                    : (sheet = book.Content.Worksheets.ElementAtOrDefault(Convert.ToInt32(Index, CultureInfo.InvariantCulture) - 1)) == null)
                    throw ApplicationClass.Error("Subscript out of range");
                return book.Sheet(sheet);
            }
        }

        public IEnumerator GetEnumerator() { return book.Content.Worksheets.Select(book.Sheet).ToList().GetEnumerator(); }
    }

    public class WorksheetClass : Worksheet
    {
        internal const int MaxRow = 1048576, MaxColumn = 16384;
        internal readonly WorkbookClass Book;
        internal readonly IXLWorksheet Content;
        private Dictionary<int, SortedSet<int>> byColumn, byRow;
        internal int ActiveRow = 1, ActiveColumn = 1;

        internal WorksheetClass(WorkbookClass book, IXLWorksheet content)
        {
            Book = book;
            Content = content;
        }

        public string Name { get { return Content.Name; } set { Content.Name = value; } }
        public Range Cells => new RangeClass(this, 1, 1, MaxRow, MaxColumn);
        public Range Rows => new RangeClass(this, 1, 1, MaxRow, MaxColumn, RangeClass.View.Rows);
        public Range Columns => new RangeClass(this, 1, 1, MaxRow, MaxColumn, RangeClass.View.Columns);
        public Range Range => Cells;
        public PageSetup PageSetup => new PageSetupClass(this);
        public Hyperlinks Hyperlinks => new HyperlinksClass();

        public Range UsedRange
        {
            get
            {
                IXLRange used = Content.RangeUsed();
                if (used == null) return new RangeClass(this, 1, 1, 1, 1);
                return new RangeClass(this, used.FirstRow().RowNumber(), used.FirstColumn().ColumnNumber(),
                    used.LastRow().RowNumber(), used.LastColumn().ColumnNumber());
            }
        }

        public Range get_Range(object Cell1, [Optional] object Cell2)
        {
            return (RangeClass)Cells[Cell1, Cell2];
        }

        /// <summary>Charts are not read from the file (ClosedXML keeps none), so the sheet has none.</summary>
        public dynamic ChartObjects([Optional] object Index)
        {
            if (Index is Missing || Index == null) return new ChartObjectsClass();
            throw ApplicationClass.Error("Unable to get the ChartObjects property of the Worksheet class");
        }

        /// <summary>The rows holding a value in a column (or the columns holding one in a row), for End.</summary>
        internal SortedSet<int> Filled(int line, bool column)
        {
            if (byColumn == null)
            {
                byColumn = new Dictionary<int, SortedSet<int>>();
                byRow = new Dictionary<int, SortedSet<int>>();
                foreach (IXLCell cell in Content.CellsUsed(c => !c.Value.IsBlank))
                {
                    Add(byColumn, cell.Address.ColumnNumber, cell.Address.RowNumber);
                    Add(byRow, cell.Address.RowNumber, cell.Address.ColumnNumber);
                }
            }
            SortedSet<int> result;
            return (column ? byColumn : byRow).TryGetValue(line, out result) ? result : new SortedSet<int>();
        }

        private static void Add(Dictionary<int, SortedSet<int>> map, int key, int value)
        {
            SortedSet<int> set;
            if (!map.TryGetValue(key, out set)) map[key] = set = new SortedSet<int>();
            set.Add(value);
        }

        internal void Changed() { byColumn = null; byRow = null; }
    }

    public class ChartObjectsClass
    {
        public int Count => 0;
    }

    public class PageSetupClass : PageSetup
    {
        private readonly WorksheetClass sheet;
        internal PageSetupClass(WorksheetClass sheet) { this.sheet = sheet; }

        /// <summary>The print area as Excel gives it: "$A:$F" for whole columns, "$A$1:$F$30" for cells.</summary>
        public string PrintArea
        {
            get
            {
                return string.Join(",", sheet.Content.PageSetup.PrintAreas.Select(r =>
                {
                    IXLRangeAddress a = r.RangeAddress;
                    if (a.IsEntireColumn())
                        return "$" + a.FirstAddress.ColumnLetter + ":$" + a.LastAddress.ColumnLetter;
                    if (a.IsEntireRow())
                        return "$" + a.FirstAddress.RowNumber + ":$" + a.LastAddress.RowNumber;
                    return a.FirstAddress.ToStringFixed() + ":" + a.LastAddress.ToStringFixed();
                }));
            }
            set
            {
                sheet.Content.PageSetup.PrintAreas.Clear();
                if (!string.IsNullOrEmpty(value))
                    foreach (string area in value.Split(',')) sheet.Content.PageSetup.PrintAreas.Add(area.Replace("$", ""));
            }
        }
    }

    public class WindowClass : Window
    {
        private readonly ApplicationClass app;
        internal WindowClass(ApplicationClass app) { this.app = app; }

        /// <summary>Freezes the rows above and the columns left of the active sheet's active cell.</summary>
        public bool FreezePanes
        {
            get
            {
                WorkbookClass book = (WorkbookClass)app.ActiveWorkbook;
                // Only the count of frozen rows is checked, so panes frozen on columns alone read
                // false here. Excel reports true for any frozen panes.
                return book != null && ((WorksheetClass)book.ActiveSheet).Content.SheetView.SplitRow > 0;
            }
            set
            {
                WorkbookClass book = (WorkbookClass)app.ActiveWorkbook;
                if (book == null) throw ApplicationClass.Error("No workbook is open");
                WorksheetClass sheet = book.ActiveSheet;
                if (value) sheet.Content.SheetView.Freeze(sheet.ActiveRow - 1, sheet.ActiveColumn - 1);
                else sheet.Content.SheetView.Freeze(0, 0);
            }
        }
    }

    public class HyperlinksClass : Hyperlinks
    {
        public object Add(object Anchor, string Address, object SubAddress, object ScreenTip, object TextToDisplay)
        {
            // SubAddress and ScreenTip are ignored, unlike Excel, which links to the place in the
            // document and shows the tip. The value returned is ClosedXML's hyperlink rather than
            // an Excel Hyperlink object.
            RangeClass range = (RangeClass)Anchor;
            IXLCell cell = range.Sheet.Content.Cell(range.Row, range.Column);
            cell.SetHyperlink(new XLHyperlink(Address));
            if (TextToDisplay is string text) cell.Value = text;
            range.Sheet.Changed();
            return cell.GetHyperlink();
        }
    }
}
