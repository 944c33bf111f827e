/*
 * Open-project dialog window: the constructor shares one DxOpenProjectVm between the window's
 * DataContext and the three nested controls, and closing the window marks that view model as
 * cancelled.
 */
using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace Solbetia.WpfControls.Views.DxOpenWindow
{
    /// <summary>
    /// Interaction logic for DxOpenWindow.xaml
    /// </summary>
    public partial class DxOpenWindow
    {
        public DxOpenWindow(ViewModels.DxOpenWindow.DxOpenProjectVm vm, string title = null) : base(title)
        {
            // This runs first because the named nested controls assigned below exist only after
            // the XAML is loaded.
            InitializeComponent();
            DataContext = vm;
            DxOpenControl.DxOpenViewModel = vm;
            DxOpenControl.DataControl.DxOpenViewModel = vm;
            DxOpenControl.SelectControl.DxOpenViewModel = vm;
        }

        private void DxOpenWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // The flag is set on every close, whatever triggered it, and it reaches the view model
            // through the container control's property assigned in the constructor.
            DxOpenControl.DxOpenViewModel.Cancelled = true;
        }
    }
}
