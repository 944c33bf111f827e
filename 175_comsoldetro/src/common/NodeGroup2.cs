/*
 * Keeps a group of EditableSegment objects, each of which points back at its group through
 * SetGroup, so membership is recorded on both sides. Every instance takes an id from a static
 * counter. Groups can absorb another group's members, release all of their own, and print
 * themselves through TSSystem at a given level. The printout can cover every member or only those
 * with a chosen x-dominance.
 */
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public class NodeGroup2 : java.lang.Object
    {
        private static int nextId = 1;
        private int id;
        private List members;

        public NodeGroup2()
        {
            // The shared counter is incremented before it is read, so the first group gets id 2,
            // the next 3, and so on.
            nextId += 1;
            this.id = nextId;
            members = new TSArrayList(4);
        }

        public void AddMember(EditableSegment segment)
        {
            // Appends without a duplicate check; AddMembers is the path that skips segments
            // already pointing here.
            members.add(segment);
            segment.SetGroup(this);
        }

        public void MergeFrom(NodeGroup2 other)
        {
            Iterator iterator = other.GetMembers().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                EditableSegment segment = (EditableSegment)iterator.next();
                // Each segment's back-reference is cleared first and then set to this group by
                // AddMember.
                segment.SetGroup((NodeGroup2)null);
                AddMember(segment);
            }

            // other keeps its id but ends empty; its former segments now point at this group.
            other.GetMembers().clear();
        }

        public void AddMembers(List segments)
        {
            Iterator iterator = segments.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                EditableSegment segment = (EditableSegment)iterator.next();
                // Membership is judged by the segment's back-reference, not by scanning the
                // members list.
                if (segment.GetGroup() != this)
                {
                    AddMember(segment);
                }
            }
        }

        public virtual int GetMemberCount()
        {
            return members.size();
        }

        public EditableSegment GetFirstMember()
        {
            EditableSegment first = null;
            // Returns null for an empty group.
            if (members.size() > 0)
            {
                first = (EditableSegment)members.get(0);
            }

            return first;
        }

        public virtual int GetId()
        {
            return id;
        }

        public List GetMembers()
        {
            return members;
        }

        public void RemoveAll()
        {
            Iterator iterator = members.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                EditableSegment segment = (EditableSegment)iterator.next();
                // Every back-reference is cleared before the list is emptied, so no segment keeps
                // pointing at a group that no longer lists it.
                segment.SetGroup((NodeGroup2)null);
            }

            members.clear();
        }

        public virtual void Print(bool newLine, int level)
        {
            // With newLine false the output ends without a line break, so the caller can continue
            // the same line.
            int addNewLine = newLine ? (int)(1) : (int)(0);
            TSSystem.print(" group::", level);
            TSSystem.print(new StringBuilder().append(" id ").append(GetId()).toString(), level);
            if (members != null && members.size() > 0)
            {
                TSSystem.print(" ...\n", level);
                Iterator iterator = members.iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }

                    // Each member goes on its own tab-indented line; Print(true, ...) ends that
                    // line.
                    TSSystem.print("\t", level);
                    ((EditableSegment)iterator.next()).Print(true, level);
                }
            }

            if (addNewLine != 0)
            {
                TSSystem.println("", level);
            }
        }

        public virtual void PrintFiltered(bool xDominant, bool newLine, int level)
        {
            int wantXDominant = xDominant ? (int)(1) : (int)(0);
            int addNewLine = newLine ? (int)(1) : (int)(0);
            TSSystem.print(" group::", level);
            TSSystem.print(new StringBuilder().append(" id ").append(GetId()).toString(), level);
            if (members != null && members.size() > 0)
            {
                TSSystem.print(" ...\n", level);
                Iterator iterator = members.iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }

                    EditableSegment segment = (EditableSegment)iterator.next();
                    // Prints only members whose x-dominance matches the flag; the header still
                    // prints even when no member matches.
                    if ((segment.IsXDominant() ? (int)(1) : (int)(0)) == wantXDominant)
                    {
                        TSSystem.print("\t", level);
                        segment.Print(true, level);
                    }
                }
            }

            if (addNewLine != 0)
            {
                TSSystem.println("", level);
            }
        }

        public virtual bool HasOwnedMember()
        {
            int found = 0;
            Iterator iterator = this.GetMembers().iterator();
            while (true)
            {
                // The loop stops at the first match.
                if (!iterator.hasNext() || found != 0)
                {
                    break;
                }

                // True as soon as one member's back-reference is this very group.
                found = ((OrientedSegment)iterator.next()).GetGroup() == this ? (int)(1) : (int)(0);
            }

            return found != 0;
        }

        public virtual bool ContainsMember(OrientedSegment segment)
        {
            int found = 0;
            Iterator iterator = this.GetMembers().iterator();
            while (true)
            {
                if (!iterator.hasNext() || found != 0)
                {
                    break;
                }

                // Compares by reference, not by equals.
                found = (OrientedSegment)iterator.next() == segment ? (int)(1) : (int)(0);
            }

            return found != 0;
        }
    }
}
