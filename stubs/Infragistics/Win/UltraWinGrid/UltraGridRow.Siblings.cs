// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridRow (Infragistics Windows Forms): the rows beside a row in
// display order (hidden ones skipped when asked), and whether a row shows an item of the data source.
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridRow
    {
        public bool IsDataRow
        {
            get { return ListObject != null; }
        }

        private List<UltraGridRow> SiblingRows(bool excludeHidden)
        {
            IEnumerable<UltraGridRow> rows = Layout.Rows.List;
            return (excludeHidden ? rows.Where(r => !r.Hidden || r == this) : rows).ToList();
        }

        public bool HasPrevSibling(bool spanBands, bool excludeHidden)
        {
            return SiblingRows(excludeHidden).IndexOf(this) > 0;
        }

        public bool HasNextSibling(bool spanBands, bool excludeHidden)
        {
            List<UltraGridRow> rows = SiblingRows(excludeHidden);
            int index = rows.IndexOf(this);
            return index >= 0 && index < rows.Count - 1;
        }

        /// <summary>The sibling asked for, or null when there is none.</summary>
        public UltraGridRow GetSibling(SiblingRow sibling, bool spanBands, bool excludeHidden)
        {
            List<UltraGridRow> rows = SiblingRows(excludeHidden).Where(r => r == this || !excludeHidden || !r.Hidden).ToList();
            int index = rows.IndexOf(this);
            switch (sibling)
            {
                case SiblingRow.First: return rows.FirstOrDefault();
                case SiblingRow.Last: return rows.LastOrDefault();
                case SiblingRow.Next: return index >= 0 && index < rows.Count - 1 ? rows[index + 1] : null;
                default: return index > 0 ? rows[index - 1] : null;
            }
        }
    }
}
