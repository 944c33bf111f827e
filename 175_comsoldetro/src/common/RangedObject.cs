/*
 * Abstract base holding start, end and extent, each 0.0 until set, with no check that start is at
 * most end. Subclasses name the graph object the range belongs to.
 */
using System;

namespace com.soldetro.common
{
	internal abstract class RangedObject : global::java.lang.Object
	{
		internal abstract global::com.soldetro.graph.PrinoVanObject GetGraphObject();
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal RangedObject() : base() {
		}
		
		internal virtual double GetStart() {
			return start;
		}
		
		internal virtual void SetStart(double d) {
			start = d;
		}
		
		internal virtual double GetEnd() {
			return end;
		}
		
		internal virtual void SetEnd(double d) {
			end = d;
		}
		
		internal virtual double GetExtent() {
			return extent;
		}
		
		internal virtual void SetExtent(double d) {
			extent = d;
		}
		
		private double start;
		
		private double end;
		
		private double extent;
	}
}
