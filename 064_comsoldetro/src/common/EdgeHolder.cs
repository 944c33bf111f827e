using System;

using com.soldetro.graph;

namespace com.soldetro.common
{
	/// <summary>
	/// Holds a reference to an edge.
	/// </summary>
	internal class EdgeHolder : java.lang.Object
	{
		/// <summary>
		/// Null until a caller assigns an edge; the holder itself never sets it.
		/// </summary>
		internal TSEdge Edge;

		internal EdgeHolder()
		{
		}
	}

}
