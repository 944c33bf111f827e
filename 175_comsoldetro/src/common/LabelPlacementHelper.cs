/*
 * Builds a LabelOptions object that records, for each node, edge and connector label, placement
 * values read from a labeling tailor. BuildLayoutData collects the graphs to visit: either the
 * given graph alone, or that graph followed by all its nested graphs. It then runs the three Apply
 * methods on each graph in turn, all writing into the one options object. Each Apply method
 * creates its tailor only when it has labels to process.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute((string)null)]
	public class LabelPlacementHelper : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::com.soldetro.common.LabelOptions BuildLayoutData(global::com.soldetro.service.TSServiceInputData inputData, global::com.soldetro.drawing.TSDGraph graph, bool includeNested)
		{
			// When includeNested is set, the list starts with the graph itself and
			// buildAllNestedGraphList appends the nested graphs after it; otherwise a one-element
			// list is used. Every caller in GeneralLayoutTask passes false.
			int nested = includeNested ? 1 : 0;
			global::com.soldetro.common.LabelOptions options = new global::com.soldetro.common.LabelOptions();
			((global::com.soldetro.common.GraphReference)options).SetGraph(graph);
			object graphs = global::com.soldetro.common.CollectionUtil.CreateSingletonList((object)graph);
			if (nested != 0)
			{
				graphs = new global::com.soldetro.common.NodeList();
				((global::java.util.List)graphs).@add((object)graph);
				global::com.soldetro.drawing.complexity.TSNestingManager.buildAllNestedGraphList(graph, (global::com.soldetro.common.NodeList)graphs, false);
			}
			object graphsObject = graphs;
			global::java.util.List graphList = graphsObject as global::java.util.List;
			if (!(graphsObject is global::java.util.List) && graphsObject != null)
			{
				throw new global::java.lang.IncompatibleClassChangeError();
			}
			global::java.util.Iterator graphIterator = graphList.iterator();
			while (true)
			{
				if (!graphIterator.hasNext())
				{
					break;
				}
				// For each graph, node, edge and connector settings are applied in that order
				// before the loop moves to the next graph.
				global::com.soldetro.drawing.TSDGraph currentGraph = (global::com.soldetro.drawing.TSDGraph)graphIterator.next();
				global::com.soldetro.common.LabelPlacementHelper.ApplyNodeLabelSettings(inputData, currentGraph, options);
				global::com.soldetro.common.LabelPlacementHelper.ApplyEdgeLabelSettings(inputData, currentGraph, options);
				global::com.soldetro.common.LabelPlacementHelper.ApplyConnectorLabelSettings(inputData, currentGraph, options);
			}
			return options;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ApplyNodeLabelSettings(global::com.soldetro.service.TSServiceInputData inputData, global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.common.LabelOptions options)
		{
			global::java.util.List labels = graph.buildNodeLabels();
			if (!labels.isEmpty())
			{
				global::com.soldetro.service.layout.TSLabelingInputTailor tailor = new global::com.soldetro.service.layout.TSLabelingInputTailor(inputData);
				global::java.util.Iterator labelIterator = labels.iterator();
				while (true)
				{
					if (!labelIterator.hasNext())
					{
						break;
					}
					global::com.soldetro.drawing.TSNodeLabel label = (global::com.soldetro.drawing.TSNodeLabel)labelIterator.next();
					options.SetNodeLabelMode(label, tailor.getOrientation(label));
					options.SetNodeLabelKind(label, tailor.getRegion(label));
					options.SetNodeLabelSide(label, tailor.getLocation(label));
					options.SetLabelSelected((global::com.soldetro.drawing.TSLabel)label, tailor.getFixed(label));
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ApplyEdgeLabelSettings(global::com.soldetro.service.TSServiceInputData inputData, global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.common.LabelOptions options)
		{
			global::java.util.List labels = graph.buildEdgeLabels();
			// Labels of the intergraph edges this graph owns are appended to the graph's own edge
			// labels, so both are configured in one pass.
			global::java.util.List intergraphEdges = global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph);
			global::java.util.Iterator edgeIterator = intergraphEdges.iterator();
			while (true)
			{
				if (!edgeIterator.hasNext())
				{
					break;
				}
				labels.addAll((global::java.util.Collection)((global::com.soldetro.drawing.TSDEdge)edgeIterator.next()).labels());
			}
			if (!labels.isEmpty())
			{
				global::com.soldetro.service.layout.TSLabelingInputTailor tailor = new global::com.soldetro.service.layout.TSLabelingInputTailor(inputData);
				global::java.util.Iterator labelIterator = labels.iterator();
				while (true)
				{
					if (!labelIterator.hasNext())
					{
						break;
					}
					global::com.soldetro.drawing.TSEdgeLabel label = (global::com.soldetro.drawing.TSEdgeLabel)labelIterator.next();
					// For edge labels the association gives the kind and the region gives the
					// side, whereas for node labels the region gives the kind.
					options.SetEdgeLabelKind(label, tailor.getAssociation(label));
					options.SetEdgeLabelSide(label, tailor.getRegion(label));
					options.SetLabelSelected((global::com.soldetro.drawing.TSLabel)label, tailor.getFixed(label));
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ApplyConnectorLabelSettings(global::com.soldetro.service.TSServiceInputData inputData, global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.common.LabelOptions options)
		{
			global::java.util.List labels = graph.buildConnectorLabels();
			if (!labels.isEmpty())
			{
				global::com.soldetro.service.layout.TSLabelingInputTailor tailor = new global::com.soldetro.service.layout.TSLabelingInputTailor(inputData);
				global::java.util.Iterator labelIterator = labels.iterator();
				while (true)
				{
					if (!labelIterator.hasNext())
					{
						break;
					}
					global::com.soldetro.drawing.TSConnectorLabel label = (global::com.soldetro.drawing.TSConnectorLabel)labelIterator.next();
					options.SetConnectorLabelKind(label, tailor.getRegion(label));
					options.SetConnectorLabelSide(label, tailor.getOrientation(label));
					options.SetLabelSelected((global::com.soldetro.drawing.TSLabel)label, tailor.getFixed(label));
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LabelPlacementHelper()
		{
		}
	}
}
