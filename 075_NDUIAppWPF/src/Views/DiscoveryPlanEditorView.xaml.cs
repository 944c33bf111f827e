/*
 * Code-behind for the discovery plan editor. Each add handler builds a new item view model flagged
 * IsNewItem, appends it to a collection on the editor view model and selects it. It then queues
 * CallEditItem on the dispatcher so the list control opens the new row for editing. The
 * question-mark handlers show help in one of two flyouts: FlyoutControl, whose Content is set
 * directly, or helpFlyout, which is fed through the HelpText property. The remaining handlers
 * forward to the view model, run the import-ranges dialog or pick the CLI output folder. InitVm
 * has to run before any add handler, since those handlers use _vm without a null check.
 */
using DevExpress.Xpf.Editors.Flyout;
using log4net;
using NDUIApp.WPF.Controls;
using NDUIApp.WPF.Utils;
using NDUIApp.WPF.ViewModels;
using System;
using System.Linq;
using System.Windows;
using UserControl = System.Windows.Controls.UserControl;
using DevExpress.Mvvm;

namespace NDUIApp.WPF.Views
{
    public partial class DiscoveryPlanEditorView : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by InitVm. The add handlers and ImportRanges_OnImportOpen dereference it
        /// directly, while the hyperlink handlers use ?. and do nothing when it is still null.
        /// </summary>
        private DiscoveryPlanEditorViewModel _vm;
        /// <summary>
        /// Backing store for HelpText, defaulting to an empty string. The HelpText setter writes
        /// here and then raises PropertyChanged, so both dependency-property and
        /// INotifyPropertyChanged listeners see each help message.
        /// </summary>
        public static readonly DependencyProperty HelpTextProperty =
        DependencyProperty.Register("HelpText", typeof(string), typeof(ReorderListBoxControl), new PropertyMetadata(""));
        /// <summary>
        /// The logger is named after the declaring type, which reflection finds once during static
        /// initialisation.
        /// </summary>
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        public DiscoveryPlanEditorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets DataContext for the XAML bindings and keeps a typed copy for the code-behind.
        /// CLI_Output_Path_Click reads DataContext rather than this field.
        /// </summary>
        public void InitVm(DiscoveryPlanEditorViewModel vm)
        {
            DataContext = vm;
            _vm = vm;
        }

        /// <summary>
        /// The edit anchor is the row element of the grid's focused row, so this must run after the
        /// grid has reacted to the selection set in the add handler. The ApplicationIdle dispatch
        /// in each add handler provides that delay.
        /// </summary>
        private void CallEditItem(ReorderListBoxControl rlbc, DevExpress.Mvvm.ViewModelBase newItem)
        {
            FrameworkElement tableView = rlbc.gridControl.View.GetRowElementByRowHandle(rlbc.gridControl.View.FocusedRowHandle);
            rlbc.EditItem(newItem, tableView);
        }
        private void CredentialsSNMP_OnAddItem(object sender, RoutedEventArgs e)
        {
            // The item is flagged IsNewItem before it is added, so anything reacting to the
            // collection change sees it as new.
            SnmpCredentialViewModel newItem = new SnmpCredentialViewModel(new NDEngine.Models.SnmpCredentialModel(2, ""))
            {
                IsNewItem = true
            };
            this._vm.CredentialsSnmp.Add(newItem);
            // Selecting the item is what moves grid focus onto it, and CallEditItem later reads
            // that focus.
            this._vm.SelectedCredentialsSnmp = newItem;
            // The handler expects a ReorderListBoxControl as sender. Any other sender gives null
            // here, and the queued CallEditItem then fails when it reads rlbc.gridControl.
            ReorderListBoxControl rlbc = sender as ReorderListBoxControl;
            // The explicit cast is needed because BeginInvoke takes a Delegate, and a method group
            // does not convert to Delegate on its own.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action<ReorderListBoxControl, ViewModelBase>)CallEditItem, rlbc, newItem);

        }

