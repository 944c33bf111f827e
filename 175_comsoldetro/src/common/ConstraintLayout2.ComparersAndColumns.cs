/*
 * Supplies four comparators for layout items and a step that groups nodes into columns.
 * PointOrderComparer and GroupOrderComparer sort by plain numeric keys. SegmentOrderComparer2 and
 * ReverseSegmentComparer order port placements along one axis and break ties on the other axis
 * with two flags, each mirroring the other. NodeColumnBuilder sorts the graph's nodes with
 * NodeRightComparer and sweeps them once into the ColumnList output.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.common;
using com.soldetro.util;

namespace com.soldetro.common
{
	internal sealed class PointOrderComparer : java.lang.Object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PointOrderComparer()
		{
		}
		
		/// <summary>
		/// Sorts by source depth ascending, then by target depth ascending; pairs with equal depths
		/// on both ends compare equal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object first, object second)
		{
			ConstraintLayout2.EdgeConstraint left = (ConstraintLayout2.EdgeConstraint) first;
			ConstraintLayout2.EdgeConstraint right = (ConstraintLayout2.EdgeConstraint) second;
			if (left.GetSource().GetDepth() < right.GetSource().GetDepth())
			{
				return - 1;
			}
			if (left.GetSource().GetDepth() > right.GetSource().GetDepth())
			{
				return 1;
			}
			if (left.GetTarget().GetDepth() < right.GetTarget().GetDepth())
			{
				return - 1;
			}
			if (left.GetTarget().GetDepth() > right.GetTarget().GetDepth())
			{
				return 1;
			}
			return 0;
		}
		
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
	
	internal sealed class SegmentOrderComparer2 : java.lang.Object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SegmentOrderComparer2()
		{
		}
		
		/// <summary>
		/// Orders by node center X ascending; ties are broken by the first flags, then center Y,
		/// then the second flags, and last by degree.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object first, object second)
		{
			ConstraintLayout2.PortPlacement left = (ConstraintLayout2.PortPlacement) first;
			ConstraintLayout2.PortPlacement right = (ConstraintLayout2.PortPlacement) second;
			double leftStart = (double) left.node.GetCenterX();
			double rightStart = (double) right.node.GetCenterX();
			int result;
			if (leftStart < rightStart)
			{
				result = - 1;
			}
			else if (leftStart > rightStart)
			{
				result = 1;
			}
			else
			{
				double leftEnd = (double) left.node.GetCenterY();
				double rightEnd = (double) right.node.GetCenterY();
				int leftSide = left.GetFirstFlag();
				int rightSide = right.GetFirstFlag();
				// Differing first flags decide on their own: the placement whose first flag is 0
				// sorts after the other.
				if (leftSide != rightSide)
				{
					if (leftSide == 0)
					{
						result = 1;
					}
					else
					{
						result = - 1;
					}
				}
				else if (leftEnd == rightEnd)
				{
					// When second flags are equal, the lower degree sorts first; otherwise left
					// sorts later only when its second flag equals its first flag.
					if (left.GetSecondFlag() == right.GetSecondFlag())
					{
						result = left.node.GetDegree() - right.node.GetDegree();
					}
					else if (left.GetSecondFlag() == leftSide)
					{
						result = 1;
					}
					else
					{
						result = - 1;
					}
				}
				else
				{
					// The lower Y normally sorts first, but the order flips when that placement's
					// two flags are equal. For Y 5 against Y 9, with flags 1 and 1 on the Y 5
					// placement, that placement sorts after.
					ConstraintLayout2.PortPlacement shorter = left;
					result = - 1;
					if (rightEnd < leftEnd)
					{
						shorter = right;
						result = 1;
					}
					if (shorter.GetFirstFlag() == shorter.GetSecondFlag())
					{
						result = - result;
					}
				}
			}
			return result;
		}
		
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
	
	internal sealed class GroupOrderComparer : java.lang.Object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal GroupOrderComparer()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object first, object second)
		{
			ConstraintLayout2.GroupEntry left = (ConstraintLayout2.GroupEntry) first;
			ConstraintLayout2.GroupEntry right = (ConstraintLayout2.GroupEntry) second;
			// Sorts by position descending, then by member count ascending.
			if (left.GetPosition() < right.GetPosition())
			{
				return 1;
			}
			if (left.GetPosition() > right.GetPosition())
			{
				return - 1;
			}
			if (left.GetMembers().size() > right.GetMembers().size())
			{
				return 1;
			}
			if (left.GetMembers().size() < right.GetMembers().size())
			{
				return - 1;
			}
			return 0;
		}
		
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
	
	internal sealed class ReverseSegmentComparer : java.lang.Object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ReverseSegmentComparer()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object first, object second)
		{
			// Uses Y as the primary key and X as the secondary key; differing second flags decide
			// first, and a 0 sorts after.
			ConstraintLayout2.PortPlacement left = (ConstraintLayout2.PortPlacement) first;
			ConstraintLayout2.PortPlacement right = (ConstraintLayout2.PortPlacement) second;
			double leftStart = (double) left.node.GetCenterY();
			double rightStart = (double) right.node.GetCenterY();
			int result;
			if (leftStart < rightStart)
			{
				result = - 1;
			}
			else if (leftStart > rightStart)
			{
				result = 1;
			}
			else
			{
				double leftEnd = (double) left.node.GetCenterX();
				double rightEnd = (double) right.node.GetCenterX();
				int leftSide = left.GetSecondFlag();
				int rightSide = right.GetSecondFlag();
				if (leftSide != rightSide)
				{
					if (leftSide == 0)
					{
						result = 1;
					}
					else
					{
						result = - 1;
					}
				}
				else if (leftEnd == rightEnd)
				{
					// When first flags are equal, degree decides; otherwise left sorts first when
					// its first flag equals its second flag.
					if (left.GetFirstFlag() == right.GetFirstFlag())
					{
						result = left.node.GetDegree() - right.node.GetDegree();
					}
					else if (left.GetFirstFlag() == leftSide)
					{
						result = - 1;
					}
					else
					{
						result = 1;
					}
				}
				else
				{
					// The smaller X sorts first, unless the placement with the larger X has equal
					// flags, which flips the order.
					ConstraintLayout2.PortPlacement shorter = left;
					result = 1;
					if (rightEnd > leftEnd)
					{
						shorter = right;
						result = - 1;
					}
					if (shorter.GetFirstFlag() == shorter.GetSecondFlag())
					{
						result = - result;
					}
				}
			}
			return result;
		}
		
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
	
	internal class NodeRightComparer : java.lang.Object, java.util.Comparator
	{
		internal NodeColumnBuilder owner;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodeRightComparer(NodeColumnBuilder owner)
		{
			this.owner = owner;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			TSGNode left = (TSGNode) first;
			TSGNode right = (TSGNode) second;
			// The right edges are compared directly as double values.
			return java.lang.Double.compare(left.getLocalRight(), right.getLocalRight());
		}
		
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
	
	public class NodeColumnBuilder : AlgorithmBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeColumnBuilder()
		{
			GC.KeepAlive(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Execute()
		{
			SpacingOptions options = (SpacingOptions) this.GetInput();
			// The output must already be a ColumnList before Execute runs, because it is fetched
			// and cast here rather than created.
			ColumnList result = (ColumnList) GetOutput();
			TSDGraph graph = options.Graph();
			double gap = (double) options.GetGap();
			NodeList columns = new NodeList();
			result.SetColumns(columns);
			TSArrayList nodes = new TSArrayList(graph.nodes());
			NodeRightComparer comparer = new NodeRightComparer(this);
			TSSort.sort(nodes, comparer);
			NodeList column = null;
			double columnRight = 0.0f;
			java.util.Iterator iter = ((java.util.List) nodes).iterator();
			while (true)
			{
				if (!(bool) iter.hasNext())
				{
					break;
				}
				TSGNode node = (TSGNode) iter.next();
				if (column != null)
				{
					// Because nodes arrive sorted by right edge, the Min always keeps the first
					// node's right edge. With gap 2 and a first right edge of 10, a node whose
					// left edge is 11 joins, while one whose left edge is 13 opens a new column.
					if (node.getLocalLeft() <= columnRight + gap)
					{
						((java.util.List) column).add(node);
						columnRight = (double) System.Math.Min(columnRight, node.getLocalRight());
					}
					else
					{
						column = null;
					}
				}
				// Runs for the first node and right after a column closes, so the node that failed
				// to join starts the next column.
				if (column == null)
				{
					column = new NodeList();
					((java.util.List) columns).add(column);
					((java.util.List) column).add(node);
					columnRight = node.getLocalRight();
				}
			}
		}
	}
}
