/*
 * Layout settings on top of LayoutSettings2 that keep their own spacing values, an enabled flag, a
 * balanced flag and a set of nodes. The constructors fill the same defaults and differ only in how
 * the node set is built; the parameterless one chains to the graph constructor with nulls.
 * SetEdgeSpacing writes edgeSpacing2, which EdgeSpacing2 reads, while the EdgeSpacing overloads
 * read and write edgeSpacing. Nodes hands out the live set that AddNode, AddNodes and ClearNodes
 * change.
 */
namespace com.soldetro.common { 
public class LayoutOptions2 : global::com.soldetro.common.LayoutSettings2 {
    #region Private Instance Fields
    private double edgeSpacing;
    private double nodeSpacing;
    private double borderSpacing;
    private double edgeSpacing2;
    private bool enabled;
    private bool balanced;
    private global::java.util.Set nodes;
    #endregion
    
    #region Constructors
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public LayoutOptions2() : 
            this((global::com.soldetro.drawing.TSDGraph)null, 
                 (global::com.soldetro.service.TSConstraintManager)null) {
        global::System.GC.KeepAlive(this);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public LayoutOptions2(global::com.soldetro.drawing.TSDGraph tsdg, global::com.soldetro.service.TSConstraintManager tscm) : 
            base(tsdg, tscm) {
        // Defaults: edgeSpacing 20, nodeSpacing 0.3, borderSpacing 20, edgeSpacing2 0.1, and both
        // flags true.
        this.edgeSpacing = (double)20.0;
        this.nodeSpacing = (double)0.3;
        this.borderSpacing = (double)20.0;
        this.edgeSpacing2 = (double)0.1;
        this.enabled = true;
        this.balanced = true;
        // With a graph, its node count is passed to NodeSet; a null graph uses the no-argument
        // NodeSet constructor, which is therefore what the parameterless constructor gets.
        if (tsdg != null) {
            this.nodes = new global::com.soldetro.common.NodeSet(tsdg.@numberOfNodes());
        } else {
            this.nodes = new global::com.soldetro.common.NodeSet();
        }
        global::System.GC.KeepAlive(this);
    }
    
    /// <summary>
    /// Same defaults as the graph constructor, with no graph or constraint manager given to the
    /// base; i is passed straight to NodeSet.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public LayoutOptions2(int i) : 
            base((global::com.soldetro.drawing.TSDGraph)null, 
                 (global::com.soldetro.service.TSConstraintManager)null) {
        this.edgeSpacing = (double)20.0;
        this.nodeSpacing = (double)0.3;
        this.borderSpacing = (double)20.0;
        this.edgeSpacing2 = (double)0.1;
        this.enabled = true;
        this.balanced = true;
        this.nodes = new global::com.soldetro.common.NodeSet(i);
        global::System.GC.KeepAlive(this);
    }
    #endregion
    
    #region Methods
    
    public virtual bool IsEnabled() {
        return this.enabled;
    }
    
    public virtual void SetEnabled(bool b) {
        this.enabled = b;
    }
    
    /// <summary>
    /// Override keeps balanced in this object's own field, which starts true.
    /// </summary>
    public override bool Balanced() {
        return this.balanced;
    }
    
    public override void Balanced(bool b) {
        this.balanced = b;
    }
    
    public virtual double BorderSpacing() {
        return (double)this.borderSpacing;
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void SetBorderSpacing(double d) {
        this.borderSpacing = (double)d;
    }
    
    public override double EdgeSpacing() {
        return (double)this.edgeSpacing;
    }
    
    public override void NodeSpacing(double d) {
        this.nodeSpacing = (double)d;
    }
    
    public override double NodeSpacing() {
        return (double)this.nodeSpacing;
    }
    
    public override void EdgeSpacing(double d) {
        this.edgeSpacing = (double)d;
    }
    
    public virtual double EdgeSpacing2() {
        return (double)this.edgeSpacing2;
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void SetEdgeSpacing(double d) {
        this.edgeSpacing2 = (double)d;
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void AddNode(global::com.soldetro.drawing.TSDNode tsdn) {
        // Adds the node as given; no null check is made here.
        this.nodes.add((global::System.Object)tsdn);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void AddNodes(global::java.util.Set s) {
        // Adds every element of s without a type check, unlike PartitionOptions.AddNodes, which
        // casts each to TSDNode; a null s throws on the iterator call.
        global::java.util.Iterator iterator = s.iterator();
        while (iterator.hasNext()) {
            this.nodes.add(iterator.next());
        }
    }
    
    /// <summary>
    /// Returns the live set, not a copy, so a caller's changes reach these options and ClearNodes
    /// also empties a set an earlier caller still holds.
    /// </summary>
    public virtual global::java.util.Set Nodes() {
        return this.nodes;
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public virtual void ClearNodes() {
        this.nodes.clear();
    }
    #endregion
}
}
