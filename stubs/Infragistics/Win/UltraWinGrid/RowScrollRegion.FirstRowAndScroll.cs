// Stand-in for Infragistics.Win.UltraWinGrid.RowScrollRegion (Infragistics Windows Forms): the first row on screen
// (setting it scrolls that row to the top, as far as the rows below it allow) and scrolling by lines, pages or to
// either end. RowScrollRegion is not a partial class here, so these are extension members.
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public static class RowScrollRegionMembers
    {
        extension(RowScrollRegion region)
        {
            public UltraGridRow FirstRow
            {
                get { return region.VisibleRows.Cast<VisibleRow>().Select(v => v.Row).FirstOrDefault(); }
                set
                {
                    if (value == null || value.Hidden) return;
                    List<UltraGridRow> shown = value.Layout.Rows.List.Where(r => !r.Hidden).ToList();
                    if (shown.Count == 0) return;
                    region.ScrollRowIntoView(shown[shown.Count - 1]);
                    region.ScrollRowIntoView(value);
                }
            }

            public void Scroll(RowScrollAction action)
            {
                UltraGridRow first = region.FirstRow;
                if (first == null) return;
                List<UltraGridRow> shown = first.Layout.Rows.List.Where(r => !r.Hidden).ToList();
                int onScreen = region.VisibleRows.Cast<VisibleRow>().Count();
                int index = shown.IndexOf(first);
                int page = System.Math.Max(1, onScreen - 1);
                int target;
                switch (action)
                {
                    case RowScrollAction.LineUp: target = index - 1; break;
                    case RowScrollAction.LineDown: target = index + 1; break;
                    case RowScrollAction.PageUp: target = index - page; break;
                    case RowScrollAction.PageDown: target = index + page; break;
                    case RowScrollAction.Top: target = 0; break;
                    default: target = shown.Count - 1; break;
                }
                region.FirstRow = shown[System.Math.Max(0, System.Math.Min(shown.Count - 1, target))];
            }
        }
    }
}
