/*
 * Holds a single list, null until SetItems is called; the list is stored and returned by
 * reference.
 */
using java.util;

namespace com.soldetro.common
{
    public class ObjectListHolder : GraphObjectBase
    {
        private List items;

        public ObjectListHolder()
        {
            items = null;
        }

        public virtual List GetItems()
        {
            return items;
        }

        public virtual void SetItems(List items)
        {
            this.items = items;
        }
    }
}
