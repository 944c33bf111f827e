/*
 * Rearranges a tree of ConfigCoreItemHierarchical items in place so that children sit under an
 * item that Device.IsPhysicalChild accepts for them. Invoke first walks the tree with Collect,
 * which records each item's parent and sorts misplaced children into a map of new parents or a
 * list bound for the root. Those moves are applied only after the walk, so no ChildrenList changes
 * while it is being enumerated. VerifyLoops then lifts items reached more than once, with their
 * flattened subtrees, to the root. DropDuplicatedElements finally merges equal leaf entries among
 * the root's children.
 */
using System.Linq;
using System.Collections.Generic;
using Solbetia.CiscoCORE.Translator.Contracts;
using NreAPI;

using System;


namespace CCWMediator
{
    class Reorganizer
    {
        /// <summary>
        /// Items to detach from their recorded parent and append directly under the root. Nothing
        /// clears these three collections, so entries from an earlier Invoke on the same instance
        /// remain.
        /// </summary>
        private List<ConfigCoreItemHierarchical> moveToRoot = new List<ConfigCoreItemHierarchical>();
        /// <summary>
        /// Keyed by child, valued by the item whose ChildrenList it was last seen in; this is the
        /// list Invoke removes it from.
        /// </summary>
        private Dictionary<ConfigCoreItemHierarchical, ConfigCoreItemHierarchical> parentChildMap = new Dictionary<ConfigCoreItemHierarchical, ConfigCoreItemHierarchical>();
        /// <summary>
        /// New parent mapped to the children queued to move under it, filled through AppendToMap.
        /// </summary>
        private Dictionary<ConfigCoreItemHierarchical, List<ConfigCoreItemHierarchical>> map = new Dictionary<ConfigCoreItemHierarchical, List<ConfigCoreItemHierarchical>>();

        /// <summary>
        /// This function main task is to remove circular relationship in children hierachy.
        /// </summary>
        /// <param name="root">The root of NCS Core item tree</param>
        public void Invoke(ConfigCoreItemHierarchical root)
        {
            // first pass: 
            // index everything and move things to new parent if required
            Collect(root, null, root, false);

            // Map moves are applied before root moves; each child leaves the list parentChildMap
            // recorded and goes to the end of its new parent's list.
            foreach (var pair in map)
            {
                foreach (var x in pair.Value)
                {
                    parentChildMap[x].ChildrenList.Remove(x);

                    // A leaf chosen as new parent has no list yet, so one is created on demand.
                    if (pair.Key.ChildrenList == null)
                    {
                        pair.Key.ChildrenList = new LinkedList<ConfigCoreItemHierarchical>();
                    }

                    pair.Key.ChildrenList.AddLast(x);
                }
            }


            // This covers every descendant of a child sent to the root as well, so such subtrees
            // end up flattened at root level. root.ChildrenList cannot be null here, because
            // Collect collects nothing when the root has no children.
            foreach (var x in moveToRoot)
            {
                parentChildMap[x].ChildrenList.Remove(x);
                root.ChildrenList.AddLast(x);
            }

            VerifyLoops(root);

            DropDuplicatedElements(root);
        }

        /// <summary>
        /// Finds items reached a second time in a depth-first walk and lifts each one, with its
        /// descendants, to the root.
        /// </summary>
        private void VerifyLoops(ConfigCoreItemHierarchical root)
        {
            // first pass. find the loop
            HashSet<ConfigCoreItemHierarchical> searched = new HashSet<ConfigCoreItemHierarchical>();
            Dictionary<ConfigCoreItemHierarchical, LinkedList<ConfigCoreItemHierarchical>> toDrop = new Dictionary<ConfigCoreItemHierarchical, LinkedList<ConfigCoreItemHierarchical>>();
            CollectLoops(root, searched, toDrop);

            HashSet<ConfigCoreItemHierarchical> handled = new HashSet<ConfigCoreItemHierarchical>();
            // The root is pre-marked so MoveToRoot never appends the root to its own list, even
            // when a walk leads back to it.
            handled.Add(root);
            
            // second pass. fix the problem
            foreach(var x in toDrop)
            {
                ConfigCoreItemHierarchical child = x.Key;
                
                // The value is the list in which the repeat was found, so this drops that second
                // occurrence before the item is re-homed.
                if (x.Value != null && x.Value.Contains(child))
                {
                    x.Value.Remove(child);
                }

                MoveToRoot(root, child, handled);
            }
        }

