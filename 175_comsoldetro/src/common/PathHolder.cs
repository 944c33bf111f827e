/*
 * Holds an ordered list that SmallestCircleSolver reads as its input points, so the list must
 * contain TSConstPoint values.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.common;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class PathHolder : GraphObjectBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PathHolder()
		{
			// An empty starting list leads the solver to produce a result with no center.
			path = new NodeList();
			GC.KeepAlive(this);
		}
		
		public virtual java.util.List GetPath()
		{
			return path;
		}
		
		public virtual void SetPath(java.util.List value)
		{
			path = value;
		}
		
		private java.util.List path;
	}
}
