/*
 * Options holder that is also a GraphReference, so it carries a graph through SetGraph alongside a
 * node list, a compact flag, an array of TSRect, scale, gap and size values, fixed and visible
 * flags, and a set of nodes. Each getter returns its field as stored and each setter replaces it
 * without validation. The list, array and set are shared by reference with callers rather than
 * copied.
 */
namespace com.soldetro.common { 
public class PartitionOptions : global::com.soldetro.common.GraphReference {
    #region Private Instance Fields
    private global::java.util.List nodeList;
    private bool compact;
    private global::com.soldetro.drawing.geometry.TSRect[] rectangles;
    private double scale;
    private double horizontalGap;
    private double verticalGap;
    private double minimumSize;
    private double maximumSize;
    private bool isFixed;
    private bool isVisible;
    private global::java.util.Set nodes;
    #endregion
    
    #region Constructors
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public PartitionOptions() {
        // nodeList and rectangles stay null until set, so NodeList and Rectangles return null
        // before that; other defaults are scale 1, horizontalGap 20, verticalGap 0.3, minimumSize
        // 20, maximumSize 0.1 and both flags true.
        this.nodeList = null;
        this.compact = false;
        this.rectangles = null;
        this.scale = 1.0;
        this.horizontalGap = (double)20.0;
        this.verticalGap = (double)0.3;
        this.minimumSize = (double)20.0;
        this.maximumSize = (double)0.1;
        this.isFixed = true;
        this.isVisible = true;
        // Always the no-argument NodeSet; unlike LayoutOptions2 this class never sizes it from a
        // graph.
        this.nodes = new global::com.soldetro.common.NodeSet();
        global::System.GC.KeepAlive(this);
    }
    #endregion
    
    #region Methods
    
    /// <summary>
    /// No range check: any double, including zero or a negative value, is stored as is.
    /// </summary>
    public virtual void SetScale(double d) {
        this.scale = (double)d;
    }
    
    /// <summary>
    /// Keeps the caller's list itself, so later changes to it show through NodeList.
    /// </summary>
    public virtual void SetNodeList(global::java.util.List l) {
        this.nodeList = l;
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void AddNodes(global::java.util.Set s) {
        global::java.util.Iterator iterator = s.iterator();
        while (iterator.hasNext()) {
            // Each element is cast to TSDNode; an element of another type throws
            // InvalidCastException, leaving the elements before it already added.
            global::com.soldetro.drawing.TSDNode tsdn = (global::com.soldetro.drawing.TSDNode)iterator.next();
            this.nodes.add((global::System.Object)tsdn);
        }
    }
    
    public virtual global::java.util.List NodeList() {
        return this.nodeList;
    }
    
    public virtual bool IsCompact() {
        return this.compact;
    }
    
    public virtual void SetCompact(bool b) {
        this.compact = b;
    }
    
    public virtual bool IsFixed() {
        return this.isFixed;
    }
    
    public virtual void SetFixed(bool b) {
        this.isFixed = b;
    }
    
    public virtual bool IsVisible() {
        return this.isVisible;
    }
    
    public virtual void SetVisible(bool b) {
        this.isVisible = b;
    }
    
    public virtual double Scale() {
        return (double)this.scale;
    }
    
    public virtual double MinimumSize() {
        return (double)this.minimumSize;
    }
    
    public virtual void SetMinimumSize(double d) {
        this.minimumSize = (double)d;
    }
    
    public virtual double MaximumSize() {
        return (double)this.maximumSize;
    }
    
    public virtual void SetMaximumSize(double d) {
        this.maximumSize = (double)d;
    }
    
    public virtual double HorizontalGap() {
        return (double)this.horizontalGap;
    }
    
    public virtual void SetHorizontalGap(double d) {
        this.horizontalGap = (double)d;
    }
    
    public virtual double VerticalGap() {
        return (double)this.verticalGap;
    }
    
    public virtual void SetVerticalGap(double d) {
        this.verticalGap = (double)d;
    }
    
    public virtual global::com.soldetro.drawing.geometry.TSRect[] Rectangles() {
        return this.rectangles;
    }
    
    /// <summary>
    /// Keeps the caller's array itself, not a copy.
    /// </summary>
    public virtual void SetRectangles(global::com.soldetro.drawing.geometry.TSRect[] tsrarr) {
        this.rectangles = tsrarr;
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void AddNode(global::com.soldetro.drawing.TSDNode tsdn) {
        this.nodes.add((global::System.Object)tsdn);
    }
    
    /// <summary>
    /// Live set shared with AddNode and AddNodes.
    /// </summary>
    public virtual global::java.util.Set Nodes() {
        return this.nodes;
    }
    #endregion
}
}
