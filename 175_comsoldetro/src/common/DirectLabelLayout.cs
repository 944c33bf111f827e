/*
 * Runs the inherited edge layout with one extra label placement step. Run registers the layout's
 * graph in the input registry and gives that graph the registry options as its data if it has
 * none. It then passes a LabelPlacer3 to Apply and finally places the labels still left unplaced.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.runtime;

using com.soldetro.common;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	public class DirectLabelLayout : global::com.soldetro.common.EdgeLabelLayout
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DirectLabelLayout()
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Run()
		{
			global::com.soldetro.common.GraphRegistry registry = (global::com.soldetro.common.GraphRegistry)this.GetInput();
			registry.AddGraph(this.GetGraph());
			if (registry.Options() != null && registry.GetData(registry.Graph()) == null)
			{
				registry.SetData(registry.Graph(), registry.Options());
			}
			// The registry is passed as both constructor arguments, so it serves as the layout
			// settings and as the label registry for this placer.
			global::com.soldetro.common.LabelPlacer3 labelPlacer = new global::com.soldetro.common.LabelPlacer3(registry, registry);
			this.Apply(global::com.soldetro.common.CollectionUtil.CreateSingletonList(labelPlacer));
			// Apply has already run the whole session by this point, so this works on what the
			// placer left unplaced.
			labelPlacer.PlaceUnplacedLabels();
		}
	}
}
