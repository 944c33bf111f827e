/*
 * Holds two lists through plain getters and setters. Setters keep the given reference, so later
 * changes to a list show through the getter. Unset lists are null.
 */
using java.util;

namespace com.soldetro.common
{
    public class LayoutNodeLists : GraphObjectBase
    {
        private List firstList;

        private List secondList;

        public virtual List GetSecondList()
        {
            return this.secondList;
        }

        public LayoutNodeLists()
        {
        }

        public virtual void SetFirstList(List l)
        {
            this.firstList = l;
        }

        public virtual void SetSecondList(List l)
        {
            this.secondList = l;
        }

        public virtual List GetFirstList()
        {
            return this.firstList;
        }
    }
}
