/*
 * Extends TreeView into a tree with grid-style columns: every generated container is a
 * TreeListViewItem, and the GridViewColumnCollection in Columns describes the columns. When the
 * template is applied it finds a content scroll viewer and a header scroll viewer by name, then
 * keeps the header's horizontal offset and width in step with the content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CcwServices.Views
{
    public class TreeListView : TreeView
    {
        private ScrollViewer _headerScrollViewer;

        /// <summary>
        /// The default metadata is false. Reading AllowsColumnReorder before it is set therefore
        /// returns false from the getter.
        /// </summary>
        public static readonly DependencyProperty AllowsColumnReorderProperty =
            DependencyProperty.Register("AllowsColumnReorder", typeof(bool), typeof(TreeListView),
                new UIPropertyMetadata(false));

        /// <summary>
        /// The default is null; the constructor gives each control its own collection, so no
        /// instance shares another's columns.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.Register(
                "Columns", typeof(GridViewColumnCollection), typeof(TreeListView), new UIPropertyMetadata(null));

        /// <summary>
        /// Wraps each item that is not already a TreeListViewItem in a new one, so top-level rows
        /// get the Level logic.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }

        /// <summary>
        /// Points the default style key at this type, so a theme style keyed to TreeListView
        /// supplies the template with the named parts.
        /// </summary>
        static TreeListView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListView), new FrameworkPropertyMetadata(typeof(TreeListView)));
        }

        /// <summary>
        /// Parts are looked up by name: without PART_ContentScrollViewer neither subscription is
        /// made, and without the header part _headerScrollViewer stays null.
        /// </summary>
        public override void OnApplyTemplate()
        {
            ScrollViewer scrollViewer = Template.FindName("PART_ContentScrollViewer", this) as ScrollViewer;
            if (scrollViewer != null) 
            {
                scrollViewer.ScrollChanged += OnContentScrollChanged;
                (scrollViewer.Content as ItemsPresenter).SizeChanged += TreeListView_SizeChanged;
            }

            _headerScrollViewer = Template.FindName("PART_HeaderScrollViewer", this) as ScrollViewer;
            
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Stretches the header grid to the content presenter's new width so header and rows span
        /// the same scrollable extent.
        /// </summary>
        private void TreeListView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            (_headerScrollViewer.Content as Grid).Width = e.NewSize.Width;
        }

        private void OnContentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Only scroll events with no change in extent width are mirrored; the header then
            // scrolls to the content's horizontal offset.
            if (_headerScrollViewer != null && e.ExtentWidthChange == 0.0)
            {
                _headerScrollViewer.ScrollToHorizontalOffset(e.ExtentWidthChange + e.HorizontalOffset);
            }
        }

        public TreeListView()
        {
            Columns = new GridViewColumnCollection();
        }

        public GridViewColumnCollection Columns
        {
            get { return (GridViewColumnCollection)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        public bool AllowsColumnReorder
        {
            get { return (bool)GetValue(AllowsColumnReorderProperty); }
            set { SetValue(AllowsColumnReorderProperty, value); }
        }
    }
}
