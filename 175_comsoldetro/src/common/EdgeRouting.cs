/*
 * Holds the routing choice for one drawing edge: the edge itself, lists of its incoming and
 * outgoing edges, and a mode where ModeDirect is 0 and ModeBent is 1. All state is plain fields
 * behind accessors, and GetDirectFlag turns the mode into a 0 or 1 int.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using java.util;

namespace com.soldetro.common
{
	public class EdgeRouting : java.lang.Object
	{
		private EdgeList inEdges;

		private EdgeList outEdges;

		private TSDEdge edge;

		/// <summary>
		/// Not validated: SetMode stores any int, so values other than the two constants can occur.
		/// </summary>
		private int mode;

		public const int ModeDirect = 0;

		public const int ModeBent = 1;

		public virtual int GetMode()
		{
			return mode;
		}

		public virtual List GetInEdges()
		{
			return inEdges;
		}

		public virtual List GetOutEdges()
		{
			return outEdges;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeRouting()
		{
		}

		public virtual int GetDirectFlag()
		{
			int directFlag = 0;
			// The flag is 1 only for direct routing; ModeBent and any other value give 0.
			if (mode == ModeDirect)
			{
				directFlag = 1;
			}
			return directFlag;
		}

		public virtual void SetMode(int i)
		{
			mode = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetInEdges(List l)
		{
			// An EdgeList is stored as given, so the caller and this object share one instance;
			// any other list is handed to a new NodeList.
			if (l is EdgeList)
			{
				inEdges = (EdgeList)l;
			}
			else
			{
				inEdges = new NodeList((java.util.Collection)l);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetOutEdges(List l)
		{
			if (l is EdgeList)
			{
				outEdges = (EdgeList)l;
			}
			else
			{
				outEdges = new NodeList((java.util.Collection)l);
			}
		}

		public virtual TSDEdge GetEdge()
		{
			return edge;
		}

		public virtual void SetEdge(TSDEdge value)
		{
			edge = value;
		}
	}
}
