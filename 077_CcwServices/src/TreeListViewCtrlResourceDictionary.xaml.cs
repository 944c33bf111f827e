/*
 * Backs a XAML resource dictionary with event handlers; double-clicking a tree item whose header
 * is a device entity view model makes that view model open its configurator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CcwServices.ViewModels;

namespace CcwServices
{
    public partial class TreeListViewCtrlResourceDictionary : ResourceDictionary
    {
        private static double _verticalOffset = 0;

        public TreeListViewCtrlResourceDictionary()
        {
            // Loads the paired XAML, which is what connects its markup to these handlers.
            InitializeComponent();
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
        }

        private void TreeViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = sender as TreeViewItem;
            if (null == item)
            {
                return;
            }
            // Items with any other header type are silently ignored.
            var selectedDeviceEntityViewModel = item.Header as DeviceEntityViewModel;
            if (null == selectedDeviceEntityViewModel)
            {
                return;
            }
            selectedDeviceEntityViewModel.OpenConfiguratorClick();
        }
    }
}
