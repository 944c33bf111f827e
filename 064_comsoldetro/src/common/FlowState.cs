using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
    using TSEdge = com.soldetro.graph.TSEdge;
    using TSDList = com.soldetro.util.TSDList;

    /// <summary>
    /// Implements the network flow value attributed associated with each edge.
    /// </summary>
    public class FlowState : DescribedBase
	{
			
	/// <summary>
	/// Global network flow.
	/// </summary>
	private int flowValue;
			
	/// <summary>
	/// Global list of nodes that are visited.
	/// </summary>
	private TSDList visitedNodes;
			
	/// <summary>
	/// The visited node list is returned.
	/// 
	/// 
	/// </summary>
	/// <returns> The visited node list. </returns>
	internal virtual TSDList GetVisitedNodes()
	{
	    return visitedNodes;
	}
			
	/// <summary>
	/// Sets the network flow.
	/// 
	/// 
	/// </summary>
	/// <param name="i"> The new network flow value. </param>
	internal virtual void SetFlowValue(int i)
	{
	    flowValue = i;
	}
			
	/// <summary>
	/// Lets all dependent Traversal objects recognize visitation of an edge.
	/// 
	/// 
	/// </summary>
	/// <param name="tse"> The visited Soldetro graph edge. </param>
	/// <param name="i">   The visitation iteration. </param>
	internal virtual void SetEdgeFlow(TSEdge tse, int i)
	{
	    // The cast assumes every wrapper this object hands out for an edge is a
	    // FlowEdgeAttributes, which holds because CreateEdgeWrapper below only ever builds that
	    // type.
	    FlowEdgeAttributes attributes = (FlowEdgeAttributes) GetWrapper(tse);
	    attributes.FlowValue = i;
	}
			
	/// <summary>
	/// Constructor. </summary>
	public FlowState()
	{
	    this.InitializeValues();
	}
			
	/// <summary>
	/// Returns global network flow value.
	/// 
	/// 
	/// </summary>
	/// <returns> The global network flow value. </returns>
	public virtual int GetFlowValue()
	{
	    return flowValue;
	}
			
	/// <summary>
	/// Returns the network flow value when the edge was visited during a traversal.
	/// 
	/// 
	/// </summary>
	/// <param name="tse"> The Soldetro graph edge that was visited. </param>
	/// <returns> The iteration at which the edge was visited. </returns>
	public virtual int GetEdgeFlow(TSEdge tse)
	{
	    return ((FlowEdgeAttributes) GetWrapper(tse)).FlowValue;
	}
			
	/// <summary>
	/// Initializes all values of this NetworkFlowTraversal.
	/// </summary>
	private void InitializeValues()
	{
	    // Called from the constructor, so every new object starts with zero flow and an empty,
	    // non-null visited list.
	    flowValue = 0;
	    visitedNodes = new TSDList();
	}
			
	/// <summary>
	/// Creates an EdgeAttributes object. </summary>
	/// <param name="param"> The graph edge associated with the EdgeAttributes. </param>
	/// <returns> The new EdgeAttributes. </returns>
	internal override EdgeHolderBase CreateEdgeWrapper(TSEdge param)
	{
	    // This factory is what lets SetEdgeFlow and GetEdgeFlow cast the wrapper; returning any
	    // other holder type here would make those casts throw.
	    return new FlowEdgeAttributes(param, this);
	}
			
	protected internal override string GetDataName()
	{
	    int i;
	    // The null check lets the description be built even before InitializeValues has run,
	    // reporting an empty list as 0 elements.
	    if (visitedNodes != null)
	    {
		i = visitedNodes.size();
	    }
	    else
	    {
		i = 0;
	    }
	    // For a flow of 5 and three visited nodes this yields two tab-indented lines, "flow value
	    // = 5" and "visited node list has 3 elements".
	    return new java.lang.StringBuilder().append("\tflow value = ").append(flowValue).append(com.soldetro.util.TSSystem.eol).append("\tvisited node list has ").append(i).append(" elements").toString();
	}
			
	}
													
}
