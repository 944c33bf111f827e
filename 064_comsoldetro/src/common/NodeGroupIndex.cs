/*
 * Maps nodes to the position of the group that contains them. SetGroups stores a list of node
 * lists, and BuildIndex must then run before GetGroupIndex, which reads the map it fills.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
    public class NodeGroupIndex : DescribedBase
    {
        private java.util.List groups;

        private java.util.Map groupIndexes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NodeGroupIndex()
        {
        }
        internal virtual void SetGroups(java.util.List groups)
        {
            this.groups = groups;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetGroupIndex(TSNode tsn)
        {
            // A node that is in no group has no entry, so get returns null and the intValue call
            // throws.
            return ((java.lang.Integer)this.groupIndexes.get(tsn)).intValue();
        }
        public virtual java.util.List GetGroups()
        {
            return this.groups;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void BuildIndex()
        {
            int num = 0;
            java.util.Iterator groupIterator = this.groups.iterator();
            while (groupIterator.hasNext())
            {
                // This first pass only sums the group sizes to size the map.
                num += ((java.util.List)groupIterator.next()).size();
            }
            // Indexes are 1-based: groups [[a, b], [c]] give a to 1, b to 1 and c to 2; a node
            // listed in two groups keeps the later index.
            int groupIndex = 1;
            this.groupIndexes = new TSHashMap(num);
            groupIterator = this.groups.iterator();
            while (groupIterator.hasNext())
            {
                java.util.List group = (java.util.List)groupIterator.next();
                java.util.Iterator memberIterator = group.iterator();
                while (memberIterator.hasNext())
                {
                    this.groupIndexes.put(memberIterator.next(), new java.lang.Integer(groupIndex));
                }
                groupIndex++;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsConstraintFulfilled(NodeGroupConstraint constraint)
        {
            // Reads the constraint's own fulfilled flag; the index itself is not consulted.
            return constraint.isFulfilled();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string GetDataName()
        {
            return "edge list has " + ((this.groups == null) ? 0 : this.groups.size()) + " elements";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Clear()
        {
            // Empties only the index map; the groups list is left as set.
            if (this.groupIndexes != null)
            {
                this.groupIndexes.clear();
            }
            base.Clear();
        }
    }
}
