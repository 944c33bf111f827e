/*
 * Runs a sweep over geometric objects along their bottom-to-top extent, with each extent widened
 * by the margin at both ends, and keeps the objects currently crossing the sweep in two ordered
 * sets. Start events from SweepLine2 add an object to both sets. End events remove it, then check
 * the remaining objects on each side of it against the solver for spacing conflicts at twice the
 * spacing. Sweep must be called to produce these events.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using com.soldetro.drawing;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class BandSweepLine : SweepLine2
	{
		/// <summary>
		/// Orders centerSet and is also handed out through ForwardComparerOf.
		/// </summary>
		private Comparator centerComparator;

		private Comparator reversedComparator;

		private ConstraintSolver3 solver;

		private double spacing;

		private double margin;

		private TSTreeSet centerSet;

		private TSTreeSet reversedSet;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BandSweepLine(ConstraintSolver3 solver, List objects, double spacing, double margin) : base(objects)
		{
			centerComparator = new CenterXThenIdComparator(this);
			reversedComparator = new ReversedOrderComparator(this);
			this.spacing = 12.0;
			this.margin = 12.0;
			centerSet = new TSTreeSet(centerComparator);
			reversedSet = new TSTreeSet(reversedComparator);
			this.solver = solver;
			this.spacing = spacing;
			this.margin = margin;
		}

		public virtual ConstraintSolver3 GetSolver()
		{
			return solver;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsSeparable(TSGeometricObject first, TSGeometricObject second)
		{
			// True when the solver reports no spacing conflict for the pair at twice the spacing;
			// for example, a spacing of 10 checks against 20.
			return LayoutConstraintHelper.HasSpacingConflict(GetSolver(), first, second, 2.0 * spacing) ? false : true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddObject(TSGeometricObject tsgo)
		{
			centerSet.add(tsgo);
			reversedSet.add(tsgo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void RemoveObject(TSGeometricObject tsgo)
		{
			centerSet.remove(tsgo);
			reversedSet.remove(tsgo);
			// Both tails start from the removed object's place in each ordering, so the two scans
			// cover its neighbours on opposite sides.
			TSTreeSet following = centerSet.tailSet(tsgo);
			TSTreeSet preceding = reversedSet.tailSet(tsgo);
			bool done = false;
			Iterator iterator = following.iterator();
			// Each scan stops at the first object that IsSeparable accepts.
			while (iterator.hasNext() && !done)
			{
				TSGeometricObject next = (TSGeometricObject)iterator.next();
				if (IsSeparable(tsgo, next))
				{
					done = true;
				}
			}
			done = false;
			iterator = preceding.iterator();
			while (iterator.hasNext() && !done)
			{
				TSGeometricObject previous = (TSGeometricObject)iterator.next();
				if (IsSeparable(previous, tsgo))
				{
					done = true;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override double GetStartCoordinate(TSGeometricObject tsgo)
		{
			// With bottom 100 and margin 12 the object enters at 88. Together with the top +
			// margin end, objects whose gap is at most twice the margin are active at the same
			// time.
			return tsgo.getLocalBottom() - margin;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override double GetEndCoordinate(TSGeometricObject tsgo)
		{
			return tsgo.getLocalTop() + margin;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void HandleEvent(GeometricWrapper sweepEvent)
		{
			// SweepLine2 emits GeometricObjectAdapter when an object starts and GeometryHolder
			// when it ends; any other wrapper type is ignored.
			if (sweepEvent is GeometricObjectAdapter)
			{
				AddObject(sweepEvent.GetGeometry());
			}
			else if (sweepEvent is GeometryHolder)
			{
				RemoveObject(sweepEvent.GetGeometry());
			}
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static Comparator ForwardComparerOf(BandSweepLine sweepLine)
		{
			return sweepLine.centerComparator;
		}
	}
}
