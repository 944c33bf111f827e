/*
 * Acts as the root of the device tree and hands selection, delete and quantity requests to the
 * handlers assigned to its public delegate fields instead of applying them itself. Its quantity
 * members work on whichever item FindSelected returns first.
 */
using Solbetia.Guided.Config.ViewModel.Parts;

namespace Solbetia.Guided.Config.ViewModel.Panels
{
    public class DeviceTreePanel : PhysicalTreeItem
    {

        public delegate void SelectionChanged(PhysicalTreeItem item);
        public delegate void OnDeleteKey(PhysicalTreeItem item);
        public delegate void OnQuantityChange(PhysicalTreeItem item, int qty);

        public SelectionChanged SelectionChangedEvent;
        public OnDeleteKey OnDeleteKeyEvent;
        public OnQuantityChange OnQuantityChangeEvent;

        public bool IsQtyForSelectedEditable
        {
            get
            {
                PhysicalTreeItem item = FindSelected();
                return (item != null) && item._isQtyEditable;
            }
        }

        public int QtyForSelected
        {
            get
            {
                PhysicalTreeItem item = FindSelected();
                // Returns 0 when nothing in the tree is selected, although items start with a
                // quantity of 1.
                return item != null ? item._Qty : 0;
            }
            set
            {
                PhysicalTreeItem item = FindSelected();
                // The setter never writes _Qty. It only passes a changed value to
                // OnQuantityChangeEvent, so with no selected item or no handler the assignment is
                // dropped.
                if (item != null && item._Qty != value)
                {                    
                        if (OnQuantityChangeEvent != null)
                        OnQuantityChangeEvent(item, value);
                }
            }
        }
    }
}
