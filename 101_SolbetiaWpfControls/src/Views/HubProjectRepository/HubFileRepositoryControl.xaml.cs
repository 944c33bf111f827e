/*
 * Code-behind for a list of hub files. Each button handler first picks a file or folder, then
 * starts a progress poller, then hands the work to the view model's upload, download or delete
 * command. UpdateProgressBarAsync resets ViewModel.ProcessCounter. It then polls that counter on a
 * background task, copying it into the progress bar until the expected item count is reached.
 * Clicking a column header re-sorts the list's default collection view by that column's binding
 * path, with arrow templates marking the direction. The hosting window assigns ViewModel, and the
 * handlers read it.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solbetia.WpfControls.Model.HubProjectRepository;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.Views.HubProjectRepository
{
    /// <summary>
    /// Interaction logic for HubFileRepositoryControl.xaml
    /// </summary>
    public partial class HubFileRepositoryControl : UserControl
    {
        public HubFileRepositoryControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The last sorted header and its direction are remembered so that a second click on the
        /// same header flips the order.
        /// </summary>
        GridViewColumnHeader _lastHeaderClicked = null;
        ListSortDirection _lastDirection = ListSortDirection.Ascending;

        /// <summary>
        /// A plain property, not a dependency property; HubFileRepositoryWindow assigns it after
        /// InitializeComponent, and most handlers return early while it is null.
        /// </summary>
        public Solbetia.WpfControls.ViewModels.HubProjectRepository.HubFilesDataVm ViewModel
        {
            get; set;
        }

        private void CloseWindow()
        {
            // GetWindow gives null when the control is not hosted in a window, so nothing is
            // closed then.
            Window parentWin = Window.GetWindow(this);
            parentWin?.Close();
        }

        private void ElterixCloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        private void UploadButton_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null)
                return;
            string fileToUpload = string.Empty;
            // BrowseFile fills fileToUpload through the ref argument; on false the handler stops
            // before the poller starts.
            if (!WpfControls.Utils.Utils.BrowseFile(ref fileToUpload))
                return;

            // The poller is started before the command with a count of 1, so it waits until
            // ProcessCounter reaches 1.
            this.UpdateProgressBarAsync(1);
            ViewModel.UploadAllCommandExecute(new string[] { fileToUpload });
        }

        private void ElterixUploadButton_Drop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                return;

            // FileDrop data is an array of paths; the poller expects one counted item per path, so
            // dropping 3 files makes it wait for ProcessCounter to reach 3.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            this.UpdateProgressBarAsync(files.Length);
            ViewModel.UploadAllCommandExecute(files);
        }

        private void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null)
                return;
            // The clicked element's DataContext is taken as the row's HubFileData; any other value
            // ends the handler.
            HubFileData fileData = (sender as FrameworkElement).DataContext as HubFileData;
            if (fileData == null)
                return;

            string folderName = string.Empty;
            if (!WpfControls.Utils.Utils.SelectFolder(ref folderName))
                return;

            this.UpdateProgressBarAsync(1);
            ViewModel.DownloadCommandExecute(folderName, fileData);
        }

        private void DownloadAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null)
                return;
            string folderName = string.Empty;
            if (!WpfControls.Utils.Utils.SelectFolder(ref folderName))
                return;

            // Passing null instead of a single file asks for every file, so the poller waits for
            // NumOfFiles completions.
            this.UpdateProgressBarAsync(ViewModel.NumOfFiles);
            ViewModel.DownloadCommandExecute(folderName, null);
        }


        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            HubFileData fileData = (sender as FrameworkElement).DataContext as HubFileData;
            if (fileData == null) return;
            if (ViewModel == null) return;

            this.UpdateProgressBarAsync(1);
            ViewModel.DeleteFileCommandExecute(fileData);
        }

        private void GridViewColumnHeader_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Headers without a column, such as the padding header, are not resized.
            if ((sender as GridViewColumnHeader).Column == null)
                return;
            // Keeps a 50-pixel minimum: a column dragged to 30 is set back to 50.
            if (e.NewSize.Width <= 50)
            {
                e.Handled = true;
                (sender as GridViewColumnHeader).Column.Width = 50;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

              (ResultsLstVw.View as GridView).Columns[(ResultsLstVw.View as GridView).Columns.Count - 1].Width = 0;
        }
        private void ResultsLstVw_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null)
            {
                // The padding header fills the space after the last column and has no column to
                // sort.
                if (headerClicked.Role != GridViewColumnHeaderRole.Padding)
                {
                    ListSortDirection direction;
                    // A newly clicked header starts ascending; clicking the same header again
                    // flips the previous direction.
                    if (headerClicked != _lastHeaderClicked)
                        direction = ListSortDirection.Ascending;
                    else
                    {
                        if (_lastDirection == ListSortDirection.Ascending)
                            direction = ListSortDirection.Descending;
                        else
                            direction = ListSortDirection.Ascending;
                    }

                    // Only columns with a DisplayMemberBinding can be sorted; template-only
                    // columns leave the current sort unchanged.
                    Binding columnBinding = headerClicked.Column.DisplayMemberBinding as Binding;
                    if (columnBinding == null)
                        return;
                    // The binding's property path becomes the property name of the
                    // SortDescription.
                    string header = columnBinding?.Path.Path
                        ?? headerClicked.Column.Header as string;
                    Sort(header, direction);
                    // The arrow templates come from this control's Resources.
                    if (direction == ListSortDirection.Ascending)
                        headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                    else
                        headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;

                    // The arrow is removed from the previously sorted header, so only one header
                    // shows a direction.
                    if (_lastHeaderClicked != null && _lastHeaderClicked != headerClicked)
                        _lastHeaderClicked.Column.HeaderTemplate = null;
                    _lastHeaderClicked = headerClicked;
                    _lastDirection = direction;
                }
            }
        }

        /// <summary>
        /// Replaces any existing sort with a single SortDescription on the default view of
        /// ItemsSource. The list shows this view, so its rows are reordered while the source
        /// collection keeps its own order. A null name changes nothing.
        /// </summary>
        private void Sort(string sortBy, ListSortDirection direction)
        {
            if (sortBy == null)
                return;

            ICollectionView dataView = CollectionViewSource.GetDefaultView(ResultsLstVw.ItemsSource);

            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
        }

        private void UpdateProgressBarAsync(int numOfItems)
        {
            // These resets run on the UI thread before the task starts, so the bar begins at 0.
            this.ViewModel.IsProcessing = true;
            this.ViewModel.ProcessCounter = 0;
            this.statusProgress.Value = 0;
            
            Task.Run(() => {
                // Polls every 50 ms; the loop ends only once the counter reaches numOfItems.
                while (this.ViewModel.ProcessCounter < numOfItems)
                {
                    System.Threading.Thread.Sleep(50);
                    // The progress bar belongs to the UI thread, so the update goes through
                    // Dispatcher.Invoke.
                    this.Dispatcher.Invoke(() => this.statusProgress.Value = this.ViewModel.ProcessCounter);
                }
                // One last update shows the final count, including when the loop body never ran.
                this.Dispatcher.Invoke(() => this.statusProgress.Value = this.ViewModel.ProcessCounter);

                this.ViewModel.ProcessCounter = 0;
                
                // The finished bar stays visible for 500 ms before Status is cleared and
                // IsProcessing turns false.
                System.Threading.Thread.Sleep(500);
                this.ViewModel.Status = string.Empty;
                this.ViewModel.IsProcessing = false;
            });
        }
    }
}
