namespace com.soldetro.common {

    using com.soldetro.drawing;
    using com.soldetro.util;

    /// <summary>
    /// Removes overlaps between the nodes of a graph.
    /// </summary>
    public class NodeBoundsLayout : GraphBoundElement
    {
        public NodeBoundsLayout() {
            System.GC.KeepAlive((object)this);
        }
        /// <summary>
        /// Spreads the local bounds of the graph's nodes apart. </summary>
        protected internal override void Execute()
        {
            // The settings are cast to LayoutSettings6, so other settings types fail here.
            LayoutSettings6 settings = (LayoutSettings6)this.GetInput();
            TSDGraph tSDGraph = this.GetGraph();
            TSArrayList v = new TSArrayList(tSDGraph.numberOfNodes());
            java.util.Iterator vjt7 = tSDGraph.nodes().iterator();
            while (true) {
                if (!vjt7.hasNext()) {
                    break;
                }
                TSDNode node = (TSDNode) vjt7.next();
                // The rectangles are collected in node iteration order and passed to the overlap
                // remover.
                v.add(node.getLocalBounds());
            }
            ExtendedSpreadOptions spreadOptions = new ExtendedSpreadOptions();
            // The scale factor from the settings is passed on; it defaults to 1.
            spreadOptions.SetScale(settings.GetScaleFactor());
            ((SpreadOptions)spreadOptions).SetRectangles(v);
            RectangleOverlapRemover remover = new RectangleOverlapRemover();
            ((AlgorithmBase)remover).Initialize((GraphObjectBase)spreadOptions);
            remover.RunStep();
            // Refreshes the graph bounds after the rectangles have been moved.
            tSDGraph.updateBounds();
        }
    }

    public class LayoutSettings6 : GraphReference
    {
        /// <summary>
        /// Returns the scale factor. </summary>
        /// <returns> The scale factor. </returns>
        public virtual double GetScaleFactor() {
            return scaleFactor;
        }

        /// <summary>
        /// Sets the scale factor. </summary>
        /// <param name="d"> The scale factor. </param>
        public virtual void SetScaleFactor(double d) {
            scaleFactor = d;
        }

        /// <summary>
        /// Creates the settings with a scale factor of 1. </summary>
        public LayoutSettings6() {
            scaleFactor = 1.0;
            System.GC.KeepAlive((object)this);
        }
        private double scaleFactor;
    }

    internal class IndexQuad : java.lang.Object
    {
        internal int First;
        internal int Second;
        internal int Third;
        internal int Fourth;

        internal IndexQuad() {
        }
    }
}
