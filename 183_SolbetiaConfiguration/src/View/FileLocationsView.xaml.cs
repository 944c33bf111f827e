/*
 * Code-behind exposing two cached commands. One takes a TextBox as its parameter, shows a folder
 * browser starting at the box's text and writes the chosen folder back into it. The other lets the
 * user pick a file and passes its path to FileLocationsViewModel.ImportFileLocations.
 */
namespace Solbetia.Configuration.View
{
    using System.Windows.Controls;
    using System.Windows.Input;

    using Solbetia.Configuration.Commands;
    using Solbetia.Configuration.ViewModel;

    /// <summary>
    /// Code behind for FileLocations and the methods specific to this UserControl.
    /// </summary>
    public partial class FileLocationsView : UserControl
    {
        private RelayCommand _setFilesLocation;
        public ICommand SetFilesLocation
        {
            get
            {
                // Unlike ImportData, this passes the command parameter through, and SetLocation
                // expects that parameter to be a TextBox.
                return _setFilesLocation ?? (_setFilesLocation = new RelayCommand(this.SetLocation));
            }
        }

        private RelayCommand _importData;
        public ICommand ImportData
        {
            get
            {
                return _importData ?? (_importData = new RelayCommand(p => Import()));
            }
        }

        public FileLocationsView()
        {
            this.InitializeComponent();
        }

        private void SetLocation(object field)
        {
            // A null parameter, or one of any other type, makes the command do nothing.
            TextBox dataContext = field as TextBox;

            if (dataContext != null)
            {
                string Folder = string.Empty;
                if (ViewsUtil.OpenFolderBrowser(dataContext.Text, ref Folder) == System.Windows.Forms.DialogResult.OK)
                {
                    // Writes to the TextBox itself; the view model is not touched here.
                    dataContext.Text = Folder;
                }
            }
            
        }

        private void Import()
        {
            var vm = this.DataContext as FileLocationsViewModel;
            if (vm != null)
            {
                string fileName = string.Empty;
                // A null filter is passed, so any filtering is left to ViewsUtil; the import runs
                // only on OK.
                if (ViewsUtil.OpenFileBrowser(ref fileName, null) == System.Windows.Forms.DialogResult.OK)
                {
                    vm.ImportFileLocations(fileName);
                }
            }
        }
    }
}
