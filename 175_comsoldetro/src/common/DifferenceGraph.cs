/*
 * A graph whose nodes carry values and whose weighted edges encode target ≥ source + weight, kept
 * consistent by longest-path relaxation whenever an edge is added. An edge that would close a
 * positive cycle is removed again, and the overshoot is kept as the cycle gap. Every added node
 * and edge, and every changed value, is recorded in the top checkpoint of a stack. Rollback undoes
 * those records, and EndCheckpoint folds them into the checkpoint below. The stack must not be
 * empty when nodes or edges are added or a checkpoint ends.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	[Serializable]
	public class DifferenceGraph : PrinoVan
	{
		/// <summary>
		/// How much a relaxed value must exceed the target before it counts as an increase; the
		/// default is 0.001.
		/// </summary>
		private double tolerance;

		private double lowerBound;

		private double upperBound;

		/// <summary>
		/// Set by HasPositiveCycle to how far the relaxed value overshot the start node when a
		/// cycle closed, and 0 otherwise.
		/// </summary>
		private double cycleGap;

		/// <summary>
		/// Reference node at value 0 for absolute bounds; created lazily and cleared when a
		/// rollback removes it.
		/// </summary>
		private ValuedNode sourceNode;

		private int initialCapacity;

		/// <summary>
		/// Checkpoint stack, with the top at index 0.
		/// </summary>
		private List checkpoints;

		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void BeginCheckpoint()
		{
			checkpoints.add(0, new DifferenceGraph.Checkpoint(this));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Rollback()
		{
			GetCheckpoint().Undo();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void EndCheckpoint()
		{
			// Pops the top checkpoint and merges its records into the new top, so an outer
			// Rollback still undoes them.
			DifferenceGraph.Checkpoint checkpoint = (DifferenceGraph.Checkpoint)checkpoints.remove(0);
			GetCheckpoint().MergeFrom(checkpoint);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ValuedNode GetOrCreateSource()
		{
			if (sourceNode == null)
			{
				sourceNode = (ValuedNode)base.addNode();
				sourceNode.SetValue(0.0);
				GetCheckpoint().RecordNode(sourceNode);
			}
			return sourceNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DifferenceGraph() : this(64)
		{
		}

		public virtual void SetLowerBound(double bound)
		{
			lowerBound = bound;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual WeightedEdge AddConstraintEdge(ValuedNode from, ValuedNode to, double weight)
		{
			// The edge is added before the check so that relaxation can follow it. On a positive
			// cycle it is removed and null is returned, but values raised during relaxation stay
			// recorded for the caller's Rollback.
			WeightedEdge edge = (WeightedEdge)base.addEdge(from, to);
			edge.SetWeight(weight);
			if (HasPositiveCycle(edge))
			{
				this.remove(edge);
				edge = null;
			}
			else
			{
				GetCheckpoint().RecordEdge(edge);
			}
			return edge;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSNode addNode()
		{
			ValuedNode node = (ValuedNode)base.addNode();
			GetCheckpoint().RecordNode(node);
			node.SetValue(0.0);
			// Bounds become edges to or from the source node at value 0: lower bound L gives node
			// ≥ L, and upper bound U gives node ≤ U.
			if (lowerBound != double.NegativeInfinity)
			{
				AddConstraintEdge(GetOrCreateSource(), node, lowerBound);
			}
			if (upperBound != double.PositiveInfinity)
			{
				AddConstraintEdge(node, GetOrCreateSource(), -upperBound);
			}
			return node;
		}

		public virtual double GetCycleGap()
		{
			return cycleGap;
		}

		public virtual void SetUpperBound(double bound)
		{
			upperBound = bound;
		}

		public virtual void SetTolerance(double value)
		{
			tolerance = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DifferenceGraph(int capacity)
		{
			tolerance = 0.001;
			lowerBound = double.NegativeInfinity;
			upperBound = double.PositiveInfinity;
			initialCapacity = 32;
			checkpoints = new NodeList();
			initialCapacity = capacity;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasPositiveCycle(WeightedEdge edge)
		{
			// Breadth-first relaxation from the new edge: each raised node is queued and its
			// out-edges are relaxed in turn. Raising the new edge's source node again means a
			// positive cycle.
			List queue = new NodeList();
			ValuedNode start = (ValuedNode)edge.getSourceNode();
			cycleGap = 0.0;
			bool found = Relax(edge, start, queue);
			while (!found && !queue.isEmpty())
			{
				ValuedNode node = (ValuedNode)queue.remove(0);
				Iterator iterator = node.outEdges().iterator();
				while (iterator.hasNext() && !found)
				{
					WeightedEdge outEdge = (WeightedEdge)iterator.next();
					found = Relax(outEdge, start, queue);
				}
			}
			return found;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool Relax(WeightedEdge edge, ValuedNode start, List queue)
		{
			ValuedNode source = (ValuedNode)edge.getSourceNode();
			ValuedNode target = (ValuedNode)edge.getTargetNode();
			bool result = false;
			// Example: source 10, weight 5, target 12, tolerance 0.001. The candidate 15 exceeds
			// 12.001, so the target rises to 15 and is queued; if the target were the start node,
			// the cycle gap would be 3 instead.
			double candidate = source.GetValue() + edge.GetWeight();
			if (candidate > target.GetValue() + tolerance)
			{
				if (target == start)
				{
					cycleGap = candidate - target.GetValue();
					result = true;
					queue.clear();
				}
				else
				{
					// Saves the old value before changing it, so Rollback can restore it.
					GetCheckpoint().RecordValue(target, target.GetValue());
					target.SetValue(candidate);
					queue.add(target);
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual DifferenceGraph.Checkpoint GetCheckpoint()
		{
			return (DifferenceGraph.Checkpoint)checkpoints.get(0);
		}

		public virtual double GetTolerance()
		{
			return tolerance;
		}

		public virtual ValuedNode GetSourceNode()
		{
			return sourceNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSNode newNode()
		{
			return new ValuedNode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSEdge newEdge()
		{
			return new WeightedEdge();
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static ValuedNode SourceOf(DifferenceGraph graph)
		{
			return graph.sourceNode;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static ValuedNode SetSourceOf(DifferenceGraph graph, ValuedNode node)
		{
			graph.sourceNode = node;
			return node;
		}

		[HideFromJava]
		protected DifferenceGraph(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[InnerClass(null, Modifiers.Private)]
		internal class Checkpoint : java.lang.Object
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal DifferenceGraph owner;

			private List addedNodes;

			private List addedEdges;

			private Map savedValues;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal Checkpoint(DifferenceGraph graph) : this(graph, 16)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void Undo()
			{
				// Removes recorded nodes and edges and restores saved values, then clears every
				// record so the checkpoint can collect again.
				Iterator iterator = addedNodes.iterator();
				while (iterator.hasNext())
				{
					TSNode node = (TSNode)iterator.next();
					owner.remove(node);
					// Resetting the source field lets GetOrCreateSource build a fresh source
					// later.
					if (node == DifferenceGraph.SourceOf(owner))
					{
						DifferenceGraph.SetSourceOf(owner, null);
					}
				}
				addedNodes.clear();
				iterator = addedEdges.iterator();
				while (iterator.hasNext())
				{
					TSEdge edge = (TSEdge)iterator.next();
					owner.remove(edge);
				}
				addedEdges.clear();
				iterator = savedValues.entrySet().iterator();
				while (iterator.hasNext())
				{
					Map.Entry entry = (Map.Entry)iterator.next();
					ValuedNode valuedNode = (ValuedNode)entry.getKey();
					valuedNode.SetValue(((java.lang.Double)entry.getValue()).doubleValue());
				}
				savedValues.clear();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void MergeFrom(DifferenceGraph.Checkpoint other)
			{
				if (other == this)
				{
					return;
				}
				// When both checkpoints saved a value for a node, this one's is kept, because it
				// was recorded first and is the older value.
				addedNodes.addAll(other.addedNodes);
				addedEdges.addAll(other.addedEdges);
				if (!other.savedValues.isEmpty())
				{
					Iterator iterator = other.savedValues.entrySet().iterator();
					while (iterator.hasNext())
					{
						Map.Entry entry = (Map.Entry)iterator.next();
						if (!savedValues.containsKey(entry.getKey()))
						{
							savedValues.put(entry.getKey(), entry.getValue());
						}
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void RecordEdge(TSEdge edge)
			{
				addedEdges.add(edge);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void RecordNode(TSNode node)
			{
				addedNodes.add(node);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void RecordValue(TSNode node, double value)
			{
				// Only the first value per node is stored, so Undo restores the value from before
				// the checkpoint's earliest change.
				if (savedValues.get(node) == null)
				{
					savedValues.put(node, new java.lang.Double(value));
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal Checkpoint(DifferenceGraph graph, int capacity)
			{
				owner = graph;
				addedNodes = new NodeList();
				addedEdges = new NodeList();
				savedValues = new TSHashMap(capacity);
			}
		}
	}
}
