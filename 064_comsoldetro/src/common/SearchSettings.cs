/*
 * Holds the inputs of a search over one graph: start node, direction, level, reversed flag, node
 * values and per-edge cost and direction. Edge data sits in CostDirectedEdgeInfo wrappers from
 * GetWrapper and node values in a map. Each Has method here returns true, and ShortestPathRunner
 * copies all of these into a PointToPointSettings before searching.
 */
using java.lang;
using java.util;
using com.soldetro.graph;
using com.soldetro.util;
namespace com.soldetro.common{
public class SearchSettings : AbstractGraphObject {
    private bool directed;
    private TSNode startNode;
    private int level;
    private bool reversed;
    /// <summary>
    /// Keyed by node; a node with no entry reads as 0.
    /// </summary>
    private Map nodeValues;

    internal override void SetEdgeValue(TSEdge tSEdge, int i) {
        ((CostDirectedEdgeInfo) GetWrapper(tSEdge)).Cost = i;
    }

    internal override void SetNodeValue(TSNode tSNode, int i) {
        this.nodeValues.put(tSNode, new Integer(i));
    }

    internal override void SetStartNode(TSNode tSNode) {
        this.startNode = tSNode;
    }

    public SearchSettings(PrinoVan prinoVan) : base(prinoVan) {
        InitializeDefaults();
    }

    internal virtual void SetReversed(bool z) {
        int i = z ? 1 : 0;
        this.reversed = i != 0;
    }

    /// <summary>
    /// The wrapper stores a directed bit, so a flag of true is saved as Directed false and
    /// GetEdgeFlag inverts it back.
    /// </summary>
    internal override void SetEdgeFlag(TSEdge tSEdge, bool z) {
        int i = z ? 1 : 0;
        ((CostDirectedEdgeInfo) GetWrapper(tSEdge)).Directed = (i != 0 ? 0 : 1) != 0;
    }

    internal override void SetUndirected(bool z) {
        int i = z ? 1 : 0;
        this.directed = (i != 0 ? 0 : 1) != 0;
    }

    internal override void SetLevel(int i) {
        this.level = i;
    }

    internal override bool IsUndirected() {
        return (this.directed ? 0 : 1) != 0;
    }

    internal override bool GetEdgeFlag(TSEdge tSEdge) {
        return (((CostDirectedEdgeInfo) GetWrapper(tSEdge)).Directed ? 0 : 1) != 0;
    }

    internal override int GetEdgeValue(TSEdge tSEdge) {
        return ((CostDirectedEdgeInfo) GetWrapper(tSEdge)).Cost;
    }

    internal override TSNode GetStartNode() {
        return this.startNode;
    }

    internal override int GetNodeValue(TSNode tSNode) {
        Integer num = (Integer) this.nodeValues.get(tSNode);
        if (num != null) {
            return num.intValue();
        }
        return 0;
    }

    internal override int GetLevel() {
        return this.level;
    }

    internal virtual bool IsReversed() {
        return this.reversed;
    }

    /// <summary>
    /// Defaults are directed and level -1, the only negative level ShortestPathRunner.GetStatus
    /// accepts; the node map is sized by the current node count.
    /// </summary>
    private void InitializeDefaults() {
        this.directed = true;
        this.level = -1;
        this.nodeValues = new TSHashMap(GetGraph().numberOfNodes());
    }

    /// <summary>
    /// New wrappers start at cost 1, so an edge given no value counts as one step.
    /// </summary>
    internal override EdgeHolderBase CreateEdgeWrapper(TSEdge tSEdge) {
        CostDirectedEdgeInfo edgeInfo = new CostDirectedEdgeInfo(tSEdge, this);
        edgeInfo.Cost = 1;
        return edgeInfo;
    }

    internal override bool HasUndirected() {
        return true;
    }

    internal override bool HasStartNode() {
        return true;
    }

    internal override bool HasLevel() {
        return true;
    }

    internal override bool HasEdgeFlag() {
        return true;
    }

    internal override bool HasNodeValue() {
        return true;
    }

    internal override bool HasEdgeValue() {
        return true;
    }

    protected internal override string GetDataName() {
        return new StringBuilder().append("\t undirected = ").append((this.directed ? 0 : 1) != 0).append(TSSystem.eol).append("\tstart node = ").append((this.startNode != null ? this.startNode.getText() : "")).append(TSSystem.eol).append("\trange = ").append(this.level).append(TSSystem.eol).append("\treversed = ").append(this.reversed).toString();
    }

    /// <summary>
    /// Empties the node-value map before the base release.
    /// </summary>
    protected internal override void ReleaseResources() {
        if (this.nodeValues != null) {
            this.nodeValues.clear();
        }
        base.ReleaseResources();
    }
}
}
