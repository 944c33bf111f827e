/*
 * Ternary interval tree over x coordinates that stores segments at the nodes whose x range they
 * cover. The constructor collects the distinct endpoint x values plus two sentinels, then builds
 * the SweepLine nodes by splitting index ranges into thirds. It then inserts every segment and
 * prunes empty leaves. ApplyAtPosition walks a single root-to-leaf path for one x value and calls
 * EmitVisibleSegments on each node along it; the visitor is handed to every node when the tree is
 * built.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common {

	public class SegmentTree : global::java.lang.Object {
		private global::com.soldetro.common.SweepLine root;
		private global::java.util.List coordinates;
		private global::com.soldetro.common.ISegmentVisitor visitor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SegmentTree(global::java.util.List l, global::com.soldetro.common.ISegmentVisitor visitor)
		{
			this.visitor = visitor;
			// The capacity allows two endpoints per segment plus two sentinel points, at the most
			// negative and the most positive double x. The sentinels make the root's range cover
			// every segment.
			global::com.soldetro.util.TSArrayList arrayList = new global::com.soldetro.util.TSArrayList(l.size() * 2 + 2);
			((global::java.util.List)arrayList).add((object)new global::com.soldetro.drawing.geometry.TSConstPoint((double)double.MinValue, 0.0));
			((global::java.util.List)arrayList).add((object)new global::com.soldetro.drawing.geometry.TSConstPoint((double)double.MaxValue, 0.0));
			global::java.util.Iterator iterator = l.iterator();
			global::com.soldetro.drawing.geometry.TSSegment tSSegment;
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				tSSegment = (global::com.soldetro.drawing.geometry.TSSegment)(object)iterator.next();
				((global::java.util.List)arrayList).add((object)tSSegment.getFirst());
				((global::java.util.List)arrayList).add((object)tSSegment.getLast());
			}
			global::com.soldetro.util.TSSort.sort((global::java.util.List)arrayList, (global::java.util.Comparator)new global::com.soldetro.common.PointXYComparator());
			this.coordinates = new global::com.soldetro.common.NodeList();
			global::com.soldetro.drawing.geometry.TSConstPoint previous = null;
			iterator = ((global::java.util.List)arrayList).iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.geometry.TSConstPoint point = (global::com.soldetro.drawing.geometry.TSConstPoint)(object)iterator.next();
				// Keeps only the first point of each run with the same x, so coordinates holds one
				// entry per x value as long as the sort groups equal x values together.
				if ((object)previous == null || point.getX() != previous.getX())
				{
					this.coordinates.add((object)point);
					previous = point;
				}
			}
			// Build needs at least two coordinates, which the sentinels guarantee even for an
			// empty segment list.
			this.root = this.Build(null, 0, this.coordinates.size() - 1);
			iterator = l.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.geometry.TSConstSegment s = (global::com.soldetro.drawing.geometry.TSConstSegment)(object)iterator.next();
				this.Insert(this.root, s);
			}
			// Pruning has to follow insertion, because whether a node is empty is only known once
			// every segment has been placed.
			this.Prune(this.root);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ApplyAtPosition(double d1, double value2, double value3)
		{
			global::com.soldetro.common.SweepLine node = this.root;
			while (true)
			{
				if ((object)node == null)
				{
					return;
				}
				node.EmitVisibleSegments(d1, value2, value3);
				// At each node the walk descends to Next when x is at or below the lower split, to
				// UpperChild when it is at or below the upper split, and to LowerChild otherwise.
				// Leaves have no children, so the walk ends at them.
				if (!(d1 <= node.GetCurrentLower()))
				{
					if (!(d1 <= node.GetCurrentUpper()))
					{
						node = node.GetLowerChild();
						continue;
					}
					node = node.GetUpperChild();
				}
				else
				{
					node = node.GetNext();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Prune(global::com.soldetro.common.SweepLine node)
		{
			if ((object)node != null)
			{
				// Children are pruned before this node's own test, so a node left with no children
				// can itself be detached when its turn comes.
				node.GroupSegments();
				this.Prune(node.GetNext());
				this.Prune(node.GetUpperChild());
				this.Prune(node.GetLowerChild());
				if ((object)node.GetNext() == null && (object)node.GetLowerChild() == null && (object)node.GetUpperChild() == null && node.IsEmpty() && (object)node.GetPrevious() != null)
				{
					// The node is detached from whichever of GetPrevious's three links refers to
					// it. A node whose GetPrevious is null is kept.
					if ((object)node.GetPrevious().GetNext() == (object)node)
					{
						node.GetPrevious().SetNext(null);
					}
					else if ((object)node.GetPrevious().GetUpperChild() == (object)node)
					{
						node.GetPrevious().SetUpperChild(null);
					}
					else if ((object)node.GetPrevious().GetLowerChild() == (object)node)
					{
						node.GetPrevious().SetLowerChild(null);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::com.soldetro.common.SweepLine Build(global::com.soldetro.common.SweepLine parent, int i1, int i2)
		{
			double d = (double)((global::com.soldetro.drawing.geometry.TSConstPoint)(object)this.coordinates.get(i1)).getX();
			double d2 = (double)((global::com.soldetro.drawing.geometry.TSConstPoint)(object)this.coordinates.get(i2)).getX();
			global::com.soldetro.common.SweepLine node = new global::com.soldetro.common.SweepLine(d, d2, parent, this.visitor);
			// A range spanning a single gap (i2 - i1 <= 1) becomes a leaf with no splits and no
			// children.
			if (i2 - i1 > 1)
			{
				// Splits at one third and two thirds of the index range. For indices 0..6 the
				// splits fall at 2 and 4, giving child ranges 0..2, 2..4 and 4..6, which share
				// their boundary coordinates.
				double lowerSplit = (double)((global::com.soldetro.drawing.geometry.TSConstPoint)(object)this.coordinates.get((2 * i1 + i2) / 3)).getX();
				double upperSplit = (double)((global::com.soldetro.drawing.geometry.TSConstPoint)(object)this.coordinates.get((i1 + 2 * i2) / 3)).getX();
				node.SetCurrentLower(lowerSplit);
				node.SetCurrentUpper(upperSplit);
				node.SetNext(this.Build(node, i1, (2 * i1 + i2) / 3));
				node.SetUpperChild(this.Build(node, (2 * i1 + i2) / 3, (i1 + 2 * i2) / 3));
				node.SetLowerChild(this.Build(node, (i1 + 2 * i2) / 3, i2));
			}
			return node;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Insert(global::com.soldetro.common.SweepLine node, global::com.soldetro.drawing.geometry.TSConstSegment tSConstSegment)
		{
			double d = (double)tSConstSegment.getX1();
			double num = (double)tSConstSegment.getX2();

			if ((object)node != null)
			{
				// A node whose whole range lies within the segment's x1..x2 keeps the segment, and
				// no node below it receives it. Otherwise the segment is passed on to the children
				// whose ranges the split tests below let it reach.
				if (node.GetLowerBound() >= d && node.GetUpperBound() <= num)
				{
					node.AddSegment(tSConstSegment);
				}
				else if (node.GetCurrentLower() >= d)
				{
					if (node.GetCurrentLower() <= num)
					{
						this.Insert(node.GetUpperChild(), tSConstSegment);
					}
					if (node.GetCurrentUpper() <= num)
					{
						this.Insert(node.GetLowerChild(), tSConstSegment);
					}
					this.Insert(node.GetNext(), tSConstSegment);
				}
				else if (node.GetCurrentUpper() >= d)
				{
					if (node.GetCurrentUpper() <= num)
					{
						this.Insert(node.GetLowerChild(), tSConstSegment);
					}
					this.Insert(node.GetUpperChild(), tSConstSegment);
				}
				else if (node.GetCurrentUpper() <= d)
				{
					this.Insert(node.GetLowerChild(), tSConstSegment);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CountEntries(global::com.soldetro.common.SweepLine node)
		{
			if ((object)node == null)
			{
				return 0;
			}
			// Sums GetPassCount over every node still in the tree, so pruned nodes no longer
			// count.
			return node.GetPassCount() + this.CountEntries(node.GetNext()) + this.CountEntries(node.GetUpperChild()) + this.CountEntries(node.GetLowerChild());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int TotalEntries()
		{
			return this.CountEntries(this.root);
		}
	}
}
