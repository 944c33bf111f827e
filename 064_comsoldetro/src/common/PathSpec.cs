/*
 * Describes a path query: whether it is undirected, its start and finish nodes, and a flag for
 * each edge. The edge flags are kept in DirectedEdgeInfo wrappers built by CreateEdgeWrapper. Both
 * the query-level and edge-level values are stored inverted, so an "undirected" value of true is
 * kept as directed = false. Every Has method returns true to report that the setting is supported,
 * and PathExistsCheck reads the values through the getters.
 */
namespace com.soldetro.common {
public class PathSpec : global::com.soldetro.common.AbstractGraphObject {
    
    /// <summary>
    /// Set to true in the constructor, so a new spec is directed until SetUndirected(true) is
    /// called.
    /// </summary>
    private bool directed;
    
    private global::com.soldetro.graph.TSNode startNode;

    private global::com.soldetro.graph.TSNode finishNode;
    
    internal override bool IsUndirected() {
        return !this.directed;
    }
    
    internal override bool GetEdgeFlag(global::com.soldetro.graph.TSEdge tSEdge) {
        // An edge flag of true means the wrapper's Directed is false. SetEdgeFlag stores the
        // inverse, so setting true and then reading gives true.
        return !((global::com.soldetro.common.DirectedEdgeInfo)this.GetWrapper(tSEdge)).Directed;
    }
    
    internal override global::com.soldetro.graph.TSNode GetStartNode() {
        return this.startNode;
    }
    
    internal override global::com.soldetro.graph.TSNode GetFinishNode() {
        return this.finishNode;
    }
    
    private void InitializeDefaults() {
        this.directed = true;
    }
    
    public PathSpec(global::com.soldetro.graph.PrinoVan prinoVan) : base(prinoVan) {
        this.InitializeDefaults();
    }
    
    internal override global::com.soldetro.common.EdgeHolderBase CreateEdgeWrapper(global::com.soldetro.graph.TSEdge tSEdge) {
        return new global::com.soldetro.common.DirectedEdgeInfo(tSEdge, this);
    }
    
    internal override bool HasUndirected() {
        return true;
    }
    
    internal override void SetUndirected(bool b)
    {
        this.directed = !b;
    }
    
    internal override bool HasStartNode() {
        return true;
    }
    
    internal override void SetStartNode(global::com.soldetro.graph.TSNode tSNode) {
        this.startNode = tSNode;
    }
    
    internal override bool HasFinishNode() {
        return true;
    }
    
    internal override void SetFinishNode(global::com.soldetro.graph.TSNode tSNode) {
        this.finishNode = tSNode;
    }
    
    internal override bool HasEdgeFlag() {
        return true;
    }
    
    internal override void SetEdgeFlag(global::com.soldetro.graph.TSEdge tSEdge, bool b)
    {
        ((global::com.soldetro.common.DirectedEdgeInfo)this.GetWrapper(tSEdge)).Directed = !b;
    }
    
    protected internal override string GetDataName() {
        // A null start or finish node prints as empty text, so a description can be built before
        // the endpoints are set.
        string startText;
        if (((object)this.startNode) != null)
        {
            startText = this.startNode.getText();
        }
        else
        {
            startText = "";
        }
        string finishText;
        if (((object)this.finishNode) != null)
        {
            finishText = this.finishNode.getText();
        }
        else
        {
            finishText = "";
        }
        return new global::java.lang.StringBuilder().append("\tundirected = ").append(!this.directed).append(global::com.soldetro.util.TSSystem.eol).append("\tstart node = ").append(startText).append(global::com.soldetro.util.TSSystem.eol).append("\tfinishNode = ").append(finishText).toString();
    }

}

}
