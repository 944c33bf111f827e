using com.soldetro.common;

namespace com.soldetro.service
{
	/// <summary>
	/// Interface for services that use a single node.
	/// </summary>
	public interface TSHasSingleNodeConstraint
	{

		/// <summary>
		/// Callback when node has been discarded.
		/// </summary>
		/// <param name="tsn">the node being discarded.</param>
		void onNodeDiscarded(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Callback when node has been added.
		/// </summary>
		/// <param name="tsn">the node being added.</param>
		void onNodeInserted(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Callback when node has been removed.
		/// </summary>
		/// <param name="tsn">the node being removed.</param>
		void onNodeRemoved(com.soldetro.graph.TSNode tsn);


		/// <summary>
		/// Gets the node.
		/// </summary>
		/// <returns>the node.</returns>
		com.soldetro.graph.TSNode getNode();


		/// <summary>
		/// Sets the node.
		/// </summary>
		/// <param name="tsn"></param>
		void setNode(com.soldetro.graph.TSNode tsn);

	} // TSHasSingleNodeConstraint

} // com.soldetro.service
