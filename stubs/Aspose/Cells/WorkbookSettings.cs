// Stand-in for Aspose.Cells.WorkbookSettings: whether the workbook's structure is protected; the first tab
// shown is view state only, which the stand-in keeps.
namespace Aspose.Cells
{
    public class WorkbookSettings
    {
        private readonly Workbook workbook;

        internal WorkbookSettings(Workbook workbook) { this.workbook = workbook; }

        public int FirstVisibleTab { get; set; }

        public bool IsProtected => workbook.Book.IsProtected;
    }
}
