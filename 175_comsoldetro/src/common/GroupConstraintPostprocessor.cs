/*
 * Dissolves group graphs into their enclosing graphs and rewires a ConstraintSystem to match.
 * SetGroupGraphs must run first. Supports then records each group's ctx node and dissolves the
 * group. It lifts shapes owned by a recorded node three owner levels up, and removes the recorded
 * nodes and their owners from ctx.
 */
using java.util;
using com.soldetro.util;
using com.soldetro.graph;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;

namespace com.soldetro.common
{
    public class GroupConstraintPostprocessor : ILayoutOption, IIndexedLayoutOption
    {
        private List groupGraphs;

        public GroupConstraintPostprocessor()
        {
        }

        public virtual void SetGroupGraphs(List l)
        {
            this.groupGraphs = l;
        }

        /// <summary>
        /// Moves every node of b into the graph b is nested in, then discards the node that held b
        /// and b itself.
        /// </summary>
        private void DissolveGraph(TSDGraph b)
        {
            TSDGraphManager tsdgraphManager = (TSDGraphManager)b.getOwnerGraphManager();
            TSDGraph tsdgraph = TSNestingManager.nestedWithinGraph(b);
            // Iterates a copy because b.remove changes b's node list.
            TSArrayList tsarrayList = new TSArrayList(b.nodes());
            Iterator enumerator = tsarrayList.iterator();
            while (enumerator.hasNext())
            {
                object obj = enumerator.next();
                TSDNode tsdnode = (TSDNode)obj;
                // The edges are kept in list so the same ones can be reinserted after the move;
                // owned ones are first removed through the manager.
                List list = tsdnode.buildInAndOutEdges(3);
                Iterator enumerator2 = list.iterator();
                while (enumerator2.hasNext())
                {
                    object obj2 = enumerator2.next();
                    TSEdge tsedge = (TSEdge)obj2;
                    if (tsedge.isOwned())
                    {
                        tsdgraphManager.remove(tsedge);
                    }
                }
                b.remove(tsdnode);
                tsdgraph.insert(tsdnode);
                // Each saved edge not owned after the move is inserted back through the manager,
                // now attached to the node in its new graph.
                enumerator2 = list.iterator();
                while (enumerator2.hasNext())
                {
                    object obj3 = enumerator2.next();
                    TSEdge tsedge2 = (TSEdge)obj3;
                    if (!tsedge2.isOwned())
                    {
                        tsdgraphManager.insert(tsedge2);
                    }
                }
            }
            tsdgraph.discard(TSNestingManager.nestedWithinNode(b));
            tsdgraphManager.discard(b);
        }

        /// <summary>
        /// Only option index 0 is reported as set.
        /// </summary>
        public virtual bool IsSet(int i)
        {
            switch (i)
            {
                case 0:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Changes both the graphs and ctx and returns true in every case; groupGraphs must be
        /// non-null.
        /// </summary>
        public virtual bool Supports(ConstraintSystem ctx)
        {
            NodeSet hashSet = new NodeSet();
            Iterator enumerator = this.groupGraphs.iterator();
            while (enumerator.hasNext())
            {
                object element = enumerator.next();
                TSDGraph tsdgraph = (TSDGraph)element;
                hashSet.add(ctx.FindNode(tsdgraph));
                this.DissolveGraph(tsdgraph);
            }
            enumerator = ctx.Nodes().iterator();
            while (enumerator.hasNext())
            {
                object element2 = enumerator.next();
                PathShape shape = (PathShape)element2;
                // E.g. a shape owned by group node G, where G is owned by P and P by Q, becomes
                // owned by Q.
                if (hashSet.contains(shape.GetOwner()))
                {
                    RectangularShape owner = shape.GetOwner();
                    RectangularShape owner2 = owner.GetOwner();
                    RectangularShape owner3 = owner2.GetOwner();
                    shape.SetOwner(owner3);
                }
                // TBox entries are also checked along their GetOwner2 chain and reparented three
                // levels up the same way.
                if (element2 is TBox)
                {
                    TBox box = (TBox)element2;
                    if (hashSet.contains(box.GetOwner2()))
                    {
                        TBox parent = box.GetOwner2();
                        TBox parent2 = parent.GetOwner2();
                        TBox parent3 = parent2.GetOwner2();
                        box.SetParent(parent3);
                    }
                }
            }
            // Iterates a copy since RemoveNode changes ctx.Nodes(); the owner is read before the
            // recorded node is removed, then removed too.
            TSArrayList tsarrayList = new TSArrayList(ctx.Nodes());
            enumerator = tsarrayList.iterator();
            while (enumerator.hasNext())
            {
                object element3 = enumerator.next();
                PathShape shape2 = (PathShape)element3;
                RectangularShape owner4 = shape2.GetOwner();
                if (hashSet.contains(shape2))
                {
                    ctx.RemoveNode(shape2);
                    ctx.RemoveNode((PathShape)owner4);
                }
            }
            return true;
        }

        public virtual string GetName()
        {
            return "Group constraints postprocess";
        }
    }
}
