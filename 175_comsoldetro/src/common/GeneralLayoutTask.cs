/*
 * Runs one of several layout engines on a graph, chosen by the layout style that the
 * ServiceLayoutInput reports. Execute must run first in each pass: it caches the input, creates
 * the LayoutResult that is also set as output, seeds its four group lists and gathers movable
 * connectors before dispatching. The symmetric, circular and hierarchical paths each build
 * settings through a factory, overlay the task's own input with CopySettings, attach label
 * options, run a child layout and copy parts of its output into the shared result. The tree path
 * configures a LayoutOptionsInput directly and writes nothing back.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute((string)null)]
	public class GeneralLayoutTask : global::com.soldetro.common.OrthogonalConnectorRouter
	{
		/// <summary>
		/// Set by Execute from GetInput; the Run methods read it and so depend on Execute having
		/// run first.
		/// </summary>
		private global::com.soldetro.common.ServiceLayoutInput serviceInput;
		
		/// <summary>
		/// Created in Execute and registered as output before any layout runs, so the Run methods
		/// fill this same object in place.
		/// </summary>
		private global::com.soldetro.common.LayoutResult result;
		
		/// <summary>
		/// Starts as the immutable empty set and is replaced by a fresh NodeSet in
		/// CollectMovableConnectors.
		/// </summary>
		private global::java.util.Set movableConnectors;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CopySettings(global::com.soldetro.common.LayoutSettings2 source, global::com.soldetro.common.LayoutSettings2 target)
		{
			target.UseSeed(source.UseSeed());
			target.Converged(source.Converged());
			target.ExtraNodes(source.ExtraNodes());
			target.NodeGroupA(source.NodeGroupA());
			target.NodeGroupB(source.NodeGroupB());
			target.NodeGroupC(source.NodeGroupC());
			target.NodeGroupD(source.NodeGroupD());
			target.BottomMargin(source.BottomMargin());
			target.TopMargin(source.TopMargin());
			target.LeftWeight(source.LeftWeight());
			target.RightWeight(source.RightWeight());
			target.TopWeight(source.TopWeight());
			target.BottomWeight(source.BottomWeight());
			target.ExcludedNodes(source.ExcludedNodes());
			target.Router(source.Router());
			target.Padding(source.Padding());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyEdgePriorities(global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.common.LayoutSettings2 settings)
		{
			global::java.util.Iterator edgeIterator = graph.edges().iterator();
			while (true)
			{
				if (!edgeIterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)edgeIterator.next();
				if (this.serviceInput.GetHighlightedEdges().contains((object)edge))
				{
					settings.SetEdgeWeight(edge, 15);
				}
				if (this.serviceInput.GetSelectedEdges().contains((object)edge))
				{
					settings.SetEdgeCost(edge, 15);
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RunSymmetricLayout()
		{
			// Runs before the factory reads the graph; RunHierarchicalLayout does not call this
			// and handles node sizes itself.
			global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.setOriginalNodeSize(this.GetGraph());
			global::com.soldetro.service.TSConstraintManager constraintManager = this.GetConstraintManager();
			// When the task has no constraint manager, a new SynoFenConstraintManager is used;
			// every Run method except the tree path's repeats this fallback.
			if (constraintManager == null)
			{
				constraintManager = new global::com.soldetro.service.layout.SynoFenConstraintManager();
			}
			global::com.soldetro.common.ContactNodeLayout layout = new global::com.soldetro.common.ContactNodeLayout();
			// The cast to LayoutConstraintSettings holds because SymmetricLayoutInputFactory
			// builds exactly that type.
			global::com.soldetro.common.LayoutConstraintSettings settings = (global::com.soldetro.common.LayoutConstraintSettings)global::com.soldetro.common.SymmetricLayoutInputFactory.CreateSymmetricLayoutInput(this.serviceInput.GetServiceInput(), this.GetGraph(), constraintManager);
			// Label options cover the top graph only (false is passed). Their scale is then set
			// from PassCount, which the factory filled from the tailor's quality.
			settings.Options(global::com.soldetro.common.LabelPlacementHelper.BuildLayoutData(this.serviceInput.GetServiceInput(), this.GetGraph(), false));
			((global::com.soldetro.common.LabelStore)settings.Options()).SetScale(settings.PassCount());
			// CopySettings must follow the factory call so that the task input's values win over
			// the factory's.
			this.CopySettings((global::com.soldetro.common.LayoutSettings2)this.GetInput(), (global::com.soldetro.common.LayoutSettings2)settings);
			layout.Initialize(settings);
			layout.RunStep();
			global::com.soldetro.common.LayoutResult layoutResult = (global::com.soldetro.common.LayoutResult)layout.GetOutput();
			// Only the auxiliary list is taken from the symmetric output; the group lists keep the
			// values seeded in Execute.
			this.result.SetAuxiliaryList(layoutResult.GetAuxiliaryList());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RunCircularLayout()
		{
			global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.setOriginalNodeSize(this.GetGraph());
			global::com.soldetro.service.TSConstraintManager constraintManager = this.GetConstraintManager();
			if (constraintManager == null)
			{
				constraintManager = new global::com.soldetro.service.layout.SynoFenConstraintManager();
			}
			global::com.soldetro.common.StraightEdgeLayout layout = new global::com.soldetro.common.StraightEdgeLayout();
			global::com.soldetro.common.LayoutSettings2 settings = (global::com.soldetro.common.LayoutSettings2)global::com.soldetro.common.CircularLayoutInputFactory.CreateCircularLayoutInput(this.serviceInput.GetServiceInput(), this.GetGraph(), constraintManager);
			settings.Options(global::com.soldetro.common.LabelPlacementHelper.BuildLayoutData(this.serviceInput.GetServiceInput(), this.GetGraph(), false));
			((global::com.soldetro.common.LabelStore)settings.Options()).SetScale(settings.PassCount());
			this.CopySettings((global::com.soldetro.common.LayoutSettings2)this.GetInput(), settings);
			layout.Initialize(settings);
			layout.RunStep();
			// The circular output's node values become the result's edge map, and its five lists
			// replace those seeded in Execute.
			global::com.soldetro.common.NodeValueTable values = (global::com.soldetro.common.NodeValueTable)layout.GetOutput();
			this.result.SetEdgeMap(values.GetNodeValues());
			this.result.SetTertiaryList(values.GetTertiaryList());
			this.result.SetQuaternaryList(values.GetQuaternaryList());
			this.result.SetPrimaryList(values.GetPrimaryList());
			this.result.SetSecondaryList(values.GetSecondaryList());
			this.result.SetAuxiliaryList(values.GetAuxiliaryList());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RunHierarchicalLayout()
		{
			global::com.soldetro.service.TSConstraintManager constraintManager = this.GetConstraintManager();
			if (constraintManager == null)
			{
				constraintManager = new global::com.soldetro.service.layout.SynoFenConstraintManager();
			}
			global::com.soldetro.drawing.TSDGraph graph = this.GetGraph();
			global::com.soldetro.common.LayoutSettings2 settings = (global::com.soldetro.common.LayoutSettings2)global::com.soldetro.common.HierarchicalLayoutInputFactory.CreateSettings(this.serviceInput.GetServiceInput(), graph, constraintManager);
			// Edge priorities are applied before CopySettings, which does not touch edge weights
			// or costs, so the priorities survive it.
			this.ApplyEdgePriorities(graph, settings);
			this.CopySettings((global::com.soldetro.common.LayoutSettings2)this.GetInput(), settings);
			// Offset and scale come from the service input after CopySettings, which does not copy
			// either field.
			settings.Offset(this.serviceInput.Offset());
			settings.Scale(this.serviceInput.Scale());
			settings.Options(global::com.soldetro.common.LabelPlacementHelper.BuildLayoutData(this.serviceInput.GetServiceInput(), graph, false));
			((global::com.soldetro.common.LabelStore)settings.Options()).SetScale(settings.PassCount());
			// Records one size per node for SetConstraints. An expanded node stores its original
			// size and takes its local size as its new original; any other node stores its local
			// size and is resized to its original size. The graph's sizes are therefore changed
			// before the nested layout runs.
			global::com.soldetro.util.TSHashMap nodeSizes = new global::com.soldetro.util.TSHashMap(graph.numberOfNodes());
			global::java.util.Iterator nodeIterator = graph.nodes().iterator();
			global::com.soldetro.drawing.TSDNode node;
			while (true)
			{
				if (!nodeIterator.hasNext())
				{
					break;
				}
				node = (global::com.soldetro.drawing.TSDNode)nodeIterator.next();
				if (node.isExpanded())
				{
					((global::java.util.Map)nodeSizes).put(node, node.getOriginalSize());
					node.setOriginalSize(node.getLocalSize());
				}
				else
				{
					((global::java.util.Map)nodeSizes).put(node, node.getLocalSize());
					node.setSizeInternal(node.getOriginalSize());
				}
			}
			((global::com.soldetro.common.HierarchicalLayoutSettings)settings).SetConstraints((global::java.util.Map)nodeSizes);
			global::com.soldetro.common.NestedGraphLayout layout = new global::com.soldetro.common.NestedGraphLayout();
			layout.Initialize(settings);
			layout.RunStep();
			global::com.soldetro.common.NodeIndexMap indexMap = (global::com.soldetro.common.NodeIndexMap)layout.GetOutput();
			// The node indices go into the result as a new TSHashMap built from them, and all five
			// lists are replaced.
			this.result.SetNodeMap(new global::com.soldetro.util.TSHashMap(indexMap.GetNodeIndices()));
			this.result.SetTertiaryList(indexMap.GetTertiaryList());
			this.result.SetQuaternaryList(indexMap.GetQuaternaryList());
			this.result.SetPrimaryList(indexMap.GetPrimaryList());
			this.result.SetSecondaryList(indexMap.GetSecondaryList());
			this.result.SetAuxiliaryList(indexMap.GetAuxiliaryList());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RunTreeLayout()
		{
			// Unlike the other paths, no factory or CopySettings is used here, and nothing from
			// the layout output is written to the result.
			global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.setOriginalNodeSize(this.GetGraph());
			global::com.soldetro.service.TSConstraintManager constraintManager = this.GetConstraintManager();
			if (constraintManager == null)
			{
				constraintManager = new global::com.soldetro.service.layout.SynoFenConstraintManager();
			}
			global::com.soldetro.common.HierarchicalLayout layout = new global::com.soldetro.common.HierarchicalLayout();
			global::com.soldetro.common.LayoutOptionsInput options = new global::com.soldetro.common.LayoutOptionsInput(this.GetGraph(), constraintManager);
			// Runs a seeded layout with the connectors from CollectMovableConnectors passed as
			// FixedNodes, edge routes not preserved and crossing allowed. Every other
			// LayoutOptionsInput field keeps its constructor default.
			options.UseSeed(true);
			options.FixedNodes(this.movableConnectors);
			options.SetPreserveEdgeRoutes(false);
			options.SetAllowCrossing(true);
			layout.Initialize(options);
			layout.RunStep();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CollectMovableConnectors()
		{
			// Walks every connector of every node and keeps those the general tailor reports as
			// movable; a graph with no connectors leaves an empty NodeSet.
			this.movableConnectors = new global::com.soldetro.common.NodeSet();
			global::com.soldetro.service.layout.TSGeneralLayoutInputTailor tailor = new global::com.soldetro.service.layout.TSGeneralLayoutInputTailor(this.serviceInput.GetServiceInput(), this.GetGraph());
			global::java.util.Iterator nodeIterator = this.GetGraph().nodes().iterator();
			while (true)
			{
				if (!nodeIterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)nodeIterator.next();
				global::java.util.Iterator connectorIterator = node.connectors().iterator();
				while (true)
				{
					if (!connectorIterator.hasNext())
					{
						break;
					}
					global::com.soldetro.drawing.TSConnector connector = (global::com.soldetro.drawing.TSConnector)connectorIterator.next();
					if (tailor.getMovable(connector))
					{
						this.movableConnectors.@add(connector);
					}
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GeneralLayoutTask()
		{
			// Stays empty until Execute calls CollectMovableConnectors.
			this.movableConnectors = global::java.util.Collections.EMPTY_SET;
			global::System.GC.KeepAlive((object)this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Execute()
		{
			// The cast throws if the input is not a ServiceLayoutInput.
			this.serviceInput = (global::com.soldetro.common.ServiceLayoutInput)this.GetInput();
			this.result = new global::com.soldetro.common.LayoutResult();
			this.SetOutput(this.result);
			// Seeds the result with the input's groups C, D, A and B as its tertiary, quaternary,
			// primary and secondary lists; the circular and hierarchical paths later replace them.
			this.result.SetTertiaryList(this.serviceInput.NodeGroupC());
			this.result.SetQuaternaryList(this.serviceInput.NodeGroupD());
			this.result.SetPrimaryList(this.serviceInput.NodeGroupA());
			this.result.SetSecondaryList(this.serviceInput.NodeGroupB());
			// Connectors are collected for every style, though only the tree path reads them.
			this.CollectMovableConnectors();
			int style = this.serviceInput.GetLayoutStyle();
			// Style 3 runs the symmetric path, 1 the hierarchical, 6 the tree and 4 the circular.
			// Style 2 throws TSServiceException, and any other value leaves the result with only
			// the seeded lists.
			if (style == 3)
			{
				this.RunSymmetricLayout();
			}
			else if (style == 1)
			{
				this.RunHierarchicalLayout();
			}
			else if (style == 6)
			{
				this.RunTreeLayout();
			}
			else
			{
				if (style == 2)
				{
					string message = "TSGeneralLayout doesn\'t support orthogonal style";
					throw new global::com.soldetro.service.TSServiceException(message);
				}
				if (style == 4)
				{
					this.RunCircularLayout();
				}
			}
		}
	}
}
