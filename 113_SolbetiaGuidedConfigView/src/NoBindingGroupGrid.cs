/*
 * DataGrid that clears binding groups after every measure pass and hides columns by name.
 * HiddenColumns holds names that are matched against each column's DataGridUtil.Name. A change to
 * it sets every column to either Collapsed or Visible.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Linq;

namespace Solbetia.Guided.Config.View
{
    public class NoBindingGroupGrid : DataGrid
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            Size result = base.MeasureOverride(availableSize);
            ClearBindingGroup();
            return result;
        }

        /// <summary>
        /// Clears the grid's item binding group and the group of each row container that exists.
        /// Items with no generated container are skipped.
        /// </summary>
        private void ClearBindingGroup()
        {
            this.ItemBindingGroup = null;
            foreach (var child in this.Items)
            {
                var element = this.ItemContainerGenerator.ContainerFromItem(child) as FrameworkElement;
                if (element != null)
                {
                    element.BindingGroup = null;
                }
            }
        }

        public static readonly DependencyProperty HiddenColumnsProperty =
            DependencyProperty.Register("HiddenColumns", typeof(IEnumerable<string>),
            typeof(NoBindingGroupGrid), new PropertyMetadata(HiddenColumnsChanged));



        public IEnumerable<string> HiddenColumns
        {
            get { return (IEnumerable<string>)GetValue(HiddenColumnsProperty); }
            set { SetValue(HiddenColumnsProperty, value); }
        }

        static void HiddenColumnsChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var dataGrid = sender as DataGrid;
            // Assigning the same collection object again does nothing. Columns added later are not
            // updated until the property changes again.
            if (dataGrid == null || args.NewValue == args.OldValue)
                return;

            // A null new value shows every column.
            var hiddenColumns = (IEnumerable<string>)args.NewValue ?? Enumerable.Empty<string>();
            foreach (var col in dataGrid.Columns)
            {
                // A column with no Name keeps the empty default, so it stays visible unless the
                // list contains an empty string.
                if (hiddenColumns.Contains(DataGridUtil.GetName(col)))
                    col.Visibility = Visibility.Collapsed;
                else
                    col.Visibility = Visibility.Visible;
            }
        }
    }
}
