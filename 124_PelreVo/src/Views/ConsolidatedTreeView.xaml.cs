/*
 * Passes tree interactions to the ConfiguratorClientViewModel in DataContext. The Delete key and
 * the Delete menu item both remove the selected item through the view model, selection changes are
 * copied to it, and opening the context menu resets its copy count. Each handler does nothing when
 * DataContext is not that view model.
 */
using PelreVo.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PelreVo.Views
{
    /// <summary>
    /// Interaction logic for ConsolidatedTreeView.xaml
    /// </summary>
    public partial class ConsolidatedTreeView : UserControl
    {
        public ConsolidatedTreeView()
        {
            InitializeComponent();
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
             // The key event is not marked handled, so the Delete key still reaches other
             // handlers.
             if (e.Key == Key.Delete)
            {
                OnDelete();
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            OnDelete();
        }

        private void OnDelete()
        {
            ConfiguratorClientViewModel vm = DataContext as ConfiguratorClientViewModel;
            if (vm == null)
            {
                return;
            }

            ConsolidatedTreeItemViewModel itemViewModel = myTreeView.SelectedItem as ConsolidatedTreeItemViewModel;
            if (itemViewModel == null)
            {
                return;
            }

            // Items whose IsRemoveEnabled is false are left in place without any message.
            if (itemViewModel.ConsolidatedTreeItem.IsRemoveEnabled)
            {
                vm.DeleteTreeItem(itemViewModel.ConsolidatedTreeItem);
            }
        }

        private void myTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ConfiguratorClientViewModel vm = DataContext as ConfiguratorClientViewModel;
            if (vm == null)
            {
                return;
            }

            // A selection that is not a ConsolidatedTreeItemViewModel, or no selection at all,
            // sets the view model's selection to null.
            vm.SelectedTreeItemVm = e.NewValue as ConsolidatedTreeItemViewModel;
        }

        private void treeViewContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ConfiguratorClientViewModel vm = DataContext as ConfiguratorClientViewModel;
            if (vm == null)
            {
                return;
            }

            // Each time the menu opens, the copy count starts again from 1.
            vm.CopiesNumber = 1;
        }
    }
}
