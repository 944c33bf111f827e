using System.Runtime.Serialization;

namespace com.soldetro.common
{
	/// <summary>
	/// The linked list of nodes, edges and other layout items that the layout steps build and pass
	/// on: the library's ObjectLinkedList (a java.util.LinkedList that is also an IDeque), under
	/// the name the layout code gives it.
	/// </summary>
	[System.Serializable]
	public class NodeList : ObjectLinkedList, EdgeList
	{
		public NodeList()
		{
		}

		public NodeList(java.util.Collection c) : base(c)
		{
		}

		protected NodeList(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// A list used as a double-ended queue (first/last access); the library's IDeque under the
	/// name the layout code gives it.
	/// </summary>
	public interface EdgeList : IDeque
	{
	}
}
