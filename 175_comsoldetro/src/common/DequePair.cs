/*
 * Pairs two lists that each start with the same chain, and merges another pair into them.
 */
using java.lang;
using java.util;

namespace com.soldetro.common
{
	internal class DequePair : Object
	{
		internal EdgeList Forward;

		internal EdgeList Backward;

		internal DequePair(Chain chain)
		{
			Forward = new NodeList();
			Forward.add(chain);
			Backward = new NodeList();
			Backward.add(chain);
		}

		/// <summary>
		/// Example: forward [a] with other [b,c] becomes [a,b,c]; backward [a] with other [b,c]
		/// becomes [b,c,a], since c is prepended before b. The other pair is left empty.
		/// </summary>
		internal virtual void MergeFrom(DequePair other)
		{
			while (true)
			{
				if (((List)other.Forward).isEmpty())
				{
					break;
				}
				Forward.addLast(other.Forward.removeFirst());
			}
			while (true)
			{
				if (((List)other.Backward).isEmpty())
				{
					break;
				}
				Backward.addFirst(other.Backward.removeLast());
			}
		}
	}
}
