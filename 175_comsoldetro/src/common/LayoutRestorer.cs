/*
 * Puts a graph's layout back from saved copies. Apply takes an AttributeMapHolder input and keeps
 * its map from each live graph object to a saved counterpart. RestoreGraph then walks the graph
 * with that map, restoring node sizes or nested margins, node centers, connector offsets, and
 * connector and node labels. After that it restores each edge's clipping, bend points and labels,
 * and finally the graph bounds. Every node, connector, label and edge reached needs an entry in
 * the map, because each lookup result is used without a null check.
 */
using System.Runtime.CompilerServices;

using com.soldetro.drawing;

namespace com.soldetro.common{

using TSNestingManager = com.soldetro.drawing.complexity.TSNestingManager;

public class LayoutRestorer : GraphBoundElement
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public LayoutRestorer() : base()
	{
		System.GC.KeepAlive(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal override void Apply()
	{
		AttributeMapHolder holder = (AttributeMapHolder)this.GetInput();
		TSDGraph graph = holder.Graph();
		// The map must be stored before RestoreGraph runs, because RestoreGraph and both of its
		// helpers read it from this field.
		this.originals = holder.GetAttributeMap();
		this.RestoreGraph(graph);
	}

	private java.util.Map originals;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void RestoreEdge(TSDEdge edge)
	{
		// Clipping is copied first. The bend points are then rebuilt from scratch, so the edge
		// ends with exactly as many path nodes as the saved edge.
		TSDEdge original = (TSDEdge)this.originals.@get(edge);
		edge.setSourceClipping(original.getSourceClipping());
		edge.setTargetClipping(original.getTargetClipping());
		int count = 0;
		int pathNodeCount = original.numberOfPathNodes();
		// The saved path nodes are reached by starting at the target of the saved source edge and
		// following each one's out edge, so they come in order from source to target. For example,
		// two saved bends take two passes of the loop.
		TSGNode pathNode = (TSGNode)original.getSourceEdge().getTargetNode();
		edge.discardAllPathNodes();
		while (true)
		{
			if (count >= pathNodeCount)
			{
				break;
			}
			count++;
			// Each new bend is placed on the current target edge at the saved bend's local center.
			edge.addLocalPathNode(edge.getTargetEdge(), pathNode.getLocalCenter());
			pathNode = (TSGNode)pathNode.outEdge().getTargetNode();
		}
		java.util.Iterator labelIterator = edge.labels().iterator();
		while (true)
		{
		    if (!labelIterator.hasNext())
		    {
		        break;
		    }
		    TSEdgeLabel label = (TSEdgeLabel)labelIterator.next();
		    // Labels are looked up one by one, so each current label of the edge needs its own
		    // saved entry.
		    TSEdgeLabel originalLabel = (TSEdgeLabel)this.originals.@get(label);
		    label.setDistanceFromSource(originalLabel.getDistanceFromSource());
		    label.setLocalOffset(originalLabel.getLocalOffsetX(), originalLabel.getLocalOffsetY());
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void RestoreGraph(TSDGraph graph)
	{
		java.util.Iterator nodeIterator = graph.nodes().iterator();
		TSDNode originalNode;
		TSDNode node;
		java.util.Iterator connectorIterator;
		TSConnector originalConnector;
		TSConnector connector;
		java.util.Iterator iterator;
		while (true)
		{
			if (!nodeIterator.hasNext())
			{
				break;
			}
			node = (TSDNode)nodeIterator.next();
			originalNode = (TSDNode)this.originals.@get(node);
			// For an expanded node the saved size is restored by widening the nested graph's
			// margins instead of setting width and height directly.
			if (node.isExpanded())
			{
				this.RestoreNestedMargins(node, originalNode);
			}
			else
			{
				node.setLocalWidthInternal(originalNode.getLocalWidth());
				node.setLocalHeightInternal(originalNode.getLocalHeight());
			}
			node.setLocalCenter(originalNode.getLocalCenterX(), originalNode.getLocalCenterY());
			if (node.numberOfConnectors() > 0)
			{
				connectorIterator = node.connectors().iterator();
				while (true)
				{
					if (!connectorIterator.hasNext())
					{
						break;
					}
					connector = (TSConnector)connectorIterator.next();
					originalConnector = (TSConnector)this.originals.@get(connector);
					// Both constant and proportional offsets are copied, so the connector's
					// placement on the node matches the saved one.
					connector.setLocalConstantXOffset(originalConnector.getLocalConstantXOffset());
					connector.setLocalConstantYOffset(originalConnector.getLocalConstantYOffset());
					connector.setProportionalXOffset(originalConnector.getProportionalXOffset());
					connector.setProportionalYOffset(originalConnector.getProportionalYOffset());
					iterator = connector.labels().iterator();
					while (true)
					{
					    if (!iterator.hasNext())
					    {
					        break;
					    }
					    TSConnectorLabel connectorLabel = (TSConnectorLabel)iterator.next();
					    TSConnectorLabel originalConnectorLabel = (TSConnectorLabel)this.originals.@get(connectorLabel);
					    connectorLabel.setLocalOffset(originalConnectorLabel.getProportionalOffsetX(), originalConnectorLabel.getProportionalOffsetY(), originalConnectorLabel.getLocalConstantOffsetX(), originalConnectorLabel.getLocalConstantOffsetY());
					}
				}
			}
			iterator = node.labels().iterator();
			while (true)
			{
			    if (!iterator.hasNext())
			    {
			        break;
			    }
			    TSNodeLabel nodeLabel = (TSNodeLabel)iterator.next();
			    TSNodeLabel originalNodeLabel = (TSNodeLabel)this.originals.@get(nodeLabel);
			    nodeLabel.setLocalOffset(originalNodeLabel.getProportionalOffsetX(), originalNodeLabel.getProportionalOffsetY(), originalNodeLabel.getLocalConstantOffsetX(), originalNodeLabel.getLocalConstantOffsetY());
			}
		}
		// Edges are restored only after every node, and updateBounds runs last so the graph bounds
		// take in all restored positions.
		iterator = graph.edges().iterator();
		while (true)
		{
			if (!iterator.hasNext())
			{
				break;
			}
			this.RestoreEdge((TSDEdge)iterator.next());
		}
		graph.updateBounds();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void RestoreNestedMargins(TSDNode node, TSDNode originalNode)
	{
		// The gap between saved and current size is split evenly over the two sides. For example,
		// a saved width of 120 against a current width of 100 adds 10 to both the left and the
		// right margin.
		double width = (double)originalNode.getWidth();
		double height = (double)originalNode.getHeight();
		TSNestingManager manager = TSNestingManager.getManager((TSDGraphManager)node.getOwner().getOwnerGraphManager());
		PrinoVanTailor tailor = TSNestingManager.getNestedGraph(node).getTailor();
		double horizontalMargin = (width - node.getWidth()) / 2.0;
		double verticalMargin = (height - node.getHeight()) / 2.0;
		// Negative gaps are clamped to zero, so this step can only enlarge an expanded node, never
		// shrink it.
		if (horizontalMargin < 0.0)
		{
			horizontalMargin = 0.0;
		}
		if (verticalMargin < 0.0)
		{
			verticalMargin = 0.0;
		}
		// Gaps of at most 1E-07 on both axes count as none, so the nesting manager is notified
		// only when a margin really changes.
		if (horizontalMargin > 1E-07 || verticalMargin > 1E-07)
		{
			tailor.setLeftMarginInternal(tailor.getLeftMargin() + horizontalMargin);
			tailor.setRightMarginInternal(tailor.getRightMargin() + horizontalMargin);
			tailor.setBottomMarginInternal(tailor.getBottomMargin() + verticalMargin);
			tailor.setTopMarginInternal(tailor.getTopMargin() + verticalMargin);
			manager.updateOnNestedGraphBoundsChange(node);
		}
	}
}
}
