/*
 * Walks a graph manager's main display graph and its nested graphs, and sends nodes, edges,
 * connectors and labels to a rendering context. The public draw sets the thread culture,
 * initializes the context with the main graph's frame bounds and paints a background. It then
 * calls the private draw overloads: manager, then each graph (nodes before edges), then each node
 * or edge, and intergraph edges last. The context keeps whatever colours were set last, so each
 * element sets fill and line colour just before it draws. The constructor is protected, so a
 * subclass supplies the concrete context.
 */
using System;
using System.Collections.Generic;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;

public class TSRenderingManager
{
    private TSDGraphManager manager;
    private TSRenderingContext context;

    /// <summary>
    /// Both references are kept for the manager's lifetime; every draw call writes to this one
    /// context.
    /// </summary>
    protected TSRenderingManager(TSDGraphManager manager, TSRenderingContext context)
    {
        this.manager = manager;
        this.context = context;
    }

    public TSDGraphManager getManager()
    {
        return manager;
    }

    public TSRenderingContext getContext()
    {
        return context;
    }

    public void draw()
    {
        /// force rendering algorithm to interpret values in English locale
        /// to properly output numbers
        System.Globalization.CultureInfo locale = System.Threading.Thread.CurrentThread.CurrentCulture;
        // The previous culture is kept in locale and put back once the context has been ended.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

        // /draw the rendering of the current model to the context.
        TSConstRect viewBounds = getManager().getMainDisplayGraph().getFrameBounds();
        TSRenderingContext context = getContext();
        // For the SVG context, init writes the document header, the svg element with a viewBox
        // taken from these bounds, and the definitions, so it has to come before any drawing call.
        context.init(viewBounds);
        // Stroke "none" with the page fill gives a borderless background rectangle covering the
        // whole frame.
        context.setLineColor(TSApplicationConstants.NONE_COLOR);
        context.setFillColor(TSApplicationConstants.DEFAULT_PAGE_COLOR);
        context.drawRect(viewBounds);

        // All graph content goes into the same context after the background, so it paints over it;
        // end then closes the document.
        draw(getManager(), context);
        context.end();

        // reset the localbe
        System.Threading.Thread.CurrentThread.CurrentCulture = locale;
    }

    /// <summary>
    /// Graphs are drawn in list order and intergraph edges after all graphs, so with a
    /// painter-style output such as SVG, the intergraph edges appear on top of every graph.
    /// </summary>
    private void draw(TSDGraphManager manager, TSRenderingContext  context)
    {
        context.startGroup();

        TSDGraph rootGraph = manager.getMainDisplayGraph();
        java.util.List graphList = new java.util.ArrayList();
        // The root is added before the nested graphs are collected, so it is the first graph drawn
        // and lies beneath them.
        graphList.add(rootGraph);
        TSNestingManager.buildAllNestedGraphList(rootGraph, graphList, false);

        // draw nested graphs
        java.util.Iterator graphIterator = graphList.iterator();
        while (graphIterator.hasNext())
        {
            TSDGraph graph = (TSDGraph)graphIterator.next();
            draw(graph, context);
        }

        /// draw intergraph edges
        if (manager.numberOfIntergraphEdges() > 0)
        {
            context.startGroup();
            java.util.Iterator edgeIterator = manager.intergraphEdges().iterator();
            while (edgeIterator.hasNext())
            {
                TSDEdge edge = (TSDEdge)edgeIterator.next();
                // Intergraph edges without a transform graph, or not viewable, are skipped; edges
                // inside a graph are drawn without this check.
                if (edge.getTransformGraph() != null && edge.isViewable())
                {
                    draw(edge, context);
                }
            }
            context.endGroup();
        }

        context.endGroup();
    }

