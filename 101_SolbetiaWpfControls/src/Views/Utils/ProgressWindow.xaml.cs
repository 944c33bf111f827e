/*
 * Progress window driven by its view model. Once the window is loaded, it gives itself to the
 * model and raises the Running status. The skip button raises Abort, disposes the model and closes
 * the window. Every close also writes the inverse of DontShowAgain to the XML configuration under
 * DXProject and SynchronizedProjectHub.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Solbetia.WpfControls.ViewModels.Utils;
using ZenraFen;

namespace Solbetia.WpfControls.Views.Utils
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    [SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
    public partial class ProgressWindow
    {
        public ProgressWindowVm ViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressWindow"/> class.
        /// </summary>
        public ProgressWindow(ProgressWindowVm vm, string title = null) : base(title)
        {
            InitializeComponent();
            DataContext = ViewModel = vm;
            // In the designer no Loaded handler is attached, so there the model never receives the
            // window or a Running event.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Loaded += FrameworkElement_OnLoaded;
        }

        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Window = this;
            ViewModel.InvokeEvent(ProgressStatus.Running);
        }

        private void SkipButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.InvokeEvent(ProgressStatus.Abort);
            ViewModel.Dispose();
            CloseWindow();
        }

        public void CloseWindow()
        {
            var window = GetWindow(this);
            window?.Close();
            // For example, DontShowAgain set to true stores "False", and false stores "True".
            XmlConfigurationManager.TrySetData("DXProject", "SynchronizedProjectHub", !ViewModel.DontShowAgain ? "True" : "False");
        }
    }
}
