/*
 * Reorders the items of a SortedPipeline and passes them to an EdgeIntersectionSweep. BuildOrder
 * sweeps two sorted copies of the items, keeping the open ones in an OrderedIndex and linking each
 * newly opened item to its neighbors there in a graph. A LayoutPipeline2 run over that graph with
 * a NodeOrdering sink yields the order, and Execute wraps it in an ItemGroup with the pipeline's
 * enabled flag and target.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class NodeOrdering2 : AlgorithmBase
	{
		private SortedPipeline pipeline;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeOrdering2()
		{
			global::System.GC.KeepAlive(this);
		}

		internal static SortedPipeline GetSource(NodeOrdering2 ordering)
		{
			return ordering.pipeline;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.util.List BuildOrder()
		{
			EdgeList byStart = SortByStart();
			EdgeList byEnd = SortByEnd();
			PrinoVan graph = new PrinoVan();
			// One graph node per item, keyed by the item, so neighbors in the index can be turned
			// into graph edges.
			TSHashMap nodeMap = new TSHashMap(pipeline.GetItems().size());
			global::java.util.Iterator items = pipeline.GetItems().iterator();
			while (items.hasNext())
			{
				object item = items.next();
				TSNode node = graph.addNode();
				((PrinoVanObject)node).setUserObject(item);
				((global::java.util.Map)nodeMap).put(item, (object)node);
			}
			OrderedIndex active = new OrderedIndex(pipeline.GetComparator());
			while (!((global::java.util.List)byEnd).isEmpty())
			{
				// Opening wins ties: with <=, an item whose weight equals the penalty of the next
				// item to close is inserted first, so both are active together and get linked.
				if (!((global::java.util.List)byStart).isEmpty() && pipeline.GetTarget().GetWeight((object)byStart.getFirst()) <= pipeline.GetTarget().GetPenalty((object)byEnd.getFirst()))
				{
					object item = byStart.removeFirst();
					active.Insert(item);
					// Last and First give the item's neighbors in comparator order, or null at
					// either end, so edges run from previous to item to next.
					object previous = active.Last(item);
					object next = active.First(item);
					if (previous != null)
					{
						graph.addEdge((TSNode)((global::java.util.Map)nodeMap).@get(previous), (TSNode)((global::java.util.Map)nodeMap).@get(item));
					}
					if (next != null)
					{
						graph.addEdge((TSNode)((global::java.util.Map)nodeMap).@get(item), (TSNode)((global::java.util.Map)nodeMap).@get(next));
					}
				}
				else
				{
					active.Remove((object)byEnd.removeFirst());
				}
			}
			LayoutPipeline2 traversal = new LayoutPipeline2();
			GraphNodeSource source = new GraphNodeSource(graph);
			NodeOrdering ordering = new NodeOrdering(graph.numberOfNodes());
			((LayoutPipeline)traversal).SetSource((IStepInput)source);
			((LayoutPipeline)traversal).SetSink((IStepInput)ordering);
			((LayoutPipeline)traversal).Run();
			// Maps the graph nodes back to their user objects in the order the NodeOrdering sink
			// produced.
			TSArrayList result = new TSArrayList(ordering.GetNodeList().size());
			global::java.util.Iterator nodes = ordering.GetNodeList().iterator();
			while (nodes.hasNext())
			{
				((global::java.util.List)result).add(((PrinoVanObject)nodes.next()).getUserObject());
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private EdgeList SortByStart()
		{
			NodeList sorted = new NodeList(pipeline.GetItems());
			TSSort.sort((global::java.util.List)sorted, (global::java.util.Comparator)new AltKeyComparer(this));
			return sorted;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private EdgeList SortByEnd()
		{
			NodeList sorted = new NodeList(pipeline.GetItems());
			TSSort.sort((global::java.util.List)sorted, (global::java.util.Comparator)new KeyComparer2(this));
			return sorted;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Execute()
		{
			pipeline = (SortedPipeline)GetInput();
			EdgeIntersectionSweep sweep = new EdgeIntersectionSweep();
			ItemGroup group = new ItemGroup();
			group.SetItems(BuildOrder());
			group.SetEnabled(pipeline.IsEnabled());
			group.SetTarget(pipeline.GetTarget());
			sweep.Initialize((GraphObjectBase)group);
			sweep.Run();
			SetOutput(sweep.GetOutput());
		}
	}
}
