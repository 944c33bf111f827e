/*
 * Builds the options tree for a settings window and routes selection, help, approval and cancel to
 * per-page view models. The constructor fills the menu from fixed entries plus runtime and
 * service-mode checks, creates an event aggregator, then selects the first entry. Selecting an
 * entry creates its page view model on first use from the entry's ContentType, hands it the shared
 * aggregator and loads it with the names of the entry's children. Approval and cancel walk the
 * whole tree but only reach pages that have been created. The vendor event lets a page move the
 * selection to one of its child entries.
 */
using Microsoft.Practices.Prism.Events;
using System.Linq;
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Input;
using Solbetia.Configuration.Commands;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Solbetia.Configuration.ViewModel
{
    public class MainWindowVm : ViewModelBase
    {
        /// <summary>
        /// Root menu entries. The constructor fills this field directly, so no change notification
        /// is raised for the initial list.
        /// </summary>
        ObservableCollection<OptionItemVM> _optionsCollection;
        /// <summary>
        /// Set only through NavigateToView in this class.
        /// </summary>
        private object _currentView;
        private OptionItemVM _selectedItem;
        private RelayCommand _helpCommand;

        #region Observable Colections

        public ObservableCollection<OptionItemVM> OptionsMenueCollection
        {
            get { return _optionsCollection; }
            set
            {
                _optionsCollection = value;
                RaisePropertyChanged(() => OptionsMenueCollection);
            }
        }

        #endregion

        #region Properties

        public object CurrentView
        {
            get { return _currentView; }
            set
            {
                _currentView = value;
                RaisePropertyChanged(() => CurrentView);
            }
        }

        public OptionItemVM SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;

                // Page view models are built lazily, once per entry. On a second selection
                // ContentVM is already set, so the setter only raises the change. The aggregator
                // is assigned before Load, so the page already has it while loading.
                if (_selectedItem.ContentVM == null && _selectedItem.ContentType != null)
                {
                    _selectedItem.ContentVM = Activator.CreateInstance(_selectedItem.ContentType) as OptionControlBaseViewModel;
                    _selectedItem.ContentVM.OptionsEventAggregator = OptionsEventAggregator;
                    RaisePropertyChanged(() => SelectedItem);
                    // Leaf entries pass null and a group passes its child names in order. For
                    // example, a vendor group built with three entries passes a list of three
                    // names.
                    List<string> children = _selectedItem.Children != null ? _selectedItem.Children.Select(x => x.Name).ToList() : null;
                    _selectedItem.ContentVM.Load(children);
                }
                else
                {
                    RaisePropertyChanged(() => SelectedItem);
                }
            }
        }

        public ICommand Help
        {
            get
            {
                // The command is created on first read and reused afterwards. Its parameter is
                // ignored.
                if (_helpCommand == null)
                {
                    _helpCommand = new RelayCommand(p => this.HelpExecute());
                }
                return _helpCommand;
            }
        }


        #endregion

        #region Constructor

        public MainWindowVm()
        {
            // Building the menu only records page types, so it can run before the aggregator
            // exists. Selecting the first entry comes last, after InitEvents, so any page created
            // from that selection gets a non-null aggregator.
            InitOptionsMenuCollection();
            InitEvents();

            #region Init Menu Options
            if (OptionsMenueCollection != null && OptionsMenueCollection.Count > 0)
            {
                OptionsMenueCollection[0].IsSelected = true;
            }
            #endregion
        }

        private void InitEvents()
        {
            OptionsEventAggregator = new EventAggregator();
            // Vendor names published on this aggregator are routed to ChangeSelectedVendor.
            OptionsEventAggregator.GetEvent<VendorSelectedEvent>().Subscribe(ChangeSelectedVendor);
        }

        private void InitOptionsMenuCollection()
        {

            // Insertion order is menu order: three fixed entries, the vendor group, three more
            // fixed entries, two entries added only outside service mode, and file locations last.
            // That gives ten roots normally and eight in service mode.
            _optionsCollection = new ObservableCollection<OptionItemVM>
            {
                new OptionItemVM("Configuration", typeof(ConfigurationControlViewModel), null),
                new OptionItemVM("Project Repository", typeof(HubViewModel), null),
                new OptionItemVM("ChannelXpert", typeof(PartnerCentralViewModel), new ObservableCollection<OptionItemVM>
                {
                    new OptionItemVM("PromotionXpert", typeof(PromotionXpertViewModel), null)
                })
            };

            ObservableCollection<OptionItemVM> vendorOptions = new ObservableCollection<OptionItemVM>();
            // The Lanvoro runtime shows only the Lanvoro vendor page; all other runtimes get Cisco
            // and Riverbed by device visibility, with Avaya always added.
            if (DxAPI.Application.ActiveApplication.RunTimeID.Equals("lanvoro", StringComparison.InvariantCultureIgnoreCase))
            {
                vendorOptions.Add(new OptionItemVM("Lanvoro", typeof(VendorSpecificLanvoroViewModel), null));
            }
            else
            {
                if (DxAPI.Application.IsVendorDeviceVisible((int)DxAPI.eDeviceVendor.Cisco))
                {
                    vendorOptions.Add(new OptionItemVM("Cisco", typeof(VendorSpecificCiscoViewModel), null));
                }
                if (DxAPI.Application.IsVendorDeviceVisible((int)DxAPI.eDeviceVendor.Riverbed))
                {
                    vendorOptions.Add(new OptionItemVM("Riverbed", typeof(VendorSpecificRiverbedViewModel), null));
                }
                vendorOptions.Add(new OptionItemVM("Avaya", typeof(VendorSpecificAvayaViewModel), null));

            }
            if (vendorOptions.Count > 0)
            {
                _optionsCollection.Add(new OptionItemVM("Vendor Specific", typeof(VendorSpecificViewModel),
                        vendorOptions));
            }

            _optionsCollection.Add(new OptionItemVM("Drawing", typeof(DrawingViewModel), null));
            _optionsCollection.Add(new OptionItemVM("Edit Protocol", typeof(EditProtocolViewModel), null));
            _optionsCollection.Add(new OptionItemVM("Reports", typeof(ReportsViewModel), null));

            if (!ZenraFen.DXUtils.IsDxServiceMode)
            {
                _optionsCollection.Add(new OptionItemVM("Solbetia Discovery", typeof(SolbetiaDiscoveryViewModel), null));
                _optionsCollection.Add(new OptionItemVM("Proxy Settings", typeof(ProxySettingsViewModel), null));

            }
            _optionsCollection.Add(new OptionItemVM("File Locations", typeof(FileLocationsViewModel), null));
        }

        #endregion

        #region Private Methods

        private void ChangeSelectedVendor(string currVendor)
        {
            if (SelectedItem != null)
            {
                // Looks only among the children of the current selection and matches Name exactly
                // and case-sensitively. A name with no match leaves both selection and expansion
                // unchanged.
                OptionItemVM newSelected = SelectedItem.Children.Where(o => o.Name == currVendor).FirstOrDefault();
                if (newSelected != null)
                {
                    // The parent is expanded before the child is marked selected, so the child
                    // sits in an opened branch.
                    SelectedItem.IsExpanded = true;
                    newSelected.IsSelected = true;
                }
            }
        }

        #endregion

        #region Public Methods

        public bool ApprovalExecute()
        {
            return ApprovalExecute(OptionsMenueCollection);
        }

        /// <summary>
        /// Walks the tree depth-first, approving an entry's children before its own page. The first
        /// page that returns false stops the walk, and later pages are not approved. Entries whose
        /// page was never opened have no ContentVM and are skipped. For example, if the second
        /// child of the vendor group refuses, neither the group page nor any later root is asked.
        /// </summary>
        private bool ApprovalExecute(ObservableCollection<OptionItemVM> collection)
        {
            foreach (var item in collection)
            {
                if (item.Children != null)
                {
                    if (!ApprovalExecute(item.Children))
                    {
                        return false;
                    }
                }
                if (item.ContentVM != null)
                {
                    if (!item.ContentVM.ApprovalExecute())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool CancelExecute()
        {
            return CancelExecute(OptionsMenueCollection);
        }

        /// <summary>
        /// Uses the same depth-first walk and early stop as approval, calling CancelExecute on each
        /// created page.
        /// </summary>
        private bool CancelExecute(ObservableCollection<OptionItemVM> collection)
        {
            foreach (var item in collection)
            {
                if (item.Children != null)
                {
                    if (!CancelExecute(item.Children))
                    {
                        return false;
                    }
                }
                if (item.ContentVM != null)
                {
                    if (!item.ContentVM.CancelExecute())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public void NavigateToView(object viewToNavigate)
        {
            CurrentView = viewToNavigate;
        }

        /// <summary>
        /// Help goes to the page of the current selection. An entry whose page has not been created
        /// does nothing.
        /// </summary>
        public void HelpExecute()
        {
            if (SelectedItem.ContentVM != null)
            {
            SelectedItem.ContentVM.HelpExecute();
        }
        }

        #endregion
    }
}
