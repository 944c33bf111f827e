/*
 * Builds the circular layout settings from service input. A LayoutParameters object first receives
 * the general settings, then the list of nodes not marked embedded, then scalar options read from
 * a circular tailor and a labeling tailor, and finally a weight for every node and every edge.
 * GeneralLayoutTask.RunCircularLayout calls CreateCircularLayoutInput and then overwrites a fixed
 * set of fields through its own CopySettings, so some values set here can be replaced later.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute((string)null)]
	public class CircularLayoutInputFactory : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::com.soldetro.common.LayoutSettings2 CreateCircularLayoutInput(global::com.soldetro.service.TSServiceInputData inputData, global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.service.TSConstraintManager constraintManager)
		{
			// Every step below fills this same parameters object, which is returned cast to
			// LayoutSettings2.
			global::com.soldetro.common.LayoutParameters parameters = new global::com.soldetro.common.LayoutParameters(graph, constraintManager);
			// General settings are applied before the circular-specific ones, so where both touch
			// the same field the later setter in this method wins.
			global::com.soldetro.common.GeneralLayoutConfigurer.ApplyGeneralLayoutSettings(inputData, graph, (global::com.soldetro.common.LayoutSettings2)parameters);
			global::com.soldetro.service.layout.TSCircularLayoutInputTailor circularTailor = new global::com.soldetro.service.layout.TSCircularLayoutInputTailor(inputData, graph);
			global::com.soldetro.common.CircularLayoutInputFactory.CollectNonEmbeddedNodes(circularTailor, graph, parameters);
			global::com.soldetro.service.layout.TSLabelingInputTailor labelingTailor = new global::com.soldetro.service.layout.TSLabelingInputTailor(inputData);
			parameters.SetNodeSpacing((double)circularTailor.getNodeSpacing());
			parameters.SetLevelSpacing((double)circularTailor.getClusterSpacing());
			// Sizes are ignored only when the tailor's cluster layout style equals 4; any other
			// style keeps them.
			parameters.SetIgnoringSizes(circularTailor.getClusterLayoutStyle() == 4);
			parameters.SetWeightScale((double)circularTailor.getClusterSizeFactor());
			parameters.SetBalanceScale((double)circularTailor.getBalance());
			parameters.SetMaxLevel(circularTailor.getMaxNumberOfClusters());
			parameters.SetStartLevel(circularTailor.getMinNumberOfClusters());
			parameters.SetAllowRotation(labelingTailor.getPerformLabeling());
			// The tailor's quality becomes the pass count, which RunCircularLayout also reuses as
			// the label store scale.
			parameters.PassCount(circularTailor.getQuality());
			global::java.util.Iterator iterator = graph.nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)iterator.next();
				// Every node of the graph gets the tailor's weight, including embedded nodes that
				// were left out of the source node list.
				parameters.SetNodeWeight(node, circularTailor.getWeight(node));
			}
			iterator = graph.edges().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				// The tailor's edge cost is stored as the edge weight through SetEdgeWeight2.
				parameters.SetEdgeWeight2(edge, circularTailor.getCost(edge));
			}
			return (global::com.soldetro.common.LayoutSettings2)parameters;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void CollectNonEmbeddedNodes(global::com.soldetro.service.layout.TSCircularLayoutInputTailor tailor, global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.common.LayoutParameters parameters)
		{
			global::com.soldetro.util.TSArrayList nodes = new global::com.soldetro.util.TSArrayList(graph.numberOfNodes());
			global::java.util.Iterator nodeIterator = graph.nodes().iterator();
			while (true)
			{
				if (!nodeIterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)nodeIterator.next();
				if (!tailor.getEmbedded(node))
				{
					nodes.@add((object)node);
				}
			}
			((global::com.soldetro.common.LayoutSettings2)parameters).SourceNodes((global::java.util.List)nodes);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CircularLayoutInputFactory()
		{
		}
	}
}