        private void CredentialsMerakiControllerSNMP_OnAddItem(object sender, RoutedEventArgs e)
        {
            // The new host-based entry starts from the model's Meraki default port and host
            // constants, so only the credentials need filling in.
            HostBasedSnmpCredentialViewModel newItem = new HostBasedSnmpCredentialViewModel(new NDEngine.Models.HostBasedSnmpCredentialModel { Version = 2, Port = NDEngine.Models.HostBasedSnmpCredentialModel.MerakiDefaultPort, HostName = NDEngine.Models.HostBasedSnmpCredentialModel.MerakiDefaultHost })
            {
                IsNewItem = true
            };
            // This list has its own collection and selection property, separate from the plain
            // SNMP credentials.
            this._vm.MerakiControllerCredentialsSnmp.Add(newItem);
            this._vm.SelectedMerakiControllerCredentialsSnmp = newItem;
            ReorderListBoxControl rlbc = sender as ReorderListBoxControl;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action<ReorderListBoxControl, ViewModelBase>)CallEditItem, rlbc, newItem);

        }

        private void MerakiRestAPI_OnAddItem(object sender, RoutedEventArgs e)
        {
            // API key entries start from a default-constructed model and follow the same add,
            // select and deferred-edit order.
            RestAPIKeyModelViewModel newItem = new RestAPIKeyModelViewModel(new NDEngine.Models.RestAPIKeyModel())
            {
                IsNewItem = true
            };
            this._vm.MerakiRestAPIKeys.Add(newItem);
            this._vm.SelectedMerakiRestAPIKey = newItem;
            ReorderListBoxControl rlbc = sender as ReorderListBoxControl;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action<ReorderListBoxControl, ViewModelBase>)CallEditItem, rlbc, newItem);

        }

        private void CredentialsCli_OnAddItem(object sender, RoutedEventArgs e)
        {
            // New CLI credentials start with empty strings and the Telnet connection type.
            CliCredentialViewModel newItem = new CliCredentialViewModel(new NDEngine.Models.CliCredentialModel("", "",""){ CliConnectionType = NDEngine.General.CliConnectionTypeEnum.Telnet })
            {
                IsNewItem = true
            };
            this._vm.CredentialsCli.Add(newItem);
            this._vm.SelectedCredentialsCli = newItem;
            ReorderListBoxControl rlbc = sender as ReorderListBoxControl;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action<ReorderListBoxControl, ViewModelBase>)CallEditItem, rlbc, newItem);

        }

        private void ScopeSeed_OnAddItem(object sender, RoutedEventArgs e)
        {
            // The new seed starts with an empty string in its model.
            ScopeSeedViewModel newItem = new ScopeSeedViewModel(new NDEngine.Models.ScopeSeedModel("", 2))
            {
                IsNewItem = true
            };
            this._vm.Scopes.Add(newItem);
            // Seeds and ranges share the Scopes collection and the same selection property.
            this._vm.SelectedScopeSeedOrRange = newItem;
            ReorderListBoxControl rlbc = sender as ReorderListBoxControl;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action<ReorderListBoxControl, ViewModelBase>)CallEditItem, rlbc, newItem);
        }
        private void Range_OnAddItem(object sender, RoutedEventArgs e)
        {
            // Range and excluded-range buttons share RangeAddItem and differ only in the flag
            // passed.
            RangeAddItem(sender, false);
        }

        private void ExcludeRange_OnAddItem(object sender, RoutedEventArgs e)
        {
            RangeAddItem(sender, true);
        }
        /// <summary>
        /// Creates an IP-to-IP range and marks it excluded when bIsExluded is true. The item goes
        /// into the same Scopes collection either way.
        /// </summary>
        private void RangeAddItem(object sender, bool bIsExluded)
        {
            ScopeRangeViewModel newItem = new ScopeRangeViewModel(new NDEngine.Models.ScopeRangeModel(NDEngine.General.ScopeRangeType.IPToIP))
            {
                IsNewItem = true,
                IsExcludeRange = bIsExluded
            };
            this._vm.Scopes.Add(newItem);
            this._vm.SelectedScopeSeedOrRange = newItem;
            ReorderListBoxControl rlbc = sender as ReorderListBoxControl;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action<ReorderListBoxControl, ViewModelBase>)CallEditItem, rlbc, newItem);

        }
        /// <summary>
        /// Opens the import dialog modally over this control's window. ShowDialog returns bool?,
        /// and only an explicit true imports; false or null is logged as a cancel.
        /// </summary>
        private void ImportRanges_OnImportOpen(object sender, RoutedEventArgs e)
        {
            ImportRangesViewModel vm = new ImportRangesViewModel();
            ImportRangesView rv = new ImportRangesView(vm);
            rv.Owner = Window.GetWindow(this);
            rv.Title = "Import Ranges";
            var result = rv.ShowDialog();
            if (result.HasValue && result.Value)
            {
                _log.InfoFormat("Importing ranges...");
                // The ranges are imported as excluded only when the dialog's selected type is
                // ExcludedRangesType, otherwise as included. ConfigChanged is set on PocViewModel
                // only on this accepted path.
                _vm.AddMultipleRanges(vm.RangesList, vm.SelectedRangesType == ImportRangesType.ExcludedRangesType ? true : false);
                PocViewModel.ConfigChanged = true;
            }
            else
            {
                _log.InfoFormat("Importing ranges canceled");
            }
        }

        #region "Help"
        public string HelpText
        {
            get
            {
                return (string)GetValue(HelpTextProperty);
            }
            set
            {
                SetValue(HelpTextProperty, value);
                this.RaisePropertyChanged("HelpText");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// FlyoutControl is shared by this group of handlers. Each one moves its placement target
        /// and replaces its content before opening it, so the last click decides which message
        /// shows.
        /// </summary>
        private void CollectConfigHyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            FlyoutControl.PlacementTarget = CollectConfigQuestionMarkTextBlock;
            FlyoutControl.Content = "For some devices retrieving the configuration will require CLI credentials.";
            FlyoutControl.IsOpen = true;
        }

        private void CollectCsaHyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            FlyoutControl.PlacementTarget = CsaQuestionMarkTextBlock;
            // The product name in the message depends on the static CliState.HasCLIDiData flag at
            // click time.
            var systemName = NDEngine.General.CliState.HasCLIDiData ? "CALTEVEX" : "CSA";
            FlyoutControl.Content = "Telnet/ SSH credentials are mandatory if you wish to collect Telnet/ SSH related " + systemName + " data.";
            FlyoutControl.IsOpen = true;
        }
        private void CollectWiFiInfoHyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            FlyoutControl.PlacementTarget = CollectWiFiQuestionMarkTextBlock;
            FlyoutControl.Content = "Telnet/ SSH credentials are mandatory if you wish to collect WiFi clients.";
            FlyoutControl.IsOpen = true;
        }

        private void DownloadConfigFileHyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            FlyoutControl.PlacementTarget = DownloadConfigFilesQuestionMarkTextBlock;
            FlyoutControl.Content = "Telnet/ SSH credentials are mandatory if you wish to download configuration files.";
            FlyoutControl.IsOpen = true;
        }

        private void SelectCustomCLICommandsHyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            FlyoutControl.PlacementTarget = CliCommandsInfoQuestionMarkTextBlock;
            FlyoutControl.Content = "CLI credentials are mandatory if you wish to invoke custom CLI commands.";
            FlyoutControl.IsOpen = true;
        }

        private void SelectCLIFileHyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing until InitVm has supplied a view model.
            _vm?.LoadCLICommandsFromFile();
        }
        private void InvokeCustomizeCLICommandHyperlink_Click(object sender, RoutedEventArgs e)
        {
            _vm?.InvokeCLICommandSetDialog();
        }

        private void SelectCustomSNMPCommandsHyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            FlyoutControl.PlacementTarget = SNMPCommandsInfoQuestionMarkTextBlock;
            FlyoutControl.Content = "SNMP credentials are mandatory if you wish to invoke custom SNMP commands.";
            FlyoutControl.IsOpen = true;
        }

        private void SelectSNMPFileHyperlink_Click(object sender, RoutedEventArgs e)
        {
            _vm?.LoadSNMPCommandsFromFile();
        }

        private void ReorderListBoxControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
        private void CollectCSAsQuestionMark_OnClick(object sender, RoutedEventArgs e)
        {
            // This group uses helpFlyout and sets HelpText instead of Content. The text is
            // assigned before IsOpen so the flyout opens with the new message.
            helpFlyout.PlacementTarget = csaAbout;
            // The external system name is read from LocalAppSetting on every click.
            HelpText = "Valid Telnet/ SSH credentials are mandatory for collectiong " + LocalAppSetting.GetExternalSystemName() + ".";
            helpFlyout.IsOpen = true;
        }
        private void CollectCLIAdvancedQuestionMark_OnClick(object sender, RoutedEventArgs e)
        {
            helpFlyout.PlacementTarget = cliAdvancedAbout;
            HelpText = "Enable this feature when you have products from the following vendors installed in your environment: Cisco, Juniper, Palo Alto Networks, Fortinet, 3Com, Dell, & VMware. Please note that CLI-Inspection increases the discovery runtime due to the CLI requests made to the nodes, but could result in exposing more asset-level details if the noted vendor equipment does not respond to SNMP calls.";
            helpFlyout.IsOpen = true;
        }
        private void CollectIPhonesQuestion_OnClick(object sender, RoutedEventArgs e)
        {
            helpFlyout.PlacementTarget = ciscoIPAbout;
            HelpText = "Enable this option to collect Cisco IP Phone configuration files and details, including the Cisco Model Number, MAC Address, Serial Number, Host Name, SysDesc, IP Address, and Subnet Mask.  However, using this option does result in longer Discovery network walk runtimes.";
            helpFlyout.IsOpen = true;
        }
        /// <summary>
        /// Unlike its neighbours, this handler is public and anchors the flyout to the sender, so
        /// any element can raise it.
        /// </summary>
        public void PerformPingQuestionMark_OnClick(object sender, RoutedEventArgs e)
        {
            helpFlyout.PlacementTarget = sender as FrameworkElement;
            HelpText = "If your customer environment has ICMP turned on, enabling this option instructs Discovery to Ping sweep the addresses throughout the defined IP Range before commencing SNMP & Telnet/ SSH calls.  Perform Ping helps improve Discovery's speed by telling the engine to ignore devices not responding to Ping.  Disable this option for non-ICMP enabled environments.";
            helpFlyout.IsOpen = true;
        }

        /// <summary>
        /// Goes two logical parents up from the sender and searches that ancestor's visual children
        /// for an element named "helpFlyout". It returns null when the sender, either parent or the
        /// match is missing.
        /// </summary>
        private FlyoutControl GetFlyoutControlFoDeicoveryProfile(object sender)
        {
            FrameworkElement parent = (sender as FrameworkElement)?.Parent as FrameworkElement;

            FrameworkElement fe = parent?.Parent as FrameworkElement;

            FlyoutControl helpFlyout = (fe == null ? null : TreeHelpers.GetVisualChildren(fe)?.FirstOrDefault(cur => (cur as FrameworkElement).Name == "helpFlyout")) as FlyoutControl;
            var fc = deviceDiscoveryProfileFlyout.Content;
            return helpFlyout;
        }

        private void PingFailureContinueQuestionMark_OnClick(object sender, RoutedEventArgs e)
        {
            helpFlyout.PlacementTarget = sender as FrameworkElement;
            HelpText = "When enabled, this option enhances Discovery accuracy by making SNMP & Telnet/ SSH calls to all IP Range devices, even if those failing to respond to Ping (ICMP disabled).  However, using this option does result in longer Discovery network walk runtimes.";
            helpFlyout.IsOpen = true;
        }

        private void CLI_Output_Path_Click(object sender, RoutedEventArgs e)
        {
            // The pattern match makes the click do nothing when DataContext is not a
            // DiscoveryPlanEditorViewModel.
            if (this.DataContext is DiscoveryPlanEditorViewModel vm)
            {
                HandleCLIFolderSelection(vm);
            }
        }

        private void HandleCLIFolderSelection(DiscoveryPlanEditorViewModel vm)
        {
            // The WinForms dialog is disposed by the using block. It starts at the view model's
            // current output folder and is owned by PocViewModel's current window through
            // WindowWrapper.
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.SelectedPath = vm.CLICommandOutputFolderPath;
                var result = dialog.ShowDialog(new WindowWrapper(PocViewModel.Instance.CurWindow));
                // OK and Yes are both accepted; any other result leaves the folder unchanged.
                if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
                {
                    vm.SetCLIOutputDirectory(dialog.SelectedPath);
                }
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void ForceCLICheckBox_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        private void CliAdvancedAbout_Click(object sender, RoutedEventArgs e)
        {

        }

        private void CliNumOfSessions_Click(object sender, RoutedEventArgs e)
        {
            // Anchored to the named cliNumOfSessions element, like the other helpFlyout handlers
            // apart from the two ping ones.
            helpFlyout.PlacementTarget = cliNumOfSessions;
            HelpText = "Increasing the number of CLI concurrent sessions may reduce the discovery runtime but may cause delayed requests, and as a result, unexpected responses for CLI commands.";
            helpFlyout.IsOpen = true;
        }
    }

    /// <summary>
    /// FlyoutControl subclass that adds no state, only a static click handler.
    /// </summary>
    public class DeviceProfileFlyout : FlyoutControl
    {
        public static void PerformPingQuestionMark_OnClick(object sender, RoutedEventArgs e)
        {
        }
    }
    #endregion
}
