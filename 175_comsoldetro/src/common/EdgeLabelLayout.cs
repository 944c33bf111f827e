/*
 * Builds a layout session from the input settings, registers a fixed pipeline of operations on it
 * and runs it. Run checks that an input and a graph are set, then calls Apply. Apply creates the
 * session through CreateState and registers DefaultOperation2, then any caller options, then the
 * AddOperations steps, and AddScale when padding is non-zero. It then runs the session and updates
 * the graph bounds. ApplyLabeling is a separate entry point: it adds two label placement rounds
 * and an overlap removal step to a session the caller supplies.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.runtime;

using com.soldetro.common;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	public class EdgeLabelLayout : global::com.soldetro.common.OrthogonalConnectorRouter
	{
		/// <summary>
		/// Set true by the constructor. Every NormalizationStep this class creates takes it into
		/// its flag; AddOperations and ApplyLabeling also require a layout mode of 1.
		/// </summary>
		protected internal bool UseCompression;

		public const double UnitScale = 1.0;

		/// <summary>
		/// DefaultSpacing, MaxDistance and Ratio are the values handed to Smoothing,
		/// BundleSmoothing and SimplifyUTurnsAction in AddOperations.
		/// </summary>
		public const double DefaultSpacing = 10.0;

		public const double DefaultMargin = 50.0;

		public const double DefaultPadding = 50.0;

		public const double MaxDistance = 150.0;

		public const double HundredValue = 100.0;

		public const double Tolerance = 0.001;

		public const double Step = 1.0;

		public const double Ratio = 0.02;

		public const double HalfRatio = 0.5;

		/// <summary>
		/// Creates and builds a session for the settings input. The node set is sized to the
		/// combined count of the settings' extra items and the given items, with a null collection
		/// counting as zero. Extra items are added first. The session fields are assigned from the
		/// arguments and from the settings' fixed-width and packed flags, and parent is used only
		/// by Build.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual global::com.soldetro.common.LayoutSession CreateState(global::com.soldetro.common.EdgeEndpointClipper clipper, global::com.soldetro.common.EdgeSpacingCalculator spacingCalculator, global::java.util.Collection items, global::java.util.List pending, global::java.util.Collection sources, bool flag, bool active, global::com.soldetro.common.LayoutSession parent)
		{
			global::com.soldetro.common.LayoutSettings4 settings = this.GetGraph2();
			global::com.soldetro.common.LayoutSession session = new global::com.soldetro.common.LayoutSession(settings, flag);
			global::java.util.List extraItems = settings.GetExtraItems();
			int count = (extraItems == null) ? 0 : extraItems.size();
			count += ((items == null) ? 0 : items.size());
			global::com.soldetro.common.NodeSet nodeSet = new global::com.soldetro.common.NodeSet(count);
			if (extraItems != null)
			{
				nodeSet.addAll(extraItems);
			}
			if (items != null)
			{
				nodeSet.addAll(items);
			}
			session.AddCollectedItems(nodeSet);
			session.pendingList = pending;
			session.connectorRegistry = clipper;
			session.isActive = active;
			session.sourceCollection = sources;
			session.isEnabled = this.GetGraph2().IsFixedWidth();
			session.isDirty = this.GetGraph2().IsPacked();
			session.resultList = this.GetGraph2().GetRoutedGraphs();
			// The layout's own graph, then every graph in graphsToRoute, goes through the same
			// exclude-then-include pair on the session.
			session.ExcludeGraph(this.GetGraph());
			session.IncludeGraph(this.GetGraph());
			global::java.util.Iterator iterator = this.GetGraph2().graphsToRoute.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDGraph tsdgraph = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				session.ExcludeGraph(tsdgraph);
				session.IncludeGraph(tsdgraph);
			}
			// Build comes last, after every field and graph above has been set on the session.
			session.Build(this.GetGraph2(), spacingCalculator, parent);
			return session;
		}

		/// <summary>
		/// Registers an AspectRatioAction with the given value and 1.0, then a NormalizationStep in
		/// mode 0 whose flag is UseCompression alone. Apply calls it only for non-zero padding,
		/// after the AddOperations steps are registered.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void AddScale(global::com.soldetro.common.LayoutSession session, double d)
		{
			session.Accept(new global::com.soldetro.common.AspectRatioAction(d, 1.0));
			global::com.soldetro.common.NormalizationStep normalization = new global::com.soldetro.common.NormalizationStep(this.UseCompression);
			normalization.SetMode(0);
			session.Accept(normalization);
		}

		/// <summary>
		/// Registers the main operation pipeline in a fixed order. portsLast moves the single
		/// PortLayoutOperation from the start to just before the final normalization, so exactly
		/// one of the two port branches runs. smooth adds the Smoothing step and is passed inverted
		/// to SimplifyUTurnsAction. It is also one of the three conditions for the final
		/// NormalizationStep flag. Apply passes smooth true and portsLast false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void AddOperations(global::com.soldetro.common.LayoutSession session, bool smooth, bool portsLast)
		{
			global::com.soldetro.common.LayoutSettings4 settings = this.GetGraph2();
			if (!portsLast)
			{
				session.Accept(new global::com.soldetro.common.PortLayoutOperation(session.connectorRegistry, portsLast));
			}
			session.Accept(new global::com.soldetro.common.ConstraintGraphTask(settings.GetSourceLayers(), settings.GetTargetLayers()));
			session.Accept(new global::com.soldetro.common.CenterAlignment(settings.GetLayerList()));
			session.Accept(new global::com.soldetro.common.NodeLocker(settings));
			session.Accept(new global::com.soldetro.common.KeepNodeSizeAction(100.0, true, true));
			this.AddCompressionOperations(settings, session);
			session.Accept(new global::com.soldetro.common.SimplifyUTurnsAction(EdgeLabelLayout.Ratio, !smooth));
			if (smooth)
			{
				session.Accept(new global::com.soldetro.common.Smoothing(DefaultSpacing, 0.001, 50.0, settings.GetLayoutMode()));
			}
			session.Accept(new global::com.soldetro.common.BundleSmoothing(false, new global::com.soldetro.common.EdgeSpacingCalculator(this.GetGraph2()), EdgeLabelLayout.MaxDistance));
			if (portsLast)
			{
				session.Accept(new global::com.soldetro.common.PortLayoutOperation(session.connectorRegistry, portsLast));
			}
			// The flag is true only when smooth, UseCompression and a layout mode of 1 all hold;
			// the mode is set to the settings' pass count.
			global::com.soldetro.common.NormalizationStep normalization = new global::com.soldetro.common.NormalizationStep(smooth && this.UseCompression && settings.GetLayoutMode() == 1);
			normalization.SetMode(this.GetGraph2().PassCount());
			session.Accept(normalization);
		}

		/// <summary>
		/// Sets the session labels "Compression" and then "Keep position". For the reversed
		/// setting, and again for the balanced one, it adds either a Compression step followed by a
		/// KeepPositionAction with 0.001 as first argument, or a lone KeepPositionAction with 1.0.
		/// The reversed branch uses the flag pair true, false and the balanced branch false, true.
		/// ApplyLabeling passes a GraphRegistry here as the settings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddCompressionOperations(global::com.soldetro.common.LayoutSettings4 settings, global::com.soldetro.common.LayoutSession session)
		{
			session.SetLabel("Compression");
			session.SetLabel("Keep position");
			if (settings.IsReversed())
			{
				session.Accept(new global::com.soldetro.common.Compression(1.0, true, false, settings.IsSnapped()));
				session.Accept(new global::com.soldetro.common.KeepPositionAction(0.001, null, true, false, false));
			}
			else
			{
				session.Accept(new global::com.soldetro.common.KeepPositionAction(1.0, null, true, false, false));
			}
			if (settings.IsBalanced())
			{
				session.Accept(new global::com.soldetro.common.Compression(1.0, false, true, settings.IsSnapped()));
				session.Accept(new global::com.soldetro.common.KeepPositionAction(0.001, null, false, true, false));
				// Returning here keeps the 1.0 KeepPositionAction below from also being added when
				// the settings are balanced.
				return;
			}
			session.Accept(new global::com.soldetro.common.KeepPositionAction(1.0, null, false, true, false));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Apply(global::java.util.List l)
		{
			// A new clipper is built from a fresh layout state on every call and becomes the
			// session's connector registry.
			global::com.soldetro.common.EdgeEndpointClipper clipper = new global::com.soldetro.common.EdgeEndpointClipper(this.GetGraph2().CreateLayoutState());
			// The session starts with no items, no pending entries, null sources and no parent;
			// flag is false and active is true.
			global::com.soldetro.common.LayoutSession session = this.CreateState(clipper, new global::com.soldetro.common.EdgeSpacingCalculator(this.GetGraph2()), global::java.util.Collections.EMPTY_SET, global::java.util.Collections.EMPTY_LIST, null, false, true, null);
			session.Accept(new global::com.soldetro.common.DefaultOperation2(this.GetGraph2(), null, null, false));
			global::java.util.Iterator iterator = l.iterator();
			while (iterator.hasNext())
			{
				// Each element of l must be an ILayoutOption. The options are registered in list
				// order, after DefaultOperation2 and before the AddOperations pipeline.
				global::com.soldetro.common.ILayoutOption option = (global::com.soldetro.common.ILayoutOption)iterator.next();
				session.Accept(option);
			}
			this.AddOperations(session, true, false);
			// A padding of zero skips AddScale entirely, so no aspect ratio or extra normalization
			// step is registered.
			double d = (double)this.GetGraph2().Padding();
			if (d != 0.0)
			{
				this.AddScale(session, d);
			}
			// The session runs only after every operation is registered, and the graph's bounds
			// are recomputed afterwards.
			session.Run();
			this.GetGraph2().Graph().updateBounds();
		}

		/// <summary>
		/// Casts the input to LayoutSettings4; a non-null input of another type makes the cast
		/// throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.common.LayoutSettings4 GetGraph2()
		{
			return (global::com.soldetro.common.LayoutSettings4)this.GetInput();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CheckReady()
		{
			return (this.GetInput() == null || this.GetGraph() == null) ? -1 : 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeLabelLayout()
		{
			this.UseCompression = true;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Does nothing when CheckReady fails; otherwise applies the layout with no extra options.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Run()
		{
			if (this.CheckReady() >= 0)
			{
				this.Apply(global::java.util.Collections.EMPTY_LIST);
			}
		}

		/// <summary>
		/// Adds two rounds of label placement to a session without running it. Round one places
		/// labels with the registry's finished flag set. Round two has the flag cleared and follows
		/// the removal of the constraints tagged "Labeling". Each round gets its own
		/// NormalizationStep. Overlap removal then works on the first placer's external and
		/// internal labels, and that first placer is the one returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual global::com.soldetro.common.LabelPlacer3 ApplyLabeling(global::com.soldetro.common.LayoutSession session, global::com.soldetro.common.GraphRegistry registry)
		{
			this.AddCompressionOperations(registry, session);
			registry.SetFinished(true);
			// InitializeStatics is called before each LabelPlacer3 is constructed, here and again
			// for the second round.
			global::com.soldetro.common.LabelPlacer3.InitializeStatics();
			global::com.soldetro.common.LabelPlacer3 labelPlacer = new global::com.soldetro.common.LabelPlacer3(this.GetGraph2(), registry);
			session.Accept(labelPlacer);
			global::com.soldetro.common.NormalizationStep normalization = new global::com.soldetro.common.NormalizationStep(this.UseCompression && this.GetGraph2().GetLayoutMode() == 1);
			normalization.SetMode(this.GetGraph2().PassCount());
			session.Accept(normalization);
			// These clears act on the constraint graph immediately, while ApplyLabeling runs,
			// rather than as a registered step.
			session.GetConstraintGraph().ClearEqualities("Labeling");
			session.GetConstraintGraph().ClearInequalities("Labeling");
			session.GetConstraintGraph().ClearBounds("Labeling");
			registry.SetFinished(false);
			global::com.soldetro.common.LabelPlacer3.InitializeStatics();
			global::com.soldetro.common.LabelPlacer3 secondPlacer = new global::com.soldetro.common.LabelPlacer3(this.GetGraph2(), registry);
			session.Accept(secondPlacer);
			global::com.soldetro.common.NormalizationStep secondNormalization = new global::com.soldetro.common.NormalizationStep(this.UseCompression && this.GetGraph2().GetLayoutMode() == 1);
			secondNormalization.SetMode(this.GetGraph2().PassCount());
			session.Accept(secondNormalization);
			global::com.soldetro.common.LabelOverlapRemoval overlapRemoval = new global::com.soldetro.common.LabelOverlapRemoval(this.GetGraph2(), registry, labelPlacer.GetExternalLabels(), labelPlacer.GetInternalLabels());
			session.Accept(overlapRemoval);
			// Every label that overlap removal reports as excluded is added to the first placer's
			// unplaced labels.
			global::java.util.Iterator iterator = overlapRemoval.GetExcludedLabels().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSLabel label = (global::com.soldetro.drawing.TSLabel)iterator.next();
				labelPlacer.AddUnplacedLabel(label);
			}
			return labelPlacer;
		}
	}
}
