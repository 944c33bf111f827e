using System.Runtime.Serialization;

namespace com.soldetro.common
{
	/// <summary>
	/// The hash set of nodes, edges and other layout items that the layout steps test membership
	/// in: the library's ObjectHashSet, under the name the layout code gives it.
	/// </summary>
	[System.Serializable]
	public class NodeSet : ObjectHashSet
	{
		public NodeSet()
		{
		}

		public NodeSet(int initialCapacity) : base(initialCapacity)
		{
		}

		public NodeSet(int initialCapacity, float loadFactor) : base(initialCapacity, loadFactor)
		{
		}

		public NodeSet(java.util.Collection c) : base(c)
		{
		}

		protected NodeSet(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>Class-initialisation hook the converted callers call; nothing to initialise.</summary>
		public static void EnsureInitialized()
		{
		}
	}
}
