/*
 * Holds the working state of a flow computation: the graph, source, sink, an optional dummy start
 * node, the current flow value, a visitor object and a node-to-Integer map. Per-edge data lives in
 * FlowEdgeInfo wrappers and per-node data in FlowCopyRecord wrappers. These wrappers come from the
 * two wrapper overrides and are fetched through GetWrapper, so each accessor is a cast plus one
 * field read or write. Accessor names and wrapper field names differ, so the comments below name
 * the field each accessor pair touches.
 */
using System;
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
	internal class FlowNetwork : DisconnectedGraphData
	{
		/// <summary>
		/// Only stored and returned here.
		/// </summary>
		private AbstractGraphObject visitor;

		private int flowValue;

		/// <summary>
		/// Set through SetGraph2 and read through GetGraph3; MinCostFlowSolver walks this graph's
		/// nodes and edges when it sets labeler values.
		/// </summary>
		private PrinoVan graph;

		private TSNode sourceNode;

		private TSNode sinkNode;

		/// <summary>
		/// When non-null, MinCostFlowSolver.SetSource starts the labeler here instead of at the
		/// given source.
		/// </summary>
		private TSNode dummyStartNode;

		/// <summary>
		/// Per-node values; MinCostFlowSolver.Setup stores each input node's capacity here, and
		/// int.MaxValue for source and sink.
		/// </summary>
		private Map nodeDistances;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FlowNetwork()
		{
			this.nodeDistances = (Map)new TSHashMap();
		}

		internal virtual void SetVisitor(AbstractGraphObject value)
		{
			this.visitor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetResidualEdge(TSEdge edge, TSEdge edge2)
		{
			((FlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(edge)).flowOriginalEdge = edge2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetNodeParent(TSNode node, TSNode node2)
		{
			((FlowCopyRecord)((GraphAlgorithmData)this).GetWrapper(node)).flowCopyNode = node2;
		}

		internal virtual void SetFlowValue(int value)
		{
			this.flowValue = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetReverseEdge(TSEdge edge, TSEdge edge2)
		{
			((FlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(edge)).originalEdge = edge2;
		}

		internal virtual void SetGraph2(PrinoVan value)
		{
			this.graph = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetNodeLink(TSNode node, TSNode node2)
		{
			((FlowCopyRecord)((GraphAlgorithmData)this).GetWrapper(node)).flowOriginalNode = node2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetEdgeCapacity(TSEdge edge, int value)
		{
			((FlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(edge)).flowValue = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int GetEdgeCapacity(TSEdge edge)
		{
			return ((FlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(edge)).flowValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetEdgeFlow(TSEdge edge, int value)
		{
			((FlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(edge)).capacity = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNodeDistance(TSNode node)
		{
			// A node with no entry yields int.MaxValue, the same value Setup assigns to source and
			// sink.
			Integer integer = (Integer)this.nodeDistances.get(node);
			if (integer != null)
			{
				return integer.intValue();
			}
			return int.MaxValue;
		}

		internal virtual TSNode GetSourceNode()
		{
			return this.sourceNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSEdge GetResidualEdge(TSEdge edge)
		{
			return ((FlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(edge)).flowOriginalEdge;
		}

		internal virtual TSNode GetSinkNode()
		{
			return this.sinkNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int GetEdgeFlowAmount(TSEdge edge)
		{
			return ((FlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(edge)).capacity;
		}

		internal virtual void SetDummyStartNode(TSNode value)
		{
			this.dummyStartNode = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSNode GetNodeParent(TSNode node)
		{
			return ((FlowCopyRecord)((GraphAlgorithmData)this).GetWrapper(node)).flowCopyNode;
		}

		internal virtual int GetFlowValue()
		{
			return this.flowValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSNode GetNodeLink(TSNode node)
		{
			return ((FlowCopyRecord)((GraphAlgorithmData)this).GetWrapper(node)).flowOriginalNode;
		}

		internal virtual AbstractGraphObject GetVisitor()
		{
			return this.visitor;
		}

		internal virtual PrinoVan GetGraph3()
		{
			return this.graph;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetNodeDistance(TSNode node, int value)
		{
			this.nodeDistances.put(node, Integer.valueOf(value));
		}

		internal virtual void SetSourceNode(TSNode value)
		{
			this.sourceNode = value;
		}

		internal virtual void SetSinkNode(TSNode value)
		{
			this.sinkNode = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSEdge GetReverseEdge(TSEdge edge)
		{
			return ((FlowEdgeInfo)((GraphAlgorithmData)this).GetWrapper(edge)).originalEdge;
		}

		internal virtual TSNode GetDummyStartNode()
		{
			return this.dummyStartNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override NodeBackedObject CreateNodeWrapper(TSNode tsNode)
		{
			return new FlowCopyRecord(tsNode, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge tsEdge)
		{
			return new FlowEdgeInfo(tsEdge, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			// Unset nodes print as empty text rather than failing.
			string sourceText = (this.sourceNode != null) ? this.sourceNode.getText() : "";
			string sinkText = (this.sinkNode != null) ? this.sinkNode.getText() : "";
			string dummyStartText = (this.dummyStartNode != null) ? this.dummyStartNode.getText() : "";
			string baseName = base.GetDataName();
			// Starting capacity only, sized for the base text, four line ends and the labels;
			// StringBuilder grows if the node texts make the result longer.
			StringBuilder stringBuilder = new StringBuilder(global::java.lang.String.instancehelper_length(baseName) + global::java.lang.String.instancehelper_length(TSSystem.eol) * 4 + 64);
			stringBuilder.append(baseName);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tflowValue = ");
			stringBuilder.append(this.flowValue);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tsource node = ");
			stringBuilder.append(sourceText);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tsink node = ");
			stringBuilder.append(sinkText);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tdummy start node = ");
			stringBuilder.append(dummyStartText);
			return stringBuilder.toString();
		}
	}
}
