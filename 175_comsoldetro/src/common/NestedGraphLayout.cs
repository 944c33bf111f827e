/*
 * Lays out a graph with nested graphs by running a ConstraintLayout subclass that drives two child
 * layouts, a ConstrainedNodeLayout and a ConstraintAnchorLayout, and afterwards widens
 * nested-graph margins and collects labels. Execute stores the settings' source and target lists,
 * picks which nodes and edges count as included, configures the anchor and constraint options from
 * the settings, and runs the NestedLayoutCallback. The callback rewrites the shared settings'
 * source and target lists during its run, so Execute restores the stored lists afterwards. Results
 * go into a NodeIndexMap that the callback fills through the copy map and that Execute sets as
 * output.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute((string)null)]
	public class NestedGraphLayout : global::com.soldetro.common.OrthogonalConnectorRouter
	{
		/// <summary>
		/// Original SourceNodes list from the settings, restored after the callback has replaced
		/// it.
		/// </summary>
		internal global::java.util.List PreservedNodes;
		
		/// <summary>
		/// Original TargetNodes list, restored after the run; PrepareLayout stores edges in that
		/// same slot.
		/// </summary>
		internal global::java.util.List PreservedEdges;
		
		/// <summary>
		/// Nodes that PrepareLayout keeps: the preserved nodes when seeding is on, otherwise every
		/// node of the graph.
		/// </summary>
		internal global::java.util.Set IncludedNodes;
		
		/// <summary>
		/// Edges that PrepareLayout keeps, chosen the same way as IncludedNodes.
		/// </summary>
		internal global::java.util.Set IncludedEdges;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public NestedGraphLayout()
		{
			this.IncludedNodes = new global::com.soldetro.common.NodeSet();
			this.IncludedEdges = new global::com.soldetro.common.NodeSet();
			global::System.GC.KeepAlive((object)this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AdjustNestedGraphMargins(global::com.soldetro.drawing.TSDNode node)
		{
			double width = (double)node.getWidth();
			double height = (double)node.getHeight();
			global::com.soldetro.drawing.complexity.TSNestingManager nestingManager = global::com.soldetro.drawing.complexity.TSNestingManager.getManager((global::com.soldetro.drawing.TSDGraphManager)((global::com.soldetro.graph.PrinoVanObject)node).getOwner().getOwnerGraphManager());
			global::com.soldetro.drawing.PrinoVanTailor tailor = global::com.soldetro.drawing.complexity.TSNestingManager.getNestedGraph(node).getTailor();
			double horizontalMargin = (double)((width - node.getOriginalWidth()) / 2d);
			double verticalMargin = (double)((height - node.getOriginalHeight()) / 2d);
			if (horizontalMargin < 0f)
			{
				horizontalMargin = 0f;
			}
			if (verticalMargin < 0f)
			{
				verticalMargin = 0f;
			}
			if (horizontalMargin > 1E-07 || verticalMargin > 1E-07)
			{
				tailor.setLeftMarginInternal(tailor.getLeftMargin() + horizontalMargin);
				tailor.setRightMarginInternal(tailor.getRightMargin() + horizontalMargin);
				tailor.setBottomMarginInternal(tailor.getBottomMargin() + verticalMargin);
				tailor.setTopMarginInternal(tailor.getTopMargin() + verticalMargin);
				nestingManager.updateOnNestedGraphBoundsChange(node);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Execute()
		{
			global::com.soldetro.drawing.TSDGraph graph = this.GetGraph();
			// The cast requires a HierarchicalLayoutSettings input; RunHierarchicalLayout casts
			// the settings it passes to that type as well.
			global::com.soldetro.common.HierarchicalLayoutSettings settings = (global::com.soldetro.common.HierarchicalLayoutSettings)this.GetInput();
			global::com.soldetro.common.NodeIndexMap indexMap = new global::com.soldetro.common.NodeIndexMap(graph.numberOfNodes());
			// The lists are saved before anything can replace them, because the callback writes
			// new lists into this same settings object.
			this.PreservedNodes = settings.SourceNodes();
			this.PreservedEdges = settings.TargetNodes();
			// With seeding on, the included sets are limited to the preserved lists; without it,
			// every node and edge of the graph is included.
			if (settings.UseSeed())
			{
				this.IncludedNodes = new global::com.soldetro.common.NodeSet((global::java.util.Collection)this.PreservedNodes);
				this.IncludedEdges = new global::com.soldetro.common.NodeSet((global::java.util.Collection)this.PreservedEdges);
			}
			else
			{
				this.IncludedNodes = new global::com.soldetro.common.NodeSet((global::java.util.Collection)graph.nodes());
				this.IncludedEdges = new global::com.soldetro.common.NodeSet((global::java.util.Collection)graph.edges());
			}
			// Edge connectors are discarded against the obstacle set before any child layout is
			// set up.
			global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.discardEdgeConnectors(graph, this.GetObstacles());
			global::com.soldetro.common.ConstrainedNodeLayout nodeLayout = new global::com.soldetro.common.ConstrainedNodeLayout();
			nodeLayout.Initialize(settings);
			global::com.soldetro.common.ConstraintAnchorLayout anchorLayout = new global::com.soldetro.common.ConstraintAnchorLayout();
			global::com.soldetro.common.LayoutOptions2 anchorOptions = new global::com.soldetro.common.LayoutOptions2();
			// With seeding on, the anchor layout's enabled state follows the smoothing setting.
			// Without seeding, the anchor layout is seeded only when at least one of the four node
			// groups is non-empty, and it is always enabled.
			if (settings.UseSeed())
			{
				anchorOptions.UseSeed(true);
				anchorOptions.SetEnabled(settings.Smoothing());
			}
			else
			{
				anchorOptions.UseSeed((settings.NodeGroupA().isEmpty() && settings.NodeGroupB().isEmpty() && settings.NodeGroupC().isEmpty() && settings.NodeGroupD().isEmpty()? 0 : 1) != 0);
				anchorOptions.SetEnabled(true);
			}
			// Rotated settings pass their edge and node spacing straight through. Otherwise, edge
			// spacing is the larger of the two spacing offsets (offsets of 10 and 25 give 25) and
			// node spacing is 0.
			if (settings.Rotated())
			{
				anchorOptions.EdgeSpacing(settings.EdgeSpacing());
				anchorOptions.NodeSpacing(settings.NodeSpacing());
			}
			else
			{
				anchorOptions.EdgeSpacing(global::java.lang.Math.max(settings.GetSpacing().GetHorizontalOffset(), settings.GetSpacing().GetVerticalOffset()));
				anchorOptions.NodeSpacing((double)0f);
			}
			// Balanced settings use the max and min distance for border and edge spacing;
			// otherwise the edge spacing and node spacing fill those two slots.
			if (settings.Balanced())
			{
				anchorOptions.SetBorderSpacing(settings.MaxDistance());
				anchorOptions.SetEdgeSpacing(settings.MinDistance());
			}
			else
			{
				anchorOptions.SetBorderSpacing(settings.EdgeSpacing());
				anchorOptions.SetEdgeSpacing(settings.NodeSpacing());
			}
			anchorOptions.Rotated(settings.Rotated());
			anchorOptions.Balanced(settings.Balanced());
			anchorOptions.Padding(settings.Padding());
			anchorLayout.Initialize((global::com.soldetro.common.GraphObjectBase)anchorOptions);
			global::com.soldetro.common.NestedGraphLayout.NestedLayoutCallback callback = new global::com.soldetro.common.NestedGraphLayout.NestedLayoutCallback(this, settings, indexMap);
			global::com.soldetro.common.ConstraintLayoutOptions constraintOptions = new global::com.soldetro.common.ConstraintLayoutOptions(this.GetGraph(), settings.ConstraintManager());
			// The constraint options count as initialized only when a node group is non-empty, the
			// same test that decides anchor seeding above.
			if (!settings.NodeGroupA().isEmpty() || !settings.NodeGroupB().isEmpty() || !settings.NodeGroupC().isEmpty() || !settings.NodeGroupD().isEmpty())
			{
				constraintOptions.SetInitialized(true);
			}
			constraintOptions.Rotated(settings.Rotated());
			((global::com.soldetro.common.LayoutSettings2)constraintOptions).Balanced(settings.Balanced());
			((global::com.soldetro.common.LayoutSettings2)constraintOptions).FixedNodes(this.GetObstacles());
			((global::com.soldetro.common.LayoutSettings2)constraintOptions).ExtraNodes(settings.ExtraNodes());
			// Seeding of the constraint run follows this layout's own enabled state rather than
			// the settings.
			constraintOptions.UseSeed(this.IsEnabled());
			constraintOptions.SetHasConstraints(true);
			// ConstrainedNodeLayout is the primary layout of the constraint run and
			// ConstraintAnchorLayout the secondary.
			constraintOptions.SetPrimaryLayout((global::com.soldetro.common.OrthogonalConnectorRouter)nodeLayout);
			constraintOptions.SetSecondaryLayout((global::com.soldetro.common.OrthogonalConnectorRouter)anchorLayout);
			((global::com.soldetro.common.LayoutSettings2)constraintOptions).Router(settings.Router());
			((global::com.soldetro.common.LayoutSettings2)constraintOptions).Options(settings.Options());
			global::java.util.Iterator edgeIterator = graph.edges().iterator();
			global::com.soldetro.drawing.TSDEdge edge;
			while (true)
			{
				if (!edgeIterator.hasNext())
				{
					break;
				}
				edge = (global::com.soldetro.drawing.TSDEdge)edgeIterator.next();
				// Each edge's weight and cost are copied from the settings, so values set on them
				// earlier, such as those from ApplyEdgePriorities, reach the constraint run.
				constraintOptions.SetEdgeWeight(edge, ((global::com.soldetro.common.LayoutSettings2)settings).GetEdgeWeight(edge));
				constraintOptions.SetEdgeCost(edge, ((global::com.soldetro.common.LayoutSettings2)settings).GetEdgeCost(edge));
			}
			// The callback runs only after all options are set, and through PrepareLayout it
			// changes the settings' source and target lists.
			callback.Initialize(constraintOptions);
			callback.RunStep();
			graph.updateBounds();
			((global::com.soldetro.common.LayoutSettings2)settings).SourceNodes(this.PreservedNodes);
			((global::com.soldetro.common.LayoutSettings2)settings).TargetNodes(this.PreservedEdges);
			global::java.util.Iterator nodeIterator = graph.nodes().iterator();
			global::com.soldetro.drawing.TSDNode node;
			while (true)
			{
				if (!nodeIterator.hasNext())
				{
					break;
				}
				node = (global::com.soldetro.drawing.TSDNode)nodeIterator.next();
				// Margins are adjusted only for expanded nodes, and only after the graph's bounds
				// were updated.
				if (node.isExpanded())
				{
					this.AdjustNestedGraphMargins(node);
				}
			}
			global::java.util.List labels;
			// With labeling on, the auxiliary list holds edge labels followed by node labels;
			// otherwise it is the immutable empty list.
			if (settings.IsPerformLabeling())
			{
				labels = this.GetGraph().buildEdgeLabels();
				labels.addAll((global::java.util.Collection)this.GetGraph().buildNodeLabels());
			}
			else
			{
				labels = global::java.util.Collections.EMPTY_LIST;
			}
			indexMap.SetAuxiliaryList(labels);
			this.SetOutput(indexMap);
		}
		/// <summary>
		/// ConstraintLayout hooks that translate between the graph they receive and the owner's
		/// objects through a GraphCopyMap. PrepareLayout narrows the settings' source and target
		/// lists, and PrepareLayoutWithOptions moves a NodeIndexMap output's indices and group
		/// lists into ResultData.
		/// </summary>
		[global::IKVM.Attributes.SourceFileAttribute((string)null)]
		[global::IKVM.Attributes.InnerClassAttribute((string)null, global::IKVM.Attributes.Modifiers.Protected)]
		public class NestedLayoutCallback : global::com.soldetro.common.ConstraintLayout
		{
			/// <summary>
			/// The owner's settings object; PrepareLayout replaces its source and target lists.
			/// </summary>
			internal global::com.soldetro.common.HierarchicalLayoutSettings LayoutInput;
			
			/// <summary>
			/// The NodeIndexMap that Execute sets as output, filled here in
			/// PrepareLayoutWithOptions.
			/// </summary>
			internal global::com.soldetro.common.NodeIndexMap ResultData;
			
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal global::com.soldetro.common.NestedGraphLayout Owner;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected internal NestedLayoutCallback(global::com.soldetro.common.NestedGraphLayout owner, global::com.soldetro.common.HierarchicalLayoutSettings layoutInput, global::com.soldetro.common.NodeIndexMap resultData)
			{
				this.Owner = owner;
				this.LayoutInput = layoutInput;
				this.ResultData = resultData;
				global::System.GC.KeepAlive((object)this);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private global::java.util.List MapNodes(global::com.soldetro.common.GraphCopyMap copyMap, global::java.util.List nodes)
			{
				global::com.soldetro.util.TSVector mappedNodes = new global::com.soldetro.util.TSVector(nodes.size());
				global::java.util.Iterator nodeIterator = nodes.iterator();
				while (true)
				{
					if (!nodeIterator.hasNext())
					{
						break;
					}
					global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)nodeIterator.next();
					global::com.soldetro.drawing.TSDNode copy = (global::com.soldetro.drawing.TSDNode)copyMap.GetNodeCopy(node);
					mappedNodes.@add((object)copy);
				}
				return (global::java.util.List)mappedNodes;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected internal override void PrepareLayout(global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.common.GraphCopyMap copyMap)
			{
				global::com.soldetro.common.NodeList sourceNodes = new global::com.soldetro.common.NodeList();
				global::java.util.Iterator nodeIterator = graph.nodes().iterator();
				global::com.soldetro.drawing.TSDNode node;
				global::com.soldetro.drawing.TSDNode nodeCopy;
				while (true)
				{
					if (!nodeIterator.hasNext())
					{
						break;
					}
					node = (global::com.soldetro.drawing.TSDNode)nodeIterator.next();
					nodeCopy = (global::com.soldetro.drawing.TSDNode)copyMap.GetNodeCopy(node);
					if (this.Owner.IncludedNodes.contains((object)nodeCopy))
					{
						sourceNodes.@add((object)node);
					}
				}
				((global::com.soldetro.common.LayoutSettings2)this.LayoutInput).SourceNodes((global::java.util.List)sourceNodes);
				global::com.soldetro.common.NodeList targetEdges = new global::com.soldetro.common.NodeList();
				global::java.util.Iterator edgeIterator = graph.edges().iterator();
				while (true)
				{
					if (!edgeIterator.hasNext())
					{
						break;
					}
					global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)edgeIterator.next();
					global::com.soldetro.drawing.TSDEdge edgeCopy = (global::com.soldetro.drawing.TSDEdge)copyMap.GetEdgeCopy(edge);
					if (this.Owner.IncludedEdges.contains((object)edgeCopy))
					{
						targetEdges.@add((object)edge);
					}
				}
				((global::com.soldetro.common.LayoutSettings2)this.LayoutInput).TargetNodes((global::java.util.List)targetEdges);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected internal override void PrepareLayoutWithOptions(global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.common.GraphCopyMap copyMap, global::com.soldetro.common.GraphObjectBase layoutOutput)
			{
				global::com.soldetro.common.NodeIndexMap indexes = (global::com.soldetro.common.NodeIndexMap)layoutOutput;
				global::java.util.Iterator nodeIterator = graph.nodes().iterator();
				while (true)
				{
					if (!nodeIterator.hasNext())
					{
						break;
					}
					global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)nodeIterator.next();
					global::com.soldetro.drawing.TSDNode nodeCopy = (global::com.soldetro.drawing.TSDNode)copyMap.GetNodeCopy(node);
					// The index is read using the graph's node but stored under its copy, so
					// ResultData is keyed by the copied nodes.
					int index = indexes.GetNodeIndex(node);
					this.ResultData.SetNodeIndex(nodeCopy, index);
				}
				// Group lists are translated through the copy map in order; Execute sets the
				// auxiliary list separately.
				this.ResultData.SetPrimaryList(this.MapNodes(copyMap, indexes.GetPrimaryList()));
				this.ResultData.SetSecondaryList(this.MapNodes(copyMap, indexes.GetSecondaryList()));
				this.ResultData.SetTertiaryList(this.MapNodes(copyMap, indexes.GetTertiaryList()));
				this.ResultData.SetQuaternaryList(this.MapNodes(copyMap, indexes.GetQuaternaryList()));
			}
		}
	}
}