    /// <summary>
    /// Nodes are emitted before edges, so edge lines are painted over node bodies. A graph with no
    /// nodes or edges emits nothing.
    /// </summary>
    private void draw(TSDGraph graph,TSRenderingContext context)
    {
        // draw nodes
        if (graph.numberOfNodes() > 0)
        {
            context.startGroup();
            java.util.Iterator nodeIterator = graph.nodes().iterator();
            while (nodeIterator.hasNext())
            {
                TSDNode node = (TSDNode)nodeIterator.next();
                draw(node, context);
            }
            context.endGroup();
        }

        // draw edges
        if (graph.numberOfEdges() > 0)
        {
            context.startGroup();
            java.util.Iterator edgeIterator = graph.edges().iterator();
            while (edgeIterator.hasNext())
            {
                TSDEdge edge = (TSDEdge)edgeIterator.next();
                draw(edge, context);
            }
            context.endGroup();
        }
    }

    /// <summary>
    /// The body is either an expanded frame or a shaped collapsed node. Connectors and labels
    /// follow in both cases, so they sit above the body.
    /// </summary>
    private void draw(TSDNode node, TSRenderingContext context)
    {
        // draw node body
        if (node.isExpanded())
        {
            drawExpandedNode(node, context);
        }
        else
        {
            context.setFillColor(TSApplicationConstants.DEFAULT_NODE_COLOR);
            context.setLineColor(TSApplicationConstants.DEFAULT_NODE_BORDER_COLOR);
            TSShape shape = node.getShape();
            // A null shape fails both type tests and falls through to a plain rectangle, as does
            // any other shape type.
            if (shape is TSOvalShape)
            {
                context.drawEllipse(node.getBounds());
            }
            else if (shape is TSPolygonShape)
            {
                drawPolygonalShape(node, (TSPolygonShape)(shape), context);
            }
            else
                context.drawRect(node.getBounds());

            // The text is centred on the node; the SVG context writes nothing for null or empty
            // text.
            context.drawText(node.getText(), node.getCenter());
        }

        // draw edge connectors
        if (node.numberOfConnectors() > 0)
        {
            context.startGroup();
            java.util.Iterator connectorIterator = node.connectors().iterator();
            while (connectorIterator.hasNext())
            {
                TSConnector connector = (TSConnector)connectorIterator.next();
                drawConnector(connector, context);
            }
            context.endGroup();
        }

        // draw labels
        if (node.numberOfLabels() > 0)
        {
            java.util.Iterator labelIterator = node.labels().iterator();
            while (labelIterator.hasNext())
            {
                TSLabel label = (TSLabel)labelIterator.next();
                // Colours are set for every label because drawing connectors has left the
                // connector colours on the context.
                context.setFillColor(TSApplicationConstants.DEFAULT_NODE_LABEL_COLOR);
                context.setLineColor(TSApplicationConstants.DEFAULT_NODE_BORDER_COLOR);
                context.drawRect(label.getBounds());
                context.drawText(label.getText(), label.getCenter());
            }
        }
    }

    /// <summary>
    /// Draws the outer rectangle, then the child graph's view bounds as an inner frame on top, and
    /// places the name in the band between their bottoms. With node bottom 0 and frame bottom 40,
    /// the text is centred at y 20 on the node's centre x.
    /// </summary>
    private void drawExpandedNode(TSDNode node, TSRenderingContext context)
    {
        // draw node body
        context.setFillColor(TSApplicationConstants.DEFAULT_EXPANDED_NODE_COLOR);
        context.setLineColor(TSApplicationConstants.DEFAULT_EXPANDED_NODE_BORDER_COLOR);
        TSConstRect nodeBounds = node.getBounds();
        context.drawRect(nodeBounds);

        // draw child graph frame rectangle
        context.setFillColor(TSApplicationConstants.DEFAULT_EXPANDED_NODE_BACKGROUND_COLOR);
        context.setLineColor(TSApplicationConstants.DEFAULT_EXPANDED_NODE_BORDER_COLOR);
        // The child graph is cast to TSDGraph, so a child of another type throws here.
        TSConstRect childGraphFrame = ((TSDGraph)(node.getChildGraph())).getViewBounds(false);
        context.drawRect(childGraphFrame);

        // draw node label
        context.drawText(node.getText(), new TSConstPoint(nodeBounds.getCenterX(), (nodeBounds.getBottom() + childGraphFrame.getBottom()) / 2));
    }

