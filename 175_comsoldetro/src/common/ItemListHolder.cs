/*
 * Holds one list of items for callers to set and read back; SetItems keeps the reference it is
 * given.
 */
using java.util;

namespace com.soldetro.common
{
    public class ItemListHolder : GraphObjectBase
    {
        private List items;

        public virtual void SetItems(List items)
        {
            this.items = items;
        }

        public virtual List GetItems()
        {
            return items;
        }
    }
}
