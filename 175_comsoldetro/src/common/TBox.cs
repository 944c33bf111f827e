/*
 * Models a rectangle whose four side segments are created in the constructor and then read as
 * values by the geometry helpers. In those helpers the first side is the minimum X, the third the
 * maximum X, the fourth the minimum Y and the second the maximum Y. The box sits in a hierarchy:
 * SetParent sets both owner fields and the depth, which FindCommonAncestor and GetTotalOffset
 * walk. For layout, Apply first runs SaveState, which partitions segment lists depending on
 * Status. It then adds size-limit, padding and ordering constraints to the ConstraintSystem.
 * DrawBorders separately ties each side to a frame's sides using the margin and offset fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using com.soldetro.drawing.geometry;
using IKVM.Attributes;
using java.lang;
using java.util;
using com.soldetro.drawing;
using com.soldetro.util;

namespace com.soldetro.common
{
	/// <summary>
	/// A rectangular box in a nesting hierarchy that keeps margins and offsets
	/// relative to its owner and contributes its boundaries to a constraint system.
	/// </summary>
	[Implements(new string[] { "com.soldetro.common.IStateHolder" })]
	[SourceFile(null)]
	public abstract class TBox : RectangularShape, IStateHolder
	{
		// The four margins are added to the tailor's original margins as lower bounds in
		// DrawBorders.
		private double leftMargin;

		private double rightMargin;

		private double bottomMargin;

		private double topMargin;

		// The four offsets, plus the system tolerance, are added to the tailor's original margins
		// as upper bounds in DrawBorders.
		private double leftOffset;

		private double rightOffset;

		private double bottomOffset;

		private double topOffset;

		// Read only by Apply: when non-null, its height and width are passed negated as the second
		// bound between opposite sides.
		private TSSize sizeLimit;

		// Null until EnsureChildren or AddChild creates it; SetParent and Clear set it back to
		// null.
		public List Children;

		// Summed over this box and all its parents by GetTotalOffset.
		public double Environment;

		// Set together with Owner in SetParent; DrawBorders checks its visibility and PrintState
		// prints its id.
		public TBox Owner2;

		// Read only by Apply: when non-null, the same height or width is passed as both bounds
		// between opposite sides.
		private TSSize padding;

		[HideFromReflection]
		public abstract bool IsActive();

		[HideFromReflection]
		public abstract int GetLevel();

		[HideFromReflection]
		public abstract bool IsVisible();

		public abstract void Accept(EdgeRoutingParams parameters);

		[HideFromReflection]
		public abstract bool IsLocked();

		[HideFromReflection]
		public abstract bool IsValid2();

		[HideFromReflection]
		public abstract bool IsReady();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetBounds(double left, double bottom, double right, double top) {
			((RectangularShape)this).SetLeftEdge(left);
			((RectangularShape)this).SetTopEdge(right);
			((RectangularShape)this).SetRightEdge(bottom);
			((RectangularShape)this).SetBottomEdge(top);
		}

		public virtual TBox GetOwner2()
		{
			return this.Owner2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TBox GetParent()
		{
			return (TBox)GetOwner();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void EnsureChildren()
		{
			// The list is assigned before AttachTo, so the AddChild calls it triggers find a
			// non-null list and do not enter AttachTo again.
			if (this.Children == null)
			{
				this.Children = new NodeList();
				this.AttachTo((PathShape)this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AttachTo(PathShape shape)
		{
			// Every element of the shape's list is cast to OrientedSegment, so any element of
			// another type throws InvalidCastException. When the shape is this box, its own side
			// segments are copied in.
			this.AddChildren(shape.GetChildren());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddChildren(List list)
		{
			Iterator iterator;
			// AddChild runs as the loop's step expression, so the body is empty.
			for (iterator = list.iterator(); iterator.hasNext(); this.AddChild((OrientedSegment)iterator.next()))
			{
				;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Contains(TBox other)
		{
			// The bounds are inclusive, so a box contains itself and boxes that share an edge with
			// it.
			return other.GetFirstSideValue() >= GetFirstSideValue() && other.GetThirdSideValue() <= GetThirdSideValue() && other.GetFourthSideValue() >= GetFourthSideValue() && other.GetSecondSideValue() <= GetSecondSideValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SaveState(ConstraintSystem system)
		{
			// Status 3 partitions the PathShape's own segment list and drops the first segment
			// from its groups. Status 2 copies the Owner2 segments, which throws when Owner2 is
			// null. Status 1 only creates the list, and any other status does nothing here.
			switch (((PathShape)this).Status)
			{

				case 3:
				{
					system.PartitionConstraints(GetChildren());
					system.RemoveFromGroups(CollectionUtil.CreateSingletonList((object)GetFirstChild()));
					break;
				}

				case 2:
				{
					this.AttachTo((PathShape)this.Owner2);
					break;
				}

				case 1:
				{
					this.EnsureChildren();
					break;
				}
			}
			// This is the separate Children list, not GetChildren(), so in case 3 both lists may
			// be partitioned.
			if (this.Children != null)
			{
				system.PartitionConstraints(this.Children);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddChild(OrientedSegment segment)
		{
			// On first use the list is seeded with the box's own side segments, so the added
			// segment follows them; duplicates are not checked.
			if (this.Children == null)
			{
				this.Children = new NodeList();
				this.AttachTo((PathShape)this);
			}
			this.Children.add((object)segment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TBox(TSConstRect tscr)
		{
			this.Environment = 0f;
			this.leftMargin = 0f;
			this.rightMargin = 0f;
			this.bottomMargin = 0f;
			this.topMargin = 0f;
			this.leftOffset = 0f;
			this.rightOffset = 0f;
			this.bottomOffset = 0f;
			this.topOffset = 0f;
			// The one origin point is passed as both ends of all four sides, in the order Up,
			// Right, Down, Left. After the path is closed, SetBounds moves the sides using the
			// values from tscr.
			TSPoint origin = new TSPoint(0.0, 0.0);
			this.TryAddSegment((TSConstPoint)origin, (TSConstPoint)origin, Direction.Up);
			this.TryAddSegment((TSConstPoint)origin, (TSConstPoint)origin, Direction.Right);
			this.TryAddSegment((TSConstPoint)origin, (TSConstPoint)origin, Direction.Down);
			this.TryAddSegment((TSConstPoint)origin, (TSConstPoint)origin, Direction.Left);
			this.IsClosedPath();
			this.SetBounds(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void GrowToFit(TSConstSize tscs)
		{
			// Each dimension only grows. For example, a size of 10x4 fitted to 6x8 becomes 10x8.
			this.Size.setHeight(java.lang.Math.max(this.Size.getHeight(), tscs.getHeight()));
			this.Size.setWidth(java.lang.Math.max(this.Size.getWidth(), tscs.getWidth()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetPadding(double width, double height)
		{
			// This replaces any earlier padding; it has no effect until Apply runs.
			this.padding = new TSSize(width, height);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int ClipPoint(TSPoint tsp, DistanceVector distances)
		{
			// The point is clamped into the box and moved in place. Each side gets a score:
			// distance to the side divided by a fifth of the smaller box dimension, combined with
			// the matching distances entry. Index 0 is top, 1 right, 2 bottom and 3 left.
			DistanceVector scores = new DistanceVector(distances);
			tsp.setX(LayoutMath.Clamp(tsp.getX(), GetFirstSideValue(), GetThirdSideValue()));
			tsp.setY(LayoutMath.Clamp(tsp.getY(), GetFourthSideValue(), GetSecondSideValue()));
			// For example, take a box with x 0..10 and y 0..20, so unit = 10/5 = 2. The point
			// (9,5) then scores 7.5, 0.5, 2.5 and 4.5 with zero distances, so side 1 wins and x
			// becomes 10.
			double unit = java.lang.Math.min(GetThirdSideValue() - GetFirstSideValue(), GetSecondSideValue() - GetFourthSideValue()) / 5d;
			scores.AddAt(0, (GetSecondSideValue() - tsp.getY()) / unit);
			scores.AddAt(1, (GetThirdSideValue() - tsp.getX()) / unit);
			scores.AddAt(2, (tsp.getY() - GetFourthSideValue()) / unit);
			scores.AddAt(3, (tsp.getX() - GetFirstSideValue()) / unit);
			// The point snaps onto the chosen side, and that side's index is returned.
			int side = scores.IndexOfMin();
			switch (side)
			{

				case 0:
				{
					tsp.setY(GetSecondSideValue());
					break;
				}

				case 1:
				{
					tsp.setX(GetThirdSideValue());
					break;
				}

				case 2:
				{
					tsp.setY(GetFourthSideValue());
					break;
				}

				case 3:
				{
					tsp.setX(GetFirstSideValue());
					break;
				}
			}
			return side;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TBox FindCommonAncestor(TBox other)
		{
			// First the deeper box is lifted until the depths match, then both climb in step until
			// they meet. For example, with this box at depth 3 and other at depth 5, other is
			// lifted twice first. This relies on Depth being the parent's depth plus one, as
			// SetParent sets it.
			TBox box = this;
			while (true)
			{
				if (other == null || other.Depth <= box.Depth)
				{
					break;
				}
				other = (TBox)other.GetOwner();
			}
			while (true)
			{
				if (box == null || box.Depth <= other.Depth)
				{
					break;
				}
				box = (TBox)box.GetOwner();
			}
			while (true)
			{
				// If the chains never meet, null is returned.
				if (other == null || box == null || (object)other == (object)box)
				{
					break;
				}
				other = (TBox)other.GetOwner();
				box = (TBox)box.GetOwner();
			}
			return other;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsZeroSize()
		{
			// True only when width and height are both exactly zero.
			return System.Math.Abs(GetThirdSideValue() - GetFirstSideValue()) <= 0.0 && System.Math.Abs(GetSecondSideValue() - GetFourthSideValue()) <= 0.0;
		}

		public virtual void SetParent(TBox parent)
		{
			Owner = parent;
			this.Owner2 = parent;
			this.Children = null;
			// With a null parent, Depth keeps its old value.
			if (Owner != null)
			{
				Depth = parent.Depth + 1;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetTotalOffset()
		{
			double d;
			TBox box;
			// For example, Environment values 2, 3 and 0 up the chain give 5.
			for (d = 0.0, box = this; box != null; box = box.GetParent())
			{
				d = d + box.Environment;
			}
			return d;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Overlaps(TBox other)
		{
			// True only when other is contained by value and, by id, each of its sides lies
			// strictly inside this box's matching side.
			return !(!this.Contains(other) || other.GetFirstSideId() <= this.GetFirstSideId() || other.GetThirdSideId() >= this.GetThirdSideId() || other.GetFourthSideId() <= this.GetFourthSideId() || other.GetSecondSideId() >= this.GetSecondSideId());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSRect ToRect()
		{
			TSRect.Initialize();
			TSRect tSRect = new TSRect(GetFirstSideValue(), GetFourthSideValue(), GetThirdSideValue(), GetSecondSideValue());
			return tSRect;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSPoint GetCenter()
		{
			TSPoint.RunStaticInit();
			// For example, x 0..10 and y 0..4 give (5,2).
			TSPoint tSPoint = new TSPoint((GetFirstSideValue() + GetThirdSideValue()) / 2d, (GetFourthSideValue() + GetSecondSideValue()) / 2d);
			return tSPoint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetDistance(TBox other)
		{
			double d;
			// A null box counts as infinitely far away.
			if (other == null)
			{
				d = double.PositiveInfinity;
			}
			else
			{
				double minX = GetFirstSideValue();
				double maxX = GetThirdSideValue();
				double minY = GetFourthSideValue();
				double maxY = GetSecondSideValue();
				double otherMinX = other.GetFirstSideValue();
				double otherMaxX = other.GetThirdSideValue();
				double otherMinY = other.GetFourthSideValue();
				double otherMaxY = other.GetSecondSideValue();
				// dx is the smallest gap between any pair of x edges, and dy the same for y edges.
				// When the x ranges overlap strictly, d is cut to dy, and when the y ranges
				// overlap, to dx. For example, x 0..10/y 0..10 against x 4..6/y 15..20 gives dx 4
				// and dy 5, so d = 9, then 5 because the x ranges overlap.
				double dx = java.lang.Math.min(java.lang.Math.min(System.Math.Abs(minX - otherMinX), System.Math.Abs(minX - otherMaxX)), java.lang.Math.min(System.Math.Abs(maxX - otherMinX), System.Math.Abs(maxX - otherMaxX)));
				double dy = java.lang.Math.min(java.lang.Math.min(System.Math.Abs(minY - otherMinY), System.Math.Abs(minY - otherMaxY)), java.lang.Math.min(System.Math.Abs(maxY - otherMinY), System.Math.Abs(maxY - otherMaxY)));
				d = dx + dy;
				if (maxX > otherMinX && minX < otherMaxX)
				{
					d = java.lang.Math.min(d, dy);
				}
				if (maxY > otherMinY && minY < otherMaxY)
				{
					d = java.lang.Math.min(d, dx);
				}
			}
			return d;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void PrintState(int i)
		{
			// Labels X0,Y0 show the first and fourth sides, and X1,Y1 the third and second sides.
			// "Mode" shows GetLevel.
			TSSystem.print("TBox", i);
			TSSystem.print(new java.lang.StringBuilder().append(" Id:").append(GetId()).toString(), i);
			TSSystem.print(new java.lang.StringBuilder().append(" X0,Y0: ").append(GetFirstSideValue()).append(",").append(GetFourthSideValue()).toString(), i);
			TSSystem.print(new java.lang.StringBuilder().append(" X1,Y1: ").append(GetThirdSideValue()).append(",").append(GetSecondSideValue()).toString(), i);
			TSSystem.print(new java.lang.StringBuilder().append(" Mode: ").append(this.GetLevel()).toString(), i);
			TSSystem.print(new java.lang.StringBuilder().append(" Depth: ").append(Depth).toString(), i);
			TSSystem.print(new java.lang.StringBuilder().append(" Environment: ").append(this.Environment).toString(), i);
			TSSystem.print(" Owner:", i);
			if (this.GetOwner2() == null)
			{
				TSSystem.print("null", i);
			}
			else
			{
				TSSystem.print((long)GetOwner2().GetId(), i);
			}
			TSSystem.println(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool DrawBorders(ConstraintSystem system, MarginFrameNode frame)
		{
			// Constraints are added only when Owner2 exists and is visible. Left and bottom run
			// from frame to box, right and top from box to frame. For example, original left
			// margin 5, leftMargin 2, leftOffset 8 and tolerance 0.5 give bounds 7 and 13.5.
			int visible = (this.GetOwner2() == null || !this.GetOwner2().IsVisible() ? 0 : 1);
			if (visible != 0)
			{
				PrinoVanTailor tailor = frame.Graph().getTailor();
				system.AddInequalityChecked((OrientedSegment)frame.GetFirstSide(), (OrientedSegment)GetFirstSide(), tailor.getOriginalLeftMargin() + this.leftMargin, tailor.getOriginalLeftMargin() + this.leftOffset + system.Tolerance(), true);
				double minBottom = tailor.getOriginalBottomMargin() + this.bottomMargin;
				double maxBottom = tailor.getOriginalBottomMargin() + this.bottomOffset + system.Tolerance();
				system.AddInequalityChecked((OrientedSegment)frame.GetFourthSide(), (OrientedSegment)this.GetFourthSide(), minBottom, maxBottom, true);
				system.AddInequalityChecked((OrientedSegment)this.GetThirdSide(), (OrientedSegment)frame.GetThirdSide(), tailor.getOriginalRightMargin() + this.rightMargin, tailor.getOriginalRightMargin() + this.rightOffset + system.Tolerance(), true);
				system.AddInequalityChecked((OrientedSegment)this.GetSecondSide(), (OrientedSegment)frame.GetSecondSide(), tailor.getOriginalTopMargin() + this.topMargin, tailor.getOriginalTopMargin() + this.topOffset + system.Tolerance(), true);
			}
			return visible != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Apply(ConstraintSystem system)
		{
			// SaveState runs first so the segment lists are partitioned before this box's own
			// constraints are added.
			SaveState(system);
			if (sizeLimit != null)
			{
				system.AddInequality((OrientedSegment)this.GetSecondSide(), (OrientedSegment)this.GetFourthSide(), 0.0, -sizeLimit.getHeight());
				system.AddInequality((OrientedSegment)this.GetThirdSide(), (OrientedSegment)GetFirstSide(), 0.0, -sizeLimit.getWidth());
			}
			if (padding != null)
			{
				system.AddInequality((OrientedSegment)this.GetFourthSide(), (OrientedSegment)this.GetSecondSide(), padding.getHeight(), padding.getHeight());
				system.AddInequality((OrientedSegment)GetFirstSide(), (OrientedSegment)this.GetThirdSide(), padding.getWidth(), padding.getWidth());
			}
			// These keep the first side before the third and the fourth before the second, whether
			// or not a limit or padding was set.
			system.AddOrdering((OrientedSegment)GetFirstSide(), (OrientedSegment)this.GetThirdSide());
			system.AddOrdering((OrientedSegment)this.GetFourthSide(), (OrientedSegment)this.GetSecondSide());
		}

		// Drops the payload and empties the list before discarding it, so any other holder of the
		// same list also sees it empty. A later AddChild or EnsureChildren rebuilds the list from
		// the box's sides.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Clear()
		{
			((PathShape)this).Payload = null;
			if (this.Children != null)
			{
				this.Children.clear();
			}
			this.Children = null;
		}

		// The setters store any value; nothing keeps a margin at or below its matching offset.
		public virtual double GetLeftMargin()
		{
			return this.leftMargin;
		}

		public virtual void SetLeftMargin(double d)
		{
			this.leftMargin = d;
		}

		public virtual double GetRightMargin()
		{
			return this.rightMargin;
		}

		public virtual void SetRightMargin(double d)
		{
			this.rightMargin = d;
		}

		public virtual double GetBottomMargin()
		{
			return this.bottomMargin;
		}

		public virtual void SetBottomMargin(double d)
		{
			this.bottomMargin = d;
		}

		public virtual double GetTopMargin()
		{
			return this.topMargin;
		}

		public virtual void SetTopMargin(double d)
		{
			this.topMargin = d;
		}

		public virtual double GetLeftOffset()
		{
			return this.leftOffset;
		}

		public virtual void SetLeftOffset(double d)
		{
			this.leftOffset = d;
		}

		public virtual double GetRightOffset()
		{
			return this.rightOffset;
		}

		public virtual void SetRightOffset(double d)
		{
			this.rightOffset = d;
		}

		public virtual double GetBottomOffset()
		{
			return this.bottomOffset;
		}

		public virtual void SetBottomOffset(double d)
		{
			this.bottomOffset = d;
		}

		public virtual double GetTopOffset()
		{
			return this.topOffset;
		}

		public virtual void SetTopOffset(double d)
		{
			this.topOffset = d;
		}
	}
}
