/*
 * Joins elements into groups: groupByElement maps each element to its group. An element's group is
 * the element itself while it stands alone, and a shared IdentityArrayList once it has been merged
 * with others. AddAll with two or more items pulls all of them, and every merged group they
 * already belong to, into a single list. The largest of those existing lists absorbs the others,
 * so the fewest map entries need repointing. groups holds only the merged lists and elements holds
 * every element in order of first addition.
 */
using System;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    public class NodeGrouper : java.lang.Object
    {
        private Map groupByElement;
        private List groups;
        private List elements;

        public NodeGrouper(int capacity)
        {
            groups = new TSNoDuplicateList(capacity);
            groupByElement = new TSHashMap(capacity);
            this.elements = new TSArrayList(capacity);
        }

        public virtual bool AreSameGroup(object first, object second)
        {
            object group = groupByElement.get(first);
            // True only when both elements share the same non-null group object. An element never
            // added has no group, so comparing it with itself gives false, while an added
            // singleton compared with itself gives true.
            return (group == null || group != groupByElement.get(second) ? 0 : 1) != 0;
        }

        public virtual void AddAll(List items)
        {
            // A single item is only registered as its own group; an empty list does nothing.
            if (items.size() == 1)
            {
                Add(items.get(0));
            }
            else
            {
                if (items.size() > 0)
                {
                    MergeIntoGroup(items);
                }
            }
        }

        public virtual void Add(object element)
        {
            if (!groupByElement.containsKey(element))
            {
                // A new element maps to itself, the marker MergeIntoGroup uses to tell singletons
                // from merged groups.
                groupByElement.put(element, element);
                this.elements.add(element);
            }
        }

        public virtual object GetGroup(object element)
        {
            return groupByElement.get(element);
        }

        private void MergeIntoGroup(List items)
        {
            TSArrayList existingGroups = new TSArrayList();
            TSNoDuplicateList ungrouped = new TSNoDuplicateList();
            NodeSet seenGroups = new NodeSet();
            List largestGroup = null;
            Iterator iterator = items.iterator();
            object item, group;
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                item = iterator.next();
                group = GetGroup(item);
                if (group == null)
                {
                    // Unseen items are registered first and are then handled like the other
                    // singletons.
                    Add(item);
                    ungrouped.add(item);
                }
                else
                {
                    // A group equal to the item means the item is still alone; anything else is a
                    // merged list.
                    if (!java.lang.Object.instancehelper_equals(group, item))
                    {
                        if (!seenGroups.contains(group))
                        {
                            seenGroups.add(group);
                            existingGroups.add(group);
                        }

                        // Keeps the largest existing group; on equal sizes the first one met wins.
                        if (largestGroup == null || largestGroup.size() < ((List)group).size())
                        {
                            largestGroup = (List)group;
                        }
                    }
                    else
                    {
                        ungrouped.add(item);
                    }
                }
            }

            int groupIndex;
            List otherGroup;
            int memberIndex;
            object member;
            if (largestGroup != null)
            {
                groupIndex = 0;
                while (true)
                {
                    if (groupIndex >= existingGroups.size())
                    {
                        break;
                    }

                    otherGroup = (List)existingGroups.get(groupIndex);
                    if (otherGroup != largestGroup)
                    {
                        // Example: if a sits in a group of 3 and b in a group of 2, AddAll([a,b])
                        // copies the 2 into the 3, repoints their entries and drops the smaller
                        // list from groups, leaving one group of 5.
                        largestGroup.addAll(otherGroup);
                        memberIndex = 0;
                        while (true)
                        {
                            if (memberIndex >= otherGroup.size())
                            {
                                break;
                            }

                            member = otherGroup.get(memberIndex);
                            groupByElement.put(member, largestGroup);
                            memberIndex += 1;
                        }

                        groups.remove(otherGroup);
                    }

                    groupIndex += 1;
                }
            }
            else
            {
                // None of the items was in a merged group yet, so a new list is created and
                // registered.
                largestGroup = new IdentityArrayList();
                groups.add(largestGroup);
            }

            // All singletons, including those just added, join the chosen group and are remapped
            // to it.
            largestGroup.addAll(ungrouped);
            iterator = ungrouped.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                item = iterator.next();
                groupByElement.put(item, largestGroup);
            }
        }

        [Obsolete]
        public NodeGrouper()
            : this(32)
        {
        }

        /// <summary>
        /// Both getters return views made by CollectionUtil.AsUnmodifiable over the internal lists.
        /// </summary>
        public virtual List GetGroups()
        {
            return CollectionUtil.AsUnmodifiable(groups);
        }

        public virtual List GetElements()
        {
            return CollectionUtil.AsUnmodifiable(this.elements);
        }
    }
}
