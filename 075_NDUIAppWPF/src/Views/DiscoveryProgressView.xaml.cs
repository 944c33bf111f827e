/*
 * Handles user interaction for a discovery progress screen. A left double-click on a results-grid
 * row opens a modal details dialog. Devices can be removed from a re-discovery list with a per-row
 * delete button or the Delete key. Other buttons either push that list into the discovery scope
 * after confirmation or hide the re-discovery panel. List and panel changes go through the view
 * model handed in by InitVm, so InitVm must run before those handlers fire. Exceptions in the
 * delete, key and double-click handlers are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using log4net;

using NDEngine.General;

using NDUIApp.WPF.ViewModels;

namespace NDUIApp.WPF.Views
{
    /// <summary>
    /// Interaction logic for DiscoveryProgressView.xaml
    /// </summary>
    public partial class DiscoveryProgressView
    {
        /// <summary>
        /// Static logger keyed to the declaring type through reflection, so the line needs no
        /// hard-coded class name.
        /// </summary>
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region --- Members

        /// <summary>
        /// Set by InitVm rather than read from DataContext; it stays null until then, which only
        /// btnDelete_Click checks for.
        /// </summary>
        private DiscoveryProgressViewModel _vm = null;

        #endregion
        public DiscoveryProgressView()
        {
            InitializeComponent();
            
        }

        internal void InitVm(DiscoveryProgressViewModel dataContext)
        {
            _vm = dataContext;
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked button sits inside a grid cell template, so its DataContext is the
                // DevExpress cell data and RowData.Row is the item bound to that row.
                var cellData = (sender as FrameworkElement).DataContext as DevExpress.Xpf.Grid.GridCellData;
                var device = cellData.RowData.Row;

                if (_vm != null)
                {
                    var deviceToDelete = device as Device;
                    _vm.ReDiscoveryDevicesList.Remove(deviceToDelete);
                }
                else
                {
                    _log.ErrorFormat("No view model - can't remove device.");
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private void ApplyToScopeButton_OnClick(object sender, RoutedEventArgs e)
        {
            var vm = new CustomMessageBoxViewModel("The IP Selected for Re-Discovery will overwrite the existing discovery scope - are you sure you want to continue?");
            var reDiscovercBeginView = new CustomMessageBoxView { DataContext = vm, Owner = Window.GetWindow(this), ShowInTaskbar = false };
            // ShowDialog returns bool?, so only an explicit true applies the list; null or false
            // leaves the scope and the panel unchanged.
            var dialogResult = reDiscovercBeginView.ShowDialog();
            if (dialogResult != null && (bool) dialogResult)
            {
                // Hands the re-discovery devices to the application-wide PocViewModel instance,
                // then hides the panel.
                PocViewModel.Instance.ApplyDevicesToScope(_vm.ReDiscoveryDevicesList);
                _vm.ReDiscoveryPanelVisible = false;
            }
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            _vm.ReDiscoveryPanelVisible = false;
        }

        private void ResultGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    // Maps the mouse position to a grid row handle; a click that hits no row gives
                    // InvalidRowHandle and is ignored.
                    int rowHandle = ResultsGridTableView.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle == DevExpress.Xpf.Grid.GridControl.InvalidRowHandle)
                        return;

                    else if (resultGrid.IsGroupRowHandle(rowHandle))
                    {
                        // Double-clicks on group rows are only logged and open no dialog.
                        _log.InfoFormat("A group row has been double clicked");
                    }
                    else
                    {
                        Device probe = resultGrid.GetRow(rowHandle) as Device;
                        if (probe != null)
                        {
                            DeviceDetailsViewModel vm = new DeviceDetailsViewModel(probe);
                            // Modal details dialog owned by this view's window and titled with the
                            // device's IP.
                            var detailsView = new DeviceDetailsView
                            {
                                DataContext = vm,
                                Owner = Window.GetWindow(this),
                                Title = probe.IP.ToString()
                            };
                            // The view model receives a reference to its own window after the
                            // window is built.
                            vm.CurrentView = detailsView;
                            detailsView.ShowDialog();
                        }

                        else
                        {
                            _log.ErrorFormat("Failed to cast row as device <rowhandle = {0}>", rowHandle);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }
        }

        private void ReDiscoveryTableView_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    // Selected devices are collected first and removed in one view-model call
                    // after the loop, so the grid rows stay unchanged while the selected handles
                    // are read.
                    var devicesToRemove = new List<Device>();
                    var rowHandles = ReDiscoveryGrid.GetSelectedRowHandles();
                    foreach (var rowHadle in rowHandles)
                    {
                        Device probe = ReDiscoveryGrid.GetRow(rowHadle) as Device;
                        if (probe != null)
                        {
                            devicesToRemove.Add(probe);
                        }
                    }
                    _vm.RemoveMultipleItemsFromReDiscoveryList(
                        devicesToRemove);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to delete devices from the Re-Discovery list. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Toggles between Collapsed and Visible; a Hidden element counts as shown and becomes
        /// Collapsed.
        /// </summary>
        private void SwitchVisibiity(UIElement el)
        {
            if (el.Visibility == Visibility.Collapsed)
            {
                el.Visibility = Visibility.Visible;
            }
            else
            {
                el.Visibility = Visibility.Collapsed;
            }
        }

        private void mssgView_ShowGridMenu(object sender, DevExpress.Xpf.Grid.GridMenuEventArgs e)
        {
            // The extra menu item is offered only when there are messages; a null or empty list
            // leaves the default context menu.
            if(_vm.ProgressMessages == null || (!_vm.ProgressMessages.Any()))
                return;
            // Adds a "Clear Log Messages" entry to the grid's context menu, bound to the view
            // model's clear command.
            var bbi = new DevExpress.Xpf.Bars.BarButtonItem() { Name = "mainMenu", Content = "Clear Log Messages", Command = _vm.ClearProgressMessages };
            e.Customizations.Add(bbi);
        }
    }
}
