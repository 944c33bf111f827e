/*
 * Lays out nodes with a spring engine, then replaces routed edges with straight ones. ApplyLayout
 * centres nodes, runs one engine step, drops edge connectors, straightens edges around the
 * obstacles, optionally re-places labels, and updates the graph bounds.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	public class StraightEdgeLayoutStep : OrthogonalConnectorRouter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StraightEdgeLayoutStep()
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ApplyLayout()
		{
			LayoutConstraintSettings settings = (LayoutConstraintSettings)GetInput();
			settings.SetCenterNodes(true);
			SpringLayoutEngine engine = new SpringLayoutEngine();
			// The caller's UseSeed flag is saved here and restored after the engine step, because
			// a converged layout forces seeding on; if seeding was off, node scale is also set to
			// 0.
			int useSeed = settings.UseSeed() ? 1 : 0;

			if (settings.Converged())
			{
				if (!settings.UseSeed())
				{
					settings.SetNodeScale(0.0);
				}

				settings.UseSeed(true);
			}

			engine.Initialize(settings);
			engine.RunStep();
			settings.UseSeed(useSeed != 0);
			com.soldetro.service.layout.TSCommonGraphLayoutHelper.discardEdgeConnectors(GetGraph(), GetObstacles());
			com.soldetro.service.layout.TSCommonGraphLayoutHelper.makeStraightEdges(GetGraph(), 5.0, GetObstacles(), false);

			if (settings.IsRetainLabels() && settings.Options() != null)
			{
				LabelCollector collector = new LabelCollector();
				LabelOptions options = settings.Options();
				// The label options' graph is swapped to this graph only for the collector run,
				// then put back.
				com.soldetro.drawing.TSDGraph previousGraph = options.Graph();
				options.SetGraph(GetGraph());
				collector.Initialize(options);
				collector.RunStep();
				options.SetGraph(previousGraph);
			}

			GetGraph().updateBounds();
		}
	}
}
