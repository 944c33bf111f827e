/*
 * Code-behind exposing two lazily created commands for the control. One opens a file browser for
 * template project files and writes the chosen path into the ConfigurationControlViewModel. The
 * other runs the host's location dialog and then calls the view model's SetDefaultLocation. Both
 * reach the view model through DataContext, and the view model step is skipped when DataContext is
 * not a ConfigurationControlViewModel.
 */
namespace Solbetia.Configuration.View
{
    using System.Windows.Controls;
    using System.Windows.Input;

    using Solbetia.Configuration.Commands;
    using Solbetia.Configuration.Models;
    using Solbetia.Configuration.ViewModel;
    using DxAPI;
    /// <summary>
    /// Interaction logic for ConfigurationControlView.xaml
    /// </summary>
    public partial class ConfigurationControlView : UserControl
    {
        private RelayCommand _setTemplatePath;
        public ICommand SetTemplatePath
        {
            get
            {
                // Created on first access and cached, so every read returns the same RelayCommand;
                // the command parameter is ignored.
                return _setTemplatePath ?? (_setTemplatePath = new RelayCommand(p => SetPath()));
            }
        }
        private RelayCommand _setDefaultLocationEvent;
        public ICommand SetDefaultLocationEvent
        {
            get
            {
                return _setDefaultLocationEvent ?? (_setDefaultLocationEvent = new RelayCommand(p => SetDefaultLocation()));
            }
        }
        /// <summary>
        /// initializes a new instance of the <see cref="ConfigurationControlView" /> class.
        /// </summary>
        public ConfigurationControlView()
        {
            InitializeComponent();
        }

        private void SetPath()
        {
            ConfigurationControlViewModel vm = this.DataContext as ConfigurationControlViewModel;
            if (vm == null)
                return;
            string fileName = string.Empty;
            // Offers .npt and .npst as two separate filter entries.
            string fileFilter = "Legacy Template project files(*.npt) | *.npt | Template project files(*.npst) | *.npst";
            // The path changes only when the dialog returns OK; cancelling leaves
            // DesignTemplatePath as it was.
            if (ViewsUtil.OpenFileBrowser(ref fileName, fileFilter) == System.Windows.Forms.DialogResult.OK)
            {
                vm.DesignTemplatePath = fileName;
            }
        }

        private void SetDefaultLocation()
        {
            // Runs before the DataContext check, so the dialog appears even without a matching
            // view model; the view model call comes only after it returns.
            Application.RunLocationDialog();

            ConfigurationControlViewModel vm = this.DataContext as ConfigurationControlViewModel;
            if (vm != null)
                vm.SetDefaultLocation();
        }

    }
}
