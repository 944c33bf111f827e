/*
 * Holds the option groups, the optional items and the current group for a selection grid, and
 * sends group and quantity changes to assigned handlers rather than applying them. The group
 * selection is stored directly only in update mode or when no handler is assigned. SetSelection is
 * the other write path. The clear command reuses the same quantity handler. The column flags are
 * derived from the current group's single-selection setting and from the items' redundancy and ROQ
 * values.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Guided.Config.ViewModel.Base;
using Solbetia.Guided.Config.ViewModel.Parts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Solbetia.Guided.Config.ViewModel.Panels
{
    /// <summary>
    /// Clears a choice by asking the panel's QtyChangedEvent to set the first optional item with a
    /// positive quantity to 0.
    /// </summary>
    public class ClearSelectionCommandClass : ICommand
    {
        OptinalGroupPanel panel;

        public ClearSelectionCommandClass(OptinalGroupPanel panel)
        {
            this.panel = panel;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// CanExecute always returns true, so raising this only prompts a re-query. The sender is
        /// whatever the caller passes.
        /// </summary>
        public void NotifyCanExecuteChanged(object param, EventArgs e)
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(param, e);
            }
        }

        public void Execute(object parameter)
        {
            OptionalItem item = null;
            // Only the first match is cleared on each run. For example, with quantities 2, 0, 3
            // only the first item is sent 0. When no handler is assigned, no item is chosen and
            // nothing happens.
            foreach (OptionalItem oi in panel.OptionalItems)
            {
                if (oi.Qty > 0 && panel.QtyChangedEvent != null)
                {
                    item = oi;
                    break;
                }
            }
            if (item != null)
            {
                panel.QtyChangedEvent(item, 0);
            }
        }
    }

    public class OptinalGroupPanel : EntityBase
    {
        public delegate void SelectionGroupChanged(OptinalGroupItem og);
        public delegate void QtyChanged(OptionalItem item, int qty);
        public delegate bool IsUpdateMode();
        public delegate void SetRedundency(OptionalItem item, bool redundency);

        public SelectionGroupChanged SelectionGroupChangedEvent;
        public QtyChanged QtyChangedEvent;
        /// <summary>
        /// Queried by the SelectedGroup setter. If it returns true, or it is not assigned, the
        /// setter stores the group itself.
        /// </summary>
        public IsUpdateMode IsUpdateModeEvent;
        public SetRedundency SetRedundencyEvent;      
        public ClearSelectionCommandClass ClearSelectionCommand { get; set; }

        public OptinalGroupPanel()
        {
            // The command keeps a reference to this panel, so it always reads the panel's current
            // items and handler.
            ClearSelectionCommand = new ClearSelectionCommandClass(this);
        }

        ObservableCollection<OptinalGroupItem> groups = new ObservableCollection<OptinalGroupItem>();
        private OptinalGroupItem selectionGroup;
        ObservableCollection<OptionalItem> optionalItems = new ObservableCollection<OptionalItem>();

        public ObservableCollection<OptinalGroupItem> Groups
        {
            get { return groups; }
        }

        public ObservableCollection<OptionalItem> OptionalItems
        {
            get { return optionalItems; }
        }

        public PhysicalTreeItem SelectedItem { get; set; }


        /// <summary>
        /// Clearing goes through the SelectedGroup setter. When a handler is assigned outside
        /// update mode, the field is not reset here and the handler receives null. The group is
        /// removed from Groups either way.
        /// </summary>
        public void RemoveSelectedGroup(OptinalGroupItem group)
        {
            if (SelectedGroup == group)
            {
                SelectedGroup = null;
            }
            Groups.Remove(group);
        }

        /// <summary>
        /// ObservableCollection.Insert throws ArgumentOutOfRangeException unless index is between 0
        /// and Groups.Count.
        /// </summary>
        public void AddGroup(int index, OptinalGroupItem toAdd)
        {
            Groups.Insert(index, toAdd);
        }
        public OptinalGroupItem SelectedGroup
        {
            get { return selectionGroup; }
            set
            {
                // When a change handler and the update-mode query are both assigned and the query
                // returns false, only the handler is called and the field keeps its old value.
                // Within this class, only the else branch and SetSelection write the field.
                if (selectionGroup != value)
                {
                    if (SelectionGroupChangedEvent != null
                        && IsUpdateModeEvent != null
                        && IsUpdateModeEvent() == false)
                    {
                        SelectionGroupChangedEvent(value);
                    }
                    else
                    {
                        selectionGroup = value;
                        NotifyPropertyChanged("SelectedGroup");
                    }
                }
            }
        }
        //no checking used for updatemode
        public void SetSelection(OptinalGroupItem value)
        {
            // Notifies only on a real change, so applying the current group again raises nothing.
            if (selectionGroup != value)
            {
                selectionGroup = value;
                NotifyPropertyChanged("SelectedGroup");
            }
        }

        /// <summary>
        /// With no group selected, both IsMultySelection and IsSingleSelection are false, so they
        /// are not always opposites.
        /// </summary>
        public bool IsMultySelection
        {
            get
            {
                if (selectionGroup == null)
                    return false;


                return selectionGroup.IsSingleSelection == false;
            }
        }

        public bool IsSingleSelection
        {
            get
            {
                if (selectionGroup == null)
                    return false;

                return this.selectionGroup.IsSingleSelection == true;
            }
        }

        public bool HasRedundency
        {
            get
            {
                // True when at least one optional item has IsRedundencyAvailable set.
                var itemWithRedundency = optionalItems.Where((item) => { return item.IsRedundencyAvailable; });
                if (itemWithRedundency != null && itemWithRedundency.Count() > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Example: a multi-selection group with no redundancy-capable items and every ROQ at 0
        /// gives "Redundency", "Radio" and "CheckBox". A single-selection group, or no group at
        /// all, takes the else branch and always hides "CheckBox".
        /// </summary>
        public IEnumerable<string> HiddenColumns
        {
            get
            {
                List<string> columns = new List<string>();
                if (!HasRedundency)
                {
                    columns.Add("Redundency");
                }
                if (IsMultySelection)
                {
                    columns.Add("Radio");
                    var roqItems = optionalItems.Where((item) => { return item.ROQ > 0; });
                    if (roqItems == null || roqItems.Count() == 0)
                    {
                        columns.Add("CheckBox");
                    }
                }
                else
                {
                    columns.Add("CheckBox");
                }
                return columns;
            }
        }
    }
}
