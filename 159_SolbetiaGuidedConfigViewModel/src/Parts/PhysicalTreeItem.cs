/*
 * A node in the device tree. AddChild inserts children and links them back to their parent, so the
 * root DeviceTreePanel can be found by walking up the parents. UI selection and quantity edits are
 * sent to the root's handlers instead of being applied. SetSelected writes selection state
 * directly. FindSelected and GetClosedSelectionCandidate search the tree, and the latter uses the
 * envelop's consolidated-item lookup to pick the nearest node that can be selected.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Guided.Config.ViewModel.Base;
using Solbetia.Guided.Config.ViewModel.Panels;
using System.Collections.ObjectModel;

namespace Solbetia.Guided.Config.ViewModel.Parts
{
    public class PhysicalTreeItem : EntityBase
    {
        private ObservableCollection<PhysicalTreeItem> children = new ObservableCollection<PhysicalTreeItem>();
        /// <summary>
        /// Starts at 1 and is exposed to the UI as text through Qty.
        /// </summary>
        internal int _Qty = 1;

        private bool _isSelected;
        private bool _isExpanded;
        private PhysicalTreeItem _parent;
        internal bool _isQtyEditable;

        public ObservableCollection<PhysicalTreeItem> Children
        {
            get { return children; }
        }

        /// <summary>
        /// Writes and notifies without consulting the root's SelectionChangedEvent, unlike the
        /// IsSelected setter. Only a real change is notified.
        /// </summary>
        public void SetSelected(bool value, bool fromUpdate)
        {
            if (value != _isSelected)
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Only a change to true is acted on, so setting false from the UI is ignored.
                // Deselection happens only through SetSelected.
                if (!(value == _isSelected) && (value == true))
                {
                    DeviceTreePanel root = this.Panel;

                    if ((root != null) && (root.SelectionChangedEvent != null))
                    {
                        root.SelectionChangedEvent(this);
                        //do not change selection yet
                        //panel will request selection change chain if selection is allowed
                    }
                    else
                    {
                        _isSelected = value;
                        NotifyPropertyChanged("IsSelected");
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the parent links and returns the topmost node only if it is a DeviceTreePanel.
        /// A panel that has a parent is skipped, and a subtree whose top is some other node gets
        /// null.
        /// </summary>
        public DeviceTreePanel Panel
        {
            get
            {
                for (PhysicalTreeItem ii = this; ii != null; ii = ii._parent)
                {
                    if ((ii is DeviceTreePanel) && (ii._parent == null))
                        return ii as DeviceTreePanel;
                }
                return null;
            }
        }

        /// <summary>
        /// Removes the node from its parent's Children but leaves _parent set.
        /// </summary>
        public void RemoveMe()
        {
            if (_parent != null)
                _parent.Children.Remove(this);
        }

        public bool IsQtyEditable
        {
            get { return _isQtyEditable; }
        }

        public string Qty
        {
            get
            {
                return _Qty.ToString();
            }
            // The text is converted only when a root handler exists. Non-numeric text makes
            // Convert.ToInt32 throw FormatException, and null converts to 0. The value itself is
            // never stored here.
            set
            {
                DeviceTreePanel root = this.Panel;
                if (root != null && root.OnQuantityChangeEvent != null)
                {
                    root.OnQuantityChangeEvent(this, System.Convert.ToInt32(value));     //find root and go
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    NotifyPropertyChanged("IsExpanded");
                }

                // This check sits outside the change test, so setting true again still expands
                // every ancestor. Collapsing does not affect the parent.
                if (_isExpanded && _parent != null)
                    _parent.IsExpanded = true;
            }
        }

        public void AddChild(int index, PhysicalTreeItem child)
        {
            //use index to keep the order sorted same as in consolidated part
            Children.Insert(index, child);

            // The parent link is set after the insert. If Insert throws for an index above
            // Children.Count, the child is left unlinked.
            child._parent = this;
        }

        /// <summary>
        /// Depth-first in child order, checking a node before its children, and returns the first
        /// selected node found.
        /// </summary>
        public PhysicalTreeItem FindSelected()
        {
            if (_isSelected)
            {
                return this;
            }
            if (children == null)
                return null;

            foreach (PhysicalTreeItem i in children)
            {
                PhysicalTreeItem fi = i.FindSelected();
                if (fi != null)
                    return fi;
            }

            return null;
        }

        /// <summary>
        /// Example: the parent P is consolidated and has children [A consolidated, B not, S
        /// selected and not consolidated]. The result is A, the last consolidated sibling before S.
        /// With children [S, A], the result is P. If the parent is not consolidated, the nearest
        /// consolidated ancestor is returned, or null if there is none.
        /// </summary>
        public PhysicalTreeItem GetClosedSelectionCandidate(ConfigurationEnvelop envelop)
        {
            PhysicalTreeItem s = FindSelected();
            if (s == null)
                return s;

            if (s.OriginalItem == null)
                return null;

            if (envelop.GetConsolidatedTreeItem(s.OriginalItem) != null)
                return s;

            if (s._parent == null) //this is the root
            {
                return s;
            }

            if (envelop.GetConsolidatedTreeItem(s._parent.OriginalItem) != null)
            {
                //parent not consolidated means it is a section title, can only select itself
                //consolidated parent enables selection of all siblings 
                //implicitly deselecting current selection

                //we need to get close to the requested selection which means a visible sibling                                        
                if (s._parent.children == null)
                    return s._parent;

                // Falls back to the parent when no consolidated sibling comes before s.
                PhysicalTreeItem candidate = s._parent;
                foreach (PhysicalTreeItem c in s._parent.children)
                {
                    if (c == s)
                    {
                        //s siblings are allowed for selection
                        return candidate;
                    }

                    if (envelop.GetConsolidatedTreeItem(c.OriginalItem) != null)
                        candidate = c;
                }

                //we have to select it because we didn't found it yet
                return s;
            }

            //go up in the tree until the close siblings are found
            PhysicalTreeItem i = s._parent;
            // The parent was already checked above, so the search starts at the grandparent.
            while (i != null)
            {
                i = i._parent;
                if (i == null)
                    break;

                if (envelop.GetConsolidatedTreeItem(i.OriginalItem) != null)
                {

                    return i;
                }
            }
            return null;
        }

    }
}
