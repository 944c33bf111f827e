using System;
using com.soldetro.common;

namespace com.soldetro.graph
{
	/// <summary>
	/// Common contract for nodes, edges and other objects owned by a graph.
	/// </summary>
	public interface TSAbstractGraphObject
	{
		/// <summary>
		/// Deletes all topological information for this object.
		/// </summary>
		void emptyTopology();

		/// <summary>
		/// Gets the unique ID of this object.
		/// </summary>
		/// <returns>the unique ID of this object.</returns>
		long getID();

		/// <summary>
		/// Determines whether an owner object exists for this graph object.
		/// </summary>
		/// <returns>true if an owner object exists; otherwise, false.</returns>
		/// <seealso cref="getOwner()"/>
		bool isOwned();

		/// <summary>
		/// Gets the owner graph of the object.
		/// </summary>
		/// <returns>the owner graph of the object.</returns>
		PrinoVan getOwnerGraph();

		/// <summary>
		/// Gets the transform graph of the object.
		/// </summary>
		/// <returns>the transform graph of the object.</returns>
		PrinoVan getTransformGraph();

		/// <summary>
		/// Gets the owner of this object.
		/// </summary>
		/// <returns>the owner of this object.</returns>
		PrinoVanObject getOwner();

		/// <summary>
		/// Gets the owner graph manager.
		/// </summary>
		/// <returns> the owner graph manager. </returns>
		PrinoVanManager getOwnerGraphManager();

		/// <summary>
		/// Gets the name of this graph object.
		/// </summary>
		/// <returns>the name of this graph object.</returns>
		object getName();

		/// <summary>
		/// Gets the tag of this object.
		/// </summary>
		/// <returns>the tag of this object.</returns>
		[ObsoleteAttribute]
		object getTag();

		/// <summary>
		/// Sets a name to identify and access this graph object.
		/// </summary>
		/// <param name="obj">the name of this object.</param>
		void setName(object obj);

		/// <summary>
		/// Assigns the given tag to this object.
		/// </summary>
		/// <param name="obj">the given tag.</param>
		[ObsoleteAttribute]
		void setTag(object obj);

		/// <summary>
		/// Gets the text associated with this object.
		/// </summary>
		/// <returns>the text value.</returns>
		string getText();

		/// <summary>
		/// Gets the user object.
		/// </summary>
		/// <returns>the user object.</returns>
		object getUserObject();

		/// <summary>
		/// Sets the user object.
		/// </summary>
		/// <param name="obj"></param>
		void setUserObject(object obj);

		/// <summary>
		/// Determines whether this object is visible in the view.
		/// </summary>
		/// <returns>true if this object is visible in the view; otherwise, false.</returns>
		bool isVisible();

		/// <summary>
		/// Sets whether this object should be visible in the view.
		/// </summary>
		/// <param name="b">true if this object should be visible in the view; otherwise, false.</param>
		void setVisible(bool b);
	} // TSAbstractGraphObject

} // com.soldetro.graph
