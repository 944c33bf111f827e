/*
 * Builds the symmetric layout settings as a LayoutConstraintSettings. General settings go in
 * first, then the nodes not marked embedded as source nodes, then scalar values from a symmetric
 * tailor and a labeling tailor, and finally a weight for every edge.
 * GeneralLayoutTask.RunSymmetricLayout casts the result back to LayoutConstraintSettings and hands
 * it to a ContactNodeLayout.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute((string)null)]
	public class SymmetricLayoutInputFactory : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::com.soldetro.common.LayoutSettings2 CreateSymmetricLayoutInput(global::com.soldetro.service.TSServiceInputData inputData, global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.service.TSConstraintManager constraintManager)
		{
			global::com.soldetro.common.LayoutConstraintSettings settings = new global::com.soldetro.common.LayoutConstraintSettings(graph, constraintManager);
			global::com.soldetro.common.GeneralLayoutConfigurer.ApplyGeneralLayoutSettings(inputData, graph, (global::com.soldetro.common.LayoutSettings2)settings);
			global::com.soldetro.service.layout.TSSymmetricLayoutInputTailor symmetricTailor = new global::com.soldetro.service.layout.TSSymmetricLayoutInputTailor(inputData, graph);
			global::com.soldetro.service.layout.TSLabelingInputTailor labelingTailor = new global::com.soldetro.service.layout.TSLabelingInputTailor(inputData);
			global::com.soldetro.common.SymmetricLayoutInputFactory.CollectNonEmbeddedNodes(symmetricTailor, graph, settings);
			// Node spacing is half the tailor's value, so a tailor spacing of 60 becomes 30.
			settings.SetNodeSpacing((double)symmetricTailor.getNodeSpacing() / 2d);
			// The tailor's random seed is stored through SetEdgeStyle.
			settings.SetEdgeStyle(symmetricTailor.getRandomSeed());
			// The tailor's quality becomes the pass count, which RunSymmetricLayout later reuses
			// as the label store scale.
			settings.PassCount(symmetricTailor.getQuality());
			settings.SetRetainLabels(labelingTailor.getPerformLabeling());
			global::java.util.Iterator edgeIterator = graph.edges().iterator();
			while (true)
			{
				if (!edgeIterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)edgeIterator.next();
				// Each edge's weight is its desired length from the tailor, stored as a double.
				settings.SetEdgeWeight(edge, (double)symmetricTailor.getDesiredLength(edge));
			}
			return (global::com.soldetro.common.LayoutSettings2)settings;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void CollectNonEmbeddedNodes(global::com.soldetro.service.layout.TSSymmetricLayoutInputTailor tailor, global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.common.LayoutConstraintSettings settings)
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
			((global::com.soldetro.common.LayoutSettings2)settings).SourceNodes((global::java.util.List)nodes);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SymmetricLayoutInputFactory()
		{
		}
	}
}
