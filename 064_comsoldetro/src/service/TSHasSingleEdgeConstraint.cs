using com.soldetro.common;

namespace com.soldetro.service
{
	/// <summary>
	/// Interface for services that use a single edge.
	/// </summary>
	/// <seealso cref="TSHasSingleNodeConstraint"/>
	public interface TSHasSingleEdgeConstraint
	{

		/// <summary>
		/// Gets the edge.
		/// </summary>
		/// <returns>Returns the edge</returns>
		com.soldetro.graph.TSEdge getEdge();


		/// <summary>
		/// Sets the edge.
		/// </summary>
		/// <param name="tse"></param>
		void setEdge(com.soldetro.graph.TSEdge tse);

		//event callback methods

		/// <summary>
		/// Callback when edge has been removed.
		/// </summary>
		/// <param name="tse">the edge being removed.</param>
		void onEdgeRemoved(com.soldetro.graph.TSEdge tse);


		/// <summary>
		/// Callback when edge has been inserted.
		/// </summary>
		/// <param name="tse">the edge being inserted.</param>
		void onEdgeInserted(com.soldetro.graph.TSEdge tse);


		/// <summary>
		/// Callback when edge has been discarded.
		/// </summary>
		/// <param name="tse">the edge being discarded.</param>
		void onEdgeDiscarded(com.soldetro.graph.TSEdge tse);

	} // TSHasSingleEdgeConstraint

} // com.soldetro.service