        /// <summary>
        /// Appends item and each descendant to the root's list unless already there, then nulls
        /// their ChildrenList, leaving a flat run of root children. The handled set makes each item
        /// processed once, which also ends recursion through repeated references.
        /// </summary>
        private void MoveToRoot(ConfigCoreItemHierarchical root, ConfigCoreItemHierarchical item, HashSet<ConfigCoreItemHierarchical> handled)
        {
            if (handled.Contains(item))
            {
                return;
            }

            handled.Add(item);

            if (!root.ChildrenList.Contains(item))
            {
                root.ChildrenList.AddLast(item);
            }

            if (item.ChildrenList != null)
            {
                foreach (var child in item.ChildrenList)
                {
                    MoveToRoot(root, child, handled);
                }

                // This is cleared only after the foreach, since changing the list mid-enumeration
                // would invalidate the enumerator.
                item.ChildrenList = null;
            }
        }

        /// <summary>
        /// One searched set is shared across the whole walk, so an item counts as a repeat wherever
        /// it reappears. The root itself is never added to it.
        /// </summary>
        private void CollectLoops(ConfigCoreItemHierarchical cur, HashSet<ConfigCoreItemHierarchical> searched, Dictionary<ConfigCoreItemHierarchical, LinkedList<ConfigCoreItemHierarchical>> toDrop)
        {
            if (cur.ChildrenList == null)
            {
                return;
            }

            foreach (var child in cur.ChildrenList)
            {
                // Recording stops the scan of cur's remaining children, so at most one repeat per
                // list is found in a pass. Dictionary.Add throws ArgumentException if the same
                // item is recorded twice.
                if (searched.Contains(child))
                {
                    // here we found loop.
                    toDrop.Add(child, cur.ChildrenList);
                    return;
                }

                searched.Add(child);

                CollectLoops(child, searched, toDrop);
            }
        }

        /// <summary>
        /// Parent is current's own parent, null at the top call. A forced child goes to the root,
        /// and a child accepted under current stays put. A rejected child is queued under the
        /// grandparent if that one accepts it, otherwise under the first accepting sibling
        /// (MatchList), otherwise sent to the root.
        /// </summary>
        private void Collect(ConfigCoreItemHierarchical root, ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical current, bool forceMoveToRoot)
        {
            if (current.ChildrenList == null)
            {
                return;
            }

            List<ConfigCoreItemHierarchical> canBeMoved = new List<ConfigCoreItemHierarchical>();

            foreach (var child in current.ChildrenList)
            {
                bool findMatch = false;
                // This is overwritten if the item is met again, so the last list it was seen in
                // wins.
                parentChildMap[child] = current;

                if (forceMoveToRoot)
                {
                    moveToRoot.Add(child);
                }
                else if (!Device.IsPhysicalChild(current.PartNumber, child.PartNumber))
                {
                    // Parent is null at the top call, so root children are never queued for a
                    // grandparent.
                    if (parent != null && Device.IsPhysicalChild(parent.PartNumber, child.PartNumber))
                    {
                        // if same item are in the same parent, or in the parent before, we can merge the data if required.
                        canBeMoved.Add(child);
                    }
                    else if (!MatchList(current.ChildrenList, child))
                    {
                        // Set only when no sibling accepts the child; passing it down forces the
                        // whole subtree below to the root.
                        findMatch = true;
                        moveToRoot.Add(child);
                    }
                }

                Collect(root, current, child, forceMoveToRoot || findMatch);
            }

            // Queued children are handed to the grandparent in one batch after the loop.
            if (parent != null && canBeMoved.Count()>0)
            {
                AppendToMap(parent, canBeMoved);
            }
        }

