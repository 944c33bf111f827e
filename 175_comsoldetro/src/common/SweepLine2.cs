/*
 * Abstract sweep over geometric objects: subclasses define each object's start and end coordinates
 * and react to start and end events. Sweep sorts the objects by their start. It then repeatedly
 * emits whichever comes first, the next start or the end of the first object in the active set,
 * until both are exhausted.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using com.soldetro.drawing;
using com.soldetro.util;

namespace com.soldetro.common
{
	public abstract class SweepLine2 : java.lang.Object
	{
		private Comparator startComparator;
		private Comparator activeComparator;
		private List sourceObjects;
		private List sortedQueue;
		private TSTreeSet activeSet;

		protected internal abstract double GetStartCoordinate(TSGeometricObject tsgo);

		protected internal abstract double GetEndCoordinate(TSGeometricObject tsgo);

		protected internal abstract void HandleEvent(GeometricWrapper sweepEvent);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Sweep()
		{
			PrepareQueue();
			GeometricWrapper sweepEvent = NextEvent();
			while (sweepEvent != null)
			{
				HandleEvent(sweepEvent);
				sweepEvent = NextEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private GeometricWrapper NextEvent()
		{
			TSGeometricObject nextStart;
			if (sortedQueue.size() > 0)
			{
				nextStart = (TSGeometricObject)sortedQueue.get(0);
			}
			else
			{
				nextStart = null;
			}
			TSGeometricObject nextEnd;
			if (activeSet.size() > 0)
			{
				nextEnd = (TSGeometricObject)activeSet.first();
			}
			else
			{
				nextEnd = null;
			}
			GeometricWrapper result;
			// A start equal to the pending end is taken first, so objects that merely touch are
			// active together; for example, a start at 50 and an end at 50 emit the start event.
			if (nextStart != null && (nextEnd == null || GetStartCoordinate(nextStart) <= GetEndCoordinate(nextEnd)))
			{
				// The started object moves into the active set, and its end event is emitted
				// later.
				sortedQueue.remove(0);
				activeSet.add(nextStart);
				result = new GeometricObjectAdapter(nextStart);
			}
			else if (nextEnd != null)
			{
				result = new GeometryHolder(nextEnd);
				activeSet.remove(nextEnd);
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PrepareQueue()
		{
			sortedQueue = new TSArrayList(sourceObjects);
			// Rebuilt on every Sweep, so a queue passed to SetSortedQueue is replaced.
			TSSort.sort(sortedQueue, GetStartComparator());
		}

		private Comparator GetStartComparator()
		{
			return startComparator;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SweepLine2(List objects)
		{
			startComparator = new GeometricObjectComparator(this);
			activeComparator = new GeometricObjectComparer(this);
			activeSet = new TSTreeSet(activeComparator);
			sourceObjects = objects;
		}

		private Comparator GetActiveComparator()
		{
			return activeComparator;
		}

		public virtual List GetSortedQueue()
		{
			return sortedQueue;
		}

		public virtual void SetSortedQueue(List queue)
		{
			sortedQueue = queue;
		}

		public virtual TSTreeSet GetActiveSet()
		{
			return activeSet;
		}
	}
}
