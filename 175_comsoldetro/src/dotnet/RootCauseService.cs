/*
 * Configures a root-cause request by writing options into the shared service input data.
 * Graph-wide settings (effect nodes, range, threshold and the undirected flag) are attached to
 * whatever GetGraph returns at call time. Per-node and per-edge settings are attached to the node
 * or edge passed in. Each getter reads the same key back through the helper's typed accessor, so
 * the value must first be set with the matching setter or already be present in the input data.
 * Run only records operation 22 in the data.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
    public class RootCauseService : GraphServiceBase, IEdgeIndexMap, INodeRankMap, IFlagHolder, IEdgeFlags, INodeIndex
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEffectNodeList(java.util.List l)
		{
			this.GetInputData().setOption(this.GetGraph(), "rootCause:graph:effectNodeList", l);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List GetEffectNodeList()
		{
			// The stored object is cast to java.util.List. AddEffectNode treats a null result here
			// as meaning no list exists yet.
			return (java.util.List)((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOption(this.GetInputData(), this.GetGraph(), "rootCause:graph:effectNodeList");
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RootCauseService(com.soldetro.service.TSServiceInputData tssid)
			: base(tssid)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RootCauseService(com.soldetro.service.TSServiceInputData tssid, com.soldetro.graph.PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Run()
		{
			// Writes 22 under the operation key through the base class and does nothing else.
			this.SetOperation(22);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetRange(int i)
		{
			// Graph-scoped options use GetGraph as their owner, so a getter called after SetGraph
			// looks them up under the new graph.
			this.GetInputData().setOption(this.GetGraph(), "rootCause:graph:range", i);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetRange()
        {
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.GetInputData(), this.GetGraph(), "rootCause:graph:range");
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetThreshold(double d)
        {
			this.GetInputData().setOption(this.GetGraph(), "rootCause:graph:threshold", d);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double GetThreshold()
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsDouble(this.GetInputData(), this.GetGraph(), "rootCause:graph:threshold");
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AddEffectNode(com.soldetro.graph.TSNode tsn)
        {
			java.util.List list = this.GetEffectNodeList();
			// The first call creates an empty TSArrayList and stores it before the node is
			// appended, so later calls find a list and add to it.
			if (list == null)
			{
				list = new com.soldetro.util.TSArrayList();
				this.SetEffectNodeList(list);
			}
			list.add(tsn);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetNodeIndex2(com.soldetro.graph.TSNode tsn, int i)
        {
			// The value is stored under the node cost key, whatever the method name suggests.
			// GetNodeIndex2 reads that same key back.
			this.GetInputData().setOption(tsn, "rootCause:node:cost", i);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeIndex2(com.soldetro.graph.TSNode tsn)
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.GetInputData(), tsn, "rootCause:node:cost");
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeIndex(com.soldetro.graph.TSEdge tse, int i)
        {
			// Stored per edge under the edge cost key, and GetEdgeIndex reads it back as an int.
			this.GetInputData().setOption(tse, "rootCause:edge:cost", i);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetEdgeIndex(com.soldetro.graph.TSEdge tse)
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.GetInputData(), tse, "rootCause:edge:cost");
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetFlag(bool flag)
		{
			// Sets the graph-wide undirected option. SetEdgeFlag sets the same kind of option for
			// a single edge under a separate edge key.
			this.GetInputData().setOption(this.GetGraph(), "rootCause:graph:undirected", flag);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool GetFlag()
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsBoolean(this.GetInputData(), this.GetGraph(), "rootCause:graph:undirected");
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEdgeFlag(com.soldetro.graph.TSEdge tse, bool flag)
		{
			this.GetInputData().setOption(tse, "rootCause:edge:undirected", flag);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool HasEdgeFlag(com.soldetro.graph.TSEdge tse)
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsBoolean(this.GetInputData(), tse, "rootCause:edge:undirected");
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetNodeRank(com.soldetro.graph.TSNode tsn, int i)
        {
			// The rank is stored under the node weight key, and GetNodeRank reads it back from
			// there.
			this.GetInputData().setOption(tsn, "rootCause:node:weight", i);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeRank(com.soldetro.graph.TSNode tsn)
		{
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.GetInputData(), tsn, "rootCause:node:weight");
		}
	}
}
