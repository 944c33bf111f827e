/*
 * Maps each TSLabel to a list in a TSHashMap, filled through Put and read through Get. Reset
 * empties the map but keeps the same map object, then lets the base class run its own reset.
 */
using com.soldetro.drawing;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    internal class LabelListCache : GraphObjectBase
    {
        private Map labelLists;

        public LabelListCache()
        {
            labelLists = new TSHashMap();
        }

        public virtual List Get(TSLabel label)
        {
            return (List)labelLists.get(label);
        }

        public virtual void Put(TSLabel label, List list)
        {
            labelLists.put(label, list);
        }

        protected internal override void Reset()
        {
            if (labelLists != null)
            {
                labelLists.clear();
            }
            base.Reset();
        }
    }
}
