/*
 * Keeps a constraint graph whose nodes stand for caller objects, with checkpoints that let
 * constraint edges be tried and undone. Objects get a node on first use, and one map stores both
 * the object-to-node and node-to-object directions. IsFeasible and FindMaxFeasibleValue add an
 * edge inside a checkpoint and roll back when the graph rejects it. Results are read back per
 * object as node values, or as weighted object pairs for edges not touching the graph's source
 * node.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.graph;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public class PathFinder : java.lang.Object
    {
        private DifferenceGraph graph;
        /// <summary>
        /// Holds object-to-node and node-to-object entries in one table, so it serves lookups in
        /// both directions.
        /// </summary>
        private java.util.Map objectMap;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual List GetCostEdges()
        {
            NodeList linkedList = new NodeList();
            Iterator iterator = graph.edges().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                WeightedEdge edge = (WeightedEdge)iterator.next();
                // Edges from or to the graph's source node are left out, matching GetNodeObjects,
                // which also skips that node.
                if (edge.getSourceNode() != graph.GetSourceNode() && edge.getTargetNode() != graph.GetSourceNode())
                {
                    linkedList.add(new WeightedPair(GetObject((ValuedNode)edge.getSourceNode()), GetObject((ValuedNode)edge.getTargetNode()), edge.GetWeight()));
                }
            }
            return linkedList;
        }

        /// <summary>
        /// Asking about an object not seen before adds a node for it to the graph.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double GetCost(object obj)
        {
            return GetOrCreateNode(obj).GetValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual List GetNodeObjects()
        {
            com.soldetro.util.TSArrayList.__n3f1040d18b54b1c2cd1e4b5e();
            com.soldetro.util.TSArrayList tSArrayList = new com.soldetro.util.TSArrayList(graph.numberOfNodes());
            Iterator iterator = graph.nodes().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                ValuedNode node = (ValuedNode)iterator.next();
                if (node != graph.GetSourceNode())
                {
                    tSArrayList.add(GetObject(node));
                }
            }
            return tSArrayList;
        }

        /// <summary>
        /// Tries the constraint with value d. Each time the graph rejects it, the method rolls back
        /// and lowers the value by the graph's cycle gap, then returns the first accepted value.
        /// That accepted edge stays in the graph. For example, d of 10 rejected with a gap of 3 is
        /// retried at 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double FindMaxFeasibleValue(object obj1, object obj2, double d)
        {
            ValuedNode source = GetOrCreateNode(obj1);
            ValuedNode target = GetOrCreateNode(obj2);
            graph.BeginCheckpoint();
            double num = d;
            int feasible = 0;
            while (true)
            {
                if (feasible != 0)
                {
                    break;
                }
                if (graph.AddConstraintEdge(source, target, num) == null)
                {
                    graph.Rollback();
                    num -= graph.GetCycleGap();
                }
                else
                {
                    feasible = 1;
                }
            }
            graph.EndCheckpoint();
            return num;
        }

        /// <summary>
        /// i sets the initial capacity of both the graph and the map. Tolerance and lower bound are
        /// set, and an outer checkpoint is opened before any node exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PathFinder(int i)
            : base()
        {
            graph = new DifferenceGraph(i);
            graph.SetTolerance(0.0001);
            graph.SetLowerBound(((double)0f));
            graph.BeginCheckpoint();
            objectMap = new com.soldetro.util.TSHashMap(i);
        }

        /// <summary>
        /// Adds the constraint in its own checkpoint. An accepted edge is kept, so a true result
        /// also changes the graph, while a rejected one is rolled back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsFeasible(object obj1, object obj2, double d)
        {
            ValuedNode source = GetOrCreateNode(obj1);
            ValuedNode target = GetOrCreateNode(obj2);
            int i = 1;
            graph.BeginCheckpoint();
            if (graph.AddConstraintEdge(source, target, (double)d) == null)
            {
                graph.Rollback();
                i = 0;
            }
            graph.EndCheckpoint();
            return i != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void BeginChanges()
        {
            graph.BeginCheckpoint();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CommitChanges()
        {
            graph.EndCheckpoint();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RollbackChanges()
        {
            graph.Rollback();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private object GetObject(ValuedNode obj1)
        {
            return objectMap.get(obj1);
        }

        /// <summary>
        /// Makes a new node when the object is unknown or its node is no longer owned. The new
        /// mappings overwrite the object's entry, while the old node's reverse entry is left in the
        /// map.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ValuedNode GetOrCreateNode(object obj1)
        {
            ValuedNode node = (ValuedNode)objectMap.get(obj1);
            if (node == null || !node.isOwned())
            {
                node = (ValuedNode)graph.addNode();
                objectMap.put(obj1, (object)node);
                objectMap.put((object)node, obj1);
            }
            return node;
        }

        /// <summary>
        /// Default capacity of 32.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PathFinder()
            : this(32)
        {
        }
    }
}
