/*
 * Holds layout values for each graph: spacing, padding, margin and scale. Each one sits in its own
 * hash map keyed by TSDGraph, next to a plain list of items. Every getter falls back to 10.0 when
 * nothing was stored for the graph, so a graph that was never configured still yields a number.
 * ClearValues empties the four maps and then calls the base, but it leaves the items list
 * untouched.
 */
using com.soldetro.drawing;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public class GraphValueSettings : LayoutSettings2
    {
        private List items;
        private Map graphSpacings;
        private Map graphPaddings;
        private Map graphMargins;
        private Map graphScales;

        public GraphValueSettings()
        {
            // Starts as the shared immutable empty list from java.util.Collections, so elements
            // must come in through SetItems rather than by adding to what GetItems returns.
            items = Collections.EMPTY_LIST;
            graphSpacings = new TSHashMap();
            graphPaddings = new TSHashMap();
            graphMargins = new TSHashMap();
            graphScales = new TSHashMap();
        }

        public virtual List GetItems()
        {
            return items;
        }

        public virtual void SetItems(List items)
        {
            // Keeps the caller's list reference; later changes to that list show through GetItems.
            this.items = items;
        }

        public virtual double GetGraphSpacing(TSDGraph graph)
        {
            Double stored = (Double)graphSpacings.get(graph);
            // Default used when the graph has no entry, e.g. a graph never passed to
            // SetGraphSpacing reads 10.0.
            double result = 10.0;
            if (stored != null)
            {
                result = (double)stored.doubleValue();
            }

            return result;
        }

        public virtual void SetGraphSpacing(TSDGraph graph, double value)
        {
            // A later call for the same graph overwrites the earlier value, since the map holds
            // one entry per graph.
            graphSpacings.put(graph, new Double(value));
        }

        public virtual double GetGraphPadding(TSDGraph graph)
        {
            Double stored = (Double)graphPaddings.get(graph);
            double result = 10.0;
            if (stored != null)
            {
                result = (double)stored.doubleValue();
            }

            return result;
        }

        public virtual void SetGraphPadding(TSDGraph graph, double value)
        {
            graphPaddings.put(graph, new Double(value));
        }

        public virtual double GetGraphMargin(TSDGraph graph)
        {
            Double stored = (Double)graphMargins.get(graph);
            double result = 10.0;
            if (stored != null)
            {
                result = (double)stored.doubleValue();
            }

            return result;
        }

        public virtual void SetGraphMargin(TSDGraph graph, double value)
        {
            graphMargins.put(graph, new Double(value));
        }

        public virtual double GetGraphScale(TSDGraph graph)
        {
            Double stored = (Double)graphScales.get(graph);
            // Scale uses the same 10.0 default as the three distance values.
            double result = 10.0;
            if (stored != null)
            {
                result = (double)stored.doubleValue();
            }

            return result;
        }

        public virtual void SetGraphScale(TSDGraph graph, double value)
        {
            graphScales.put(graph, new Double(value));
        }

        protected internal override void ClearValues()
        {
            graphSpacings.clear();
            graphPaddings.clear();
            graphMargins.clear();
            graphScales.clear();
            base.ClearValues();
        }
    }
}
