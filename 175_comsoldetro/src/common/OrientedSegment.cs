/*
 * Models an axis-aligned segment as a direction plus three numbers: StartCoord and EndCoord along
 * its axis and CrossCoord across it. A vertical segment stores y values along its axis and x as
 * its cross value. Segments link to each other through PreviousSegment and NextSegment inside a
 * PathShape. Where a link is missing, the neighbour lookups fall back to the route's ports for a
 * connector or wrap around for a polygon. Each instance takes a sequential id from a static
 * counter when it is built, and the static constructor creates the four shared comparators once.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	public class OrientedSegment : java.lang.Object
	{
		/// <summary>
		/// It starts at -1 from Init and is read as a neighbour's order by the order-based methods.
		/// </summary>
		internal int Order;

		public static Comparator StartComparer;

		public static Comparator EndComparer;

		public object Tag;

		private int id;

		/// <summary>
		/// Created only on the first AddListener call, so GetListeners returns null until a label
		/// has been added.
		/// </summary>
		private Set listeners;

		internal Direction Orientation;

		internal double StartCoord;

		internal OrientedSegment PreviousSegment;

		internal OrientedSegment NextSegment;

		/// <summary>
		/// -double.Epsilon, the negative of the smallest positive double, marks SpaceX and SpaceY
		/// as unset. The Is…Unset methods test for it by exact equality, and IsValid accepts it
		/// because it is finite.
		/// </summary>
		internal double SpaceX;

		internal double SpaceY;

		internal int Level;

		internal double EndCoord;

		internal double CrossCoord;

		internal PathShape Endpoints;

		internal NodeGroup2 Group;

		internal Port Route;

		public static Comparator LengthComparer;

		public static Comparator OrderComparer;

		/// <summary>
		/// Holds the next id to hand out. It starts at 1 in the static constructor, so the first
		/// segment built gets id 1.
		/// </summary>
		public static int InstanceCounter;

		/// <summary>
		/// The four bounds start at zero and change only through ExpandBounds, which can only widen
		/// them, so the box always contains the origin.
		/// </summary>
		private double boundMinX;

		private double boundMaxX;

		private double boundMinY;

		private double boundMaxY;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Orientation GetOrientationNode()
		{
			return Orientation.GetAxis();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetLength()
		{
			// The result does not depend on direction: start 5 and end 2 give 3.
			return java.lang.Math.abs(StartCoord - EndCoord);
		}

		public double GetCrossCoord()
		{
			return CrossCoord;
		}

		public int GetOrder()
		{
			return Order;
		}

		public OrientedSegment GetNextSegment()
		{
			return NextSegment;
		}

		public OrientedSegment GetPreviousSegment()
		{
			return PreviousSegment;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsFlipped()
		{
			// True for horizontal segments. Together with IsXDominant it lets an undefined
			// direction match neither case.
			return Orientation.IsHorizontal();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetStartPoint(TSPoint tsp)
		{
			// A vertical segment with cross 4 and start 1 yields (4, 1). Any other direction,
			// including undefined, puts StartCoord in x.
			if ((IsXDominant()))
			{
				tsp.setLocation(CrossCoord, StartCoord);
				return;
			}
			tsp.setLocation(StartCoord, CrossCoord);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetEndPoint(TSPoint tsp)
		{
			if ((IsXDominant()))
			{
				tsp.setLocation(CrossCoord, EndCoord);
				return;
			}
			tsp.setLocation(EndCoord, CrossCoord);
		}

		public Direction GetOrientation()
		{
			return Orientation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Print(bool newLine, int indent)
		{
			TSSystem.print("Oriented segment::", indent);
			// An undefined direction prints only " not valid.". Otherwise the id, the ends, the
			// cross value, the direction, the order, the group id (-1 when there is none), any
			// neighbour ids and the spacing are printed.
			if ((IsOriented()))
			{
				TSSystem.print("id ", indent);
				TSSystem.print((long) GetId(), indent);
				TSSystem.print(" (", indent);
				TSSystem.print(StartCoord, indent);
				TSSystem.print(", ", indent);
				TSSystem.print(EndCoord, indent);
				TSSystem.print("; ", indent);
				TSSystem.print(java.lang.Double.toString(CrossCoord) + "; ", indent);
				Orientation.PrintDebug(false, indent);
				TSSystem.print("; order" + Order, indent);
				TSSystem.print("; group", indent);
				if ((object) Group == null)
				{
					TSSystem.print(-1L, indent);
				}
				else
				{
					TSSystem.print((long) Group.GetId(), indent);
				}
				if ((HasCoons()) && (object) GetSCoon() != null)
				{
					TSSystem.print("; sCoon ", indent);
					TSSystem.print((long) GetSCoon().GetId(), indent);
				}
				if ((HasCoons()) && (object) GetTCoon() != null)
				{
					TSSystem.print("; tCoon ", indent);
					TSSystem.print((long) GetTCoon().GetId(), indent);
				}
				TSSystem.print(" space[", indent);
				TSSystem.print(SpaceX, indent);
				TSSystem.print(", ", indent);
				TSSystem.print(SpaceY, indent);
				TSSystem.print("]", indent);
				TSSystem.print(")", indent);
			}
			else
			{
				TSSystem.print(" not valid.", indent);
			}
			if (newLine)
			{
				TSSystem.println("", indent);
			}
		}

		public int GetId()
		{
			return id;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsValid()
		{
			// Rejects non-finite coordinates or spacing, and also a positive segment that runs
			// high to low or a negative one that runs low to high. Zero-length segments and
			// segments with an undefined direction pass the direction checks.
			if ((false == LayoutMath.IsFinite(StartCoord)) || (false == LayoutMath.IsFinite(EndCoord)) || (false == LayoutMath.IsFinite(SpaceX)) || (false == LayoutMath.IsFinite(SpaceY)) || ((IsForward()) && StartCoord > EndCoord) || ((IsReversedDirection()) && EndCoord > StartCoord))
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool IsSameOrientation(OrientedSegment other)
		{
			return Orientation.IsParallelTo(other.Orientation);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsOriented()
		{
			return Orientation.IsDefined();
		}

		internal void SetLevel(int level)
		{
			Level = level;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsXDominant()
		{
			// True for vertical segments. Every point conversion branches on this, using
			// CrossCoord as x and the along-axis values as y.
			return Orientation.IsVertical();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetPreviousOrder()
		{
			// Uses the neighbour lookup with fallbacks, so the first segment of a connector reads
			// its start port's order and the first segment of a polygon reads the last child's. A
			// neighbour must exist.
			OrientedSegment oriSeg = GetBackwardNeighbor();
			return oriSeg.GetOrder();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetNextOrder()
		{
			OrientedSegment oriSeg = GetForwardNeighbor();
			return oriSeg.GetOrder();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetStartOrder()
		{
			// The start of a positive segment faces its backward neighbour, so a negative or
			// undefined segment takes its start order from the forward neighbour.
			if ((IsForward()))
			{
				return GetPreviousOrder();
			}
			return GetNextOrder();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetEndOrder()
		{
			if ((IsForward()))
			{
				return GetNextOrder();
			}
			return GetPreviousOrder();
		}

		public PathShape GetEndpointPair()
		{
			return Endpoints;
		}

		public NodeGroup2 GetGroup()
		{
			return Group;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool HasCoons()
		{
			// Works out to "the shape is a polygon, or this is its first or last child". A middle
			// segment of a non-polygon shape gives false; Endpoints must be set.
			return ((!(GetEndpointPair()).IsPolygon() && (object) (GetEndpointPair()).GetFirstChild() != (object) this && (object) (GetEndpointPair()).GetLastChild() != (object) this) ? 0 : 1) != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment GetSCoon()
		{
			// In a connector only the first child has one, the route's start port. In other shapes
			// the first child wraps to the last child and later ones return their previous link.
			if ((GetEndpointPair()).IsConnector())
			{
				if ((object) this == (object) (GetEndpointPair()).GetFirstChild())
				{
					return ((RoutedPath) (object) GetEndpointPair()).GetStartPort();
				}
				return null;
			}
			else
			{
				PathShape endpoints = GetEndpointPair();
				if ((object) this == (object) endpoints.GetFirstChild())
				{
					return endpoints.GetLastChild();
				}
				return GetPreviousSegment();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment GetTCoon()
		{
			// Mirrors GetSCoon: a connector's last child returns the end port, and in other shapes
			// the last child wraps to the first child and the others return their next link.
			if ((GetEndpointPair()).IsConnector())
			{
				if ((object) this == (object) (GetEndpointPair()).GetLastChild())
				{
					return ((RoutedPath) (object) GetEndpointPair()).GetEndPort();
				}
				return null;
			}
			else
			{
				PathShape endpoints = GetEndpointPair();
				if ((object) this == (object) endpoints.GetLastChild())
				{
					return endpoints.GetFirstChild();
				}
				return GetNextSegment();
			}
		}

		public virtual double GetBoundMinY()
		{
			return boundMinY;
		}

		public virtual double GetBoundMaxY()
		{
			return boundMaxY;
		}

		public virtual double GetBoundMaxX()
		{
			return boundMaxX;
		}

		public virtual double GetBoundMinX()
		{
			return boundMinX;
		}

		public double GetStartCoord()
		{
			return StartCoord;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment GetStartNeighbor()
		{
			// A positive segment starts at its backward neighbour; negative and undefined ones
			// start at the forward neighbour.
			if ((IsForward()))
			{
				return GetBackwardNeighbor();
			}
			return GetForwardNeighbor();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment GetEndNeighbor()
		{
			// This tests for negative rather than positive, so an undefined direction also gives
			// the forward neighbour here, just as in GetStartNeighbor.
			if ((IsReversedDirection()))
			{
				return GetBackwardNeighbor();
			}
			return GetForwardNeighbor();
		}

		public int GetLevel()
		{
			return Level;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetLowCoord()
		{
			// When the ends agree with the direction this is the smaller end: positive 2→5 and
			// negative 5→2 both give 2. An undefined direction gives EndCoord.
			if ((Orientation.IsPositive()))
			{
				return StartCoord;
			}
			return EndCoord;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetHighCoord()
		{
			if ((Orientation.IsPositive()))
			{
				return EndCoord;
			}
			return StartCoord;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment GetForwardNeighbor()
		{
			// The explicit link comes first. For the last segment a connector continues into its
			// end port and a polygon wraps to its first child, while any other shape gives null.
			// Endpoints must be set when the link is missing.
			OrientedSegment neighbor = NextSegment;
			if (neighbor == null)
			{
				if ((GetEndpointPair()).IsConnector())
				{
					neighbor = ((RoutedPath) (object) GetEndpointPair()).GetEndPort();
				}
				else
				if ((GetEndpointPair()).IsPolygon())
				{
					neighbor = GetEndpointPair().GetFirstChild();
				}
			}
			return neighbor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment GetBackwardNeighbor()
		{
			// Mirror of GetForwardNeighbor: a connector falls back to its start port and a polygon
			// wraps to its last child.
			OrientedSegment neighbor = PreviousSegment;
			if (neighbor == null)
			{
				if ((GetEndpointPair()).IsConnector())
				{
					neighbor = ((RoutedPath) (object) GetEndpointPair()).GetStartPort();
				}
				else
				if ((GetEndpointPair()).IsPolygon())
				{
					neighbor = GetEndpointPair().GetLastChild();
				}
			}
			return neighbor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsReversedDirection()
		{
			return Orientation.IsNegative();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsForward()
		{
			return Orientation.IsPositive();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstPoint GetConstPoint()
		{
			if ((IsXDominant()))
			{
				return new TSConstPoint(CrossCoord, StartCoord);
			}
			return new TSConstPoint(StartCoord, CrossCoord);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstPoint GetEndPoint()
		{
			if ((IsXDominant()))
			{
				return new TSConstPoint(CrossCoord, EndCoord);
			}
			return new TSConstPoint(EndCoord, CrossCoord);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment GetReverseNeighbor()
		{
			// Uses only the raw links, with no port or wrap fallback: a negative direction gives
			// the previous link, and anything else gives the next one.
			if ((IsReversedDirection()))
			{
				return GetPreviousSegment();
			}
			return GetNextSegment();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Init()
		{
			// Both constructors call this first. It assigns the next id and marks the direction as
			// undefined, the spacing as unset and the order as -1.
			id = InstanceCounter;
			InstanceCounter++;
			Orientation = Direction.Undefined;
			SpaceX = -double.Epsilon;
			SpaceY = -double.Epsilon;
			Order = -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment()
		{
			boundMinX = 0;
			boundMaxX = 0;
			boundMinY = 0;
			boundMaxY = 0;
			Init();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment(TSConstPoint tscp1, TSConstPoint tscp2, Direction direction)
		{
			boundMinX = 0;
			boundMaxX = 0;
			boundMinY = 0;
			boundMaxY = 0;
			Init();
			// When the points differ, the direction computed between them replaces the argument,
			// so the argument only counts when the points coincide. If the direction is vertical,
			// (1, 2) to (1, 7) stores start 2, end 7 and cross 1. If it ends up undefined, the
			// coordinates stay at zero.
			if (false == tscp1.equals(tscp2))
			{
				Direction computed = Direction.DirectionBetween(tscp1, tscp2);
				direction = computed;
			}
			if ((direction.IsDefined()))
			{
				Orientation = direction;
				if ((direction.IsVertical()))
				{
					StartCoord = tscp1.getY();
					EndCoord = tscp2.getY();
					CrossCoord = tscp1.getX();
				}
				else
				{
					StartCoord = tscp1.getX();
					EndCoord = tscp2.getX();
					CrossCoord = tscp1.getY();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment GetPrevious()
		{
			return GetPreviousSegment();
		}

		public double GetEndCoord()
		{
			return EndCoord;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment GetNext()
		{
			return GetNextSegment();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSegment GetStartSideNeighbor()
		{
			// Like GetStartNeighbor, but it returns the raw link without the port or wrap
			// fallback, so it can be null at a path end.
			if ((IsForward()))
			{
				return GetPreviousSegment();
			}
			return GetNextSegment();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetOrderLocation(TSPoint tsp)
		{
			if ((IsXDominant()))
			{
				// Packs this segment's order and the backward neighbour's order into a point, with
				// this segment's order as x for vertical segments and as y otherwise. The backward
				// neighbour must exist.
				tsp.setLocation((double) Order, (double) GetBackwardNeighbor().Order);
				return;
			}
			tsp.setLocation((double) GetBackwardNeighbor().Order, (double) Order);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetReverseOrderLocation(TSPoint tsp)
		{
			if ((IsXDominant()))
			{
				// Same packing as SetOrderLocation, but it uses the forward neighbour's order.
				tsp.setLocation((double) Order, (double) GetForwardNeighbor().Order);
				return;
			}
			tsp.setLocation((double) GetForwardNeighbor().Order, (double) Order);
		}

		public void SetSpaceX(double d)
		{
			SpaceX = d;
		}

		public double GetSpaceX()
		{
			return SpaceX;
		}

		public void ResetSpaceX()
		{
			SpaceX = -double.Epsilon;
		}

		public bool IsSpaceXUnset()
		{
			return SpaceX == -double.Epsilon;
		}

		public void SetSpaceY(double d)
		{
			SpaceY = d;
		}

		public double GetSpaceY()
		{
			return SpaceY;
		}

		public void ResetSpaceY()
		{
			SpaceY = -double.Epsilon;
		}

		public bool IsSpaceYUnset()
		{
			return SpaceY == -double.Epsilon;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ExpandBounds(double d1, double d2, TSConstRect rect)
		{
			// Widens the box to include a rectangle of rect's size centred at (d1, d2). With
			// centre (10, 0) and width 4, boundMaxX becomes at least 12, while boundMinX stays at
			// 0 because min(0, 8) is 0.
			boundMinX = java.lang.StrictMath.min(boundMinX, d1 - rect.getWidth() / 2);
			boundMaxX = java.lang.StrictMath.max(boundMaxX, d1 + rect.getWidth() / 2);
			boundMaxY = java.lang.StrictMath.max(boundMaxY, d2 + rect.getHeight() / 2);
			boundMinY = java.lang.StrictMath.min(boundMinY, d2 - rect.getHeight() / 2);
		}

		public virtual Port GetRoute()
		{
			return Route;
		}

		public virtual Set GetListeners()
		{
			return listeners;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddListener(LabelNode label)
		{
			if (listeners == null)
			{
				listeners = new NodeSet();
			}
			listeners.add(label);
		}

		static OrientedSegment()
		{
			// Runs once before the first use of the type, so every segment shares these comparator
			// instances and the counter starts at 1.
			InstanceCounter = 1;
			StartComparer = (Comparator) new PositionOrderComparer();
			EndComparer = (Comparator) new ReversePositionComparer();
			LengthComparer = (Comparator) new NodeOrderComparer2();
			OrderComparer = (Comparator) new PrimaryOrderComparer();
		}
	}
}
