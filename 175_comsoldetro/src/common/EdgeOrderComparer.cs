/*
 * Orders BinaryNode items for a java.util.Comparator sort. Items are compared first by group, then
 * by ascending weight, center X, center Y, index and rank, taking the first key that differs. The
 * result is 0 only when every key ties.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[Implements(new string[] { "java.util.Comparator" })]
	[EnclosingMethod("com.soldetro.common.BinaryNode", (string)null, (string)null)]
	internal sealed class EdgeOrderComparer : object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EdgeOrderComparer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object first, object second)
		{
			BinaryNode left = (BinaryNode)first;
			BinaryNode right = (BinaryNode)second;
			// When the groups differ, the left item comes first only if its group is
			// Orientation.Vertical; otherwise it comes after.
			if (!object.ReferenceEquals(left.GetGroup(), right.GetGroup()))
			{
				if (object.ReferenceEquals(left.GetGroup(), Orientation.Vertical))
				{
					return -1;
				}
				return 1;
			}
			if (left.GetWeight() != right.GetWeight())
			{
				if (left.GetWeight() < right.GetWeight())
				{
					return -1;
				}
				return 1;
			}
			// From here on, both items are read as LinkedEdge for the position, index and rank
			// keys.
			if (((LinkedEdge)left).GetCenterX() != ((LinkedEdge)right).GetCenterX())
			{
				if (((LinkedEdge)left).GetCenterX() < ((LinkedEdge)right).GetCenterX())
				{
					return -1;
				}
				return 1;
			}
			if (((LinkedEdge)left).GetCenterY() != ((LinkedEdge)right).GetCenterY())
			{
				if (((LinkedEdge)left).GetCenterY() < ((LinkedEdge)right).GetCenterY())
				{
					return -1;
				}
				return 1;
			}
			if (((LinkedEdge)left).GetIndex() != ((LinkedEdge)right).GetIndex())
			{
				if (((LinkedEdge)left).GetIndex() < ((LinkedEdge)right).GetIndex())
				{
					return -1;
				}
				return 1;
			}
			if (((LinkedEdge)left).GetRank() != ((LinkedEdge)right).GetRank())
			{
				if (((LinkedEdge)left).GetRank() < ((LinkedEdge)right).GetRank())
				{
					return -1;
				}
				return 1;
			}
			return 0;
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object a)
		{
			return this.Equals(a);
		}
	}
}
