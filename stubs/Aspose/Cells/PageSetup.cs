// Stand-in for Aspose.Cells.PageSetup: the sheet's page setup in the ClosedXML workbook: orientation, print area,
// print titles, pages wide. The PDF output honours orientation and print area.
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class PageSetup
    {
        private readonly Worksheet sheet;

        internal PageSetup(Worksheet sheet) { this.sheet = sheet; }

        private IXLPageSetup XL => sheet.Sheet.PageSetup;

        /// <summary>Portrait unless the sheet says landscape.</summary>
        public PageOrientationType Orientation
        {
            get { return XL.PageOrientation == XLPageOrientation.Landscape ? PageOrientationType.Landscape : PageOrientationType.Portrait; }
            set { XL.PageOrientation = value == PageOrientationType.Landscape ? XLPageOrientation.Landscape : XLPageOrientation.Portrait; }
        }

        /// <summary>A range such as "A1:AA20"; empty prints every cell with data.</summary>
        public string PrintArea
        {
            get { return string.Join(",", XL.PrintAreas.Select(r => r.RangeAddress.ToStringRelative())); }
            set
            {
                XL.PrintAreas.Clear();
                if (!string.IsNullOrEmpty(value))
                    foreach (string area in value.Split(','))
                        XL.PrintAreas.Add(area.Contains("!") ? area.Substring(area.IndexOf('!') + 1) : area);
            }
        }

        /// <summary>Rows printed on every page, "$1:$3"; empty for none.</summary>
        public string PrintTitleRows
        {
            get { return XL.FirstRowToRepeatAtTop > 0 ? "$" + XL.FirstRowToRepeatAtTop + ":$" + XL.LastRowToRepeatAtTop : string.Empty; }
            set { if (!string.IsNullOrEmpty(value)) XL.SetRowsToRepeatAtTop(value.Replace("$", "")); }
        }

        /// <summary>Columns printed on every page, "$A:$B"; empty for none.</summary>
        public string PrintTitleColumns
        {
            get
            {
                return XL.FirstColumnToRepeatAtLeft > 0
                    ? "$" + CellArea.ColumnName(XL.FirstColumnToRepeatAtLeft - 1) + ":$" + CellArea.ColumnName(XL.LastColumnToRepeatAtLeft - 1)
                    : string.Empty;
            }
            set { if (!string.IsNullOrEmpty(value)) XL.SetColumnsToRepeatAtLeft(value.Replace("$", "")); }
        }

        public int FitToPagesWide
        {
            get { return XL.PagesWide; }
            set { XL.PagesWide = value; }
        }
    }
}
