/*
 * Holds two objects and a double weight, all set once by the constructor. There are no setters, so
 * the references and the weight stay fixed after construction, though the referenced objects
 * themselves may change.
 */
using global::System;
using global::System.Collections;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::ikvm.@internal;
using global::ikvm.lang;
using global::java.lang;
using global::java.util;

namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class WeightedPair : global::java.lang.Object
	{
		private object first;

		private object second;

		private double weight;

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

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public WeightedPair(object first, object second, double weight)
		{
			this.first = first;
			this.second = second;
			this.weight = weight;
		}
	}
}
