/*
 * Keeps one SpacingSettings per graph in a map keyed by graph, plus a separate list of items
 * stored as given.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	public class GraphSpacingMap : GraphObjectBase
	{
		private List items;

		private Map spacingByGraph;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GraphSpacingMap()
		{
			this.spacingByGraph = new TSHashMap();
			GC.KeepAlive(this);
		}

		public virtual void SetItems(List l)
		{
			items = l;
		}

		public virtual List GetItems()
		{
			return items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetSpacing(TSDGraph graph, SpacingSettings settings)
		{
			spacingByGraph.put(graph, settings);
		}

		/// <summary>
		/// Returns null for a graph never passed to SetSpacing; a second SetSpacing for the same
		/// graph replaces the first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SpacingSettings GetSpacing(TSDGraph graph)
		{
			return (SpacingSettings)spacingByGraph.get(graph);
		}
	}
}
