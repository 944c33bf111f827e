/*
 * Holds a single TSDGraph reference, null from construction until SetGraph stores one; Graph
 * returns it as is, and GraphBoundElement.GetGraph reads it from its input this way.
 */
namespace com.soldetro.common { 
public class GraphReference : global::com.soldetro.common.GraphObjectBase {
    #region Private Instance Fields
    private global::com.soldetro.drawing.TSDGraph graph;
    #endregion
    
    #region Constructors
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public GraphReference() {
        this.graph = null;
        global::System.GC.KeepAlive(this);
    }
    #endregion
    
    #region Methods
    
    public virtual global::com.soldetro.drawing.TSDGraph Graph() {
        return this.graph;
    }
    
    /// <summary>
    /// Stores the reference itself, null included, replacing any earlier graph.
    /// </summary>
    public virtual void SetGraph(global::com.soldetro.drawing.TSDGraph tsdg) {
        this.graph = tsdg;
    }
    #endregion
}
}
