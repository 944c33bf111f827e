using com.soldetro.graph;
using com.soldetro.util;

using IKVM.Attributes;

namespace com.soldetro.common
{
	/// <summary>
	/// Algorithm data that holds a start node, a finish node and integer
	/// values assigned to the nodes and edges of a graph.
	/// </summary>
	public class PathCostTracker : AbstractGraphObject
	{
		private void InitializeValueMap()
		{
			if (GetGraph() != null)
			{
				// Sized by the edge count as a hint only; nodes share the same map.
				values = new com.soldetro.util.TSHashMap(GetGraph().numberOfEdges());
			}
			else
			{
				values = new com.soldetro.util.TSHashMap();
			}
		}

		/// <summary>
		/// Constructs a new instance.
		/// </summary>
		/// <param name="tsg"> The graph. </param>
		public PathCostTracker(PrinoVan tsg)
			: base(tsg)
		{
			InitializeValueMap();
		}

		/// <summary> 
		/// Indicates that a start node is used.
		/// @return true
		/// </summary>
		internal override bool HasStartNode()
		{
			return true;
		}

		/// <summary> 
		/// Returns the start node.
		/// @return the start node.
		/// </summary>
		internal override TSNode GetStartNode()
		{
			return startNode;
		}

		/// <summary> 
		/// Sets the start node.
		/// @param tsn the start node.
		/// </summary>
		internal override void SetStartNode(TSNode tsn)
		{
			startNode = tsn;
		}

		/// <summary> 
		/// Indicates that a finish node is used.
		/// @return true
		/// </summary>
		internal override bool HasFinishNode()
		{
			return true;
		}

		/// <summary> 
		/// Returns the finish node.
		/// @return the finish node.
		/// </summary>
		internal override TSNode GetFinishNode()
		{
			return finishNode;
		}

		/// <summary> 
		/// Sets the finish node.
		/// @param tsn the finish node.
		/// </summary>
		internal override void SetFinishNode(TSNode tsn)
		{
			finishNode = tsn;
		}

		/// <summary>
		/// Indicates that values are assigned to nodes.
		/// </summary>
		/// <returns> true </returns>
		internal override bool HasNodeValue()
		{
			return true;
		}

		/// <summary>
		/// Returns the value assigned to the given node.
		/// </summary>
		/// <param name="tsn"> The node to return the value of. </param>
		/// <returns> The value assigned to the given node, or 0 if none was set. </returns>
		internal override int GetNodeValue(TSNode tsn)
		{
			java.lang.Integer integer = (java.lang.Integer) values.get(tsn);
			if (integer != null)
			{
				return integer.intValue();
			}
			// Nodes without a set value count as 0.
			return 0;
		}

		/// <summary>
		/// Sets the value assigned to the given node.
		/// </summary>
		/// <param name="tsn"> The node to set the value of. </param>
		/// <param name="i">   The value to assign to the node. </param>
		internal override void SetNodeValue(TSNode tsn, int i)
		{
			// Nodes and edges share one map, keyed by the graph object itself.
			values.put(tsn, new java.lang.Integer(i));
		}

		/// <summary> 
		/// Indicates that values are assigned to edges.
		/// @return true
		/// </summary>
		internal override bool HasEdgeValue()
		{
			return true;
		}

		/// <summary>
		/// Returns the value assigned to the given edge.
		/// </summary>
		/// <param name="tse"> The edge to return the value of. </param>
		/// <returns> The value for the edge, or 1 if none was set. </returns>
		internal override int GetEdgeValue(TSEdge tse)
		{
			java.lang.Integer integer = (java.lang.Integer) values.get(tse);
			if (integer != null)
			{
				return integer.intValue();
			}
			// Edges without a set value count as 1, so an unweighted path cost equals its edge
			// count.
			return 1;
		}

		/// <summary>
		/// Sets the value assigned to the given edge.
		/// </summary>
		/// <param name="tse"> The edge to set the value of. </param>
		/// <param name="i">   The value to assign to the edge. </param>
		internal override void SetEdgeValue(TSEdge tse, int i)
		{
			values.put(tse, new java.lang.Integer(i));
		}

		/// <summary> 
		/// Returns a string describing this attributes class.
		/// <para>
		/// This method is used primarily for debugging, and should not be used
		/// to make programmatic decisions, for this will rely on implementation
		/// specific details.
		/// </para>
		/// </summary>
		/// <returns> A string describing this attributes class. </returns>
		protected internal override string GetDataName()
		{
			string startText;
			if (startNode != null)
			{
				startText = startNode.getText();
			}
			else
			{
				// A missing node prints as empty text instead of throwing.
				startText = "";
			}
			string finishText;
			if (finishNode != null)
			{
				finishText = finishNode.getText();
			}
			else
			{
				finishText = "";
			}
			return "\tstart node = " + startText + com.soldetro.util.TSSystem.eol + "\tfinishNode = " + finishText;
		}

		/// <summary>
		/// Removes the references to the values of the graph elements to allow
		/// for quicker garbage collection.
		/// </summary>
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void ReleaseResources()
		{
			if (values != null)
			{
				// Only the values are cleared; the start and finish nodes are kept.
				values.clear();
			}
			base.ReleaseResources();
		}

		private TSNode startNode;

		private TSNode finishNode;

		private java.util.Map values;
	}

}
