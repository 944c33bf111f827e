/*
 * Keeps a collection of items, an enabled flag and an IWeightProvider target behind plain getters
 * and setters. A new instance has no collection, is disabled and has no target, so GetItems and
 * GetTarget return null until they are set.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class ItemGroup : GraphObjectBase
	{
		private java.util.Collection items;

		private bool enabled;

		private IWeightProvider target;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemGroup()
			: base()
		{
			items = null;
			enabled = false;
			target = null;
		}

		public virtual java.util.Collection GetItems()
		{
			return items;
		}

		public virtual bool IsEnabled()
		{
			return enabled;
		}

		public virtual IWeightProvider GetTarget()
		{
			return target;
		}

		public virtual void SetItems(java.util.Collection collection)
		{
			items = collection;
		}

		public virtual void SetEnabled(bool index)
		{
			enabled = index;
		}

		public virtual void SetTarget(IWeightProvider provider)
		{
			target = provider;
		}
	}
}
