using com.soldetro.common;
using System.Collections.Generic;

namespace com.soldetro.service
{
	/// <summary>
	/// Interface for services that use two node lists.
	/// </summary>
	/// <seealso cref="TSHasSingleNodeConstraint"/>
	public interface TSHasTwoNodeListsConstraint
	{
		/// <summary>
		/// Called when a node held in either list is discarded from its graph.
		/// </summary>
		void onNodeDiscarded(com.soldetro.graph.TSNode tsn);
		/// <summary>
		/// Called when a node held in either list is inserted back into its graph.
		/// </summary>
		void onNodeInserted(com.soldetro.graph.TSNode tsn);
		/// <summary>
		/// Called when a node held in either list is removed from its graph.
		/// </summary>
		void onNodeRemoved(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Gets the first list.
		/// </summary>
		/// <returns>the first list.</returns>
		java.util.List getFirstNodeList();


		/// <summary>
		/// Gets the second list.
		/// </summary>
		/// <returns>the second list.</returns>
		java.util.List getSecondNodeList();


		/// <summary>
		/// Determines whether the first list contains a node.
		/// </summary>
		/// <param name="tsn"></param>
		/// <returns>true if containsNodeInFirstList, otherwise false.</returns>
		bool containsNodeInFirstList(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Determines whether the second list contains a node.
		/// </summary>
		/// <param name="tsn"></param>
		/// <returns>true if containsNodeInSecondList, otherwise false.</returns>
		bool containsNodeInSecondList(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Determines whether the first list is empty.
		/// </summary>
		/// <returns>true if empty, otherwise false.</returns>
		bool isFirstListEmpty();


		/// <summary>
		/// Determines whether the second list is empty.
		/// </summary>
		/// <returns>true if empty, otherwise false.</returns>
		bool isSecondListEmpty();


		/// <summary>
		/// Adds a node to the first list.
		/// </summary>
		/// <param name="tsn"></param>
		void addNodeToFirstList(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Adds a node to the second list.
		/// </summary>
		/// <param name="tsn"></param>
		void addNodeToSecondList(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Inserts a node at the index in the first list.
		/// </summary>
		/// <param name="n"></param>
		/// <param name="tsn"></param>
		void addNodeToFirstList(int n, com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Inserts a node at the index in the second list.
		/// </summary>
		/// <param name="n"></param>
		/// <param name="tsn"></param>
		void addNodeToSecondList(int n, com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Removes a node from the first list.
		/// </summary>
		/// <param name="tsn"></param>
		void removeNodeFromFirstList(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Removes a node from the second list.
		/// </summary>
		/// <param name="tsn"></param>
		void removeNodeFromSecondList(com.soldetro.graph.TSNode tsn);

	} // TSHasTwoNodeListsConstraint

} // com.soldetro.service
