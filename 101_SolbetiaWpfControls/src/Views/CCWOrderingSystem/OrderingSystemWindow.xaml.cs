/*
 * Window that hosts the ordering system control; the same view model becomes the window's
 * DataContext and the control's ViewModel, and the control disposes it during cleanup.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.CCWOrderingSystem;

namespace Solbetia.WpfControls.Views.CCWOrderingSystem
{
    /// <summary>
    /// Interaction logic for OrderingSystemWindow.xaml
    /// </summary>
    public partial class OrderingSystemWindow : ElterixWindow
    {
        public OrderingSystemWindow(OrderingSystemVm vm, string title = null) : base(title)
        {
            InitializeComponent();

            DataContext = vm;

            OrderingSystemControl.ViewModel = vm;


        }
    }
}
