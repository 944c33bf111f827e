// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridLayout (Infragistics Windows Forms): PerformAutoResizeColumns,
// which sizes each shown column to its caption and the texts of its rows (the visible ones, or all), and the table
// behind the layout's data source.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridLayout
    {
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType)
        {
            Control control = Host.Control;
            Font font = control.Font;
            var rows = autoSizeType == PerformAutoSizeType.None ? Enumerable.Empty<UltraGridRow>()
                : Rows.List.Where(r => !r.Hidden);
            if (autoSizeType == PerformAutoSizeType.VisibleRows && Grid is UltraGrid)
                rows = ((UltraGrid)Grid).ActiveRowScrollRegion.VisibleRows.Cast<VisibleRow>().Select(v => v.Row);
            foreach (UltraGridColumn column in Bands[0].Columns)
            {
                if (column.Hidden && !sizeHiddenColumns) continue;
                int width = (column.Header.Caption ?? column.Key ?? "").Split('\n')
                    .Select(line => TextRenderer.MeasureText(line, font).Width).DefaultIfEmpty(0).Max();
                foreach (UltraGridRow row in rows)
                    width = Math.Max(width, TextRenderer.MeasureText(row.Cells[column].Text, font).Width);
                column.Width = width + 12;
            }
            Host.Changed();
        }

        internal static DataTable TableOfSource(object source)
        {
            return TableOf(source);
        }
    }
}
