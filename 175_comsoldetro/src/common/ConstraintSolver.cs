/*
 * Positions the segments of one AxisGroup along its cross axis by turning constraints into a
 * SpacingModel and solving it with FeasibleStartSolver. The constructor sizes the model, anchors
 * locked segments, ties unanchored ones to their representative and gathers same-orientation
 * constraints from the compactor. AddSpacingConstraints and AddConstraints may add more before
 * Solve. BoundedSpanEdge rules pass through a ConstraintSet that merges repeats by keeping the
 * larger limit and tolerance, while other rules go straight into the model. Solve feeds the merged
 * set to the model, runs the solver once, writes results back to unlocked segments and then drops
 * its state.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using java.util;

namespace com.soldetro.common
{
	public class ConstraintSolver : java.lang.Object
	{
		private AxisGroup axisGroup;

		private SpacingModel spacingModel;

		private Orientation orientation;

		private PageCompactor compactor;

		private ConstraintSet constraints;

		private double minSpacing;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddSegmentConstraint(EditableSegment segment)
		{
			// A locked segment is anchored at its current cross coordinate and gets no
			// representative equality.
			if (compactor.IsLocked(segment))
			{
				spacingModel.AddAnchorTerm(segment, segment.GetCrossCoord());
				return;
			}
			// Only unanchored segments are tied to their representative; any other segment gets no
			// term here.
			if (!compactor.IsUnanchored(segment))
			{
				return;
			}
			EditableSegment representative = compactor.GetRepresentative(segment);
			if (representative != null && segment != representative)
			{
				// The equality keeps the current offset: a representative at 10 and a segment at
				// 14 give an offset of 4, so both move together.
				spacingModel.AddEquality(representative, segment, segment.GetCrossCoord() - representative.GetCrossCoord());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CollectGroupConstraints(ConstraintSet set)
		{
			Iterator iterator = set.Iterate();
			while (iterator.hasNext())
			{
				BoundedSpanEdge constraint = (BoundedSpanEdge)iterator.next();
				// Only group constraints on this solver's axis are kept, and repeats merge into
				// the set by maximum.
				if (((EndpointPair3)constraint).GetOrientation() == orientation)
				{
					constraints.AddOrMerge(constraint);
				}
			}
		}

		/// <summary>
		/// Endpoint pairs count only when the compactor does not report their segments as
		/// separated. Context rules count only when their context segment is not locked. Any other
		/// rule always counts. The EndpointPair3 test runs first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsApplicable(OrientationRule rule)
		{
			EndpointPair3 pair;
			EditableSegment source;
			EditableSegment target;
			bool applicable;
			if (rule is EndpointPair3)
			{
				pair = (EndpointPair3)rule;
				source = pair.GetSource();
				target = pair.GetTarget();
				applicable = !compactor.IsSeparated(source, target);
			}
			else if (rule is ContextRule)
			{
				ContextRule contextRule = (ContextRule)rule;
				source = contextRule.GetContext();
				applicable = !compactor.IsLocked(source);
			}
			else
			{
				applicable = true;
			}
			return applicable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyValues(EdgeValueLookup values)
		{
			Iterator iterator = axisGroup.GetNodes().iterator();
			while (iterator.hasNext())
			{
				EditableSegment segment = (EditableSegment)iterator.next();
				// Locked segments keep their coordinate; other segments are written only when the
				// solved value differs.
				if (!compactor.IsLocked(segment) && segment.GetCrossCoord() != values.GetValue(segment))
				{
					segment.SetCrossCoord(values.GetValue(segment));
				}
			}
			iterator = axisGroup.GetAxisNodes().iterator();
			while (iterator.hasNext())
			{
				EditableSegment segment = (EditableSegment)iterator.next();
				if (!compactor.IsLocked(segment) && segment.GetCrossCoord() != values.GetValue(segment))
				{
					segment.SetCrossCoord(values.GetValue(segment));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddSegmentConstraints()
		{
			Iterator iterator = axisGroup.GetNodes().iterator();
			while (iterator.hasNext())
			{
				EditableSegment segment = (EditableSegment)iterator.next();
				AddSegmentConstraint(segment);
			}
			iterator = axisGroup.GetAxisNodes().iterator();
			while (iterator.hasNext())
			{
				EditableSegment segment = (EditableSegment)iterator.next();
				AddSegmentConstraint(segment);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectCompactorConstraints()
		{
			List list = compactor.GetNodeList();
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				OrientationRule rule = (OrientationRule)iterator.next();
				if (rule.GetOrientation() == orientation && IsApplicable(rule))
				{
					// BoundedSpanEdge rules go through the merging set and reach the model only in
					// Solve; any other rule is applied to the spacing model immediately.
					if (rule is BoundedSpanEdge)
					{
						constraints.AddOrMerge((BoundedSpanEdge)rule);
					}
					else
					{
						rule.Accepts(spacingModel, orientation);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetInitialPositions()
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			Iterator iterator = axisGroup.GetNodes().iterator();
			while (iterator.hasNext())
			{
				EditableSegment segment = (EditableSegment)iterator.next();
				spacingModel.SetPosition(segment, segment.GetCrossCoord());
			}
			iterator = axisGroup.GetAxisNodes().iterator();
			while (iterator.hasNext())
			{
				EditableSegment segment = (EditableSegment)iterator.next();
				spacingModel.SetPosition(segment, segment.GetCrossCoord());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstraintSolver(AxisGroup group, double spacing, double gap, PageCompactor pageCompactor)
		{
			minSpacing = spacing;
			compactor = pageCompactor;
			axisGroup = group;
			orientation = axisGroup.GetAxis();
			// keepMaximum is true, so a repeated pair keeps the larger limit and tolerance; the
			// capacity follows the compactor's constraint count.
			constraints = new ConstraintSet(true, compactor.GetConstraints().Count());
			SpacingModel.InitializeClass3();
			// One model slot per segment in both node collections, which are the same segments
			// that SetInitialPositions and ApplyValues visit.
			spacingModel = new SpacingModel(axisGroup.GetNodes().size() + axisGroup.GetAxisNodes().size());
			spacingModel.SetStepSize(spacing);
			spacingModel.SetGaps(spacing, gap);
			// Segment anchors and equalities go in first, then group constraints, then the
			// compactor's own rules.
			AddSegmentConstraints();
			CollectGroupConstraints(compactor.GetConstraints());
			CollectCompactorConstraints();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Solve()
		{
			// Merged constraints reach the model only here, so edges added after construction
			// through the public methods are included.
			Iterator iterator = constraints.Iterate();
			while (iterator.hasNext())
			{
				OrientationRule rule = (OrientationRule)iterator.next();
				rule.Accepts(spacingModel, orientation);
			}
			// The solver starts from the segments' current cross coordinates.
			SetInitialPositions();
			FeasibleStartSolver solver = new FeasibleStartSolver();
			solver.Initialize(spacingModel);
			solver.RunStep();
			ApplyValues((EdgeValueLookup)solver.GetOutput());
			// Afterwards the model, constraint set and compactor are null, so a second call to
			// Solve throws on its first line.
			constraints.Clear();
			spacingModel = null;
			constraints = null;
			compactor = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddSpacingConstraints(ConstraintSystem system, IRouteFilter filter)
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			CollectionGraph graph = axisGroup.GetGraph();
			// Nothing is added when there is no graph or it has no edges.
			if (graph == null || graph.edges().size() <= 0)
			{
				return;
			}
			Iterator iterator = graph.edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge)iterator.next();
				// Each graph node wraps a segment, taken from its DataNode value.
				EditableSegment source = (EditableSegment)((DataNode)edge.getSourceNode()).GetValue();
				EditableSegment target = (EditableSegment)((DataNode)edge.getTargetNode()).GetValue();
				if (!compactor.IsSeparated(source, target))
				{
					// The required spacing is at least minSpacing: minSpacing 10 and a filter
					// measure of 6 give 10. The edge gets limit 0.0 and this spacing as tolerance,
					// following the constructor order used in ConstraintSet.
					double spacing = java.lang.Math.max(minSpacing, filter.Measure(system, source, target));
					constraints.AddOrMerge(new BoundedSpanEdge(source, target, 0.0, spacing));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddConstraints(Collection rules)
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			Iterator iterator = rules.iterator();
			while (iterator.hasNext())
			{
				OrientationRule rule = (OrientationRule)iterator.next();
				// Uses the same filter and routing as CollectCompactorConstraints: BoundedSpanEdge
				// rules are merged for Solve, and others go into the model at once.
				if (rule.GetOrientation() == orientation && IsApplicable(rule))
				{
					if (rule is BoundedSpanEdge)
					{
						constraints.AddOrMerge((BoundedSpanEdge)rule);
					}
					else
					{
						rule.Accepts(spacingModel, orientation);
					}
				}
			}
		}
	}
}
