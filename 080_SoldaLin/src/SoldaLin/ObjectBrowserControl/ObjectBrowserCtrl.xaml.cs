using SoldaLin.PropertiesControl;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace SoldaLin.ObjectBrowserControl
{
    /// <summary>
    /// Interaction logic for ObjectBrowserCtrl.xaml
    /// </summary>
    public partial class ObjectBrowserCtrl : UserControl
    {
        private GridLength _expanderButtonHeight;
        private double _gridHeight;

        /// <summary>
        /// Replace the device with a new device.
        /// </summary>
        /// <param name="devGraphicsId">The current device graphics ID (or with -1, if unknown).</param>
        /// <param name="replaceDevProductId">The product ID of the alternative device.</param>
        /// <param name="bIsAlternate">Should mark connections as alternate ones.</param>
        /// <param name="message">If set, a "failed" message will be added to the message log with this message (failed - successful message is displayed by replace device)</param>
        /// <returns></returns>
        public bool ReplaceDeviceFunc(int devGraphicsId, int replaceDevProductId, bool bIsAlternate = true, string message = null)
        {
            // Returns true as soon as the replacement succeeds. Only a failure with a non-empty
            // message is logged.
            if (DxAPI.Application.ReplaceDevice(devGraphicsId, replaceDevProductId, bIsAlternate))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(message))
            {
                // message is used as a format string, and its {0} receives the failure text.
                DxAPI.Application.SendOutputData(String.Format(message, " failed Replacement with Device "), DxAPI.OutputDestination.odLogBook);
            }
            return false;
        }

        public ObjectBrowserCtrl(IntPtr handle)
        {
            InitializeComponent();

            // The matrix view model calls back into ReplaceDeviceFunc to carry out the swap, and
            // it becomes the DataContext for the whole panel.
            this.ReplaceMatrixCtrlVm = new Solbetia.WpfControls.ViewModels.ReplaceMatrixDevice.ReplaceMatrixDevVm(DxAPI.Application.GetConnectionString(), new Solbetia.WpfControls.ViewModels.ReplaceMatrixDevice.DelegateReplaceDevice(this.ReplaceDeviceFunc));
            this.DataContext = this.ReplaceMatrixCtrlVm;
        }

        public Solbetia.WpfControls.ViewModels.ReplaceMatrixDevice.ReplaceMatrixDevVm ReplaceMatrixCtrlVm { get; set; }

        #region Loaded and Size Changed event
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The toggle height is read from the visual template, which exists only after the
            // control has loaded.
            _expanderButtonHeight = new GridLength(GetExpanderToggleButtonHeight(ConfigurationExplorerExp));
            _gridHeight = MainGrid.ActualHeight;
            PropertiesRow.Height = _expanderButtonHeight;
            DeviceEXchangeRow.Height = _expanderButtonHeight;
            // Example: a grid 600 high with a header 25 high leaves 600 - 2*25 = 550 for the
            // explorer, and the other two rows collapse to header height.
            ConfigurationExplorerRow.Height = new GridLength((_gridHeight - (2 * _expanderButtonHeight.Value)));
            ConfigurationExplorerExp.IsExpanded = true;
        }

        private void ExpandedEvent(object sender, RoutedEventArgs e)
        {
            int countExpanders = 0;
            if (ConfigurationExplorerExp.IsExpanded) { countExpanders++; }
            if (DeviceEXchangeExp.IsExpanded) { countExpanders++; }
            if (PropertiesExp.IsExpanded) { countExpanders++; }

            /*
             * When trying to collpase the last expanded Expander, it's state is changes to not expanded, and then placed back to expanded.
             * The exact reason for this is unclear and i don't have time to dig into it. Simply code it into the code behind
            */
            if (e != null && e.RoutedEvent == Expander.CollapsedEvent && countExpanders == 0)
            {
                ((Expander)sender).IsExpanded = true;
                // Keeps one section expanded at all times, so every row never sits at header
                // height with nothing filling the grid.
                countExpanders += 1;
            }

            // Every expanded row shares the space equally as a star row, and collapsed rows shrink
            // to the toggle height.
            SetExpanderRowHeight(ConfigurationExplorerRow, ConfigurationExplorerExp.IsExpanded);
            SetExpanderRowHeight(DeviceEXchangeRow, DeviceEXchangeExp.IsExpanded);
            SetExpanderRowHeight(PropertiesRow, PropertiesExp.IsExpanded);
        }

        // Size change of user control result in size change of the main grid - after size change has finished, we will refresh all the rows height.
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _gridHeight = MainGrid.Height;
            // Passing null for e skips the collapse guard and only recomputes the row heights.
            this.ExpandedEvent(null, null);
        }

        #endregion

        #region GridSplitter Event
        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // A row dragged down to exactly the header height counts as collapsed, so its expander
            // state matches its size.
            if (ConfigurationExplorerRow.Height.Value == _expanderButtonHeight.Value) { ConfigurationExplorerExp.IsExpanded = false; }
            if (DeviceEXchangeRow.Height.Value == _expanderButtonHeight.Value) { DeviceEXchangeExp.IsExpanded = false; }
            if (PropertiesRow.Height.Value == _expanderButtonHeight.Value) { PropertiesExp.IsExpanded = false; }
        }
        #endregion


        #region ConfigurationTree Control Event
        private void ConfigurationExplorerCtrl_SelectedItemChanged(object sender, SelectedItemEventArgs e)
        {
            string sSelectedDevice = e.SelectedDevice;
        }
        #endregion

        #region functions
        public void Clear()
        {
            this.ReplaceMatrixCtrlVm.Clear();
        }
        public void Refresh(string catalogNum, string vendor, long productID, long graphicsID)
        {
            // Without the PromotionXpert status the matrix is emptied rather than refreshed.
            if (!DxAPI.Application.GetPromotionXpertStatus)
            {
                this.ReplaceMatrixCtrlVm.Clear();
                return;
            }
            this.ReplaceMatrixCtrlVm.Refresh(catalogNum, vendor, productID, graphicsID);
        }
        private double GetExpanderToggleButtonHeight(Expander p_expander)
        {
            //Section to get the height of the Toogle Button
            //This is a work around of the fact the Expanders does not have a ToggleButton declared. It has it - without x:name - in the template for the expander.
            FrameworkElement el = VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(p_expander, 0), 0), 0) as FrameworkElement;
            return el.ActualHeight;
        }

        private void SetExpanderRowHeight(RowDefinition row, Boolean isExpand)
        {
            // A star height of 1 splits the free space evenly among the expanded rows.
            if (isExpand) { row.Height = new GridLength(1, GridUnitType.Star); }
            else { row.Height = _expanderButtonHeight; }
        }
        #endregion

        private void GridSplitter_DragDelta(object sender, DragDeltaEventArgs e)
        {

        }
    }
}
