/*
 * Lays out the nodes of a graph, each standing for a component graph held as the first object of
 * the node's utility pair, with a grid component layout, then shifts the result so one
 * constraint-pinned component ends where it started. Execute first scans the constraint manager
 * for point- and circle-fixed region constraints, takes the first constrained node as anchor and
 * records the center of its component graph. It then hands every component graph and node bounds
 * to GridComponentLayout with settings from the LayoutOptions2 input. Finally it measures how far
 * the anchor's center moved and recenters every node on its component's center plus that shift.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile("(TSProcessAdjustmentsForSAHelper.java:1)")]
	public class ConstraintAnchorLayout : global::com.soldetro.common.OrthogonalConnectorRouter
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::com.soldetro.drawing.geometry.TSConstPoint GetAnchorCenter(global::com.soldetro.drawing.TSDGraph graph)
		{
			global::com.soldetro.drawing.TSDNode singleNode;
			global::com.soldetro.drawing.geometry.TSConstPoint result;
			if (graph.numberOfNodes() == 1 && graph.numberOfEdges() == 0)
			{
				singleNode = (global::com.soldetro.drawing.TSDNode)graph.nodes().get(0);
				result = singleNode.getLocalCenter();
			}
			else
			{
				result = graph.getLocalCenter();
			}
			return result;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ConstraintAnchorLayout()
		{
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Execute()
		{
			global::com.soldetro.drawing.TSDGraph graph = this.GetGraph();
			global::com.soldetro.common.LayoutOptions2 options = (global::com.soldetro.common.LayoutOptions2)this.GetInput();
			global::com.soldetro.service.TSConstraintManager constraintManager = options.ConstraintManager();
			// Offsets stay zero when no anchor is found, so each node is then placed exactly on
			// its component center.
			global::com.soldetro.drawing.TSDNode anchorNode = null;
			global::com.soldetro.drawing.TSDGraph anchorGraph = null;
			double offsetX = 0.0;
			double offsetY = 0.0;
			if (constraintManager != null)
			{
				global::java.util.Iterator iterator = constraintManager.getConstraints().iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.service.TSConstraint constraint = (global::com.soldetro.service.TSConstraint)iterator.next();
					if (constraint is global::com.soldetro.service.layout.TSPointFixedRegionConstraint)
					{
						global::com.soldetro.drawing.TSDNode constrainedNode = (global::com.soldetro.drawing.TSDNode)((global::com.soldetro.service.layout.TSPointFixedRegionConstraint)constraint).getNode();
						// Only the first fixed-region constraint met sets the anchor; a point
						// constraint on any other node is left unfulfilled by the check below.
						if (anchorNode == null)
						{
							anchorNode = constrainedNode;
							global::com.soldetro.util.TSPair pointPair = (global::com.soldetro.util.TSPair)constrainedNode.getUtilityObject();
							anchorGraph = (global::com.soldetro.drawing.TSDGraph)pointPair.getFirstObject();
							global::com.soldetro.drawing.geometry.TSConstPoint pointCenter = this.GetAnchorCenter(anchorGraph);
							offsetX = (double)pointCenter.getX();
							offsetY = (double)pointCenter.getY();
						}
						if (constrainedNode == anchorNode)
						{
							constraint.setFulfilled(true);
						}
					}
					if (constraint is global::com.soldetro.service.layout.TSCircleFixedRegionConstraint)
					{
						global::java.util.List nodeList = ((global::com.soldetro.service.layout.TSCircleFixedRegionConstraint)constraint).getNodeList();
						// A circle constraint claims the anchor only when its node list is
						// non-empty and no anchor exists yet, but every circle constraint is
						// marked fulfilled either way.
						if (nodeList != null && nodeList.size() > 0 && anchorNode == null)
						{
							global::com.soldetro.drawing.TSDNode firstNode = (global::com.soldetro.drawing.TSDNode)nodeList.get(0);
							anchorNode = firstNode;
							global::com.soldetro.util.TSPair circlePair = (global::com.soldetro.util.TSPair)firstNode.getUtilityObject();
							anchorGraph = (global::com.soldetro.drawing.TSDGraph)circlePair.getFirstObject();
							global::com.soldetro.drawing.geometry.TSConstPoint circleCenter = this.GetAnchorCenter(anchorGraph);
							offsetX = (double)circleCenter.getX();
							offsetY = (double)circleCenter.getY();
						}
						constraint.setFulfilled(true);
					}
				}
			}
			// Component graphs and bounds are filled in the same node order, so entry i of each
			// describes the same node.
			global::com.soldetro.util.TSVector componentGraphs = new global::com.soldetro.util.TSVector(graph.numberOfNodes());
			global::com.soldetro.drawing.geometry.TSRect[] bounds = new global::com.soldetro.drawing.geometry.TSRect[graph.numberOfNodes()];
			int index = 0;
			global::java.util.Iterator nodeIterator = graph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)nodeIterator.next();
				global::com.soldetro.util.TSPair nodePair = (global::com.soldetro.util.TSPair)node.getUtilityObject();
				componentGraphs.add(nodePair.getFirstObject());
				global::com.soldetro.drawing.geometry.TSRect.Initialize();
				bounds[index] = new global::com.soldetro.drawing.geometry.TSRect(node.getBounds());
				index++;
			}
			global::com.soldetro.common.GridComponentLayout gridLayout = new global::com.soldetro.common.GridComponentLayout();
			global::com.soldetro.common.PartitionOptions partitionOptions = new global::com.soldetro.common.PartitionOptions();
			partitionOptions.SetCompact(options.UseSeed());
			partitionOptions.SetNodeList(componentGraphs);
			partitionOptions.SetRectangles(bounds);
			partitionOptions.AddNodes(options.Nodes());
			double padding = (double)options.Padding();
			// A zero padding would divide by zero in the scale below, so it is treated as 1;
			// padding 4 gives scale 0.25.
			if (padding == 0.0)
			{
				padding = 1.0;
			}
			partitionOptions.SetScale(1.0 / padding);
			partitionOptions.SetVisible(options.Balanced());
			partitionOptions.SetHorizontalGap(options.EdgeSpacing());
			partitionOptions.SetVerticalGap(options.NodeSpacing());
			partitionOptions.SetMinimumSize(options.BorderSpacing());
			partitionOptions.SetMaximumSize(options.EdgeSpacing2());
			partitionOptions.SetFixed(options.IsEnabled());
			((global::com.soldetro.common.AlgorithmBase)gridLayout).Initialize((global::com.soldetro.common.GraphObjectBase)partitionOptions);
			gridLayout.RunStep();
			if (anchorGraph != null)
			{
				global::com.soldetro.drawing.geometry.TSConstPoint newCenter = this.GetAnchorCenter(anchorGraph);
				// The offset becomes old center minus new center: if the anchor component sat at
				// (100, 50) and the grid step moved it to (30, 20), every node is shifted by (70,
				// 30).
				offsetX -= (double)newCenter.getX();
				offsetY -= (double)newCenter.getY();
			}
			global::java.util.Iterator iterator3 = graph.nodes().iterator();
			while (iterator3.hasNext())
			{
				global::com.soldetro.drawing.TSDNode componentNode = (global::com.soldetro.drawing.TSDNode)iterator3.next();
				global::com.soldetro.util.TSPair componentPair = (global::com.soldetro.util.TSPair)componentNode.getUtilityObject();
				global::com.soldetro.drawing.TSDGraph componentGraph = (global::com.soldetro.drawing.TSDGraph)componentPair.getFirstObject();
				global::com.soldetro.drawing.geometry.TSConstPoint componentCenter = this.GetAnchorCenter(componentGraph);
				// For the anchor node this yields its component's center from before the grid
				// step, so the anchor stays put while the others keep their places relative to it.
				double x = (double)componentCenter.getX() + offsetX;
				double y = (double)componentCenter.getY() + offsetY;
				componentNode.setLocalCenter(x, y);
			}
			// Node centers changed, so the graph's bounds are recomputed to enclose them.
			graph.updateBounds();
		}
	}
}
