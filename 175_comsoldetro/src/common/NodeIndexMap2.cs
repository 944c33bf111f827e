/*
 * Maps graph nodes to integers, stored as boxed Integers in a hash map. GetValue returns -1 for a
 * node with no entry, so a node explicitly set to -1 reads the same as a missing one.
 */
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public class NodeIndexMap2 : GraphObjectBase
    {
        private Map indexMap;

        public virtual int GetValue(TSNode tsn)
        {
            object obj = indexMap.get(tsn);
            if (obj != null)
            {
                return ((Integer)obj).intValue();
            }
            return -1;
        }

        public NodeIndexMap2(int i)
        {
            // Capacity is at least 32; for example, 10 gives 32 and 100 gives 100.
            indexMap = new TSHashMap(java.lang.Math.max(32, i));
        }

        public virtual void SetValue(TSNode tsn, int i)
        {
            indexMap.put(tsn, new Integer(i));
        }

        public virtual Map GetMap()
        {
            return indexMap;
        }

        public virtual void SetMap(Map m)
        {
            // GetValue casts every value in the new map to Integer.
            indexMap = m;
        }

        public NodeIndexMap2()
            : this(32)
        {
        }

        protected internal override void ResetState()
        {
            if (indexMap != null)
            {
                indexMap.clear();
            }
            base.ResetState();
        }
    }
}
