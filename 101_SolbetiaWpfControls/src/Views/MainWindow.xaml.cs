/*
 * Window hosting a replace-matrix control; the view-model constructor gives the same view model to
 * both the window's bindings and the control's own property.
 */
using System.Windows;
using ZenraFen;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels;
using DevExpress.Xpf.Core;
namespace Solbetia.WpfControls.Views
{ 
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        public MainWindow(AlternativeDeviceVm vm, string title = null):base(title)
        {
            InitializeComponent();
            DataContext = vm;
            ReplaceMatrixCtrl.ReplaceMatrixViewModel = vm;
        }
    }
}
