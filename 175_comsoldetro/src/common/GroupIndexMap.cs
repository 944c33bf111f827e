/*
 * Maps each node to the position, in a list of groups, of the group that contains it. SetGroups
 * stores the list and rebuilds the map at once, so GetGroupIndex always reflects the most recent
 * list.
 */
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public class GroupIndexMap : GraphObjectBase
    {
        private List groups;
        private Map indexByNode;

        public virtual List GetGroups()
        {
            return groups;
        }

        public GroupIndexMap()
        {
            indexByNode = new TSHashMap();
        }

        internal virtual void SetGroups(List groups)
        {
            this.groups = groups;
            BuildIndex();
        }

        public virtual int GetGroupIndex(TSNode node)
        {
            // A node that is in no group has no entry, so the lookup yields null and there is no
            // Integer to unbox.
            return ((Integer)indexByNode.get(node)).intValue();
        }

        private void BuildIndex()
        {
            // A fresh map replaces the old one, so no index from an earlier group list survives.
            indexByNode = new TSHashMap(CollectionUtil.CountElements(groups));
            Integer index = new Integer(0);
            Iterator groupIterator = groups.iterator();
            while (true)
            {
                if (!groupIterator.hasNext())
                {
                    break;
                }

                List group = (List)groupIterator.next();
                Iterator memberIterator = group.iterator();
                while (true)
                {
                    if (!memberIterator.hasNext())
                    {
                        break;
                    }

                    // A node listed in two groups keeps the later group's index, because put
                    // overwrites.
                    indexByNode.put(memberIterator.next(), index);
                }

                // The index advances once per group, empty ones included: groups [[a,b],[],[c]]
                // give a→0, b→0, c→2.
                index = new Integer(index.intValue() + 1);
            }
        }
    }
}
