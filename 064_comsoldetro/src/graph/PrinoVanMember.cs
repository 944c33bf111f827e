/*
 * Ties a graph member to an optional nested child graph and walks the nesting upward. The link is
 * held as one edge into the child-graph forest: getChildGraph follows that edge to its target
 * forest node and returns that node's graph. setChildGraph does not set the edge field itself; it
 * checks the request and hands it to the child-graph forest of the owning graph's manager.
 * Ancestry checks climb from a member to the graph it lives in, then to that graph's parent
 * member, and so on.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using global::com.soldetro.licensing;
using global::com.soldetro.util;

namespace com.soldetro.graph
{
    [global::System.Serializable]
    [SourceFile((string) null)]
    public abstract class PrinoVanMember : TSExtendableGraphObject
    {
        /// <summary>
        /// Edge into the child-graph forest; null means this member has no child graph.
        /// initGraphObject clears it, so a clone starts without the source's child graph.
        /// </summary>
        private TSChildGraphForestEdge childGraphForestEdge;
        private const long serialVersionUID = -211410160230971569L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal static void InitializeMemberStatics()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PrinoVan getChildGraph()
        {
            // The edge's target node is cast to TSChildGraphForestNode, and that node's graph is
            // the child graph.
            if ((object) this.getChildGraphForestEdge() != null)
                return ((TSChildGraphForestNode) this.getChildGraphForestEdge().getTargetNode()).getGraph();
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool hasChildGraph()
        {
            return this.getChildGraph() != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool hasMarkedObject()
        {
            // Reports only this member's own marked flag.
            return this.isMarked();
        }

        public virtual TSChildGraphForestEdge getChildGraphForestEdge()
        {
            return this.childGraphForestEdge;
        }

        public virtual void setChildGraphForestEdge(TSChildGraphForestEdge cge)
        {
            this.childGraphForestEdge = cge;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PrinoVan getTransformGraph()
        {
            // A member transforms in the coordinates of the graph that owns it, so this is also
            // the one-level step that IsAncestorOf and getAncestorInGraph climb by.
            return this.getOwnerGraph();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal PrinoVanMember()
        {
            GC.KeepAlive((object) this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void initGraphObject()
        {
            base.initGraphObject();
            // Runs after the base reset, which nulls name, payloads, owner and extensions, so a
            // freshly cloned member also loses its child-graph link.
            this.childGraphForestEdge = null;
        }

        public override void emptyTopology()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setChildGraph(PrinoVan graph)
        {
            // The license check comes first, so an unlicensed call throws before any state is
            // inspected.
            TSILicenseManager.checkLicenseException(TSInternalFeatures.DRILL_DOWN);
            PrinoVan ownerGraph = this.getOwnerGraph();
            if (ownerGraph == null)
                throw new IllegalStateException();
            // A non-null graph must not already be a child graph and must share this member's
            // graph manager; a null graph passes both checks.
            if (graph != null && (graph.isChildGraph() || graph.getOwnerGraphManager() != ownerGraph.getOwnerGraphManager()))
                throw new IllegalStateException();
            PrinoVanManager graphManager = ownerGraph.getOwnerGraphManager();
            // Without a manager there is no forest to record the link in, so the call returns and
            // nothing changes.
            if (graphManager == null)
                return;
            graphManager.getChildGraphForest().actOnSetChildGraph(this, graph);
        }

        public virtual bool isExpanded()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool IsAncestorOf(PrinoVanMember member)
        {
            // Each pass compares, then moves to the parent member of the graph that member lives
            // in. Example: n sits in graph g whose parent is m; m.IsAncestorOf(n) fails on n,
            // steps to g.getParent() = m and returns true. A member counts as its own ancestor.
            while (member != null)
            {
                if (member == this)
                    return true;
                PrinoVan transformGraph = member.getTransformGraph();
                if (transformGraph != null)
                    member = transformGraph.getParent();
                else
                    return false;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PrinoVanMember getAncestorInGraph(PrinoVan tsg)
        {
            PrinoVanMember prinoVanMember = this;
            // Returns this when it already lives in tsg, otherwise the nearest enclosing member
            // that does, or null once the parent chain runs out.
            while (prinoVanMember != null && prinoVanMember.getTransformGraph() != tsg)
                prinoVanMember = prinoVanMember.getTransformGraph().getParent();
            return prinoVanMember;
        }

        [HideFromJava]
        static PrinoVanMember()
        {
            // Calling the base's static hook forces the base class statics to initialise before
            // this class is used.
            TSExtendableGraphObject.InitializeExtendableStatics();
        }

        [HideFromJava]
        protected PrinoVanMember(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
