using com.soldetro.common;
using System.Collections.Generic;

namespace com.soldetro.service
{
	/// <summary>
	/// Interface for services that use nodes.
	/// </summary>
	/// <seealso cref="TSHasSingleNodeConstraint"/>
	public interface TSHasNodeListConstraint
	{

		/// <summary>
		/// Adds a node.
		/// </summary>
		/// <param name="tsn"></param>
		void addNode(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Inserts a node at the specified index.
		/// </summary>
		/// <param name="n"></param>
		/// <param name="tsn"></param>
		void addNode(int n, com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Removes a node.
		/// </summary>
		/// <param name="tsn"></param>
		void removeNode(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Determines whether the list is empty.
		/// </summary>
		/// <returns>true if empty, otherwise false.</returns>
		bool isEmpty();


		/// <summary>
		/// Gets the nodes.
		/// </summary>
		/// <returns>the nodes.</returns>
		java.util.List getNodeList();


		/// <summary>
		/// Determines whether the list contains the node.
		/// </summary>
		/// <param name="tsn"></param>
		/// <returns></returns>
		bool containsNode(com.soldetro.graph.TSNode tsn);

		//callback methods

		/// <summary>
		/// Callback when node has been removed.
		/// </summary>
		/// <param name="tsn">the node being removed.</param>
		void onNodeRemoved(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Callback when node has been added.
		/// </summary>
		/// <param name="tsn">the node being added.</param>
		void onNodeInserted(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Callback when node has been discarded.
		/// </summary>
		/// <param name="tsn">the node being discarded.</param>
		void onNodeDiscarded(com.soldetro.graph.TSNode tsn);

	} // TSHasNodeListConstraint

} // com.soldetro.service
