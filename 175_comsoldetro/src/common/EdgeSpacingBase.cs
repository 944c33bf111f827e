/*
 * Base for orthogonal routing passes that need a per-edge spacing from graph settings. ResetCaches
 * takes the current input as settings and empties the margin and scale caches. GetEdgeSpacing then
 * fills those caches lazily with the largest margin or scale over every graph the edge traverses.
 * ResetCaches must run before GetEdgeSpacing, because the settings are only loaded there and
 * cached values would otherwise belong to an earlier input.
 */
namespace com.soldetro.common {

	using System;
	using com.soldetro.drawing;
	using com.soldetro.drawing.geometry;
	using com.soldetro.graph;
	using com.soldetro.service.layout;
	using com.soldetro.util;
	using java.util;

	public abstract class EdgeSpacingBase : OrthogonalConnectorRouter {
	
		protected internal const   double Tolerance = 0.01;
		
		private GraphValueSettings settings;

		/// <summary>
		/// Both caches are keyed by the edge object and hold a boxed double; marginCache serves
		/// useMargin true and scaleCache serves false.
		/// </summary>
		private java.util.Map marginCache;

		private java.util.Map scaleCache;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  EdgeSpacingBase() {
			marginCache = new TSHashMap();
			this.scaleCache = new TSHashMap();
			GC.KeepAlive(this);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual   void ResetCaches() {
			this.settings = (GraphValueSettings)((AlgorithmBase)this).GetInput();
			marginCache.clear();
			this.scaleCache.clear();
		}

		/// <summary>
		/// Returns true if the edge is more horizontal than vertical.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual   bool IsHorizontal(TSPEdge tspe) {
			// The comparison is strict, so equal deltas, including a zero-length edge, count as
			// not horizontal.
			return java.lang.Math.abs(tspe.getLocalSourceY() - tspe.getLocalTargetY()) < java.lang.Math.abs(tspe.getLocalSourceX() - tspe.getLocalTargetX());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual   double GetEdgeSpacing(TSDEdge tsde, bool useMargin) {
			java.util.Map cache;
			if (!useMargin) {
				cache = this.scaleCache;
			} else {
				cache = this.marginCache;
			}
			java.lang.Double cached = (java.lang.Double)cache.get(tsde);
			double spacing;
			// The maximum starts at negative infinity, so an edge with no traversed graphs has
			// negative infinity cached and returned.
			if (cached == null) {
				spacing = double.NegativeInfinity;
				java.util.List graphs = TSCommonGraphLayoutHelper.getTraversedGraphList(tsde);
				java.util.Iterator graphIterator = graphs.iterator();
				while (graphIterator.hasNext()) {
					TSDGraph graph = (TSDGraph)graphIterator.next();
					if (useMargin) {
						spacing = (double)java.lang.Math.max(spacing, this.settings.GetGraphMargin(graph));
					} else {
						spacing = (double)java.lang.Math.max(spacing, this.settings.GetGraphScale(graph));
					}
				}
				cache.put(tsde, new java.lang.Double(spacing));
			} else {
				spacing = (double)cached.doubleValue();
			}
			return spacing;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override   void ClearCaches() {
			if (marginCache != null) {
				marginCache.clear();
			}
			if (this.scaleCache != null) {
				this.scaleCache.clear();
			}
			base.ClearCaches();
		}
	}
}
