/*
 * Models routing geometry as shapes built from ordered lists of segments. The base element
 * supplies a global id counter, the child list, an owner link and a diagnostic dump. The path
 * layer appends a segment only when its orientation alternates with the last one, and keeps two
 * coordinates loaded either from one value or from a level-indexed table. The rectangle treats
 * children 0 to 3 as its sides, and IsClosedPath must run once the four sides are appended: it
 * links them into a ring, numbers their levels, attaches them and computes ConstantSize, which
 * GetSizeAlong and Dump read. Containment, overlap and nesting tests then compare side cross
 * coordinates or side orders, and UpdateDepth climbs the owner chain to derive a nesting depth.
 */
using System;

namespace com.soldetro.common
{
    /// <summary>
    /// Base of the shape hierarchy; holds the shape's segments in order, an owner rectangle and an
    /// id drawn from the shared NextId counter.
    /// </summary>
    public class ShapeElement : java.lang.Object
    {
        /// <summary>
        /// Assigned once in the constructor from NextId, so ids run 1, 2, 3 in creation order
        /// across every subclass.
        /// </summary>
        private int id;
        /// <summary>
        /// Ordered segments of the shape; subclasses read and append to it directly, and for a
        /// rectangle its four entries are the sides.
        /// </summary>
        internal java.util.List children;
        public bool Closed;
        public RectangularShape Owner;
        public object Tag;
        public java.util.List GetChildren()
        {
            return children;
        }
        /// <summary>
        /// Reads index 0 with no emptiness check, so the caller must ensure at least one child
        /// exists.
        /// </summary>
        public EditableSegment GetFirstChild()
        {
            return (EditableSegment)((java.util.List)children).get(0);
        }
        /// <summary>
        /// Reads index size()-1, so the list must hold at least one segment.
        /// </summary>
        public EditableSegment GetLastChild()
        {
            return ((EditableSegment)((java.util.List)children).get(((java.util.List)children).size() - 1));
        }
        public virtual int GetId()
        {
            return id;
        }
        public virtual bool IsConnector()
        {
            return false;
        }
        public RectangularShape GetOwner()
        {
            return Owner;
        }
        public ShapeElement() : base()
        {
            // Post-increment hands out the current counter value and advances the static counter
            // shared by all instances.
            id = NextId++;
            children = new com.soldetro.util.TSArrayList(2);
        }
        public virtual bool IsPolygon()
        {
            return false;
        }
        public bool IsClosed()
        {
            return Closed;
        }
        /// <summary>
        /// Writes a diagnostic description through TSSystem, passing i to every print call; b only
        /// controls the trailing blank line.
        /// </summary>
        public virtual void Dump(bool b, int i)
        {
            int d = b ? 1 : 0;
            com.soldetro.util.TSSystem.print(" ::", i);
            // Connector shapes are cast to RoutedPath to reach their port segments, a null port
            // printing as id 0; any other shape is cast to RectangularShape, so this branch
            // requires a rectangle.
            if (IsConnector())
            {
                com.soldetro.util.TSSystem.print(new java.lang.StringBuilder().append(" orthogonal path shape:: Id ").append(GetId()).append(" ownerId ").append(((ShapeElement)this).GetOwner().GetId()).toString(), i);
                com.soldetro.util.TSSystem.print(" source connection ", i);
                OrientedSegment e = ((RoutedPath)this).GetStartPort();
                if (e == null)
                {
                    com.soldetro.util.TSSystem.print(0L, i);
                }
                else
                {
                    com.soldetro.util.TSSystem.print((long)e.GetId(), i);
                }
                com.soldetro.util.TSSystem.print(" target connection ", i);
                e = ((RoutedPath)this).GetEndPort();
                if (e == null)
                {
                    com.soldetro.util.TSSystem.print(0L, i);
                }
                else
                {
                    com.soldetro.util.TSSystem.print((long)e.GetId(), i);
                }
            }
            else
            {
                com.soldetro.util.TSSystem.print(new java.lang.StringBuilder().append(" orthogonal polygon shape:: Id").append(GetId()).toString(), i);
                if (((ShapeElement)this).GetOwner() != null)
                {
                    com.soldetro.util.TSSystem.print(new java.lang.StringBuilder().append(" ownerId ").append(((ShapeElement)this).GetOwner().GetId()).toString(), i);
                }
                // ConstantSize is the size captured by IsClosedPath and Size the one set through
                // SetSize; both print under the same label, the captured one first.
                var f = ((RectangularShape)this).ConstantSize;
                com.soldetro.util.TSSystem.print(new java.lang.StringBuilder().append(", size[").append(f.getWidth()).append(", ").append(f.getHeight()).append("]").toString(), i);
                var h = ((RectangularShape)this).Size;
                com.soldetro.util.TSSystem.print(new java.lang.StringBuilder().append(", size[").append(h.getWidth()).append(", ").append(h.getHeight()).append("]").toString(), i);
            }
            com.soldetro.util.TSSystem.println((object)"", i);
            // Each child segment follows on its own tab-prefixed line through the segment's own
            // Print.
            java.util.Iterator m = ((java.util.List)children).iterator();
            while (m.hasNext())
            {
                EditableSegment o = (EditableSegment)m.next();
                com.soldetro.util.TSSystem.print("\t", i);
                ((OrientedSegment)o).Print(true, i);
            }
            if (d != 0)
            {
                com.soldetro.util.TSSystem.println((object)"", i);
            }
        }
        /// <summary>
        /// True only if every child segment reports valid; a shape with no children counts as
        /// valid.
        /// </summary>
        public virtual bool IsValid()
        {
            java.util.List b = GetChildren();
            int d = 0;
            for (;;)
            {
                if (d >= ((java.util.List)b).size())
                {
                    break;
                }
                if (!((OrientedSegment)((java.util.List)b).get(d)).IsValid())
                {
                    return false;
                }
                d++;
            }
            return true;
        }
        /// <summary>
        /// Read and incremented by the constructor of every ShapeElement; lowering it would let ids
        /// repeat.
        /// </summary>
        public static int NextId = 1;
    }
}
namespace com.soldetro.common
{
    /// <summary>
    /// Adds to the base element an ordered path of alternating segments, plus two coordinates X3
    /// and Y3 set either from a single value or from a level-indexed table.
    /// </summary>
    public class PathShape : ShapeElement
    {
        public int Status;
        public Port Anchor;
        public double Y3;
        public double X3;
        public object Payload;
        public int GetChildCount()
        {
            return ((java.util.List)children).size();
        }
        /// <summary>
        /// Range-checked accessor: an index below 0 or at or past the child count yields null
        /// rather than reaching the list.
        /// </summary>
        public EditableSegment GetChild(int i)
        {
            EditableSegment e = null;
            if (i >= 0 && i < ((java.util.List)children).size())
            {
                e = (EditableSegment)((java.util.List)children).get(i);
            }
            return e;
        }
        /// <summary>
        /// Appends e only when the path is empty or when e is oriented and its orientation differs
        /// from the current last segment, so segments added here alternate orientation; returns
        /// whether e was added.
        /// </summary>
        public bool TryAppend(EditableSegment e)
        {
            int f = 0;
            // A null segment is rejected and reports false.
            if (e != null)
            {
                // An unoriented segment is accepted only as the first one; once the path has a
                // segment it is refused.
                if (((java.util.List)children).isEmpty() || e.IsOriented() && !((OrientedSegment)e).IsSameOrientation((OrientedSegment)((PathShape)this).GetLastChild()))
                {
                    ((java.util.List)children).add((object)(EditableSegment)e);
                    f = 1;
                }
            }
            return f != 0;
        }
        /// <summary>
        /// Requires this object to implement IStateHolder; its level selects the row of e.Table,
        /// whose entries 0 and 1 become X3 and Y3.
        /// </summary>
        public void LoadCoordinates(EdgeRoutingParams e)
        {
            ((PathShape)this).X3 = (double)e.Table[((IStateHolder)this).GetLevel()][0];
            Y3 = (double)e.Table[((IStateHolder)this).GetLevel()][1];
        }
        public PathShape() : base()
        {
            ((PathShape)this).Payload = null;
            Anchor = null;
            ((PathShape)this).Status = 0;
        }
        /// <summary>
        /// Wraps the two points and the direction in a new EditableSegment and submits it to
        /// TryAppend, so the same alternation rule decides whether it is kept.
        /// </summary>
        public bool TryAddSegment(com.soldetro.drawing.geometry.TSConstPoint tscp1, com.soldetro.drawing.geometry.TSConstPoint tscp2, Direction e)
        {
            return ((PathShape)this).TryAppend((EditableSegment)new EditableSegment(tscp1, tscp2, e));
        }
        public virtual bool IsClosedPath()
        {
            return false;
        }
        /// <summary>
        /// A path of n segments has n+1 vertices: a new TSPoint goes to segment i's SetStartPoint
        /// when i is below n, or to segment n-1's SetEndPoint when i equals n, and that point is
        /// returned; e.g. with 3 segments, i = 3 uses segment 2, and i = 4 or -1 gives null.
        /// </summary>
        public com.soldetro.drawing.geometry.TSConstPoint GetPoint(int i)
        {
            com.soldetro.drawing.geometry.TSPoint e = null;
            if (i <= ((PathShape)this).GetChildCount() && i >= 0)
            {
                e = new com.soldetro.drawing.geometry.TSPoint();
                if (i < ((PathShape)this).GetChildCount())
                {
                    ((OrientedSegment)((EditableSegment)((java.util.List)children).get(i))).SetStartPoint(e);
                }
                else
                {
                    ((OrientedSegment)((EditableSegment)((java.util.List)children).get(i - 1))).SetEndPoint(e);
                }
            }
            return e;
        }
        public void SetOwner(RectangularShape e)
        {
            Owner = e;
        }
        /// <summary>
        /// -1 acts as a sentinel that loads X3 and Y3 from e by level; any other d, say 5, sets
        /// both X3 and Y3 to 5 and leaves e unused.
        /// </summary>
        public virtual void SetCoordinate(double d, EdgeRoutingParams e)
        {
            if ((double)d == -1d)
            {
                ((PathShape)this).LoadCoordinates(e);
            }
            else
            {
                ((PathShape)this).X3 = (double)(double)d;
                Y3 = (double)(double)d;
            }
        }
        /// <summary>
        /// Selector 1 returns Y3, 2 returns X3, and every other value returns 0.
        /// </summary>
        public double GetCoordinate(int i)
        {
            double e = 0f;
            if (i == 1)
            {
                e = Y3;
            }
            if (i == 2)
            {
                e = ((PathShape)this).X3;
            }
            return e;
        }
    }
}

