/*
 * Keeps the ordered list of configuration wizard nodes and the lookup data they share. Each node
 * is built with a reference back to this list, so it can read the technology and protocol maps
 * through GetProtocol. Setting the technology map rebuilds the protocol lookup and asks every node
 * to refresh its dependent fields. Changing the selection calls RefreshActionsListEvent. The
 * removal methods make sure the list is never left empty.
 */
using Solbetia.WpfControls.Model.ConfigWizard;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Solbetia.WpfControls.ViewModels.ConfigWizard
{
    public class ConfigWizardNodeListVM : ViewModelBase
    {
        ObservableCollection<ConfigWizardNodeVM> _content = new ObservableCollection<ConfigWizardNodeVM>();
        /// <summary>
        /// Built from the technology map. It maps each technology key to a dictionary of its
        /// protocols by name, and only technologies with at least one protocol get an entry.
        /// </summary>
        Dictionary<string, Dictionary<string, GuiProtocol>> _technologyToProtolsMap;
        internal Dictionary<string, GuiTechnology> _technologyToInterfacesMap { get; set; }
        public ObservableCollection<ConfigWizardNodeVM> ContentList
        {
            get
            {
                return this._content;
            }
            set
            {
                if (this._content != value)
                {
                    this._content = value;
                    this.RaisePropertyChanged(() => this.ContentList);
                }
            }
        }
        /// <summary>
        /// Only the setter raises the change notification and the refresh callback. LoadRecord
        /// writes this field directly, so neither of them runs there.
        /// </summary>
        ConfigWizardNodeVM _selectedNode = null;
        public ConfigWizardNodeVM SelectedNode
        {
            get { return _selectedNode; }
            set
            {
                if (value == _selectedNode)
                    return;

                _selectedNode = value;

                RaisePropertyChanged("SelectedNode");

                if (RefreshActionsListEvent != null)
                    RefreshActionsListEvent(_selectedNode);
            }
        }
        /// <summary>
        /// The check compares references, so passing the same dictionary again skips the rebuild.
        /// Duplicate protocol names keep only the first one: protocols X, X and Y under technology
        /// A become A → {X: first X, Y}. Technologies with no protocols or a null value are left
        /// out.
        /// </summary>
        public void SetTechologyMap(Dictionary<string, GuiTechnology> value)
        {
            if (value != _technologyToInterfacesMap)
            {
                _technologyToInterfacesMap = value;
                _technologyToProtolsMap = _technologyToInterfacesMap.Where(cur => cur.Value?.Protocols != null
                                                    && cur.Value.Protocols.Any())
                                                    .ToDictionary(cur => cur.Key,
                                                    cur => cur.Value.Protocols.GroupBy(cur1 => cur1.Name)
                                                    .ToDictionary(cur1 => cur1.Key, cur1 => cur1.FirstOrDefault()));

                foreach (var item in _content)
                {
                    // The existing nodes may hold values that depend on the new maps, so each one
                    // is told to refresh.
                    item.NotifyDependendFields();
                }
            }
        }
        public Action<ConfigWizardNodeVM> RefreshActionsListEvent { get; set; }

        public Func<IEnumerable<string>, bool> HasAllProtocolsEvent { get; set; }

        public void Clear()
        {
            ContentList.Clear();
        }

        public ConfigWizardNodeVM CreateNewRecord()
        {
            ConfigWizardNodeVM vm = new ConfigWizardNodeVM(this);

            ContentList.Add(vm);
            return vm;
        }
        /// <summary>
        /// Returns null when the map has not been set, when the technology is missing, or when it
        /// has no protocol with that name.
        /// </summary>
        public GuiProtocol GetProtocol(string technology, string protocol)
        {
            GuiProtocol res = null;
            if (_technologyToProtolsMap != null)
            {
                Dictionary<string, GuiProtocol> protocols = null;
                if (_technologyToProtolsMap.TryGetValue(technology, out protocols) && protocols != null)
                {
                    if (protocols.TryGetValue(protocol, out res))
                        return res;
                }
            }

            return null;
        }
        /// <summary>
        /// Appends a node restored from saved values and makes it the selection. The field is
        /// assigned without notification, so no refresh callback fires.
        /// </summary>
        public ConfigWizardNodeVM LoadRecord(string selectedTechology, string selectedInterface, int requiredPorts)
        {
            ConfigWizardNodeVM vm = new ConfigWizardNodeVM(this, selectedTechology, selectedInterface, requiredPorts);
            ContentList.Add(vm);
            _selectedNode = vm;

            return vm;
        }
        public bool RemoveSelectedEnable()
        {
            return RemoveEnable(SelectedNode);
        }
        /// <summary>
        /// Any node except the last can always be removed. The last node can be removed only once a
        /// technology other than the SELECT_ONE placeholder has been chosen. For example, in [n1,
        /// n2] where n2 still shows SELECT_ONE, n1 gives true and n2 gives false.
        /// </summary>
        public bool RemoveEnable(ConfigWizardNodeVM vm)
        {
            if (vm == null)
                return false;

            ConfigWizardNodeVM last = _content.LastOrDefault();

            if (last != vm)
            {
                return true;
            }
            else
                if (vm.SelectedTechnology == ConfigWizardNodeVM.SELECT_ONE)
                return false;
            else
                return true;
        }
        /// <summary>
        /// After removal the first remaining node is selected through the property, which raises
        /// the refresh callback. Because a fresh record is created when the list empties, there is
        /// normally a node to select.
        /// </summary>
        public void RemoveSelected()
        {
            RemoveRecord(SelectedNode, true);

            ConfigWizardNodeVM vm = _content.FirstOrDefault();

            if (vm != null)
                SelectedNode = vm;
        }
        public void RemoveRecord(ConfigWizardNodeVM vm, bool bCreateNexIfEmpty)
        {
            if (ContentList.Contains(vm))
            {
                ContentList.Remove(vm);
            }

            // With the flag set, the list always keeps at least one row, a new blank record.
            if (bCreateNexIfEmpty && ContentList.Count == 0)
                CreateNewRecord();
        }


    }
}
