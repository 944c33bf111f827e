/*
 * Control for picking alternative devices, with two grids whose layout is loaded from XML when it
 * is built and saved back when the close button is pressed. The alternatives' check boxes act as a
 * single choice. Pressing an unchecked box first clears the check of every alternative, and the
 * box's own click then checks it. The click handler then sets IsAlternatesSelected on the view
 * model to whether any alternative is checked. ReplaceMatrixViewModel must be set before either
 * handler runs.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.XtraPrinting.Native;
using Solbetia.WpfControls.ViewModels;
using Solbetia.WpfControls.Base.Controls;
using Solbetia.WpfControls.Base.Utils;

namespace Solbetia.WpfControls.Views
{
    /// <summary>
    /// Interaction logic for ReplaceMatrixCtrl.xaml
    /// </summary>
    public partial class ReplaceMatrixCtrl
    {
        #region Public Properties

        public AlternativeDeviceVm ReplaceMatrixViewModel { get; set; }

        #endregion // Public Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplaceMatrixCtrl"/> class.
        /// </summary>
        public ReplaceMatrixCtrl()
        {
            InitializeComponent();
            GridSerializerUtils.LoadGridSerializationFromXml(SourceDevices);
            GridSerializerUtils.LoadGridSerializationFromXml(AlternatelDevices);
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            window?.Close();

            GridSerializerUtils.SaveGridSerializationToXml(SourceDevices);
            GridSerializerUtils.SaveGridSerializationToXml(AlternatelDevices);
            AlternatelDevices.Dispose();
        }

        private void AlternativeDevice_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a press on an unchecked box clears the others, so pressing the checked box just
            // unchecks it.
            if (!(sender is CheckBox checkBox) || checkBox.IsChecked == true)
            {
                return;
            }

            ReplaceMatrixViewModel.AlternativeDevices.ForEach(dev => dev.IsChecked = false);
        }

        private void AlternativeDeviceCheckOnClick(object sender, RoutedEventArgs e)
        {
            ReplaceMatrixViewModel.IsAlternatesSelected =
                ReplaceMatrixViewModel
                    .AlternativeDevices
                    .Any(dev => dev.IsChecked);
        }
    }
}
