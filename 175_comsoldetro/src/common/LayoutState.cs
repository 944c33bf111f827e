using System;
using com.soldetro.drawing;
using com.soldetro.graph;

namespace com.soldetro.common
{
    public class LayoutState : GraphObjectBase
    {
        private java.util.List items;

        private PrinoVan graph;

        private bool enabled;

        private PrinoVan secondaryGraph;

        private TSDGraphManager graphManager;

        private EdgeRoutingPreprocessor pendingState;

        private LabelOptions options;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LayoutState()
        {
            this.enabled = true;
            this.secondaryGraph = new PrinoVan();
            this.graphManager = new TSDGraphManager();
            GC.KeepAlive(this);
        }

        public virtual void SetPendingState(EdgeRoutingPreprocessor pendingState)
        {
            this.pendingState = pendingState;
        }

        public virtual void SetOptions(LabelOptions options)
        {
            this.options = options;
        }

        public virtual void SetGraphManager(TSDGraphManager graphManager)
        {
            this.graphManager = graphManager;
        }

        public virtual void SetGraph(PrinoVan graph)
        {
            this.graph = graph;
        }

        public virtual void SetItems(java.util.List items)
        {
            this.items = items;
        }

        public virtual void SetEnabled(bool enabled)
        {
            this.enabled = enabled;
        }

        public virtual void SetSecondaryGraph(PrinoVan graph)
        {
            this.secondaryGraph = graph;
        }

        public virtual PrinoVan GetGraph()
        {
            return this.graph;
        }

        public virtual PrinoVan GetSecondaryGraph()
        {
            return this.secondaryGraph;
        }

        public virtual TSDGraphManager GetGraphManager()
        {
            return this.graphManager;
        }

        public virtual java.util.List GetItems()
        {
            return this.items;
        }

        public virtual bool IsEnabled()
        {
            return this.enabled;
        }

        public virtual EdgeRoutingPreprocessor GetPendingState()
        {
            return this.pendingState;
        }

        public virtual LabelOptions GetOptions()
        {
            return this.options;
        }
    }
}
