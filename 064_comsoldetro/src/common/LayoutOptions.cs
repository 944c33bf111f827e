/*
 * Extends GraphAttributeMap with layout settings kept as plain fields with getters and setters.
 * SetDefaults runs after the base constructor has built the per-element maps. It sets items to
 * null, level2 to 1, limit to 1073741823, enabled to true, and weight and scale to 1.
 */
using com.soldetro.graph;
using java.util;

using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	public class LayoutOptions : GraphAttributeMap
	{
		private List items;

		private int level2;

		private int limit;

		private bool enabled;

		private double scale;

		private double weight;

		public virtual List GetItems()
		{
			return this.items;
		}

		public virtual int GetLevel2()
		{
			return this.level2;
		}

		public virtual int GetLimit()
		{
			return this.limit;
		}

		public virtual bool IsEnabled()
		{
			return this.enabled;
		}

		public virtual double GetScale()
		{
			return this.scale;
		}

		public virtual double GetWeight()
		{
			return this.weight;
		}

		public virtual void SetScale(double val)
		{
			this.scale = (double)val;
		}

		public virtual void SetLimit(int val)
		{
			this.limit = val;
		}

		/// <summary>
		/// Stores the given list itself, so later changes to that list show through GetItems.
		/// </summary>
		public virtual void SetItems(List hits)
		{
			this.items = hits;
		}

		public virtual void SetWeight(double val)
		{
			this.weight = (double)val;
		}

		public virtual void SetLevel2(int val)
		{
			this.level2 = val;
		}

		public virtual void SetEnabled(bool val)
		{
			this.enabled = val;
		}

		private void SetDefaults()
		{
			this.items = null;
			this.level2 = 1;
			this.limit = 1073741823;
			this.enabled = true;
			this.weight = 1f;
			this.scale = 1f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutOptions(PrinoVan graph) : base(graph)
		{
			this.SetDefaults();
		}
	}
}
