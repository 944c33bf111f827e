/*
 * Finds which segments touch each rectangle using a segment tree built from the segments. The
 * first pass probes at each rectangle's left, right and center X over its vertical span. The
 * second pass swaps every segment's coordinates and probes at top, bottom and center Y over the
 * horizontal span. Each hit reaches Visit, which passes the segment and the current rectangle to
 * ProcessSegmentRect.
 */
using com.soldetro.drawing.geometry;
using java.util;

namespace com.soldetro.common
{
    public abstract class SegmentBoundsSweep : java.lang.Object, ISegmentVisitor
    {
		protected internal Set visitedPairs;

		/// <summary>
		/// Set before each rectangle's probes so that Visit can pair hits with it.
		/// </summary>
		private TSConstRect currentRect;

		protected internal abstract void ProcessSegmentRect(TSConstSegment segment, TSConstRect rectangle);

		/// <summary>
		/// Swaps x and y and puts the endpoint with the smaller original Y first. For example,
		/// (1,5)-(4,2) becomes (2,4)-(5,1).
		/// </summary>
		private void TransposeSegments(List list)
		{
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				TSSegment tsSegment = (TSSegment)iterator.next();
				if (tsSegment.getY1() < tsSegment.getY2())
				{
					tsSegment.setLine(tsSegment.getY1(), tsSegment.getX1(), tsSegment.getY2(), tsSegment.getX2());
				}
				else
				{
					tsSegment.setLine(tsSegment.getY2(), tsSegment.getX2(), tsSegment.getY1(), tsSegment.getX1());
				}
			}
		}

		public SegmentBoundsSweep()
		{
		}

		public virtual void SweepRects(List xScaleList, List yScaleList)
		{
			// Created fresh for each sweep, so repeat checks in subclasses cover only the current
			// call.
			visitedPairs = new NodeSet();
			SegmentTree tree = new SegmentTree(xScaleList, this);
			Iterator iterator = yScaleList.iterator();
			while (iterator.hasNext())
			{
				currentRect = (TSConstRect)iterator.next();
				tree.ApplyAtPosition(currentRect.getLeft(), currentRect.getBottom(), currentRect.getTop());
				tree.ApplyAtPosition(currentRect.getRight(), currentRect.getBottom(), currentRect.getTop());
				tree.ApplyAtPosition(currentRect.getCenterX(), currentRect.getBottom(), currentRect.getTop());
			}
			TransposeSegments(xScaleList);
			// Rebuilt from the transposed segments because the first tree holds the original
			// coordinates.
			SegmentTree tree2 = new SegmentTree(xScaleList, this);
			Iterator iterator2 = yScaleList.iterator();
			while (iterator2.hasNext())
			{
				currentRect = (TSConstRect)iterator2.next();
				tree2.ApplyAtPosition(currentRect.getTop(), currentRect.getLeft(), currentRect.getRight());
				tree2.ApplyAtPosition(currentRect.getBottom(), currentRect.getLeft(), currentRect.getRight());
				tree2.ApplyAtPosition(currentRect.getCenterY(), currentRect.getLeft(), currentRect.getRight());
			}
			// A second transpose restores x and y, though the endpoints can come back swapped. For
			// example, (4,2)-(1,5) returns as (1,5)-(4,2).
			TransposeSegments(xScaleList);
		}

		public virtual void Visit(TSConstSegment segment)
		{
			ProcessSegmentRect(segment, currentRect);
		}
	}
}
