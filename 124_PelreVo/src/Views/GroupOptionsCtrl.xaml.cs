/*
 * Option-group panel that limits its service date pickers to today onward, accepts only digits in
 * text boxes and sorts the option list on column-header clicks. The sort key and last clicked
 * header are static, so every instance shares them, while the direction belongs to each instance.
 * On unload the last sort is applied again, and column widths and scroll offset are stored on the
 * active option group. On the next load the offset is restored.
 */
using GUIAdapter;
using PelreVo.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Diagnostics;
using System.Windows.Input;
using System.Windows.Markup;
using System.ComponentModel;

namespace PelreVo.Views
{
    /// <summary>
    /// Interaction logic for GroupOptionsCtrl.xaml
    /// </summary>
    public partial class GroupOptionsCtrl : UserControl
    {
        private static double _verticalOffset = 0;
        /// <summary>
        /// Static, so a header clicked in one GroupOptionsCtrl counts as the last header for every
        /// instance.
        /// </summary>
        private static GridViewColumnHeader _lastHeaderClicked = null;
        private static DataTemplate _headerTemplate = null;
        private ListSortDirection _lastDirection = ListSortDirection.Ascending;
        private static string _headerName = string.Empty;

        public GroupOptionsCtrl()
        {
            InitializeComponent();
            this.SetServiceCalenderDate();
        }

        private void SetServiceCalenderDate()
        {
            var start = (DatePicker)this.FindName("StartDate");
            // DisplayDateStart hides earlier dates, so both calendars only offer dates from the
            // moment the control was built.
            start.DisplayDateStart = DateTime.Now;

            var end = (DatePicker)this.FindName("EndDate");
            end.DisplayDateStart = DateTime.Now;
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
            var Regex = new Regex("[^0-9]");
            // The pattern matches any non-digit, so typing "7" passes while "a" or "-" is blocked.
            e.Handled = Regex.IsMatch(e.Text);
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Key != Key.Return)
            {
                return;
            }

            TextBox txb = sender as TextBox;
            if (txb == null)
            {
                return;
            }

            txb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
        private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            // Padding headers fill the space right of the last column and have no column to sort.
            if(headerClicked == null || headerClicked.Role == GridViewColumnHeaderRole.Padding )
            {
                return ;
            }

            ListSortDirection direction;
            // For example, the first click on a header sorts ascending, a second click on the same
            // header sorts descending and a third ascending again. Clicking a different header
            // starts at ascending.
            if(headerClicked != _lastHeaderClicked)
            {
                direction = ListSortDirection.Ascending;
            }
            else
            {
                direction = (_lastDirection == ListSortDirection.Ascending) ? ListSortDirection.Descending :
                    ListSortDirection.Ascending;
            }

            // The Tag holds the property path to sort by. It is stored before the empty check, so
            // a header without a Tag clears the saved sort key but keeps the previous header and
            // direction.
            _headerName = headerClicked.Tag as string;
            if(string.IsNullOrEmpty(_headerName))
            {
                return;
            }

            Sort(_headerName, direction);

            _headerTemplate = headerClicked.Column.HeaderTemplate = (direction == ListSortDirection.Ascending) ?
                this.Resources["HeaderTemplateArrowUp"] as DataTemplate :
                this.Resources["HeaderTemplateArrowDown"] as DataTemplate;

            // Only the newly clicked column keeps an arrow template, and the previous column's
            // header returns to the default.
            if (_lastHeaderClicked != null && _lastHeaderClicked != headerClicked)
            {
                _lastHeaderClicked.Column.HeaderTemplate = null;
            }

            _lastHeaderClicked = headerClicked;
            _lastDirection = direction;
        }

        private void Sort(string sortBy, ListSortDirection direction)
        {
            ConfiguratorClientViewModel vm = DataContext as ConfiguratorClientViewModel;
            if (vm == null)
            {
                return;
            }

            if (vm.OptionalGroupCollection == null 
                || vm.OptionalGroupCollection.Count <1 
                || vm.OptionalGroupCollection[0] == null)
            {
                return ;
            }

            // The first group's options are sorted when that group is selected; otherwise the
            // active group's options are sorted.
            ObservableCollection<OptionsViewModel> options = 
                vm.OptionalGroupCollection[0].IsSelected ? vm.OptionalGroupCollection[0].OptionsCollection : vm.ActiveOptionalGroup?.OptionsCollection;

            if (options == null)
            {
                return;
            }

            // The default view is shared by every binding to this collection. Clearing it and then
            // adding one description leaves a single-key sort that all those bindings see.
            ICollectionView defaultView = CollectionViewSource.GetDefaultView(options);
            defaultView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            defaultView.SortDescriptions.Add(sd);
            defaultView.Refresh();
        }

        private void SaveLastSort()
        {
            if (string.IsNullOrEmpty(_headerName))
            {
                return;
            }

            // Reapplies the stored key with the last direction. Nothing happens before a header
            // with a Tag has been clicked.
            Sort(_headerName, _lastDirection);
        }

        private void Tlv_Unloaded(object sender, RoutedEventArgs e)
        {
            SaveLastSort();
            SetColumnWidthAndScrollOffset(e);
        }

        private void SetColumnWidthAndScrollOffset(RoutedEventArgs e)
        {
            var treeListView = e.OriginalSource as TreeListView;
            // Expects DataContext to be a ConfiguratorClientViewModel and the source to be a
            // TreeListView. Widths are copied by column index, so ColumnsWidth needs at least as
            // many entries as there are columns.
            OptionsGroupViewModel activeGroup = (DataContext as ConfiguratorClientViewModel).ActiveOptionalGroup;
            if(activeGroup != null)
            {
                for(int i = 0;i < treeListView.Columns.Count; i++)
                    activeGroup.ColumnsWidth[i] = treeListView.Columns[i].ActualWidth;

                activeGroup.VerticalScrollOffset = treeListView.HeaderScrollViewer.VerticalOffset;
            }
        }

        private void Tlv_Loaded(object sender, RoutedEventArgs e)
        {
            var treeListView = e.OriginalSource as TreeListView;
            // Only the vertical offset is read back here; the stored column widths are not applied
            // in this handler.
            OptionsGroupViewModel activeGroup = (DataContext as ConfiguratorClientViewModel).ActiveOptionalGroup;
            if (activeGroup != null)
            {
                //Scroll to the last scroll offset.
                treeListView.HeaderScrollViewer.ScrollToVerticalOffset(activeGroup.VerticalScrollOffset);
            }
        }
    }
}
