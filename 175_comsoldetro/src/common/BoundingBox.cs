/*
 * Holds four independent double coordinates: left, right, top and bottom. Each starts at 0.0 and
 * has its own setter and getter. Nothing checks how the values relate to each other, so callers
 * must keep left and right, and top and bottom, in whatever order they rely on.
 */
using System;

namespace com.soldetro.common
{
	public class BoundingBox : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public BoundingBox() : base() {
		}
		
		internal virtual void SetLeft(double d) {
			left = d;
		}
		
		internal virtual void SetRight(double d) {
			right = d;
		}
		
		internal virtual void SetTop(double d) {
			top = d;
		}
		
		internal virtual void SetBottom(double d) {
			bottom = d;
		}
		
		internal virtual double GetLeft() {
			return left;
		}
		
		internal virtual double GetRight() {
			return right;
		}
		
		public virtual double GetTop() {
			return top;
		}
		
		internal virtual double GetBottom() {
			return bottom;
		}
		
		private double top;
		
		private double left;
		
		private double right;
		
		private double bottom;
	}
}
