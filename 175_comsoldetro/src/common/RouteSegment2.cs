/*
 * Describes one routed edge: the nodes at its two ends, the anchor node at each end, a route case
 * and a list of bend points. IsSameRoute matches two segments that run between the same nodes with
 * their anchors under the same ancestors. When allowed, it also accepts a reversed match with a
 * mirrored case, and a reversed match makes GetPoint index the points from the end. compareTo
 * orders segments by their first point along the axis where they differ most.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	internal class RouteSegment2 : global::java.lang.Object, Comparable, global::System.IComparable
	{
		private TSDNode sourceAnchor;

		private TSDNode targetAnchor;

		private TSDNode source;

		private TSDNode target;

		private TSDEdge edge;

		private int routeCase;

		/// <summary>
		/// Set by SetPoints. GetPointCount, GetPoint and compareTo need it non-null, and compareTo
		/// needs at least one point.
		/// </summary>
		private List points;

		/// <summary>
		/// When true, GetPoint reads the points from the end. Besides the constructor, only the
		/// reverse check in IsSameRoute sets it.
		/// </summary>
		private bool reversed;

		/// <summary>
		/// Taken from the edge in the constructor and used to find common owner graphs.
		/// </summary>
		private PrinoVanManager graphManager;

		/// <summary>
		/// MirrorCase swaps cases 2 and 3 and leaves cases 0 and 1 unchanged.
		/// </summary>
		internal const int CaseNone = 0;

		internal const int CaseSame = 1;

		internal const int CaseFlipped = 2;

		internal const int CaseMirrored = 3;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RouteSegment2(TSDNode source, TSDNode target, TSDNode sourceAnchor, TSDNode targetAnchor, TSDEdge edge, int routeCase)
		{
			this.source = source;
			this.target = target;
			this.sourceAnchor = sourceAnchor;
			this.targetAnchor = targetAnchor;
			this.edge = edge;
			this.routeCase = routeCase;
			graphManager = ((PrinoVanObject)edge).getOwnerGraphManager();
			reversed = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int GetPointCount()
		{
			return points.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSConstPoint GetPoint(int o)
		{
			// An index out of range returns null. Reversed example with 4 points: index 0 reads
			// point 3, and index 3 reads point 0.
			if (o >= 0 && o < points.size())
			{
				if (reversed)
				{
					o = points.size() - o - 1;
				}
				return (TSConstPoint)points.@get(o);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool IsSameRoute(RouteSegment2 other, bool allowReverse)
		{
			int n = (allowReverse ? 1 : 0);
			// A forward match needs the same source and target, the same case, and each anchor
			// under the same ancestor as the other segment's anchor at that end.
			int num = ((source != other.source || target != other.target || routeCase != other.routeCase || !HaveSameAncestor(sourceAnchor, other.sourceAnchor, source) || !HaveSameAncestor(targetAnchor, other.targetAnchor, target)) ? 0 : 1);
			// The reverse check runs only when the forward check fails, so a forward match leaves
			// reversed unchanged.
			if (num == 0 && n != 0)
			{
				// A reverse match needs the ends swapped, the case mirrored, and the anchors
				// compared crosswise.
				num = ((source != other.target || target != other.source || routeCase != MirrorCase(other.routeCase) || !HaveSameAncestor(sourceAnchor, other.targetAnchor, source) || !HaveSameAncestor(targetAnchor, other.sourceAnchor, target)) ? 0 : 1);
				reversed = num != 0;
			}
			return num != 0;
		}

		internal virtual void SetPoints(List o)
		{
			points = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HaveSameAncestor(TSDNode o, TSDNode z, TSDNode reference)
		{
			if (o == z)
			{
				return true;
			}
			TSDGraph tSDGraph = (TSDGraph)(object)graphManager.getCommonOwnerGraph((PrinoVanMember)o, (PrinoVanMember)reference);
			if ((object)tSDGraph != (object)graphManager.getCommonOwnerGraph((PrinoVanMember)z, (PrinoVanMember)reference))
			{
				return false;
			}
			while ((object)((PrinoVanObject)o).getOwnerGraph() != (object)tSDGraph)
			{
				o = (TSDNode)(object)((PrinoVanObject)o).getOwnerGraph().getParent();
			}
			while ((object)((PrinoVanObject)z).getOwnerGraph() != (object)tSDGraph)
			{
				z = (TSDNode)(object)((PrinoVanObject)z).getOwnerGraph().getParent();
			}
			return o == z;
		}

		private static int MirrorCase(int o)
		{
			int result = o;
			if (o == 3)
			{
				result = 2;
			}
			else if (o == 2)
			{
				result = 3;
			}
			return result;
		}

		internal virtual TSDEdge GetEdge()
		{
			return edge;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compareTo(object o)
		{
			RouteSegment2 other = (RouteSegment2)o;
			TSConstPoint tSConstPoint = GetPoint(0);
			TSConstPoint tSConstPoint2 = other.GetPoint(0);
			int result = 0;
			// Compares along the axis where the first points are further apart: by y if |dx| <
			// |dy|, otherwise by x. Example: (0,0) against (1,10) has dx 1 and dy 10, so y decides
			// and the result is -1.
			if (StrictMath.abs(tSConstPoint.getX() - tSConstPoint2.getX()) < StrictMath.abs(tSConstPoint.getY() - tSConstPoint2.getY()))
			{
				if (tSConstPoint.getY() < tSConstPoint2.getY())
				{
					result = -1;
				}
				else if (tSConstPoint.getY() > tSConstPoint2.getY())
				{
					result = 1;
				}
			}
			else if (tSConstPoint.getX() < tSConstPoint2.getX())
			{
				result = -1;
			}
			else if (tSConstPoint.getX() > tSConstPoint2.getX())
			{
				result = 1;
			}
			return result;
		}

		/// <summary>
		/// Lets .NET sorting use the same order as compareTo.
		/// </summary>
		int global::System.IComparable.CompareTo(object o)
		{
			return this.compareTo(o);
		}
	}
}
