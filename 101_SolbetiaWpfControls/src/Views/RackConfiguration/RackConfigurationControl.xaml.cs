/*
 * Code-behind for the rack configuration panel. It restores RackGrid's saved layout when the panel
 * is built. It records in Cancel whether the user chose OK or Cancel, and then closes the hosting
 * window.
 */
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Base.Utils;
using Solbetia.WpfControls.Utils;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solbetia.WpfControls.Views.RackConfiguration
{
    /// <summary>
    /// Interaction logic for RackConfigurationControl.xaml
    /// </summary>
    public partial class RackConfigurationControl : UserControl
    {
        public RackConfigurationControl()
        {
            InitializeComponent();
            // The layout is loaded after InitializeComponent, because RackGrid does not exist
            // before that call.
            GridSerializerUtils.LoadGridSerializationFromXml(RackGrid);
        }

        /// <summary>
        /// Callers read this after the window closes: false means OK and true means Cancel.
        /// </summary>
        public bool Cancel { get; set; }

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Text-input preview is passed to the shared number-validation helper.
            WpfControls.Utils.Utils.NumberValidationTextBox(sender, e);
        }

        /// <summary>
        /// The grid is disposed after its window closes. Anything that saves the layout must run
        /// before this method.
        /// </summary>
        private void CloseWindow()
        {
            var parent = System.Windows.Window.GetWindow(Parent);
            parent?.Close();
            RackGrid.Dispose();

        }
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            Cancel = false;
            // Only OK saves the layout. Cancel leaves the previously saved layout in place.
            GridSerializerUtils.SaveGridSerializationToXml(RackGrid);
            CloseWindow();
        }
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Cancel = true;
            CloseWindow();
        }
    }
}
