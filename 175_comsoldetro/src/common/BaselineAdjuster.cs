/*
 * Solves the inherited difference constraints, then shifts every variable after the first so its
 * value is measured from the first variable's value.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.drawing;
using com.soldetro.graph;
using java.lang;

namespace com.soldetro.common
{
	[SourceFile]
	public class BaselineAdjuster : DifferenceConstraintSolver
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaselineAdjuster()
		{
			GC.KeepAlive(this);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Solve()
		{
			base.Solve();
			// Read once before the loop, so a solution of [3,5,7] becomes [3,2,4].
			double d1 = this.Solution[0];
			for (int i = 1; i < this.VariableCount; i = i + 1)
			{
				double[] arrayOfDouble = this.Solution;
				int j = i;
				arrayOfDouble[j] = arrayOfDouble[j] - d1;
			}
		}
		
	}
}
