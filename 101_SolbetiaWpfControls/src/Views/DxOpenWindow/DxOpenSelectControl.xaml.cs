using System.Windows;
using System.Windows.Controls;
using Solbetia.WpfControls.ViewModels.DxOpenWindow;

namespace Solbetia.WpfControls.Views.DxOpenWindow
{
    /// <summary>
    /// Interaction logic for DxOpenSelectControl.xaml
    /// </summary>
    public partial class DxOpenSelectControl : UserControl
    {
        public DxOpenSelectControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigned by DxOpenWindow after construction.
        /// </summary>
        public DxOpenProjectVm DxOpenViewModel { get; set; }
    }
}
