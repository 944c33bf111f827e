using System.Windows.Controls;

namespace PelreVo.Views
{
    /// <summary>
    /// A tree whose rows are laid out in grid columns: Columns holds the columns the rows share, and
    /// HeaderScrollViewer is the scroll viewer of the header and rows once the template is applied.
    /// </summary>
    public class TreeListView : TreeView
    {
        private readonly GridViewColumnCollection _columns = new GridViewColumnCollection();

        public GridViewColumnCollection Columns
        {
            get { return _columns; }
        }

        public ScrollViewer HeaderScrollViewer { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template may name its own header scroll viewer; the standard tree template's
            // scroll viewer is used otherwise.
            HeaderScrollViewer = (GetTemplateChild("PART_HeaderScrollViewer") ?? GetTemplateChild("_tv_scrollviewer_")) as ScrollViewer;
        }
    }
}
