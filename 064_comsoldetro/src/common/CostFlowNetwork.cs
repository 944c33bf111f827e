/*
 * Adds cost bookkeeping to FlowNetwork for MinCostFlowSolver: a running total cost, a simple-case
 * flag, a node-to-Integer map of per-node values, and cost fields on the node and edge wrappers.
 * The wrapper overrides give nodes DistanceFlowRecord objects and edges CostFlowEdgeInfo objects,
 * and the casts in the accessors rely on those types. The map is created empty at construction and
 * replaced in Initialize by one sized to the graph, but only while it is still empty.
 */
using System.Runtime.CompilerServices;
using com.soldetro.common;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;

namespace com.soldetro.common
{
	[SourceFile("TSNetworkFlowCalculator.java")]
	internal class CostFlowNetwork : FlowNetwork
	{
		/// <summary>
		/// Running sum of path cost times pushed amount; MinCostFlowSolver.Augment adds to it and
		/// Finish copies it to the result.
		/// </summary>
		private int totalCost;

		/// <summary>
		/// Starts true; MinCostFlowSolver.Begin sets it false when any input edge or node value is
		/// negative, and the flag then picks the solver, labeler and path types.
		/// </summary>
		private bool simpleCase;

		/// <summary>
		/// A node with no entry reads as 0 in ReadNodeDistance, unlike FlowNetwork's map, where a
		/// missing node reads as int.MaxValue.
		/// </summary>
		private Map assignedDistances;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CostFlowNetwork()
		{
			this.InitializeState();
		}

		internal virtual void SetTotalCost(int value)
		{
			this.totalCost = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AssignEdgeFlow(TSEdge tsEdge, int value)
		{
			((CostFlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(tsEdge)).cost = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AssignNodeDistance(TSNode node, int value)
		{
			this.assignedDistances.put(node, Integer.valueOf(value));
		}

		internal virtual void SetSimpleCase(bool flag)
		{
			int num = flag ? 1 : 0;
			this.simpleCase = num != 0;
		}

		internal virtual bool IsSimpleCase()
		{
			return this.simpleCase;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int ReadEdgeFlow(TSEdge tsEdge)
		{
			return ((CostFlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(tsEdge)).cost;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AssignEdgeCost(TSEdge tsEdge, int value)
		{
			((CostFlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(tsEdge)).realCost = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int ReadNodeDistance(TSNode node)
		{
			Integer integer = (Integer)this.assignedDistances.get(node);
			if (integer != null)
			{
				return integer.intValue();
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AssignNodePotential(TSNode tsNode, int value)
		{
			((DistanceFlowRecord)((GraphAlgorithmData)this).GetWrapper(tsNode)).OriginalDistance = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int ReadEdgeCost(TSEdge tsEdge)
		{
			return ((CostFlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(tsEdge)).realCost;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int ReadNodePotential(TSNode tsNode)
		{
			return ((DistanceFlowRecord)((GraphAlgorithmData)this).GetWrapper(tsNode)).OriginalDistance;
		}

		internal virtual int GetTotalCost()
		{
			return this.totalCost;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeState()
		{
			this.assignedDistances = (Map)new TSHashMap();
			this.simpleCase = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Initialize(PrinoVan node)
		{
			if (this.assignedDistances == null || this.assignedDistances.isEmpty())
			{
				if (node != null)
				{
					this.assignedDistances = (Map)new TSHashMap(node.numberOfNodes());
				}
			}
			base.Initialize(node);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override NodeBackedObject CreateNodeWrapper(TSNode tsNode)
		{
			return new DistanceFlowRecord(tsNode, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge tsEdge)
		{
			return new CostFlowEdgeInfo(tsEdge, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			return base.GetDataName() + TSSystem.eol + "\tcost = " + this.totalCost + TSSystem.eol + "\tsimple case = " + (this.simpleCase ? "true" : "false");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void ReleaseResources()
		{
			if (this.assignedDistances != null)
			{
				this.assignedDistances.clear();
			}
			base.ReleaseResources();
		}
	}
}
