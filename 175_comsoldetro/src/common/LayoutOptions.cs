/*
 * Layout settings: an element list, a map from TSDGraph to per-graph SpacingSettings, visible and
 * active flags, and spacing and margin values. Defaults are active true, visible false, spacing
 * and margin 8.0, and no element list until SetElements. Clear empties the map and the element
 * list in place, then runs the base Clear.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    public class LayoutOptions : LayoutSettings2
    {
        private List elements;
        private Map graphData;
        private bool visible;
        private bool active;
        private double spacing;
        private double margin;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayoutOptions() 
        {
			this.graphData = new TSHashMap();
			this.active = true;
			this.spacing = 8.0;
			this.margin = 8.0;
			GC.KeepAlive(this);
		}

        public virtual List GetElements()
        {
            return this.elements;
        }

        public virtual void SetElements(List list)
        {
            this.elements = list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetGraphData(TSDGraph tsdg, SpacingSettings settings)
        {
            // A second call for the same graph replaces the earlier settings; GetGraphData returns
            // null for a graph never set.
            this.graphData.put(tsdg, settings);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SpacingSettings GetGraphData(TSDGraph tsdg)
        {
            return (SpacingSettings)this.graphData.get(tsdg);
        }

        public virtual bool IsVisible()
        {
            return this.visible;
        }

        public virtual void SetVisible(bool b)
        {
            int num = b ? 1 : 0;
            this.visible = (num != 0);
        }

        public virtual bool IsActive()
        {
            return this.active;
        }

        public virtual void SetActive(bool b)
        {
            int num = b ? 1 : 0;
            this.active = (num != 0);
        }

        public virtual double GetSpacing()
        {
            return this.spacing;
        }

        public virtual void SetSpacing(double d)
        {
            this.spacing = d;
        }

        public virtual double GetMargin()
        {
            return this.margin;
        }

        public virtual void SetMargin(double d)
        {
            this.margin = d;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void Clear()
        {
            // graphData is created in the constructor, but elements stays null until SetElements,
            // so both are checked.
            if (this.graphData != null)
            {
                this.graphData.clear();
            }
            if (this.elements != null)
            {
                // This empties the list object passed to SetElements, which the caller may still
                // hold.
                this.elements.clear();
            }
            base.Clear();
        }
    }
}
