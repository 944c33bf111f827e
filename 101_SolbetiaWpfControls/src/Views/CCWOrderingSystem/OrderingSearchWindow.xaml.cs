/*
 * Window that hosts the ordering search control and hands one view model to both its own
 * DataContext and the control; closing releases the control's resources.
 */
using System.ComponentModel;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.CCWOrderingSystem;

namespace Solbetia.WpfControls.Views.CCWOrderingSystem
{
    /// <summary>
    /// Interaction logic for OrderingSearchWindow.xaml
    /// </summary>
    public partial class OrderingSearchWindow : ElterixWindow 
    {
        public OrderingSearchWindow(OrderingSearchVm vm, string title = null) : base(title)
        {
            InitializeComponent();

            DataContext = vm;

            OrderingSearchControl.OrderingSearchVm = vm;
        }


        private void OrderingSearchWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // Runs on every close path, including the control's Import, Merge and Cancel buttons.
            OrderingSearchControl.ReleaseResources();
        }
    }
}
