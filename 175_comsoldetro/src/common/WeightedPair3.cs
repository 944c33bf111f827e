/*
 * Holds two arbitrary objects and a double weight, all set once in the constructor and only read
 * afterwards through getters; RoutingConstraint extends it.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.common
{
	[SourceFile]
	public class WeightedPair3 : java.lang.Object
	{
		/// <summary>
		/// Typed as object, so callers must cast what GetFirst and GetSecond return.
		/// </summary>
		private object first;

		private object second;

		private double weight;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WeightedPair3(object obj1, object obj2, double d1)
		{
			this.first = obj1;
			this.second = obj2;
			this.weight = d1;
		}
		

		public virtual object GetFirst()
		{
			return this.first;
		}
		

		public virtual object GetSecond()
		{
			return this.second;
		}
		

		public virtual double GetWeight()
		{
			return this.weight;
		}
	}
}