    /// <summary>
    /// Builds a polyline from the source clipping point, the bend points and the target clipping
    /// point. A null clipping point is simply left out, so the path then starts or ends at a bend
    /// point.
    /// </summary>
    private void draw(TSDEdge edge, TSRenderingContext context)
    {
        context.setFillColor(TSApplicationConstants.DEFAULT_EDGE_COLOR);
        context.setLineColor(TSApplicationConstants.DEFAULT_EDGE_COLOR);

        java.util.List edgePoints = new java.util.ArrayList();
        if (edge.getSourceClippingPoint() != null)
        {
            edgePoints.add(edge.getSourceClippingPoint());
        }
        edgePoints.addAll(edge.bendPoints());
        if (edge.getTargetClippingPoint() != null)
        {
            edgePoints.add(edge.getTargetClippingPoint());
        }

        // The SVG context leaves this path unfilled and puts its arrowhead at the last point, so
        // the arrow marks the target end.
        context.drawOpenPath(edgePoints);

        // draw edge labels
        if (edge.numberOfLabels() > 0)
        {
            java.util.Iterator labelIterator = edge.labels().iterator();
            while (labelIterator.hasNext())
            {
                TSLabel label = (TSLabel)labelIterator.next();
                // Edge labels get a light fill and an edge-coloured border, set per label because
                // each one draws over the last state.
                context.setFillColor(TSApplicationConstants.DEFAULT_EDGE_LABEL_COLOR);
                context.setLineColor(TSApplicationConstants.DEFAULT_EDGE_COLOR);
                context.drawRect(label.getBounds());
                context.drawText(label.getText(), label.getCenter());
            }
        }
    }

    /// <summary>
    /// Uses the same shape rules as collapsed nodes. Connector labels get text only, with no
    /// background rectangle, and use the context's current text colour.
    /// </summary>
    private void drawConnector(TSConnector connector, TSRenderingContext context)
    {
        context.setFillColor(TSApplicationConstants.DEFAULT_CONNECTOR_COLOR);
        context.setLineColor(TSApplicationConstants.DEFAULT_CONNECTOR_BORDER_COLOR);

        TSShape shape = connector.getShape();
        if (shape is TSOvalShape)
        {
            context.drawEllipse(connector.getBounds());
        }
        else if (shape is TSPolygonShape)
        {
            drawPolygonalShape(connector, (TSPolygonShape)(shape), context);
        }
        else
            context.drawRect(connector.getBounds());

        if (connector.numberOfLabels() > 0)
        {
            java.util.Iterator labelIterator = connector.labels().iterator();
            while (labelIterator.hasNext())
            {
                TSLabel label = (TSLabel)labelIterator.next();
                context.drawText(label.getText(), label.getCenter());
            }
        }
    }

    /// <summary>
    /// Each polygon point is read as a percentage of the object's size and placed relative to its
    /// left and bottom. For width 50, height 20, left 10 and bottom 5, point (100, 50) gives dx 0.5
    /// and dy 0.2, so it maps to (60, 15).
    /// </summary>
    private void drawPolygonalShape(TSSolidGeometricObject Object, TSPolygonShape shape, TSRenderingContext context)
    {
        // add a 1/100 offset just to make sure the x-y coordinate values are within a certain range
        double dx = Object.getWidth() / 100;
        double dy = Object.getHeight() / 100;
        double left = Object.getLeft();
        double bottom = Object.getBottom();
        java.util.List triPolygon = new java.util.LinkedList();
        java.util.Iterator pointIterator = shape.points().iterator();
        while (pointIterator.hasNext())
        {
            TSConstPoint point = (TSConstPoint)pointIterator.next();
            triPolygon.add(new TSConstPoint(point.getX() * dx + left, point.getY() * dy + bottom));
        }
        // A closed path joins the last point back to the first, so the polygon outline is
        // complete.
        context.drawClosedPath(triPolygon);
    }
}
