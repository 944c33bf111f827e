/*
 * Hub project repository browser. The grid layout is restored from XML when the control is built
 * and written back before a download and before closing. Editing the search text refreshes the
 * view model's data with the typed text, while Enter runs the search command only when the search
 * button is enabled. CloseInternal closes the hosting window, which raises that window's Closing
 * event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Editors;
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Base.Utils;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for HubProjectRepositoryControl.xaml
    /// </summary>
    public partial class HubProjectRepositoryControl : UserControl
    {
        public HubProjectRepositoryControl()
        {
            InitializeComponent();
            // This runs after InitializeComponent so the named grid exists; the save calls below
            // use the same grid and false flag.
            GridSerializerUtils.LoadGridSerializationFromXml(HubProjectRepositoryGrid, null, false);
        }

        public HubProjectRepositoryVm ViewModel { get; set; }

        private void ButtonClose_OnClick(object sender, RoutedEventArgs e)
        {
            CloseInternal();
        }

        private void ButtonDownload_OnClick(object sender, RoutedEventArgs e)
        {
            GridSerializerUtils.SaveGridSerializationToXml(HubProjectRepositoryGrid, false);
            // The layout is saved before the download command runs, and the command receives this
            // control as its argument.
            ViewModel.DownloadHubProjectCommandExecute(this);
        }

        /// <summary>
        /// This is public so other code can close the window without losing the grid layout; the
        /// layout is saved before Close is called.
        /// </summary>
        public void CloseInternal()
        {
            GridSerializerUtils.SaveGridSerializationToXml(HubProjectRepositoryGrid, false);
            var window = Window.GetWindow(this);
            window?.Close();
        }
        #region Methods

        private void TSearch_OnEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Only a ElterixTextEdit sender is handled; any other sender is ignored.
            var bbe = sender as ElterixTextEdit;
            if (bbe?.Text != null)
                ViewModel.RefreshData(bbe.Text);
        }

        private void TSearch_OnKeyDown(object sender, KeyEventArgs e)
        {
            // While the search button is disabled, no key starts a search, Enter included.
            if (!BSearch.IsEnabled)
                return;

            if (e.Key == Key.Return)
                ViewModel.SearchHubProjectCommandExecute();
        }
        #endregion Methods

    }
}
