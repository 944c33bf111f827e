/*
 * Models a graph label as a box in a constraint system, either standing alone or attached to a
 * route segment on a chosen side. Apply adds size constraints for the box on both axes, the guides
 * of its guide frame and the borders of its frame. For an attached label, Apply also pins the
 * segment, ties the box to it by side and placement mode, and marks the box's children as excluded
 * in the context calculator. After solving, PlaceLabel reads the box sides back and optionally
 * clamps the centre to the segment's side. It keeps the centre within given bounds and writes it
 * to the label.
 */
namespace com.soldetro.common {

	using System;
	using com.soldetro.drawing;
	using com.soldetro.drawing.geometry;
	using com.soldetro.util;
	using java.util;

	public class LabelNode : TBox {
	
		public const   int PlaceCenter = 0;
		
		public const   int PlaceLeft = 1;
		
		public const   int PlaceRight = 2;
		
		public const   int PlaceTop = 3;
		
		public const   int SideLeft = 1;
		
		public const   int SideRight = 2;
		
		public const   int SideCenter = 0;
		
		/// <summary>
		/// Side 1 or 2 puts the box on one side of the attached segment and 0 centres it; this is
		/// only read when AttachedObject is set.
		/// </summary>
		private int side;

		/// <summary>
		/// Weight of the size offsets in Apply and of the placement-mode constraints, some of which
		/// scale it by 5 or 10.
		/// </summary>
		private double weight;

		/// <summary>
		/// When set with an attached segment, PlaceLabel stops the centre from coming within half a
		/// label size of the segment's cross coordinate.
		/// </summary>
		private bool clampToAnchor;

		/// <summary>
		/// Only exposed through IsFixed; nothing here reads it otherwise.
		/// </summary>
		private bool fixedPosition;

		/// <summary>
		/// Passed negated as both bounds of the side 1 and side 2 inequalities.
		/// </summary>
		private double margin;

		internal OrientedSegment AttachedObject;

		/// <summary>
		/// Mode 1, 2 or 3 picks the neighbours for the cross constraint; mode 0 adds none.
		/// </summary>
		public int PlacementMode;

		/// <summary>
		/// Frame passed to DrawBorders; the second constructor also uses it as Owner2.
		/// </summary>
		private MarginFrameNode frame;

