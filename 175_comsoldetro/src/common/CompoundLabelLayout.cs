/*
 * Labels items in nested graphs while keeping each nested graph's frame where it was. Execute
 * gathers every graph that holds a label, plus the graphs enclosing it, and saves each one's
 * maximum bounds. It confines labels to their graph's saved rectangle, runs the base labeling,
 * then restores the frames. The rule that the root graph is skipped only when AllowOverlap is true
 * decides both which labels are confined and which frames are restored, so those two loops must
 * stay in step.
 */
namespace com.soldetro.common {

    using com.soldetro.drawing;
    using com.soldetro.drawing.complexity;
    using com.soldetro.drawing.geometry;
    using com.soldetro.service.layout;
    using com.soldetro.util;

    /// <summary>
    /// A labeler for arbitrary graph elements in nested graphs.
    /// </summary>
    /// <seealso cref="LabelLayoutTask">
    /// </seealso>
    public class CompoundLabelLayout : LabelLayoutTask {
        public CompoundLabelLayout()
        {
            System.GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Collects the nested graphs of the given graph that are in the given set, in reverse order.
        /// </summary>
        /// <param name="g"> The graph to label. </param>
        /// <param name="s"> The graphs whose labels to label. </param>
        /// <param name="db"> The list that receives the graphs. </param>
        private void CollectNestedGraphs(com.soldetro.drawing.TSDGraph g, java.util.Set s, EdgeList db)
        {
            // Each match is put at the front, so db ends up in the reverse of the iteration order.
            for (java.util.Iterator it = TSNestingManager.getNestedGraphsWithin(g).iterator(); it.hasNext(); )
            {
                com.soldetro.drawing.TSDGraph graph = (com.soldetro.drawing.TSDGraph)it.next();
                if (s.contains(graph))
                {
                    db.addFirst(graph);
                }
            }
        }
        /// <summary>
        /// Executes the labeling algorithm.
        /// </summary>
        protected internal override void Execute()
        {
            ExtendedLayoutOptions g2 = (ExtendedLayoutOptions)this.GetInput();
            com.soldetro.drawing.TSDGraph graph = g2.Graph();
            NodeSet hashSet = new NodeSet();
            hashSet.@add(graph);
            for (java.util.Iterator it = g2.Items().iterator(); it.hasNext(); )
            {
                com.soldetro.drawing.TSLabel label = (com.soldetro.drawing.TSLabel)it.next();
                // Climbs from the label's graph through the graphs that enclose it and stops at
                // the first one already in the set. Seeding the root above ends any chain that
                // reaches it, and shared ancestors are walked only once.
                for (com.soldetro.drawing.TSDGraph graph2 = (com.soldetro.drawing.TSDGraph)label.getTransformGraph(); 
                    !hashSet.contains((object)graph2); 
                    graph2 = TSNestingManager.nestedWithinGraph(graph2))
                {
                    hashSet.@add(graph2);
                }
            }
            NodeList tsarraylist = new NodeList();
            this.CollectNestedGraphs(graph, hashSet, (EdgeList)tsarraylist);
            com.soldetro.util.TSHashMap tshashmap = new com.soldetro.util.TSHashMap();
            for (java.util.Iterator it = ((EdgeList)tsarraylist).iterator(); it.hasNext(); )
            {
                com.soldetro.drawing.TSDGraph graph3 = (com.soldetro.drawing.TSDGraph)it.next();
                // A graph with no maximum bounds gets no map entry, so its labels stay unconfined
                // and the last loop takes the else branch for it.
                TSRect rect = TSCommonGraphLayoutHelper.getNestedGraphMaximumBounds(graph3);
                if (rect != null)
                {
                    graph3.updateBounds();
                    TSRect rect2 = TSCommonGraphLayoutHelper.getNestedGraphMaximumBounds(graph3);
                    // The map keeps the rect read before updateBounds; this reports, with a
                    // tolerance of 0.1, when updating changed it.
                    LayoutMath.ReportRectDifference((TSConstRect)rect, (TSConstRect)rect2, 0.1, "Compund labeling: bounds not updated in input", true);
                    tshashmap.put(graph3, rect);
                }
            }
            for (java.util.Iterator it = g2.Items().iterator(); it.hasNext(); )
            {
                com.soldetro.drawing.TSLabel label = (com.soldetro.drawing.TSLabel)it.next();
                com.soldetro.drawing.TSDGraph graph2 = (com.soldetro.drawing.TSDGraph)label.getTransformGraph();
                // When AllowOverlap is true, labels of the root graph are left unbounded; the type
                // test also skips graphs with no saved rect.
                if ((!g2.AllowOverlap() || graph2 != graph) && tshashmap.@get((object)graph2) is com.soldetro.drawing.geometry.TSConstRect)
                {
                    g2.SetLabelBounds(label, (TSConstRect)tshashmap.@get((object)graph2));
                }
            }
            base.Execute();
            for (java.util.Iterator it = ((EdgeList)tsarraylist).iterator(); it.hasNext(); )
            {
                com.soldetro.drawing.TSDGraph graph3 = (com.soldetro.drawing.TSDGraph)it.next();
                TSRect rect = (TSRect)tshashmap.@get((object)graph3);
                // Each side moves away from the centre by its original margin, so a saved left
                // edge of 40 with a left margin of 6 becomes 34 before the frame is set.
                if (rect != null && (!g2.AllowOverlap() || graph3 != graph))
                {
                    PrinoVanTailor bendTailor = graph3.getTailor();
                    rect.setLeft(rect.getLeft() - bendTailor.getOriginalLeftMargin());
                    rect.setRight(rect.getRight() + bendTailor.getOriginalRightMargin());
                    rect.setBottom(rect.getBottom() - bendTailor.getOriginalBottomMargin());
                    rect.setTop(rect.getTop() + bendTailor.getOriginalTopMargin());
                    graph3.updateBounds();
                    TSCommonGraphLayoutHelper.setGraphFrameBounds(graph3, rect);
                }
                else
                {
                    // A graph without a saved rect, or the root when overlap is allowed, only
                    // recomputes its bounds and reports the change for the node it is nested in,
                    // if there is one.
                    graph3.updateBounds();
                    TSNestingManager manager = TSNestingManager.getManager((TSDGraphManager)graph3.getOwnerGraphManager());
                    TSDNode node = TSNestingManager.nestedWithinNode(graph3);
                    if (node != null)
                    {
                        manager.updateOnNestedGraphBoundsChange(node);
                    }
                }
            }
        }
    }
}
