/*
 * Maps each TSLabel to a list in a TSHashMap through Put and Get, like LabelListCache, but on a
 * LayoutOptions5 base and with no Reset to clear it.
 */
using com.soldetro.drawing;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    internal class LabelListMap : LayoutOptions5
    {
        private Map labelLists;

        public LabelListMap()
        {
            labelLists = new TSHashMap();
        }

        public virtual void Put(TSLabel label, List list)
        {
            labelLists.put(label, list);
        }

        public virtual List Get(TSLabel label)
        {
            return (List)labelLists.get(label);
        }
    }
}
