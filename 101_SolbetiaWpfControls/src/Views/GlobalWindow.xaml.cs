/*
 * Window code-behind that hands an optional title to its base constructor and binds its XAML to
 * whichever view model the caller supplies.
 */
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Base.Controls;
using Solbetia.WpfControls.ViewModels;
namespace Solbetia.WpfControls.Views
{
    public partial class GlobalWindow
    {
        public GlobalWindow(ViewModelBase vm, string title = null):base(title)
        {
            InitializeComponent();            
            DataContext = vm;            
        }

    }


}
