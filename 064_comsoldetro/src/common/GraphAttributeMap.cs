/*
 * Keeps two integers per graph element: a Level for each node, held in a WeightedLevel, and a
 * Value for each edge, held in an IntCounter. Both live in hash maps keyed by the node or edge and
 * are created lazily. Every getter and setter goes through GetOrCreateNodeMetrics or
 * GetOrCreateEdgeMetrics, so even reading an unseen element adds an entry. The constructor builds
 * the maps before any access, and ReleaseResources empties them.
 */
using com.soldetro.graph;
using java.util;

using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	public class GraphAttributeMap : AbstractGraphObject
	{
		/// <summary>
		/// Set to 1 by InitializeMaps and exposed through its getter and setter; new entries are
		/// built without it.
		/// </summary>
		private int defaultValue;

		private Map nodeMetrics;

		private Map edgeMetrics;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetEdgeValue(TSEdge edge)
		{
			return this.GetOrCreateEdgeMetrics(edge).Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNodeRank(TSNode node)
		{
			return this.GetOrCreateNodeMetrics(node).Level;
		}

		public virtual int GetDefaultValue()
		{
			return this.defaultValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeValue(TSEdge edge, int number)
		{
			this.GetOrCreateEdgeMetrics(edge).Value = number;
		}

		public virtual void SetDefaultValue(int val)
		{
			this.defaultValue = val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetNodeRank(TSNode node, int number)
		{
			this.GetOrCreateNodeMetrics(node).Level = number;
		}

		/// <summary>
		/// Presizes both maps from the node and edge counts when a graph is attached, and otherwise
		/// uses the default capacity.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeMaps()
		{
			this.defaultValue = 1;
			global::com.soldetro.graph.PrinoVan prinoVan = this.GetGraph();
			if (prinoVan != null)
			{
				this.nodeMetrics = new global::com.soldetro.util.TSHashMap(prinoVan.numberOfNodes());
				this.edgeMetrics = new global::com.soldetro.util.TSHashMap(prinoVan.numberOfEdges());
				return;
			}
			this.nodeMetrics = new global::com.soldetro.util.TSHashMap();
			this.edgeMetrics = new global::com.soldetro.util.TSHashMap();
		}

		/// <summary>
		/// A missing edge gets a new IntCounter that is stored before it is returned, so later
		/// writes through the returned object persist.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual IntCounter GetOrCreateEdgeMetrics(TSEdge tse)
		{
			IntCounter counter = (IntCounter)this.edgeMetrics.get(tse);
			if (counter == null)
			{
				counter = new global::com.soldetro.common.IntCounter();
				this.edgeMetrics.put(tse, counter);
			}
			return counter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual WeightedLevel GetOrCreateNodeMetrics(TSNode tsn)
		{
			WeightedLevel metrics = (WeightedLevel)this.nodeMetrics.get(tsn);
			if (metrics == null)
			{
				metrics = new global::com.soldetro.common.WeightedLevel();
				this.nodeMetrics.put(tsn, metrics);
			}
			return metrics;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GraphAttributeMap(PrinoVan graph) : base(graph)
		{
			this.InitializeMaps();
		}

		internal override bool HasEdgeValue()
		{
			return true;
		}

		/// <summary>
		/// Walks this map's graph, not the source's; reading from source also creates entries in it
		/// for any element it lacked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void CopyFrom(GraphAttributeMap source)
		{
			global::java.util.Iterator iterator = this.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				TSNode node = (TSNode)iterator.next();
				this.SetNodeRank(node, source.GetNodeRank(node));
			}
			iterator = this.GetGraph().edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge)iterator.next();
				this.SetEdgeValue(edge, source.GetEdgeValue(edge));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override void ReleaseResources()
		{
			if (this.nodeMetrics != null)
			{
				this.nodeMetrics.clear();
			}
			if (this.edgeMetrics != null)
			{
				this.edgeMetrics.clear();
			}
			base.ReleaseResources();
		}
	}
}
