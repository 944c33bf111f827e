/*
 * Shows ordering devices in a grid whose layout is loaded from XML on construction and saved back
 * when the control goes away. Cleanup saves the layout and disposes the view model and the grid.
 * It runs either from the close button or from the host window's Closed event, and the _cleanedUp
 * flag limits it to one run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Solbetia.WpfControls.Base.Utils;
using Solbetia.WpfControls.ViewModels.CCWOrderingSystem;

namespace Solbetia.WpfControls.Views.CCWOrderingSystem
{
    /// <summary>
    /// Interaction logic for OrderingSystemCtrl.xaml
    /// </summary>
    public partial class OrderingSystemCtrl : UserControl
    {
        public OrderingSystemCtrl()
        {
            InitializeComponent();

            GridSerializerUtils.LoadGridSerializationFromXml(GridDevices);

            Loaded += OrderingSystemCtrl_Loaded;
        }

        private bool _cleanedUp;

        private void OrderingSystemCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                // Loaded can fire again when the control is re-added to the visual tree, so
                // removing the handler first keeps it attached only once.
                window.Closed -= Window_Closed;
                window.Closed += Window_Closed;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ((Window)sender).Closed -= Window_Closed;
            if (_cleanedUp)
                return;
            _cleanedUp = true;
            GridSerializerUtils.SaveGridSerializationToXml(GridDevices);
            ViewModel?.Dispose();
            GridDevices.Dispose();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Set before the window closes, so Window_Closed returns early instead of saving and
            // disposing a second time.
            _cleanedUp = true;
            GridSerializerUtils.SaveGridSerializationToXml(GridDevices);

            ViewModel?.Dispose();

            Window window = Window.GetWindow(this);
            window?.Close();

            GridDevices.Dispose();

        }

        public OrderingSystemVm ViewModel { get; set; }

        private void OpenFolderHyperlink_Click(object sender, RoutedEventArgs e)
        {
            ViewModel?.OpenLogFolderLogic();
        }
    }
}
