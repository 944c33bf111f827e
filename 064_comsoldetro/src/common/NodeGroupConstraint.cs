/*
 * Constraint over an ordered node list plus an integer mode, where checkValidity accepts only
 * modes 1, 2 and 3 and requires every listed node to be owned by one common graph. The list can be
 * edited directly or through the onNodeInserted, onNodeRemoved and onNodeDiscarded hooks, which
 * add or remove a single node. A new constraint has mode 0 and so is invalid until SetMode picks a
 * supported mode. cloneWithAttributes carries over priority and mode but starts with an empty node
 * list.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util;

namespace com.soldetro.common
{
    [Serializable]
    public class NodeGroupConstraint : TSConstraint, TSHasNodeListConstraint
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NodeGroupConstraint()
        {
            this.mode = 0;
            this.nodes = new TSArrayList(2);
        }

        public virtual int GetMode()
        {
            return this.mode;
        }

        public virtual void SetMode(int mode)
        {
            // Unlike setPriority in the base class, changing the mode fires no change event.
            this.mode = mode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool AreNodesInGraph(PrinoVan tsg)
        {
            // Other modes skip the check and report true; a null list also counts as inside the
            // graph.
            if (this.mode == 1 || this.mode == 2 || this.mode == 3)
            {
                if (this.nodes == null)
                {
                    return true;
                }
                java.util.Iterator iterator = this.nodes.iterator();
                while (iterator.hasNext())
                {
                    TSNode node = (TSNode)iterator.next();
                    // Returns false at the first node that is unowned or owned by a graph other
                    // than tsg.
                    if (!node.isOwned() || (object)node.getOwnerGraph() != (object)tsg)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public virtual void SetNodes(java.util.List nodes)
        {
            // Keeps the caller's list object itself, so later changes made through either
            // reference are shared.
            this.nodes = nodes;
        }

        public virtual java.util.List getNodeList()
        {
            return this.nodes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void onNodeDiscarded(TSNode tsn)
        {
            this.nodes.remove(tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool containsNode(TSNode tsn)
        {
            return this.nodes.contains(tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addNode(TSNode tsn)
        {
            this.nodes.add(tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addNode(int i, TSNode tsn)
        {
            this.nodes.add(i, tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool checkValidity()
        {
            int result = 1;
            if (this.mode == 1 || this.mode == 2 || this.mode == 3)
            {
                if (this.nodes == null)
                {
                    result = 0;
                }
                else
                {
                    PrinoVan prinoVan = null;
                    java.util.Iterator iterator = this.nodes.iterator();
                    while (iterator.hasNext())
                    {
                        TSNode node = (TSNode)iterator.next();
                        // The first owned node fixes the reference graph and later nodes must
                        // match it. Example: A in G1 then B in G2 sets G1 as reference, B
                        // mismatches and result becomes 0. An empty list leaves result 1, so it is
                        // valid.
                        if (!node.isOwned() || (object)prinoVan != null && (object)node.getOwnerGraph() != (object)prinoVan)
                        {
                            result = 0;
                        }
                        else
                        {
                            prinoVan = node.getOwnerGraph();
                        }
                    }
                }
            }
            else
            {
                // Any mode outside 1 to 3, including the default 0, is invalid.
                result = 0;
            }
            return result != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removeNode(TSNode tsn)
        {
            this.onNodeDiscarded(tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isEmpty()
        {
            return this.nodes.isEmpty();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void onNodeRemoved(TSNode tsn)
        {
            this.nodes.remove(tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void onNodeInserted(TSNode tsn)
        {
            // Appends without checking for an existing entry, so the same node can appear twice.
            this.nodes.add(tsn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TSConstraint cloneWithAttributes()
        {
            NodeGroupConstraint constraint = new NodeGroupConstraint();
            // The new constraint has no manager, so any change event setPriority tries to fire is
            // not sent.
            constraint.setPriority(this.getPriority());
            constraint.SetMode(this.GetMode());
            return constraint;
        }

        /// <summary>
        /// Fields are restored by the base serialization constructor.
        /// </summary>
        protected NodeGroupConstraint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        private int mode;

        private java.util.List nodes;

        private const long SerialVersion = 1400620953054444197L;
    }
}
