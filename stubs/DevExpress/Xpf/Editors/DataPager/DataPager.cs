// Stands in for DevExpress.Xpf.Editors.DataPager.DataPager: keeps the source, the page index and page size.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors.DataPager
{
    public class DataPager : Control
    {
        public static readonly DependencyProperty PageIndexProperty = DependencyProperty.Register("PageIndex", typeof(int), typeof(DataPager));
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register("PageSize", typeof(int), typeof(DataPager), new PropertyMetadata(10));
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(IEnumerable), typeof(DataPager));

        /// <summary>
        /// Only stores the number; unlike the DevExpress pager, changing it moves no page of
        /// Source.
        /// </summary>
        public int PageIndex { get { return (int)GetValue(PageIndexProperty); } set { SetValue(PageIndexProperty, value); } }

        public int PageSize { get { return (int)GetValue(PageSizeProperty); } set { SetValue(PageSizeProperty, value); } }

        public IEnumerable Source { get { return (IEnumerable)GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }
    }
}
