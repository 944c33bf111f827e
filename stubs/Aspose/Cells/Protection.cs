// Stand-in for Aspose.Cells.Protection: whether the sheet's content may be edited (it may unless it is protected).
namespace Aspose.Cells
{
    public class Protection
    {
        private readonly Worksheet sheet;

        internal Protection(Worksheet sheet) { this.sheet = sheet; }

        public bool AllowEditingContent => !sheet.Sheet.Protection.IsProtected;
    }
}
