/*
 * Container control for the open-project dialog; DxOpenWindow's constructor assigns
 * DxOpenViewModel here and on the nested DataControl and SelectControl, which are named elements
 * of this control.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.ViewModels.DxOpenWindow;

namespace Solbetia.WpfControls.Views.DxOpenWindow
{
    /// <summary>
    /// Interaction logic for DxOpenControl.xaml
    /// </summary>
    public partial class DxOpenControl : UserControl
    {
        public DxOpenControl()
        {
            InitializeComponent();
        }

        public DxOpenProjectVm DxOpenViewModel { get; set; }
    }
}
