/*
 * Abstract layout element that keeps three lookup maps: from a RouteBundle to its primary or its
 * secondary LayoutSlot, and from a LayoutSlot to its RouteGroup. Subclasses fill the maps and the
 * three getters read them. The maps start empty in the constructor and are emptied by ClearMaps,
 * while CreateState returns a new RoutedPath on every call.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	[Implements(new string[]
	{
		"java.lang.Comparable"
	})]
	public abstract partial class LayoutModel : LayoutElement, java.lang.Comparable
	{
		protected internal RouteProfile Shape;

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal java.util.Map PrimaryByKey;

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal java.util.Map SecondaryByKey;

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal java.util.Map ByElement;

		public abstract void Apply(SpacingSolver p0);

		public abstract int CompareTo(object obj);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutModel()
		{
			this.Shape = null;
			this.PrimaryByKey = new TSHashMap();
			this.SecondaryByKey = new TSHashMap();
			this.ByElement = new TSHashMap();
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override RoutedPath CreateState()
		{
			return new RoutedPath();
		}

		// Lookups return null for a key with no entry, following the java.util.Map.get contract.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutSlot GetPrimary(RouteBundle segment)
		{
			return (LayoutSlot)this.PrimaryByKey.get(segment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutSlot GetSecondary(RouteBundle segment)
		{
			return (LayoutSlot)this.SecondaryByKey.get(segment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RouteGroup GetLinkFor(LayoutSlot group)
		{
			return (RouteGroup)this.ByElement.get(group);
		}

		// Empties the maps while keeping the same map objects, so later lookups return null until
		// entries are added again.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal virtual void ClearMaps()
		{
			if (this.PrimaryByKey != null)
			{
				this.PrimaryByKey.clear();
			}
			if (this.SecondaryByKey != null)
			{
				this.SecondaryByKey.clear();
			}
			if (this.ByElement != null)
			{
				this.ByElement.clear();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override void finalize()
		{
			base.finalize();
		}
	}
}
