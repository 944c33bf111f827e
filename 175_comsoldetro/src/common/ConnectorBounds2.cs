/*
 * Models a connector as a zero-sized box inside its owner box. It turns the box's placement rules
 * into ConstraintSystem constraints and writes the resulting center back to the connector.
 * AttachToDirection picks an owner edge and sets AttachedEdge, AttachMode and Status.
 * RouteAttachedEdges reads that state to add pair, ordering and inequality constraints, and
 * RefreshPlacement adds guide and ordering constraints. Margins combine the box's half-size with
 * the tailor's margins, taken from the frame node of the connector's owner graph.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;

namespace com.soldetro.common
{
	public class ConnectorBounds2 : TBox
	{
		public const int ModeDetached = 0;

		public const int ModeStart = 1;

		public const int ModeEnd = 2;

		public const int ModeBoth = 3;

		/// <summary>
		/// Holds one of the Mode constants; RouteAttachedEdges switches on it, and 0 adds no
		/// ordering.
		/// </summary>
		public int AttachMode;

		/// <summary>
		/// Null while detached; when set, RouteAttachedEdges ties the box to this edge and
		/// UpdateGeometry casts a ray from it.
		/// </summary>
		public OrientedSegment AttachedEdge;

		internal bool IsDirty;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectorBounds2(TSConnector tsc, TBox owner, TSConstRect tscr)
			: base(tscr)
		{
			this.AttachMode = 0;
			this.AttachedEdge = null;
			// The box has no size of its own and its extent comes from the margins, each half the
			// connector's width or height: a 20 by 8 connector gets 10 left and right and 4 top
			// and bottom.
			this.Size = new TSSize(0.0, 0.0);
			this.SetLeftMargin(tsc.getWidth() / 2.0);
			this.SetRightMargin(tsc.getWidth() / 2.0);
			this.SetBottomMargin(tsc.getHeight() / 2.0);
			this.SetTopMargin(tsc.getHeight() / 2.0);
			this.Payload = tsc;
			// Status 2 marks a fresh box: the containment branch in RouteAttachedEdges needs 1,
			// and UpdateGeometry skips it unless dirty.
			this.Status = 2;
			this.Owner2 = owner;
			this.SetParent(owner);
			this.IsDirty = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void RouteAttachedEdges(ConstraintSystem system, int flags)
		{
			base.Apply(system);
			MarginFrameNode frame = (MarginFrameNode)system.FindNode((object)((PrinoVanObject)this.Payload).getOwnerGraph());
			if (this.AttachedEdge != null)
			{
				EditableSegment startSegment = (EditableSegment)this.AttachedEdge.GetStartNeighbor();
				EditableSegment endSegment = (EditableSegment)this.AttachedEdge.GetEndNeighbor();
				EditableSegment lowSide = this.GetFirstSide();
				EditableSegment highSide = this.GetThirdSide();
				EditableSegment crossHighSide = this.GetSecondSide();
				EditableSegment crossLowSide = this.GetFourthSide();
				// For a horizontal edge the second and fourth sides share its axis and are paired
				// with it, while the first and third sides are held between its neighbors; a
				// vertical edge swaps these roles.
				if (this.AttachedEdge.GetOrientation().IsVertical())
				{
					lowSide = this.GetFourthSide();
					highSide = this.GetSecondSide();
					crossHighSide = this.GetThirdSide();
					crossLowSide = this.GetFirstSide();
				}
				system.AddPairConstraint(this.AttachedEdge, (OrientedSegment)crossLowSide);
				system.AddPairConstraint(this.AttachedEdge, (OrientedSegment)crossHighSide);
				// Mode 1 orders the edge before the low cross side, mode 2 orders the high cross
				// side before the edge, and mode 3 puts the edge between both.
				switch (this.AttachMode)
				{
				case 1:
					system.AddOrdering(this.AttachedEdge, (OrientedSegment)crossLowSide);
					break;
				case 2:
					system.AddOrdering((OrientedSegment)crossHighSide, this.AttachedEdge);
					break;
				case 3:
					system.AddOrdering((OrientedSegment)crossLowSide, this.AttachedEdge);
					system.AddOrdering(this.AttachedEdge, (OrientedSegment)crossHighSide);
					break;
				}
				// Constrains the low side to the start neighbor and the high side to the end
				// neighbor. The third argument is the current gap clamped to at most zero, and the
				// flag says whether the gap is already non-negative: a gap of -4 passes -4 and
				// false, a gap of 6 passes 0 and true.
				system.AddInequalityChecked((OrientedSegment)startSegment, (OrientedSegment)lowSide, Math.Min((double)(lowSide.GetCrossCoord() - startSegment.GetCrossCoord()), 0.0), 0.0, lowSide.GetCrossCoord() - startSegment.GetCrossCoord() >= 0.0);
				system.AddInequalityChecked((OrientedSegment)highSide, (OrientedSegment)endSegment, Math.Min((double)(endSegment.GetCrossCoord() - highSide.GetCrossCoord()), 0.0), 0.0, endSegment.GetCrossCoord() - highSide.GetCrossCoord() >= 0.0);
			}
			// With Status 1 but no edge, the box is held inside its owner on all four sides. A
			// negative gap is pushed 100 further, so -3 is passed as -103 with false, while 7
			// passes 0 and true.
			if (this.Status == 1 && this.AttachedEdge == null)
			{
				TBox owner = this.GetOwner2();
				double gap = this.GetFirstSide().GetCrossCoord() - owner.GetFirstSide().GetCrossCoord();
				if (gap < 0.0)
				{
					gap -= 100.0;
				}
				system.AddInequalityChecked((OrientedSegment)owner.GetFirstSide(), (OrientedSegment)this.GetFirstSide(), Math.Min(0.0, gap), 0.0, gap >= 0.0);
				gap = this.GetFourthSide().GetCrossCoord() - owner.GetFourthSide().GetCrossCoord();
				if (gap < 0.0)
				{
					gap -= 100.0;
				}
				system.AddInequalityChecked((OrientedSegment)owner.GetFourthSide(), (OrientedSegment)this.GetFourthSide(), Math.Min(0.0, gap), 0.0, gap >= 0.0);
				gap = owner.GetThirdSide().GetCrossCoord() - this.GetThirdSide().GetCrossCoord();
				if (gap < 0.0)
				{
					gap -= 100.0;
				}
				system.AddInequalityChecked((OrientedSegment)this.GetThirdSide(), (OrientedSegment)owner.GetThirdSide(), Math.Min(0.0, gap), 0.0, gap >= 0.0);
				gap = owner.GetSecondSide().GetCrossCoord() - this.GetSecondSide().GetCrossCoord();
				if (gap < 0.0)
				{
					gap -= 100.0;
				}
				system.AddInequalityChecked((OrientedSegment)this.GetSecondSide(), (OrientedSegment)owner.GetSecondSide(), Math.Min(0.0, gap), 0.0, gap >= 0.0);
			}
			// Bit 1 of flags zeroes the first argument for the first and third sides, and bit 2
			// does so for the fourth and second, while the margin is still passed next. With
			// margin 12 and flags 1 the left constraint gets 0 and 12, the bottom one 12 and 12.
			int horizontalFactor = 1;
			int verticalFactor = 1;
			if ((flags & 1) == 1)
			{
				horizontalFactor = 0;
			}
			if ((flags & 2) == 2)
			{
				verticalFactor = 0;
			}
			double margin = (double)this.GetLeftMargin(system);
			system.AddInequalityChecked((OrientedSegment)frame.GetFirstSide(), (OrientedSegment)this.GetFirstSide(), (double)horizontalFactor * margin, margin, true);
			margin = (double)this.GetBottomMargin(system);
			system.AddInequalityChecked((OrientedSegment)frame.GetFourthSide(), (OrientedSegment)this.GetFourthSide(), (double)verticalFactor * margin, margin, true);
			margin = (double)this.GetRightMargin(system);
			system.AddInequalityChecked((OrientedSegment)this.GetThirdSide(), (OrientedSegment)frame.GetThirdSide(), (double)horizontalFactor * margin, margin, true);
			margin = (double)this.GetTopMargin(system);
			system.AddInequalityChecked((OrientedSegment)this.GetSecondSide(), (OrientedSegment)frame.GetSecondSide(), (double)verticalFactor * margin, margin, true);
		}

		public virtual void MarkDirty()
		{
			this.IsDirty = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void RefreshPlacement(ConstraintSystem system)
		{
			// The box's children are excluded from the spacing calculation, the frame positions
			// its guides by the connector's size, and two orderings put first before third and
			// fourth before second.
			EdgeSpacingCalculator calculator = system.Context();
			calculator.AddExcluded((java.util.Collection)this.GetChildren());
			MarginFrameNode frame = (MarginFrameNode)system.FindNode((object)((PrinoVanObject)this.Payload).getOwnerGraph());
			frame.PositionGuides(system, this.GetConnector().getWidth(), this.GetConnector().getHeight());
			system.AddOrdering((OrientedSegment)this.GetFirstSide(), (OrientedSegment)this.GetThirdSide());
			system.AddOrdering((OrientedSegment)this.GetFourthSide(), (OrientedSegment)this.GetSecondSide());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AttachToDirection(Direction direction)
		{
			// If the box already lies on the owner's side facing the request, and not also on the
			// opposite one, the direction reverses. For example, Up with the top equal to the
			// owner's bottom but not its top becomes Down.
			if (direction == Direction.Up && this.GetSecondSideValue() == this.GetOwner2().GetFourthSideValue() && this.GetSecondSideValue() != this.GetOwner2().GetSecondSideValue())
			{
				direction = direction.Opposite();
			}
			else if (direction == Direction.Down && this.GetSecondSideValue() == this.GetOwner2().GetSecondSideValue() && this.GetSecondSideValue() != this.GetOwner2().GetFourthSideValue())
			{
				direction = direction.Opposite();
			}
			else if (direction == Direction.Right && this.GetThirdSideValue() == this.GetOwner2().GetFirstSideValue() && this.GetThirdSideValue() != this.GetOwner2().GetThirdSideValue())
			{
				direction = direction.Opposite();
			}
			else if (direction == Direction.Left && this.GetThirdSideValue() == this.GetOwner2().GetThirdSideValue() && this.GetThirdSideValue() != this.GetOwner2().GetFirstSideValue())
			{
				direction = direction.Opposite();
			}
			TBox owner = this.GetOwner2();
			this.Status = 1;
			// The edge is the owner's segment for the direction turned clockwise, so Up selects
			// the Right segment; Right and Up set end mode 2, any other direction sets start mode
			// 1.
			this.AttachedEdge = ((RectangularShape)owner).GetSegmentForEdge(direction.Clockwise());
			if (direction.IsPositive())
			{
				this.AttachMode = 2;
			}
			else
			{
				this.AttachMode = 1;
			}
			this.IsDirty = true;
		}

		public virtual OrientedSegment GetAttachedEdge()
		{
			return this.AttachedEdge;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSRect GetBounds(ConstraintSystem system)
		{
			MarginFrameNode frame = (MarginFrameNode)system.FindNode((object)((PrinoVanObject)this.Payload).getOwnerGraph());
			TSRect tsr = new TSRect();
			tsr.setLeft(frame.GetFirstSideValue() + this.GetLeftMargin(system));
			tsr.setRight(frame.GetThirdSideValue() - this.GetRightMargin(system));
			tsr.setBottom(frame.GetFourthSideValue() + this.GetBottomMargin(system));
			tsr.setTop(frame.GetSecondSideValue() - this.GetTopMargin(system));
			double center;
			// When margins overlap, an inverted axis collapses to one coordinate at the
			// rectangle's center; for example, left 6 and right 4 both become the center x.
			if (tsr.getLeft() > tsr.getRight())
			{
				center = (double)tsr.getCenterX();
				tsr.setLeft(center);
				tsr.setRight(center);
			}
			if (tsr.getBottom() > tsr.getTop())
			{
				center = (double)tsr.getCenterY();
				tsr.setBottom(center);
				tsr.setTop(center);
			}
			return tsr;
		}

		public virtual TSConnector GetConnector()
		{
			return (TSConnector)this.Payload;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void UpdateGeometry()
		{
			// Runs when dirty or when Status is 0 or 1, so a fresh Status 2 box that is not dirty
			// leaves the connector where it is.
			if (this.IsDirty || this.Status == 1 || this.Status == 0)
			{
				TSConnector connector = (TSConnector)this.Payload;
				connector.setCenter((TSConstPoint)this.GetCenter());
				if (this.GetAttachedEdge() != null)
				{
					// An attached box casts a ray 1e10 long from its center, along the edge
					// orientation turned counterclockwise, and the connector is centered against
					// that ray within the content rect of the owner's owner.
					Direction direction = this.GetAttachedEdge().GetOrientation().CounterClockwise();
					TSPoint point = new TSPoint((TSConstPoint)this.GetCenter());
					LayoutMath.OffsetPointAlongSide(point, direction, 10000000000.0);
					EditableSegment ray = new EditableSegment((TSConstPoint)this.GetCenter(), point, direction);
					TSRect rect = ((MarginFrameNode)this.GetOwner2().GetOwner2()).GetContentRect();
					EdgeEndpointClipper.CenterConnectorInRect((TSConstRect)rect, this.GetConnector(), (OrientedSegment)ray, true);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetLeftMargin(ConstraintSystem system)
		{
			PrinoVanTailor prinoVanTailor = this.GetTailor(system);
			// Own margin plus the tailor's original margin for the same side; the other three
			// getters follow this pattern.
			return this.GetLeftMargin() + prinoVanTailor.getOriginalLeftMargin();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetRightMargin(ConstraintSystem system)
		{
			PrinoVanTailor prinoVanTailor = this.GetTailor(system);
			return this.GetRightMargin() + prinoVanTailor.getOriginalRightMargin();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetBottomMargin(ConstraintSystem system)
		{
			PrinoVanTailor prinoVanTailor = this.GetTailor(system);
			return this.GetBottomMargin() + prinoVanTailor.getOriginalBottomMargin();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetTopMargin(ConstraintSystem system)
		{
			PrinoVanTailor prinoVanTailor = this.GetTailor(system);
			return this.GetTopMargin() + prinoVanTailor.getOriginalTopMargin();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private PrinoVanTailor GetTailor(ConstraintSystem system)
		{
			// Each margin call repeats the frame lookup for the connector's owner graph to reach
			// the tailor.
			MarginFrameNode frame = (MarginFrameNode)system.FindNode((object)((PrinoVanObject)this.Payload).getOwnerGraph());
			return frame.Graph().getTailor();
		}

		public override void Accept(EdgeRoutingParams parameters)
		{
			// Fixed environment value whatever the parameters; the overrides below return
			// constants, so this box is never locked, valid, visible or ready and is always active
			// at level 1.
			this.Environment = 100.0;
		}

		public override bool IsLocked()
		{
			return false;
		}

		public override bool IsValid2()
		{
			return false;
		}

		public override int GetLevel()
		{
			return 1;
		}

		public override bool IsActive()
		{
			return true;
		}

		public override bool IsVisible()
		{
			return false;
		}

		public override bool IsReady()
		{
			return false;
		}
	}
}
