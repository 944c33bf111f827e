/*
 * Abstract AlgorithmBase whose graph is taken from its input, which must be a GraphReference
 * holding that graph.
 */
namespace com.soldetro.common { 
public abstract class GraphBoundElement : global::com.soldetro.common.AlgorithmBase {
    #region Constructors
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public GraphBoundElement() {
        global::System.GC.KeepAlive(this);
    }
    #endregion
    
    #region Methods
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    protected internal virtual global::com.soldetro.drawing.TSDGraph GetGraph() {
        // Casts the result of GetInput: an input of another type throws InvalidCastException, and
        // a null input passes the cast but throws on the Graph call.
        return ((global::com.soldetro.common.GraphReference)this.GetInput()).Graph();
    }
    #endregion
}
}
