/*
 * Caches two integer values per TSDNode in separate hash maps, which subclasses or same-assembly
 * code fill through the protected map getters. A missing node reads as -1 from the primary map and
 * 0 from the secondary map, so callers cannot tell a stored -1 or 0 from an absent entry.
 * ReleaseResources clears and drops both maps before the base release.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing;
using com.soldetro.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class NodeValueCache : GraphObjectBase
	{
		private java.util.Map primaryValues;

		private java.util.Map secondaryValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public NodeValueCache() : this(16)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeValueCache(int i) : base()
		{
			primaryValues = new TSHashMap(i);
			// Secondary capacity is a fifth of the primary by integer division, e.g. 16 gives 3.
			secondaryValues = new TSHashMap(i / 5);
			GC.KeepAlive(this);
		}

		protected internal virtual java.util.Map GetPrimaryMap()
		{
			return primaryValues;
		}

		protected internal virtual java.util.Map GetSecondaryMap()
		{
			return secondaryValues;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetPrimaryValue(TSDNode tsdn)
		{
			object obj = primaryValues.get(tsdn);
			if (obj != null)
			{
				return ((java.lang.Integer)obj).intValue();
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetSecondaryValue(TSDNode tsdn)
		{
			object obj = secondaryValues.get(tsdn);
			if (obj != null)
			{
				return ((java.lang.Integer)obj).intValue();
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"java.lang.Throwable"
		})]
		protected internal override void ReleaseResources()
		{
			if (primaryValues != null)
			{
				primaryValues.clear();
				// After release the getters return null and the value lookups throw a
				// NullReferenceException.
				primaryValues = null;
			}
			if (secondaryValues != null)
			{
				secondaryValues.clear();
				secondaryValues = null;
			}
			base.ReleaseResources();
		}
	}
}
