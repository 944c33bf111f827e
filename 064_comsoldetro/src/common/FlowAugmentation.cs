/*
 * Stores the inputs of a flow problem over a graph: a source node, a sink node, a desired flow,
 * per-edge cost and capacity, and per-node capacity and value. Edge data lives in EdgeCostLabel
 * wrappers, and node data lives in two hash maps keyed by node. Each Has override returns true to
 * signal that its input is supported, and each setter has a matching getter. Node getters fall
 * back to defaults for nodes that were never set. ReleaseResources empties both maps before
 * handing off to the base class.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro.graph;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	public class FlowAugmentation : AbstractGraphObject
	{
		private TSNode sourceNode;

		private TSNode sinkNode;

		private int desiredFlow;

		private Map nodeCapacities;

		private Map nodeValues;

		/// <summary>
		/// Both maps are sized from the node count of the given graph, so tsg must not be null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlowAugmentation(PrinoVan tsg) : base(tsg)
		{
			this.nodeCapacities = new TSHashMap(tsg.numberOfNodes());
			this.nodeValues = new TSHashMap(tsg.numberOfNodes());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge i)
		{
			return new EdgeCostLabel(i, this);
		}

		internal override bool HasEdgeValue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeValue(TSEdge tse, int i)
		{
			EdgeCostLabel edgeCostLabel = (EdgeCostLabel)this.GetWrapper(tse);
			edgeCostLabel.cost = i;
		}

		internal override bool HasEdgeCapacity()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeCapacity(TSEdge tse, int i)
		{
			EdgeCostLabel edgeCostLabel = (EdgeCostLabel)this.GetWrapper(tse);
			edgeCostLabel.capacity = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetNodeCapacity(TSNode tsn, int i)
		{
			this.nodeCapacities.put(tsn, new java.lang.Integer(i));
		}

		internal override bool HasNodeCapacity()
		{
			return true;
		}

		internal override bool HasNodeValue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetNodeValue(TSNode tsn, int i)
		{
			this.nodeValues.put(tsn, new java.lang.Integer(i));
		}

		internal override bool HasSourceNode()
		{
			return true;
		}

		internal override TSNode GetSourceNode()
		{
			return this.sourceNode;
		}

		internal override void SetSourceNode(TSNode tsn)
		{
			this.sourceNode = tsn;
		}

		internal override bool HasSinkNode()
		{
			return true;
		}

		internal override TSNode GetSinkNode()
		{
			return this.sinkNode;
		}

		internal override void SetSinkNode(TSNode tsn)
		{
			this.sinkNode = tsn;
		}

		internal override bool HasDesiredFlow()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetNodeCapacity(TSNode tsn)
		{
			java.lang.Integer integer = (java.lang.Integer)this.nodeCapacities.get(tsn);
			return (integer == null) ? 2147483647 : integer.intValue();
		}

		internal override int GetDesiredFlow()
		{
			return this.desiredFlow;
		}

		internal override void SetDesiredFlow(int i)
		{
			this.desiredFlow = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetEdgeValue(TSEdge tse)
		{
			EdgeCostLabel edgeCostLabel = (EdgeCostLabel)this.GetWrapper(tse);
			return edgeCostLabel.cost;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetEdgeCapacity(TSEdge tse)
		{
			EdgeCostLabel edgeCostLabel = (EdgeCostLabel)this.GetWrapper(tse);
			return edgeCostLabel.capacity;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetNodeValue(TSNode tsn)
		{
			java.lang.Integer integer = (java.lang.Integer)this.nodeValues.get(tsn);
			return (integer == null) ? 0 : integer.intValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			string sourceText;
			if (this.sourceNode != null)
			{
				sourceText = this.sourceNode.getText();
			}
			else
			{
				sourceText = "";
			}
			string sinkText;
			if (this.sinkNode != null)
			{
				sinkText = this.sinkNode.getText();
			}
			else
			{
				sinkText = "";
			}
			return new java.lang.StringBuilder().append(base.GetDataName()).append(TSSystem.eol).append("\tsource node = ").append(sourceText).append(TSSystem.eol).append("\tsink node = ").append(sinkText).append(TSSystem.eol).append("\tdesired flow = ").append(this.desiredFlow).toString();
		}

		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ReleaseResources()
		{
			if (this.nodeValues != null)
			{
				this.nodeValues.clear();
			}
			if (this.nodeCapacities != null)
			{
				this.nodeCapacities.clear();
			}
			base.ReleaseResources();
		}
	}
}