		/// <summary>
		/// Gets this end label's graph label.
		/// </summary>
		public virtual   TSLabel GetLabel() {
			return (TSLabel)((PathShape)this).Payload;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private   void ApplyAttachedConstraints(ConstraintSystem constraints, EdgeSpacingCalculator calculator) {
			constraints.PinVertex(AttachedObject);
			EditableSegment startSide = GetFirstSide();
			EditableSegment endSide = GetThirdSide();
			EditableSegment lowerSide = GetFourthSide();
			EditableSegment upperSide = GetSecondSide();
			double extent = (double) GetSize().getHeight();
			// For an x-dominant segment the sides are relabelled, so lowerSide and upperSide
			// always face the segment's cross coordinate. The startSide and endSide pair lies
			// along the segment, and extent is the box size across it.
			if (AttachedObject.IsXDominant()) {
				startSide = GetFourthSide();
				endSide = GetSecondSide();
				lowerSide = GetFirstSide();
				upperSide = GetThirdSide();
				extent = (double) GetSize().getWidth();
			}
			OrientedSegment previous = AttachedObject.GetStartNeighbor();
			OrientedSegment next = AttachedObject.GetEndNeighbor();
			// Side 1 bounds lowerSide against the segment and side 2 bounds the segment against
			// upperSide, both with -margin. A neighbour sharing the segment's endpoint pair is
			// paired with startSide (previous) or endSide (next). Side 1 pairs a previous
			// neighbour of matching orientation sign and a next one of differing sign; side 2 does
			// the reverse.
			switch (side) {
			case 1:
				if ((object)previous.GetEndpointPair() == (object)AttachedObject.GetEndpointPair() && previous.GetOrientation().IsPositive() == AttachedObject.GetOrientation().IsPositive()) {
					constraints.MarkPair(previous, (OrientedSegment)startSide);
				}
				if ((object)next.GetEndpointPair() == (object)AttachedObject.GetEndpointPair() && next.GetOrientation().IsPositive() != AttachedObject.GetOrientation().IsPositive()) {
					constraints.MarkPair(next, (OrientedSegment)endSide);
				}
				constraints.AddInequality((OrientedSegment)lowerSide, AttachedObject, -margin, -margin);
				break;
			case 2:
				if ((object)previous.GetEndpointPair() == (object)AttachedObject.GetEndpointPair() && previous.GetOrientation().IsPositive() != AttachedObject.GetOrientation().IsPositive()) {
					constraints.MarkPair(previous, (OrientedSegment)startSide);
				}
				if ((object)next.GetEndpointPair() == (object)AttachedObject.GetEndpointPair() && next.GetOrientation().IsPositive() == AttachedObject.GetOrientation().IsPositive()) {
					constraints.MarkPair(next, (OrientedSegment)endSide);
				}
				constraints.AddInequality(AttachedObject, (OrientedSegment)upperSide, -margin, -margin);
				break;
			// Centred labels bound the segment against both sides with half the extent, for
			// example 10 for a box 20 across.
			case 0:
				constraints.AddInequality(AttachedObject, (OrientedSegment)upperSide, (double)0f, extent / 2);
				constraints.AddInequality((OrientedSegment)lowerSide, AttachedObject, (double)0f, extent / 2);
				break;
			}
			// These two checked inequalities are added for every attached label, whatever its
			// side.
			constraints.AddInequalityChecked(AttachedObject.GetStartNeighbor(), (OrientedSegment)endSide, (double)0f, 0.1, true);
			constraints.AddInequalityChecked((OrientedSegment)startSide, AttachedObject.GetEndNeighbor(), (double)0f, 0.1, true);
			// Modes 2 and 3 pass the backward or forward neighbour twice at ten times the weight.
			// Mode 1 uses both neighbours at plain weight and adds a fixed offset at five times
			// weight between the start and end neighbours when both exist.
			switch (PlacementMode) {
			case 2:
				constraints.AddCrossConstraint(AttachedObject.GetBackwardNeighbor(), AttachedObject.GetBackwardNeighbor(), (OrientedSegment)startSide, (OrientedSegment)endSide, weight * 10);
				break;
			case 1:
				constraints.AddCrossConstraint(AttachedObject.GetBackwardNeighbor(), AttachedObject.GetForwardNeighbor(), (OrientedSegment)startSide, (OrientedSegment)endSide, weight);
				if (previous != null && next != null) {
					constraints.AddFixedOffset(previous, next, weight * 5);
				}
				break;
			case 3:
				constraints.AddCrossConstraint(AttachedObject.GetForwardNeighbor(), AttachedObject.GetForwardNeighbor(), (OrientedSegment)startSide, (OrientedSegment)endSide, weight * 10);
				break;
			}
			calculator.AddExcluded((java.util.Collection)GetChildren());
		}

		/// <summary>
		/// Constructs a label for an anchor end.
		/// 
		/// <param name="tsl">the graph label this class wraps</param>
		/// <param name="owner">the frame node this class is associated with</param>
		/// 
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  LabelNode(TSLabel tsl, MarginFrameNode owner) : base((TSConstRect)tsl.getBounds()) {
			// A standalone label has no attached segment, side 0 and mode 0, so Apply adds only
			// size, guide and border constraints; owner serves as Owner, Owner2 and frame.
			weight = (double)0f;
			AttachedObject = null;
			margin = (double)0f;
			Owner = owner;
			((PathShape)this).Payload = tsl;
			this.Owner2 = owner;
			frame = owner;
			side = 0;
			Size = new TSSize(tsl.getSize());
			PlacementMode = 0;
			clampToAnchor = false;
			((PathShape)this).Status = 1;
		}

		/// <summary>
		/// Constructs a label centred at (x, y) and tied to a route segment: frame is the graph frame
		/// found large enough to hold the label, owner the frame of the label's own graph.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  LabelNode(TSLabel tsl, double x, double y, MarginFrameNode frame, MarginFrameNode owner, OrientedSegment segment, double margin, int side, int placementMode, double weight, bool fixedPosition, bool clampToAnchor) : base(new TSConstRect(x - tsl.getWidth() / 2, y - tsl.getHeight() / 2, x + tsl.getWidth() / 2, y + tsl.getHeight() / 2)) {
			// The box starts centred on (x, y) with the label's size, for example x 50 and width
			// 20 spanning 40 to 60. Owner gets owner, while Owner2 and frame get frame.
			this.weight = weight;
			AttachedObject = segment;
			this.margin = margin;
			Owner = owner;
			((PathShape)this).Payload = tsl;
			this.Owner2 = frame;
			this.frame = frame;
			this.side = side;
			Size = new TSSize(tsl.getSize());
			PlacementMode = placementMode;
			this.fixedPosition = fixedPosition;
			this.clampToAnchor = clampToAnchor;
			((PathShape)this).Status = 1;
		}

