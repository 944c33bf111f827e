/*
 * Keeps an integer weight for each graph edge. GetEdgeValue2 and SetEdgeValue2 cast whatever
 * GetWrapper returns for the edge to WeightedEdgeAttributes, which is the type CreateEdgeWrapper
 * builds, and read or write its Weight.
 */
namespace com.soldetro.common {
internal class EdgeValueStore : global::com.soldetro.common.AbstractGraphObject {
    
    internal EdgeValueStore(global::com.soldetro.graph.PrinoVan prinoVan) : base(prinoVan) {
    }
    
    internal override global::com.soldetro.common.EdgeHolderBase CreateEdgeWrapper(global::com.soldetro.graph.TSEdge tSEdge) {
        return new global::com.soldetro.common.WeightedEdgeAttributes(tSEdge, this);
    }
    
    internal virtual int GetEdgeValue2(global::com.soldetro.graph.TSEdge tSEdge) {
        // The cast throws InvalidCastException if the edge's wrapper is of any other type.
        return ((global::com.soldetro.common.WeightedEdgeAttributes)this.GetWrapper(tSEdge)).Weight;
    }
    
    internal virtual void SetEdgeValue2(global::com.soldetro.graph.TSEdge tSEdge, int num) {
        ((global::com.soldetro.common.WeightedEdgeAttributes)this.GetWrapper(tSEdge)).Weight = num;
    }
    
    protected internal override string GetDataName() {
        return "";
    }

}

}
