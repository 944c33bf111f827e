/*
 * Computes spacing around nodes from six numbers fixed at construction: a base, a factor and an
 * offset for each axis. Pair methods give twice the base plus the factor times the sum of two
 * sizes. Single-node methods give base plus factor times size plus offset. The no-argument and
 * Total methods give twice the offset alone.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	public class NodeSpacingModel : java.lang.Object
	{
		private double horizontalBase;

		private double horizontalFactor;

		private double horizontalOffset;

		private double verticalBase;

		private double verticalFactor;

		private double verticalOffset;

		public virtual double GetHorizontalSeparation()
		{
			return 2.0 * horizontalOffset;
		}

		/// <summary>
		/// Example: base 5, factor 0.5 and sizes 40 and 60 give 10 + 50 = 60.
		/// </summary>
		public virtual double GetHorizontalSeparation(double d1, double d2)
		{
			return 2.0 * horizontalBase + horizontalFactor * (d1 + d2);
		}

		/// <summary>
		/// Example: base 5, factor 0.5, offset 3 and width 40 give 5 + 20 + 3 = 28.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetNodeHorizontalSpace(TSDNode tSDNode)
		{
			return horizontalBase + horizontalFactor * tSDNode.getLocalWidth() + horizontalOffset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetNodePairHorizontalSpace(TSDNode tSDNode1, TSDNode tSDNode2)
		{
			return GetHorizontalSeparation(tSDNode1.getLocalWidth(), tSDNode2.getLocalWidth());
		}

		public virtual double GetVerticalSeparation()
		{
			return 2.0 * verticalOffset;
		}

		public virtual double GetVerticalSeparation(double d1, double d2)
		{
			return 2.0 * verticalBase + verticalFactor * (d1 + d2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetNodeVerticalSpace(TSDNode tSDNode)
		{
			return verticalBase + verticalFactor * tSDNode.getLocalHeight() + verticalOffset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetNodePairVerticalSpace(TSDNode tSDNode1, TSDNode tSDNode2)
		{
			return GetVerticalSeparation(tSDNode1.getLocalHeight(), tSDNode2.getLocalHeight());
		}

		/// <summary>
		/// Same as the no-argument form, so base and factor play no part.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetTotalHorizontalSeparation()
		{
			return GetHorizontalSeparation();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetTotalVerticalSeparation()
		{
			return GetVerticalSeparation();
		}

		public virtual double GetHorizontalBase()
		{
			return horizontalBase;
		}

		public virtual double GetVerticalBase()
		{
			return verticalBase;
		}

		public virtual double GetHorizontalFactor()
		{
			return horizontalFactor;
		}

		public virtual double GetVerticalFactor()
		{
			return verticalFactor;
		}

		public virtual double GetHorizontalOffset()
		{
			return horizontalOffset;
		}

		public virtual double GetVerticalOffset()
		{
			return verticalOffset;
		}

		/// <summary>
		/// Arguments go factors first, then bases, then offsets, each horizontal before vertical.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeSpacingModel(double d1, double d2, double d3, double d4, double d5, double d6)
		{
			horizontalFactor = d1;
			verticalFactor = d2;
			horizontalBase = d3;
			verticalBase = d4;
			horizontalOffset = d5;
			verticalOffset = d6;
		}
	}
}