		/// <summary>
		/// Centers the label within the given graph bounds.
		/// 
		/// <param name="tscr">the graph bounds.</param>
		/// 
		/// <returns>   always 0</returns>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual   int PlaceLabel(TSConstRect tscr) {
			TSLabel label;
			TSPoint center;
			TSRect bounds;
			label = GetLabel();
			TSPoint.RunStaticInit();
			center = new TSPoint((GetThirdSideValue() + GetFirstSideValue()) / 2, (GetSecondSideValue() + GetFourthSideValue()) / 2);
			// Side 1 keeps the centre at least half a label size above the segment's cross
			// coordinate and side 2 at most half below it. Example: segment at 100, width 30, side
			// 1 gives a centre x of at least 115.
			if (AttachedObject != null && clampToAnchor) {
				if (AttachedObject.IsXDominant()) {
					switch (side) {
					case 1:
						center.setX(java.lang.Math.max(center.getX(), AttachedObject.GetCrossCoord() + label.getWidth() / 2));
						break;
					case 2:
						center.setX(java.lang.Math.min(center.getX(), AttachedObject.GetCrossCoord() - label.getWidth() / 2));
						break;
					}
				} else {
					switch (side) {
					case 1:
						center.setY(java.lang.Math.max(center.getY(), AttachedObject.GetCrossCoord() + label.getHeight() / 2));
						break;
					case 2:
						center.setY(java.lang.Math.min(center.getY(), AttachedObject.GetCrossCoord() - label.getHeight() / 2));
						break;
					}
				}
			}
			bounds = new TSRect((TSConstRect)tscr);
			// Shrinking by half the label size lets clamping the centre keep the whole label
			// inside; bounds 0 to 100 with width 30 allow centres 15 to 85. If the label is
			// larger, the max calls collapse the range to the shrunk left or bottom value.
			bounds.setLeft(bounds.getLeft() + label.getWidth() / 2);
			bounds.setRight(bounds.getRight() - label.getWidth() / 2);
			bounds.setBottom(bounds.getBottom() + label.getHeight() / 2);
			bounds.setTop(bounds.getTop() - label.getHeight() / 2);
			bounds.setRight(java.lang.Math.max(bounds.getLeft(), bounds.getRight()));
			bounds.setTop(java.lang.Math.max(bounds.getBottom(), bounds.getTop()));
			LayoutMath.ClampPointToRect(center, (TSConstRect)bounds);
			GetLabel().setCenter((TSConstPoint)center);
			return 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override   void Apply(ConstraintSystem constraints) {
			EdgeSpacingCalculator calculator;
			MarginFrameNode guideFrame;
			calculator = constraints.Context();
			if (AttachedObject != null) {
				ApplyAttachedConstraints(constraints, calculator);
			}
			// Size checks use the label size as the bound on each axis, and the fixed offsets are
			// weighted by weight, which is 0 for a standalone label.
			constraints.AddInequalityChecked((OrientedSegment)GetFirstSide(), (OrientedSegment)GetThirdSide(), (double)0f, Size.getWidth(), true);
			constraints.AddInequalityChecked((OrientedSegment)GetFourthSide(), (OrientedSegment)GetSecondSide(), (double)0f, Size.getHeight(), true);
			constraints.AddFixedOffset((OrientedSegment)GetFirstSide(), (OrientedSegment)GetThirdSide(), weight);
			constraints.AddFixedOffset((OrientedSegment)GetFourthSide(), (OrientedSegment)GetSecondSide(), weight);
			guideFrame = (MarginFrameNode)GetOwner2();
			guideFrame.PositionGuides(constraints, Size.getWidth(), Size.getHeight());
			((TBox)this).DrawBorders(constraints, frame);
		}

		public virtual    OrientedSegment GetAttached() {
			return AttachedObject;
		}

		public virtual   int GetSide() {
			return side;
		}

		public virtual   void SetAttached(OrientedSegment segment) {
			AttachedObject = segment;
		}

		public virtual   double GetMargin() {
			return margin;
		}

		public virtual   bool IsFixed() {
			return fixedPosition;
		}

		/// <summary>
		/// Sets Environment to zero whatever the routing parameters are.
		/// </summary>
		public override   void Accept(EdgeRoutingParams routingParams) {
			this.Environment = (double)0f;
		}

		/// <summary>
		/// These overrides report the label as unlocked, not valid, inactive, invisible and ready,
		/// at level 5, whatever its state.
		/// </summary>
		public override   bool IsLocked() {
			return false;
		}

		public override   bool IsValid2() {
			return false;
		}

		public override   int GetLevel() {
			return 5;
		}

		public override   bool IsActive() {
			return false;
		}

		public override   bool IsVisible() {
			return false;
		}

		public override   bool IsReady() {
			return true;
		}
	}
}
