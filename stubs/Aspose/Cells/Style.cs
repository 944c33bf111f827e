// Stand-in for Aspose.Cells.Style: a detached copy of a cell's ClosedXML style (kept on a cell of a scratch
// workbook), given back to cells by Cell.SetStyle: indent and number format as the callers set them.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Style
    {
        private static readonly IXLWorksheet Scratch = new XLWorkbook().AddWorksheet("Styles");
        private static int next;

        internal readonly IXLCell Holder;

        internal Style(IXLStyle from)
        {
            next = next % XLHelper.MaxRowNumber + 1;
            Holder = Scratch.Cell(next, 1);
            Holder.Style = from ?? Scratch.Workbook.Style;
        }

        public int IndentLevel
        {
            get { return Holder.Style.Alignment.Indent; }
            set { Holder.Style.Alignment.Indent = value; }
        }

        /// <summary>Excel's built-in number format id (49 is text).</summary>
        public int Number
        {
            get { return Holder.Style.NumberFormat.NumberFormatId; }
            set { Holder.Style.NumberFormat.NumberFormatId = value; }
        }

        public void Copy(Style style) => Holder.Style = style.Holder.Style;
    }
}
