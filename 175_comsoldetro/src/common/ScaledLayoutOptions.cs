/*
 * Layout settings that hold a single padding value, 1.0 unless set, read and written through the
 * Padding overrides.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	public class ScaledLayoutOptions : LayoutSettings2
	{
		private double padding;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScaledLayoutOptions()
		{
			padding = 1.0;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScaledLayoutOptions(com.soldetro.drawing.TSDGraph graph, com.soldetro.service.TSConstraintManager constraintManager) : base(graph, constraintManager)
		{
			padding = 1.0;
			GC.KeepAlive(this);
		}

		public override double Padding()
		{
			return padding;
		}

		public override void Padding(double value)
		{
			padding = value;
		}

		/// <summary>
		/// Stores the quotient, so (3, 4) gives 0.75; a zero denominator yields infinity or NaN
		/// rather than an exception.
		/// </summary>
		public virtual void SetScaleRatio(double numerator, double denominator)
		{
			padding = numerator / denominator;
		}
	}
}
