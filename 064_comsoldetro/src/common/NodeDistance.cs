/*
 * Holds an integer Distance for each node, set to -100 when constructed, and appends it as an
 * indented "dist = " line after the base description of the owner.
 */
namespace com.soldetro.common {
internal class NodeDistance : global::com.soldetro.common.ReflexiveEdgeState {
    
    internal int Distance;
    
    internal NodeDistance(global::com.soldetro.graph.TSNode tSNode, global::com.soldetro.common.DescribedBase owner) : base(tSNode, owner) {
        this.InitializeDistance();
    }
    
    private void InitializeDistance() {
        this.Distance = -100;
    }
    
    internal override string DescribeOwner() {
        return new global::java.lang.StringBuilder().append(base.DescribeOwner()).append(global::com.soldetro.util.TSSystem.eol).append("\tdist = ").append(this.Distance).toString();
    }

}

}
