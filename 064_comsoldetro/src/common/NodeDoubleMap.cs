/*
 * Stores a double for each graph node, keeping it in a WeightedLevel object in a hash map keyed by
 * node, and returns a shared default for nodes that have no entry. Reading never adds an entry.
 * Only SetValue adds one, through GetOrCreate.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	[SourceFile((string)null)]
	public class NodeDoubleMap : NodeGroupIndex
	{
		private double defaultValue;

		private Map values;

		/// <summary>
		/// The argument becomes the map's initial capacity. The parameterless constructor uses 32.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeDoubleMap(int i)
		{
			defaultValue = 0.0;
			values = (Map)new TSHashMap(i);
		}

		public virtual double GetDefault()
		{
			return defaultValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetValue(TSNode tsn)
		{
			WeightedLevel level = (WeightedLevel)values.get((object)tsn);
			return (level == null) ? defaultValue : level.Weight;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual WeightedLevel GetOrCreate(TSNode tsn)
		{
			WeightedLevel level = (WeightedLevel)values.get((object)tsn);
			if (level == null)
			{
				level = new WeightedLevel();
				values.put((object)tsn, (object)level);
			}
			return level;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public NodeDoubleMap()
			: this(32)
		{
		}

		/// <summary>
		/// GetValue reads the default on every call, so changing it also changes the result for
		/// every node that still has no entry. For example, after SetDefault(2.5) an unset node
		/// reads 2.5.
		/// </summary>
		internal virtual void SetDefault(double i)
		{
			defaultValue = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetValue(TSNode tsn, double d)
		{
			GetOrCreate(tsn).Weight = d;
		}
	}
}
