using com.soldetro.common;
using System.Collections.Generic;

namespace com.soldetro.service
{
	/// <summary>
	/// Interface for services that use edges.
	/// </summary>
	/// <seealso cref="TSHasSingleNodeConstraint"/>
	public interface TSHasEdgeListConstraint
	{

		/// <summary>
		/// Adds an edge.
		/// </summary>
		/// <param name="tse"></param>
		void addEdge(com.soldetro.graph.TSEdge tse);


		/// <summary>
		/// Inserts an edge at the specified index.
		/// </summary>
		/// <param name="n"></param>
		/// <param name="tse"></param>
		void addEdge(int n, com.soldetro.graph.TSEdge tse);


		/// <summary>
		/// Removes an edge.
		/// </summary>
		/// <param name="tse"></param>
		void removeEdge(com.soldetro.graph.TSEdge tse);


		/// <summary>
		/// Determines whether the list is empty.
		/// </summary>
		/// <returns>true if empty, otherwise false.</returns>
		bool isEmpty();


		/// <summary>
		/// Gets the edges.
		/// </summary>
		/// <returns>the edges.</returns>
		java.util.List getEdgeList();


		/// <summary>
		/// Determines whether the list contains the edge.
		/// </summary>
		/// <param name="tse"></param>
		/// <returns></returns>
		bool containsEdge(com.soldetro.graph.TSEdge tse);

		//callback methods

		/// <summary>
		/// Callback when edge has been removed.
		/// </summary>
		/// <param name="tse">the edge being removed.</param>
		void onEdgeRemoved(com.soldetro.graph.TSEdge tse);


		/// <summary>
		/// Callback when edge has been added.
		/// </summary>
		/// <param name="tse">the edge being added.</param>
		void onEdgeInserted(com.soldetro.graph.TSEdge tse);


		/// <summary>
		/// Callback when edge has been discarded.
		/// </summary>
		/// <param name="tse">the edge being discarded.</param>
		void onEdgeDiscarded(com.soldetro.graph.TSEdge tse);

	} // TSHasEdgeListConstraint

} // com.soldetro.service
