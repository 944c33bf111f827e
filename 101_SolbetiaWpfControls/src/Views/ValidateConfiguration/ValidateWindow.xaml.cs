using System.Diagnostics.CodeAnalysis;
using Solbetia.WpfControls.ViewModels.ValidateConfiguration;

namespace Solbetia.WpfControls.Views.ValidateConfiguration
{
    /// <summary>
    /// Interaction logic for ValidateWindow.xaml
    /// </summary>
    public partial class ValidateWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateWindow"/> class.
        /// </summary>
        public ValidateWindow(ValidateConfigurationVm vm, string title = null) : base(title)
        {
            // The control and the window share one view model. The control needs its own reference
            // for its click handlers.
            InitializeComponent();
            ValidateControl.ValidateConfigurationViewModel = vm;
            DataContext = vm;
        }
    }
}
