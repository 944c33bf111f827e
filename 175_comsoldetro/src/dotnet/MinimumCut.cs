/*
 * Configures a minimum-cut run by writing options into the input data and reading them back
 * through the helper. The source and sink nodes are stored on the graph, and edge costs on each
 * edge. The interface method names do not match the keys they use: the current node is the source,
 * the held node is the sink, and the edge index is the cost.
 */
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util.option;

namespace com.soldetro.dotnet
{
	public class MinimumCut : GraphServiceBase, ICurrentNodeHolder, IEdgeIndexMap, INodeSlotHolder
	{
		public MinimumCut(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		public MinimumCut(TSServiceInputData tssid, PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		public override void Run()
		{
			this.SetOperation(19);
		}

		/// <summary>
		/// The option is keyed on the current graph, so changing the graph later leaves this value
		/// attached to the old one.
		/// </summary>
		public virtual void SetCurrentNode(TSNode tsn)
		{
			this.GetInputData().setOption((object)this.GetGraph(), "minimumCut:graph:sourceNode", (object)tsn);
		}

		/// <summary>
		/// Reading back casts the helper to TSOptionHelper and the input data to TSOptionData;
		/// either cast throws if the base returns another type.
		/// </summary>
		public virtual TSNode GetCurrentNode()
		{
			return (TSNode)((TSOptionHelper)this.GetHelper()).getOption((TSOptionData)this.GetInputData(), (object)this.GetGraph(), "minimumCut:graph:sourceNode");
		}

		public virtual void SetHeldNode(TSNode tsn)
		{
			this.GetInputData().setOption((object)this.GetGraph(), "minimumCut:graph:sinkNode", (object)tsn);
		}

		public virtual TSNode GetHeldNode()
		{
			return (TSNode)((TSOptionHelper)this.GetHelper()).getOption((TSOptionData)this.GetInputData(), (object)this.GetGraph(), "minimumCut:graph:sinkNode");
		}

		/// <summary>
		/// The integer is saved as the edge's cost option, not as an index.
		/// </summary>
		public virtual void SetEdgeIndex(TSEdge tse, int i)
		{
			this.GetInputData().setOption((object)tse, "minimumCut:edge:cost", i);
		}

		public virtual int GetEdgeIndex(TSEdge tse)
		{
			return ((TSOptionHelper)this.GetHelper()).getOptionAsInteger((TSOptionData)this.GetInputData(), (object)tse, "minimumCut:edge:cost");
		}
	}
}
