/*
 * Hosts the configurator for one configuration envelope. InitTreeViewItemModel makes a
 * ConfiguratorClientViewModel the DataContext, hooks the shared status object's download-finished
 * callback and the Adapter progress-bar delegates to it, and may start a background candidate
 * lookup. UpdateTreeViewItemModel reuses an existing view model and otherwise runs that
 * initialisation. Every other member reads the view model from DataContext and does nothing
 * without it.
 */
using Solbetia.Application.Contract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using PelreVo.ViewModels;
using GUIAdapter;

namespace PelreVo.Views
{
    /// <summary>
    /// Interaction logic for ConfiguratorClientView.xaml
    /// </summary>
    public partial class ConfiguratorClientView : UserControl
    {
        public ConfiguratorClientView()
        {
            InitializeComponent();
        }

        public void InitTreeViewItemModel(IConfigurationService configurationService, ConfigurationEnvelop envelop, bool setCiscoOneTraanslation, IntPtr parentWnd, DelegateUpdateCiscoOneTranslationState ciscoOneTranslationEvent = null, bool bStandAloneTechService = false)
        {
            DataContext = new ConfiguratorClientViewModel(configurationService, envelop, ciscoOneTranslationEvent, bStandAloneTechService)
            ;
            IStatusInfo statusInfo = IStatusInfo.Instance;
            if (statusInfo != null)
            {
                // Plain assignment replaces any earlier handler on the shared status object. The
                // refresh is posted to this view's dispatcher and reads DataContext when it runs,
                // not when it was registered.
                statusInfo.OnDownloadServicesFinished = (cur) =>
                {
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        if (DataContext is ConfiguratorClientViewModel vm)
                            vm.RefreshDownloadServiceAndPricesObjectAndIcons();
                    }));
                };
            }

            if (DataContext is ConfiguratorClientViewModel vm1)
            {
                // The owner is resolved each time the bar starts. Inside a WPF Window, that
                // window's handle parents the bar. When Window.GetWindow returns null, the
                // parentWnd handle given at initialisation is used instead.
                ConfiguratorClientViewModel.InitProgressBar del1 = (cur) =>
                {
                    Window window = Window.GetWindow(this);
                    if (window != null)
                    {
                        Adapter.Init(cur, "", new WindowInteropHelper(window).Handle);
                    } else
                    {
                        Adapter.Init(cur, "", parentWnd);
                    }
                };

                ConfiguratorClientViewModel.DestroyProgressBar del2 = () => Adapter.Destroy();

                vm1.SetPrograssBarDelegates(del1, del2);
            }

            if (setCiscoOneTraanslation)
            {
                AsyncGetCiscoCandidate(configurationService, envelop, parentWnd);
            }
        }
        /// <summary>
        /// The caller does not await this method. It waits for the service, then for the update
        /// posted to the dispatcher. Any exception from either step is only written to debug
        /// output, since an async void method returns no task to observe.
        /// </summary>
        private async void AsyncGetCiscoCandidate(IConfigurationService configurationService,
            ConfigurationEnvelop envelop, IntPtr parentWnd)
        {
            try
            {
                var ciscoOneCandidate = await configurationService.AsyncGetCiscoOneCandidate(envelop);
                await this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (DataContext is ConfiguratorClientViewModel vm)
                        vm.UpdateCiscoOneCandidate(ciscoOneCandidate, parentWnd);
                }));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
        }
        public void UpdateTreeViewItemModel(IConfigurationService configurationService, ConfigurationEnvelop envelop,
             bool setCiscoOneTraanslation, IntPtr parentWnd, DelegateUpdateCiscoOneTranslationState ciscoOneTranslateEvent = null, bool bStandAloneTechService = false)
        {
            // An existing view model only receives the new envelope, so the remaining arguments
            // matter only on first initialisation.
            if (DataContext is ConfiguratorClientViewModel vm)
            {
                vm.UpdateVm(envelop);
            }
            else
            {
                InitTreeViewItemModel(configurationService, envelop, setCiscoOneTraanslation, parentWnd, ciscoOneTranslateEvent, bStandAloneTechService);
            }
        }

        /// <summary>
        /// deviceName keeps the caller's value when there is no view model or no consolidated tree.
        /// Otherwise it gets the tree's name after the translate update has run.
        /// </summary>
        public void InvokeCiscoOneTranslateEvent(ref string deviceName)
        {
            ConfiguratorClientViewModel vm = DataContext as ConfiguratorClientViewModel;
            if (vm == null)
            {
                return;
            }

            vm.UpdateCiscoOneTranslate();
            if (vm.ConfigEnvelop?.ConsolidatedTree == null)
            {
                return;
            }

            deviceName = vm.ConfigEnvelop.ConsolidatedTree.Name;
        }

        public Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationEnvelop ConfigEnvelop
        {
            get
            {
                ConfiguratorClientViewModel vm = DataContext as ConfiguratorClientViewModel;
                if (vm == null)
                {
                    return null;
                }

                return vm.ConfigEnvelop;
            }
        }

        public void Validate()
        {
            ConfiguratorClientViewModel vm = DataContext as ConfiguratorClientViewModel;

            if (vm == null)
            {
                return;
            }

            // Logical focus in this control's focus scope is cleared before validating. Afterwards
            // the inner tree's scroll viewer returns to the top.
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this), null);
            vm.Validate();
            (myTreeView.myTreeView.Template.FindName("PART_ScrollViewer", myTreeView.myTreeView) as ScrollViewer).ScrollToTop();
        }

        public void CloseServicesDbConnection()
        {
        }

        private void CorrectReginalSetting()
        {
            // WPF gives elements an en-US Language by default. This metadata override makes every
            // FrameworkElement use the current culture's IETF tag for formatting.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        private void mainGrid_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e == null || e.MouseDevice == null)
            {
                return;
            }

            Control control = e.MouseDevice.Target as Control;

            if (control != null)
            {
                // Clicking a control that cannot take focus moves focus from this view on to the
                // next element.
                if (!control.Focusable)
                {
                    MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }
    }
}
