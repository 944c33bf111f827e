/*
 * Holds spacing and margin values for a graph, both 20.0 by default; the constructor sets these
 * defaults and then passes the graph to the inherited Graph method.
 */
using com.soldetro.drawing;

namespace com.soldetro.common
{
    public class LayoutSpacing : LayoutSettings2
    {
        private double spacing;

        private double margin;

        public LayoutSpacing(TSDGraph tsdg)
        {
            this.spacing = 20.0;
            this.margin = 20.0;
            this.Graph(tsdg);
        }

        public virtual void SetSpacing(double f)
        {
            this.spacing = f;
        }

        public virtual void SetMargin(double f)
        {
            this.margin = f;
        }

        public virtual double GetSpacing()
        {
            return this.spacing;
        }

        public virtual double GetMargin()
        {
            return this.margin;
        }
    }
}