        /// <summary>
        /// For a parent new to map, the list passed in is stored as is, and later batches for that
        /// parent are added to it.
        /// </summary>
        private void AppendToMap(ConfigCoreItemHierarchical parent, List<ConfigCoreItemHierarchical> col)
        {
            if (parent == null || col == null)
            {
                return;
            }

            List<ConfigCoreItemHierarchical> existing = null;

            if (map.TryGetValue(parent, out existing) && existing != null)
            {
                existing.AddRange(col);
            }
            else
            {
                map.Add(parent, col);
            }
        }

        /// <summary>
        /// Single-child form used by MatchList; it creates the parent's list on first use.
        /// </summary>
        private void AppendToMap(ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical child)
        {
            if (parent == null || child == null)
            {
                return;
            }

            List<ConfigCoreItemHierarchical> existing = null;

            if (!map.TryGetValue(parent, out existing))
            {
                existing = new List<ConfigCoreItemHierarchical>();
                map.Add(parent, existing);
            }

            existing.Add(child);
        }

        /// <summary>
        /// Queues child under the first x in list order for which
        /// Device.IsPhysicalChild(x.PartNumber, child.PartNumber) is true. List is current's
        /// ChildrenList, which also holds child itself.
        /// </summary>
        private bool MatchList(IEnumerable<ConfigCoreItemHierarchical> list, ConfigCoreItemHierarchical child)
        {
            foreach (var x in list)
            {
                if (Device.IsPhysicalChild(x.PartNumber, child.PartNumber))
                {
                    AppendToMap(x, child);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removal waits until collection ends because CollectDuplicatedElements is enumerating the
        /// same list.
        /// </summary>
        private void DropDuplicatedElements(ConfigCoreItemHierarchical root)
        {
            Dictionary<ConfigCoreItemHierarchical, ConfigCoreItemHierarchical> toDropMap = new Dictionary<ConfigCoreItemHierarchical, ConfigCoreItemHierarchical>();

            CollectDuplicatedElements(root, toDropMap);

            foreach(var x in toDropMap)
            {
                ConfigCoreItemHierarchical parent = x.Value;
                ConfigCoreItemHierarchical child = x.Key;
                
                if (parent != null && parent.ChildrenList != null && parent.ChildrenList.Contains(child))
                {
                    parent.ChildrenList.Remove(child);
                }
            }
        }

        /// <summary>
        /// Only current's direct children are examined; there is no recursion. Example: three
        /// qualifying leaves sharing a ConfigPath with Qty 2, 3 and 1 leave the first at Qty 6, and
        /// the other two are marked for removal.
        /// </summary>
        private void CollectDuplicatedElements(ConfigCoreItemHierarchical current, Dictionary<ConfigCoreItemHierarchical, ConfigCoreItemHierarchical> toDropMap)
        {
            if (current == null || current.ChildrenList == null)
            {
                return;
            }

            Dictionary<string, ConfigCoreItemHierarchical> configPathMap = new Dictionary<string, ConfigCoreItemHierarchical>();

            foreach(var child in current.ChildrenList)
            {
                // Leaves with a ConfigPath that are neither IsIncluded nor services take part, and
                // the first per ConfigPath absorbs later quantities.
                if (!string.IsNullOrEmpty(child.ConfigPath) && !child.IsIncluded && child.ProductType != ProductType.Service && child.ChildrenList == null)
                {
                    ConfigCoreItemHierarchical item = null;

                    if (configPathMap.TryGetValue(child.ConfigPath, out item))
                    {
                        item.Qty += child.Qty;
                        toDropMap[child] = current;
                    }
                    else
                    {
                        configPathMap[child.ConfigPath] = child;
                    }
                }
            }
        }
    }
}
