// Stand-in for Aspose.Cells.Worksheet: one sheet of the ClosedXML workbook. Comments, pictures, page breaks and
// protection go to the sheet itself; validations are written when the workbook is saved; conditional formats,
// OLE objects and the view settings (active cell, first visible row and column) are kept by the stand-in only.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Worksheet
    {
        internal IXLWorksheet Sheet;

        internal Worksheet(Workbook workbook, IXLWorksheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
            Cells = new Cells(this);
            PageSetup = new PageSetup(this);
            Comments = new CommentCollection(this);
            Validations = new ValidationCollection(this);
            Pictures = new Drawing.PictureCollection(this);
            OleObjects = new Drawing.OleObjectCollection(this);
            HorizontalPageBreaks = new HorizontalPageBreakCollection(this);
            Protection = new Protection(this);
            PivotTables = new Pivot.PivotTableCollection(this);
        }

        public Workbook Workbook { get; }

        public string Name
        {
            get { return Sheet.Name; }
            set { Sheet.Name = value; }
        }

        /// <summary>The sheet's 0-based place among the tabs.</summary>
        public int Index => Sheet.Position - 1;

        public Cells Cells { get; }
        public PageSetup PageSetup { get; }
        public CommentCollection Comments { get; }
        public ValidationCollection Validations { get; }
        public ConditionalFormattingCollection ConditionalFormattings { get; private set; } = new ConditionalFormattingCollection();
        public Drawing.PictureCollection Pictures { get; }
        public Drawing.OleObjectCollection OleObjects { get; }
        public HorizontalPageBreakCollection HorizontalPageBreaks { get; }
        public Protection Protection { get; }
        public Pivot.PivotTableCollection PivotTables { get; }

        public string ActiveCell { get; set; }
        public int FirstVisibleRow { get; set; }
        public int FirstVisibleColumn { get; set; }

        /// <summary>Row heights follow the template's; the stand-in measures no text.</summary>
        public void AutoFitRow(int rowIndex) { }

        /// <summary>Moves the sheet to a 0-based tab position.</summary>
        public void MoveTo(int index) => Sheet.Position = index + 1;

        /// <summary>Replaces this sheet's content with a copy of another sheet (of any workbook); the name and
        /// the tab position stay.</summary>
        public void Copy(Worksheet source)
        {
            string name = Sheet.Name;
            int position = Sheet.Position;
            IXLWorksheet copy = source.Sheet.CopyTo(Workbook.Book, Workbook.Worksheets.UniqueName(name), position);
            Sheet.Delete();
            copy.Name = name;
            Sheet = copy;
            CopyModelsFrom(source);
        }

        internal void CopyModelsFrom(Worksheet source)
        {
            ConditionalFormattings = source.ConditionalFormattings.CopyFor();
            Validations.CopyFrom(source.Validations);
        }

        public void Protect(ProtectionType type, string password, string oldPassword)
        {
            Sheet.Protect(password);
        }
    }
}