namespace com.soldetro.common
{
    /// <summary>
    /// Four-sided shape whose children 0 to 3 are its sides; by the comparisons in ContainsPoint,
    /// sides 0 and 2 bound x from below and above, and sides 3 and 1 bound y, each through its
    /// cross coordinate.
    /// </summary>
    public class RectangularShape : PathShape
    {
        /// <summary>
        /// Width and height derived from the side cross coordinates; it is assigned here only by
        /// IsClosedPath, and GetSizeAlong and Dump read it.
        /// </summary>
        internal com.soldetro.drawing.geometry.TSConstSize ConstantSize;
        protected internal com.soldetro.drawing.geometry.TSSize Size;
        /// <summary>
        /// Nesting level, recomputed by UpdateDepth from the owner's Depth; 0 when no enclosing
        /// owner remains.
        /// </summary>
        protected internal int Depth = 0;
        /// <summary>
        /// Each side accessor returns null unless the shape is a polygon with exactly four
        /// children, so every value, id, test and edge setter that dereferences a side needs the
        /// four sides in place.
        /// </summary>
        public EditableSegment GetFirstSide()
        {
            if (((RectangularShape)this).IsPolygon() && ((java.util.List)children).size() == 4)
            {
                return (EditableSegment)((java.util.List)((RectangularShape)this).GetChildren()).get(0);
            }
            return null;
        }
        public EditableSegment GetFourthSide()
        {
            if (((RectangularShape)this).IsPolygon() && ((java.util.List)children).size() == 4)
            {
                return (EditableSegment)((java.util.List)((RectangularShape)this).GetChildren()).get(3);
            }
            return null;
        }
        public EditableSegment GetThirdSide()
        {
            if (((RectangularShape)this).IsPolygon() && ((java.util.List)children).size() == 4)
            {
                return (EditableSegment)((java.util.List)((RectangularShape)this).GetChildren()).get(2);
            }
            return null;
        }
        public EditableSegment GetSecondSide()
        {
            if (((RectangularShape)this).IsPolygon() && ((java.util.List)children).size() == 4)
            {
                return (EditableSegment)((java.util.List)((RectangularShape)this).GetChildren()).get(1);
            }
            return null;
        }
        public virtual double GetFirstSideValue()
        {
            return ((RectangularShape)this).GetFirstSide().GetCrossCoord();
        }
        public virtual double GetThirdSideValue()
        {
            return ((RectangularShape)this).GetThirdSide().GetCrossCoord();
        }
        public virtual double GetFourthSideValue()
        {
            return ((RectangularShape)this).GetFourthSide().GetCrossCoord();
        }
        public virtual double GetSecondSideValue()
        {
            return ((RectangularShape)this).GetSecondSide().GetCrossCoord();
        }
        /// <summary>
        /// Plain list access with no range check, unlike GetChild.
        /// </summary>
        public OrientedSegment GetSegment(int i)
        {
            return (EditableSegment)((java.util.List)children).get(i);
        }
        /// <summary>
        /// Called for each side in turn while IsClosedPath links the ring.
        /// </summary>
        private void AttachSegment(EditableSegment aa)
        {
            aa.SetEndpoints((PathShape)this);
        }
        /// <summary>
        /// Builds an order pair from the segment's predecessor order and its own order, swapped for
        /// an x-dominant segment, and tests it inclusively: the first value must lie between the
        /// orders of sides 0 and 2, the second between sides 3 and 1. With side orders 2, 5, 8, 1
        /// and a segment with predecessor 4 and order 3, 2≤4≤8 and 1≤3≤5 give true.
        /// </summary>
        public virtual bool EnclosesHorizontal(OrientedSegment aa)
        {
            int ab = aa.GetPreviousOrder();
            int ad = aa.GetOrder();
            if (aa.IsXDominant())
            {
                int ae = ad;
                ad = ab;
                ab = ae;
            }
            return (((RectangularShape)this).GetFirstSide().GetOrder() > ab || ((RectangularShape)this).GetFourthSide().GetOrder() > ad || ((RectangularShape)this).GetThirdSide().GetOrder() < ab || ((RectangularShape)this).GetSecondSide().GetOrder() < ad ? 0 : 1) != 0;
        }
        /// <summary>
        /// Same inclusive test as EnclosesHorizontal, but the pair uses the successor's order
        /// instead of the predecessor's.
        /// </summary>
        public virtual bool EnclosesVertical(OrientedSegment aa)
        {
            int ab = aa.GetNextOrder();
            int ad = aa.GetOrder();
            if (aa.IsXDominant())
            {
                int ae = ad;
                ad = ab;
                ab = ae;
            }
            return (((RectangularShape)this).GetFirstSide().GetOrder() > ab || ((RectangularShape)this).GetFourthSide().GetOrder() > ad || ((RectangularShape)this).GetThirdSide().GetOrder() < ab || ((RectangularShape)this).GetSecondSide().GetOrder() < ad ? 0 : 1) != 0;
        }
        /// <summary>
        /// Inclusive overlap in order space: an x-dominant segment's own order must lie between
        /// sides 0 and 2 while its start-to-end order span meets the range from side 3 to side 1;
        /// any other segment swaps the roles, its own order between sides 3 and 1 and its span
        /// meeting sides 0 to 2.
        /// </summary>
        public virtual bool Overlaps(OrientedSegment aa)
        {
            if (aa.IsXDominant())
            {
                return (aa.GetOrder() < ((RectangularShape)this).GetFirstSide().GetOrder() || aa.GetOrder() > ((RectangularShape)this).GetThirdSide().GetOrder() || aa.GetStartOrder() > ((RectangularShape)this).GetSecondSide().GetOrder() || aa.GetEndOrder() < ((RectangularShape)this).GetFourthSide().GetOrder() ? 0 : 1) != 0;
            }
            return (aa.GetOrder() < ((RectangularShape)this).GetFourthSide().GetOrder() || aa.GetOrder() > ((RectangularShape)this).GetSecondSide().GetOrder() || aa.GetStartOrder() > ((RectangularShape)this).GetThirdSide().GetOrder() || aa.GetEndOrder() < ((RectangularShape)this).GetFirstSide().GetOrder() ? 0 : 1) != 0;
        }
        public override bool IsPolygon()
        {
            return true;
        }
        public double GetFirstSideCoordinate()
        {
            return ((RectangularShape)this).GetFirstSide().GetCrossCoord();
        }
        public double GetThirdSideCoordinate()
        {
            return ((RectangularShape)this).GetThirdSide().GetCrossCoord();
        }
        public double GetSecondSideCoordinate()
        {
            return ((RectangularShape)this).GetSecondSide().GetCrossCoord();
        }
        public double GetFourthSideCoordinate()
        {
            return ((RectangularShape)this).GetFourthSide().GetCrossCoord();
        }
        public RectangularShape() : base()
        {
        }
        public com.soldetro.drawing.geometry.TSConstSize GetSize()
        {
            return ((RectangularShape)this).Size;
        }
        public void SetSize(com.soldetro.drawing.geometry.TSSize tss)
        {
            ((RectangularShape)this).Size = tss;
        }
        public OrientedSegment GetSegmentForEdge(Direction aa)
        {
            return ((RectangularShape)this).GetSegment(aa.GetOrdinal());
        }
        /// <summary>
        /// Without exactly four children it only marks the shape open. With four, ConstantSize
        /// becomes (c2 - c0, c1 - c3) from the cross coordinates, e.g. sides at 10, 40, 50, 5 give
        /// width 40 and height 35, and then the sides are linked into a ring.
        /// </summary>
        public override bool IsClosedPath()
        {
            int aa = 0;
            if (((java.util.List)children).size() == 4)
            {
                java.util.Iterator ab = ((java.util.List)children).iterator();
                EditableSegment ad = (EditableSegment)ab.next();
                EditableSegment ae = ad;
                int ak = 0;
                ConstantSize = new com.soldetro.drawing.geometry.TSConstSize(((EditableSegment)((java.util.List)children).get(2)).GetCrossCoord() - ((EditableSegment)((java.util.List)children).get(0)).GetCrossCoord(), ((EditableSegment)((java.util.List)children).get(1)).GetCrossCoord() - ((EditableSegment)((java.util.List)children).get(3)).GetCrossCoord());
                ((OrientedSegment)ae).SetLevel((int)ak);
                ak++;
                ((RectangularShape)this).AttachSegment(ae);
                while (ab.hasNext())
                {
                    EditableSegment al = (EditableSegment)ab.next();
                    ae.SetNextSegment((OrientedSegment)al);
                    al.SetPreviousSegment((OrientedSegment)ae);
                    ((OrientedSegment)al).SetLevel((int)ak);
                    ak++;
                    ((RectangularShape)this).AttachSegment(al);
                    ae = al;
                }
                // Closes the ring: the last side points forward to the first and the first back to
                // the last.
                ad.SetPreviousSegment((OrientedSegment)ae);
                ae.SetNextSegment((OrientedSegment)ad);
                // The shape counts as closed only when the last side's end coordinate equals the
                // first side's cross coordinate exactly, with no tolerance.
                aa = ae.EndCoord == ad.CrossCoord ? 1 : 0;
            }
            // Closed is overwritten on every call, and becomes false for a shape without four
            // children.
            Closed = aa != 0;
            return aa != 0;
        }
        /// <summary>
        /// True selects side 0 and false side 3, the lower bounds of the two axes in ContainsPoint;
        /// GetEndSide pairs them with sides 2 and 1.
        /// </summary>
        public EditableSegment GetStartSide(bool b)
        {
            int aa = b ? 1 : 0;
            if (aa != 0)
            {
                return ((RectangularShape)this).GetFirstSide();
            }
            return ((RectangularShape)this).GetFourthSide();
        }
        public EditableSegment GetEndSide(bool b)
        {
            int aa = b ? 1 : 0;
            if (aa != 0)
            {
                return ((RectangularShape)this).GetThirdSide();
            }
            return ((RectangularShape)this).GetSecondSide();
        }
        /// <summary>
        /// Third minus first cross coordinate, read live from the sides, unlike GetSizeAlong, which
        /// uses the ConstantSize captured by the last IsClosedPath.
        /// </summary>
        public double GetWidth()
        {
            return ((RectangularShape)this).GetThirdSideCoordinate() - ((RectangularShape)this).GetFirstSideCoordinate();
        }
        public double GetHeight()
        {
            return ((RectangularShape)this).GetSecondSideCoordinate() - ((RectangularShape)this).GetFourthSideCoordinate();
        }
        /// <summary>
        /// False yields the ConstantSize width and true its height, so the result reflects the
        /// sides as they stood at the last IsClosedPath call.
        /// </summary>
        public double GetSizeAlong(bool b)
        {
            int aa = b ? 1 : 0;
            return aa == 0 ? ((RectangularShape)this).ConstantSize.getWidth() : ((RectangularShape)this).ConstantSize.getHeight();
        }
        /// <summary>
        /// Classifies by orientation alone: Up or Left counts here, Down or Right in
        /// HasVerticalEdgeType, and any other direction matches neither.
        /// </summary>
        public static bool HasHorizontalEdgeType(OrientedSegment aa)
        {
            return (((OrientedSegment)aa).GetOrientation() != Direction.Up && ((OrientedSegment)aa).GetOrientation() != Direction.Left ? 0 : 1) != 0;
        }
        public static bool HasVerticalEdgeType(OrientedSegment aa)
        {
            return (((OrientedSegment)aa).GetOrientation() != Direction.Down && ((OrientedSegment)aa).GetOrientation() != Direction.Right ? 0 : 1) != 0;
        }
        /// <summary>
        /// True compares sides 2 and 0, false compares sides 1 and 3; degenerate means the two
        /// cross coordinates are exactly equal, giving zero extent on that axis.
        /// </summary>
        public virtual bool IsDegenerateAlong(bool b)
        {
            int aa = b ? 1 : 0;
            return ((aa == 0 || ((RectangularShape)this).GetThirdSide().GetCrossCoord() != ((RectangularShape)this).GetFirstSide().GetCrossCoord()) && (aa != 0 || ((RectangularShape)this).GetSecondSide().GetCrossCoord() != ((RectangularShape)this).GetFourthSide().GetCrossCoord()) ? 0 : 1) != 0;
        }
        /// <summary>
        /// Inclusive on all four bounds, so with x bounds 0 and 10 a point at x = 10 is inside here
        /// but outside in ContainsConstPoint, which compares strictly.
        /// </summary>
        public virtual bool ContainsPoint(com.soldetro.drawing.geometry.TSPoint tsp)
        {
            return (!(((RectangularShape)this).GetFirstSide().GetCrossCoord() <= tsp.getX()) || !(this.GetFourthSide().GetCrossCoord() <= tsp.getY()) || !(((RectangularShape)this).GetThirdSide().GetCrossCoord() >= tsp.getX()) || !(((RectangularShape)this).GetSecondSide().GetCrossCoord() >= tsp.getY()) ? 0 : 1) != 0;
        }
        public virtual bool ContainsConstPoint(com.soldetro.drawing.geometry.TSConstPoint tscp)
        {
            return (!(((RectangularShape)this).GetFirstSide().GetCrossCoord() < tscp.getX()) || !(this.GetFourthSide().GetCrossCoord() < tscp.getY()) || !(((RectangularShape)this).GetThirdSide().GetCrossCoord() > tscp.getX()) || !(((RectangularShape)this).GetSecondSide().GetCrossCoord() > tscp.getY()) ? 0 : 1) != 0;
        }
        /// <summary>
        /// True when the segment overlaps the rectangle but its order pair with the predecessor is
        /// not enclosed.
        /// </summary>
        public virtual bool OverlapsOutsideEnclosure(OrientedSegment aa)
        {
            return (!((RectangularShape)this).Overlaps(aa) || ((RectangularShape)this).EnclosesHorizontal(aa) ? 0 : 1) != 0;
        }
        /// <summary>
        /// True when the segment overlaps the rectangle but its order pair with the successor is
        /// not enclosed.
        /// </summary>
        public virtual bool OverlapsInsideEnclosure(OrientedSegment aa)
        {
            return (!((RectangularShape)this).Overlaps(aa) || ((RectangularShape)this).EnclosesVertical(aa) ? 0 : 1) != 0;
        }
        public virtual int GetDepth()
        {
            return Depth;
        }
        public virtual int GetFirstSideId()
        {
            return ((RectangularShape)this).GetFirstSide().GetOrder();
        }
        public virtual int GetThirdSideId()
        {
            return ((RectangularShape)this).GetThirdSide().GetOrder();
        }
        public virtual int GetFourthSideId()
        {
            return ((RectangularShape)this).GetFourthSide().GetOrder();
        }
        public virtual int GetSecondSideId()
        {
            return ((RectangularShape)this).GetSecondSide().GetOrder();
        }
        /// <summary>
        /// Each edge setter moves one side's cross coordinate to d and the matching end of both
        /// sides next to it in the ring, so corners stay joined; here side 0 moves and sides 1 and
        /// 3 take d as their forward coordinate.
        /// </summary>
        public virtual void SetLeftEdge(double d)
        {
            ((RectangularShape)this).GetSecondSide().SetForwardCoord((double)d);
            ((RectangularShape)this).GetFourthSide().SetForwardCoord((double)d);
            ((RectangularShape)this).GetFirstSide().SetCrossCoord((double)d);
        }
        /// <summary>
        /// Moves side 2's cross coordinate and sets the reverse coordinate of its neighbours, sides
        /// 1 and 3.
        /// </summary>
        public virtual void SetTopEdge(double d)
        {
            ((RectangularShape)this).GetSecondSide().SetReverseCoord((double)d);
            ((RectangularShape)this).GetFourthSide().SetReverseCoord((double)d);
            ((RectangularShape)this).GetThirdSide().SetCrossCoord((double)d);
        }
        /// <summary>
        /// Moves side 3's cross coordinate and sets the forward coordinate of its neighbours, sides
        /// 0 and 2.
        /// </summary>
        public virtual void SetRightEdge(double d)
        {
            ((RectangularShape)this).GetFourthSide().SetCrossCoord((double)d);
            ((RectangularShape)this).GetFirstSide().SetForwardCoord((double)d);
            ((RectangularShape)this).GetThirdSide().SetForwardCoord((double)d);
        }
        /// <summary>
        /// Moves side 1's cross coordinate and sets the reverse coordinate of its neighbours, sides
        /// 0 and 2.
        /// </summary>
        public virtual void SetBottomEdge(double d)
        {
            ((RectangularShape)this).GetSecondSide().SetCrossCoord((double)d);
            ((RectangularShape)this).GetFirstSide().SetReverseCoord((double)d);
            ((RectangularShape)this).GetThirdSide().SetReverseCoord((double)d);
        }
        /// <summary>
        /// Pulls the point into the rectangle in place through LayoutMath.Clamp, x between sides 0
        /// and 2 and y between sides 3 and 1.
        /// </summary>
        public virtual void ClampPoint(com.soldetro.drawing.geometry.TSPoint tsp)
        {
            tsp.setX((double)LayoutMath.Clamp(tsp.getX(), ((RectangularShape)this).GetFirstSideValue(), ((RectangularShape)this).GetThirdSideValue()));
            tsp.setY((double)LayoutMath.Clamp(tsp.getY(), ((RectangularShape)this).GetFourthSideValue(), ((RectangularShape)this).GetSecondSideValue()));
        }
        /// <summary>
        /// Walks up the owner chain until it reaches a rectangle that strictly contains this one by
        /// side order on all four sides, rewriting Owner to that ancestor or to null, then sets
        /// Depth to that owner's Depth plus one, or to 0. A shape with no owner keeps its Depth,
        /// and the return value is 0 in every case.
        /// </summary>
        public virtual int UpdateDepth()
        {
            if (((RectangularShape)this).Owner != null)
            {
                for (;;)
                {
                    // The comparisons are strict, so sharing even one side order with an owner is
                    // enough to skip past that owner.
                    if (((RectangularShape)this).GetOwner() == null || ((RectangularShape)this).GetSecondSide().GetOrder() < ((RectangularShape)((RectangularShape)this).GetOwner()).GetSecondSide().GetOrder() && ((RectangularShape)this).GetFirstSide().GetOrder() > ((RectangularShape)((RectangularShape)this).GetOwner()).GetFirstSide().GetOrder() && ((RectangularShape)this).GetThirdSide().GetOrder() < ((RectangularShape)((RectangularShape)this).GetOwner()).GetThirdSide().GetOrder() && ((RectangularShape)this).GetFourthSide().GetOrder() > ((RectangularShape)((RectangularShape)this).GetOwner()).GetFourthSide().GetOrder())
                    {
                        break;
                    }
                    ((RectangularShape)this).Owner = ((RectangularShape)((RectangularShape)this).Owner).Owner;
                }
                if (((RectangularShape)this).GetOwner() != null)
                {
                    ((RectangularShape)this).Depth = ((RectangularShape)((RectangularShape)this).GetOwner()).Depth + 1;
                }
                else
                {
                    ((RectangularShape)this).Depth = 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// Checks by cross coordinate that side 3 is at or below side 1 and side 0 at or below side
        /// 2, then combines this with the base per-segment check; a failed geometry check dumps the
        /// shape first.
        /// </summary>
        public override bool IsValid()
        {
            int aa = !(((RectangularShape)this).GetFourthSide().GetCrossCoord() <= ((RectangularShape)this).GetSecondSide().GetCrossCoord()) || !(((RectangularShape)this).GetFirstSide().GetCrossCoord() <= ((RectangularShape)this).GetThirdSide().GetCrossCoord()) ? 0 : 1;
            if (aa == 0)
            {
                ((ShapeElement)this).Dump(true, 1);
            }
            // The base check still runs after the geometry check has failed, and the two results
            // are combined with a bitwise AND.
            aa &= base.IsValid() ? 1 : 0;
            return aa != 0;
        }
    }
}
