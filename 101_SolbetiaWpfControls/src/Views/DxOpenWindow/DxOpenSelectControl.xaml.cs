using System.Windows;
using System.Windows.Controls;
using Solbetia.WpfControls.Resources;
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
            // The part's Resource class is internal, which {x:Static} cannot read, so the caption
            // that has a string is set here, as the suite's own buttons set theirs.
            NewProjectButton.Content = Resource.IDS_DX_OPEN_BLANK_PROJECT;
        }

        /// <summary>
        /// Assigned by DxOpenWindow after construction.
        /// </summary>
        public DxOpenProjectVm DxOpenViewModel { get; set; }
    }
}
