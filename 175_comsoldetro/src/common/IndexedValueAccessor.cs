/*
 * Supplies IWeightProvider values for Integer keys by indexing two int arrays passed in with the
 * owning CompactionLayout. GetWeight reads PrimaryValues and GetPenalty reads SecondaryValues.
 * Both arrays are held by reference, so later changes to them show through here.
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
	[global::IKVM.Attributes.InnerClass(null, 0)]
	[global::IKVM.Attributes.EnclosingMethod("com.soldetro.common.ca", "a", "([I[I[D)D")]
	[global::IKVM.Attributes.SourceFile(null)]
	[global::IKVM.Attributes.Implements(new string[] { "com.soldetro.common.aaj" })]
	internal class IndexedValueAccessor : global::java.lang.Object, IWeightProvider
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal int[] PrimaryValues;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal int[] SecondaryValues;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal CompactionLayout Owner;

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal IndexedValueAccessor(CompactionLayout owner, int[] primaryValues, int[] secondaryValues)
		{
			this.Owner = owner;
			this.PrimaryValues = primaryValues;
			this.SecondaryValues = secondaryValues;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetWeight(object index)
		{
			// Adds 0.1 to the stored entry, so an entry of 0 gives 0.1 and 4 gives 4.1. A key
			// outside the array range throws, and a key that is not an Integer fails the cast.
			return (double)(this.PrimaryValues[((global::java.lang.Integer)index).intValue()] + 0.1);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetPenalty(object index)
		{
			// The penalty is the stored entry unchanged, widened to double.
			return (double)this.SecondaryValues[((global::java.lang.Integer)index).intValue()];
		}
	}
}
