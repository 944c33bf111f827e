using Solbetia.WpfControls.Model.ConfigWizard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.WpfControls.ViewModels.ConfigWizard
{
    /// <summary>
    /// Purpose:
    /// ConfigWizardNodeVM body focus on two part of ViewModel properties:
    /// Technology and Interface
    /// 1. For Technology, it combines select technology and how many ports required.
    /// 2. For interface, it combines select interface, current ports, and check does it satisfy.
    /// 
    /// Approach:
    /// Expose a set of ViewModel properties to sit in the UI to bind.
    /// Simple ViewModel which is not compound with anything but only have functions.
    /// </summary>
    public class ConfigWizardNodeVM : ViewModelBase
    {
        #region [ Field Members ]

        private ConfigWizardNodeListVM _container;
        private int _RequiredPorts;

        private string _selectedTechnology = null;
        private string _selectedInterface = null;

        #endregion

        #region [ Constructor & Initilization ]

        internal ConfigWizardNodeVM(ConfigWizardNodeListVM container)
        {
            this._container = container;
            // A new row starts with both combos on SELECT_ONE and a requirement of one port.
            Init(SELECT_ONE, SELECT_ONE, 1);
        }

        internal ConfigWizardNodeVM(ConfigWizardNodeListVM container, string selectedTechnology, string selectedInterface, int requiredPorts)
        {
            this._container = container;
            // No notifications are raised here; the bindings read these values when first
            // attached.
            Init(selectedTechnology, selectedInterface, requiredPorts);
        }
        private void Init(string selectedTechology, string selectedInterface, int requiredPorts)
        {
            _selectedTechnology = selectedTechology;
            _selectedInterface = selectedInterface;
            _RequiredPorts = requiredPorts;
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// The total number of Ports required for selected Technology and selected Interface
        /// </summary>
        public int RequiredPorts
        {
            get => _RequiredPorts;
            set
            {
                if (_RequiredPorts != value)
                {
                    _RequiredPorts = value;
                    RaisePropertyChanged("RequiredPorts");
                    // IsSatisfied compares against the requirement, so it must be re-evaluated
                    // whenever the requirement moves.
                    RaisePropertyChanged("IsSatisfied");
                }
            }
        }

        /// <summary>
        /// The current port usage of selected Protocol.
        /// </summary>
        public int CurrentPorts
        {
            get
            {
                // With no container, or no protocol for this pair, the row reports zero ports
                // rather than failing.
                GuiProtocol currentProtocol = _container?.GetProtocol(_selectedTechnology, _selectedInterface);
                return currentProtocol == null ? 0 : currentProtocol.NumberOfPorts;
            }
        }

        /// <summary>
        /// Get the validity of port based on Technology and condictions of Port.
        /// 
        /// If the current port is satisfied the port condition.
        /// For example, required port is 1 or more.
        /// Not satisfied: If current port is 0, which is Access.
        /// Else satisfied: 1 or more.
        /// </summary>
        public bool IsSatisfied
        {
            get
            {
                // Feature: CCW - 18.4 Ability to select one or multiple protocols on DC to DC interface for MPLS
                if (_selectedTechnology != HIGH_LEVEL_PROTOCOL)
                    return CurrentPorts >= _RequiredPorts;
                else
                {
                    // High level protocol rows ignore port counts and ask the container whether
                    // every comma-separated interface is present; with no handler attached the row
                    // is never satisfied.
                    if (_container?.HasAllProtocolsEvent != null)
                        return _container.HasAllProtocolsEvent(_selectedInterface.Split(','));
                    else
                        return false;
                }
            }
        }

        /// <summary>
        /// In the middle of Technology and Interface ComboBoxes, we use it to tuned the Technology ComboBox.
        /// </summary>
        public IEnumerable<string> Technologies
        {
            get
            {
                var techs = _container?._technologyToInterfacesMap?.Keys?.ToList();

                if (techs == null)
                {
                    techs = new List<string>();
                }

                // Include the user selection if it's not null
                string selectedTechnology = _selectedTechnology;
                // A stored selection missing from the current map is kept in the list so the combo
                // can still show it.
                if (selectedTechnology != null && selectedTechnology != SELECT_ONE
                    && !techs.Contains(selectedTechnology))
                {
                    techs.Add(selectedTechnology);
                }

                techs.Sort();

                // Union removes duplicates and keeps order, so SELECT_ONE always stays first,
                // ahead of the sorted names.
                var result = new string[] { SELECT_ONE }.Union(techs);

                return result;
            }
        }

        /// <summary>
        /// Used in binding while the ViewModel list (like collection content) is updated
        /// </summary>
        public ConfigWizardNodeVM Me
        {
            get { return this; }
        }

        /// <summary>
        /// The Technology the user selected
        /// </summary>
        public string SelectedTechnology
        {
            get
            {
                return _selectedTechnology;
            }
            set
            {
                if (value != _selectedTechnology)
                {
                    _selectedTechnology = value;
                    // Changing technology invalidates the old interface, so it is reset before any
                    // notification goes out; listeners then see a consistent pair.
                    _selectedInterface = SELECT_ONE;
                    RaisePropertyChanged("SelectedTechnology");
                    RaisePropertyChanged("Me");
                    RaisePropertyChanged("SelectedInterface");
                    RaisePropertyChanged("Interfaces");
                    RaisePropertyChanged("InterfacesDictionary");
                    RaisePropertyChanged("SelectedInterfacesDictionary");
                    RaisePropertyChanged("CurrentPorts");
                    RaisePropertyChanged("IsSatisfied");
                    _container?.RefreshActionsListEvent?.Invoke(this);

                    // Picking a real technology on the last row appends a fresh blank row, so the
                    // list always ends with an empty row to fill.
                    if (_selectedTechnology != SELECT_ONE)
                    {
                        var last = _container?.ContentList?.LastOrDefault();
                        if (last == this)
                            _container.CreateNewRecord();
                    }
                }
            }
        }

        /// <summary>
        /// Interfaces dictionary provided to the Multiselect Combobox.
        /// This is applied to ethernet protocol, which allows multiple interface selection.
        /// </summary>
        public Dictionary<string, object> InterfacesDictionary
        {
            get
            {
                // Placeholder entries are dropped so the multi-select combo offers only real
                // interface names.
                return Interfaces?
                    .Where(cur => cur != SELECT_ONE && cur != ANY)
                    .Distinct()
                    .ToDictionary(cur => cur, cur => cur as object);
            }
        }

        /// <summary>
        /// The Interface is also the combobox dropdown. This property is used to tuned the interface list.
        /// </summary>
        public IEnumerable<string> Interfaces
        {
            get
            {
                // Without a technology the only choice offered is the placeholder.
                if (_selectedTechnology == SELECT_ONE)
                    return new string[] { SELECT_ONE };

                GuiTechnology gt = null;
                IEnumerable<string> interfaceRes = null;
                if (_container?._technologyToInterfacesMap != null
                    && _selectedTechnology != null
                    && _selectedTechnology != SELECT_ONE)
                {
                    //Firstly, to ensure the Technology Should Allow it to May
                    var res = _container._technologyToInterfacesMap.TryGetValue(_selectedTechnology, out gt);
                    if (res)
                    {
                        interfaceRes = gt?.Protocols?.Select(cur => cur.Name);
                    }
                }

                List<string> interfaces = interfaceRes?.ToList();
                if (interfaces == null)
                {
                    interfaces = new List<string>();
                }
                string selectedInterface = _selectedInterface;
                if (selectedInterface != null)
                {
                    // High level protocol selections are stored as a comma-joined string, so each
                    // part is added on its own to keep saved choices visible.
                    if (_selectedTechnology == HIGH_LEVEL_PROTOCOL)
                    {
                        // Retrieve & add multiple interfaces, if high level protocol
                        //  while selected interfaces are loaded from DB
                        IEnumerable<string> interfaceNames = selectedInterface.Split(',');
                        foreach (string ifName in interfaceNames)
                        {
                            if (ifName != SELECT_ONE && ifName != ANY && !interfaces.Contains(ifName))
                                interfaces.Add(ifName);
                        }
                    }
                    else
                    {
                        if (selectedInterface != SELECT_ONE && selectedInterface != ANY
                            && !interfaces.Contains(selectedInterface))
                            interfaces.Add(selectedInterface);
                    }
                }
                interfaces.Sort();

                // Multi-select lists carry no placeholder entries; single-select lists lead with
                // SELECT_ONE then ANY.
                if (_selectedTechnology == HIGH_LEVEL_PROTOCOL)
                    return interfaces;

                var result = new string[] { SELECT_ONE , ANY }.Union(interfaces);

                return result;
            }
        }

        /// <summary>
        /// The interface the user selected. 
        /// This will not be used if SelectedInterfacesDictionary is used/present.
        /// </summary>
        public string SelectedInterface
        {
            get
            {
                return _selectedInterface;
            }
            set
            {
                if (value != _selectedInterface)
                {
                    _selectedInterface = value;
                    RaisePropertyChanged("CurrentPorts");
                    RaisePropertyChanged("IsSatisfied");
                    RaisePropertyChanged("SelectedInterfacesDictionary");
                    _container?.RefreshActionsListEvent?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Selected interfaces dictionary bound to the Multiselect Combobox.
        /// This is applied to ethernet protocol, which allows multiple interface selection.
        /// </summary>
        public Dictionary<string, object> SelectedInterfacesDictionary
        {
            get
            {
                // Splitting the stored string back into keys mirrors the comma join done by the
                // setter below.
                return _selectedInterface?
                    .Split(',')
                    .Where(cur => cur != SELECT_ONE && cur != ANY)
                    .Distinct()
                    .ToDictionary(cur => cur, cur => cur as object);
            }
            set
            {
                string interfaceSelected = SELECT_ONE;
                // An empty or null selection falls back to the placeholder instead of an empty
                // string.
                if (value != null && value.Any())
                {
                    // Keys are joined with commas, for example "A" and "B" are stored as "A,B",
                    // the form Interfaces and IsSatisfied split again.
                    interfaceSelected = string.Join(",", value.Keys);
                }
                SelectedInterface = interfaceSelected;
            }
        }

        #endregion

        #region [ Public Members ]
        /// <summary>
        /// The leading space makes this placeholder sort ahead of ordinary names.
        /// </summary>
        public static readonly string SELECT_ONE = " Select one...";
        public static readonly string ANY = "<ANY>";
        public static readonly string HIGH_LEVEL_PROTOCOL = "High Level Protocols";

        /// <summary>
        /// Called when the container's data changes, since these values are read from the container
        /// and not stored on the row.
        /// </summary>
        public void NotifyDependendFields()
        {
            RaisePropertyChanged("Technologies");
            RaisePropertyChanged("Interfaces");
            RaisePropertyChanged("InterfacesDictionary");
            RaisePropertyChanged("CurrentPorts");
            RaisePropertyChanged("IsSatisfied");
        }
        #endregion
    }

}
