/*
 * Carries the result of the smallest enclosing circle computation, a center point and a radius,
 * which SmallestCircleSolver fills through the internal setters.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.drawing.geometry;
using com.soldetro.common;

namespace com.soldetro.common
{
	public class CircleResult : GraphObjectBase
	{
		/// <summary>
		/// Returns null, with a radius of 0, when the solver was given no points.
		/// </summary>
		virtual public TSConstPoint GetCenter()
		{
			return center;
		}
		
		private TSConstPoint center;
		
		virtual public double GetRadius()
		{
			return radius;
		}
		
		private double radius;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CircleResult()
		{
			GC.KeepAlive(this);
		}
		
		internal virtual void SetCenter(TSConstPoint value)
		{
			center = value;
		}
		
		internal virtual void SetRadius(double value)
		{
			radius = (double) value;
		}
	}
}
