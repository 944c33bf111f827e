using System.Diagnostics.CodeAnalysis;
using Solbetia.WpfControls.ViewModels.SupportConfiguration;

namespace Solbetia.WpfControls.Views.SupportConfiguration
{
    /// <summary>
    /// Interaction logic for SupportWindow.xaml
    /// </summary>
    public partial class SupportWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SupportWindow"/> class.
        /// </summary>
        public SupportWindow(SupportVm vm, string title = null) : base(title)
        {
            // Gives the control its own view model reference for its handlers, and the same
            // instance serves as the window's binding context.
            InitializeComponent();
            SupportControl.SupportViewModel = vm;
            DataContext = vm;
        }
    }
}
