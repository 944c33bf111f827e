/*
 * A TBox whose Payload is a TSDGraph. It acts as a frame whose sides sit around the graph's
 * content, set apart by the margins from the graph's PrinoVanTailor. GetContentRect, Inflate and
 * GetRectInset derive rectangles by moving each side inward by the original margins, which shows
 * that the first, second, third and fourth sides act as left, top, right and bottom.
 * PositionGuides, Apply and ArrangeAroundPoint add the matching constraints to a ConstraintSystem.
 * ClampMargins writes back into the tailor how far the sides reach past the graph bounds.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public class MarginFrameNode : TBox
    {
        /// <summary>
        /// Only the two constructors that take a ConstraintSystem create the guides. They stay null
        /// with the TSDGraph-only constructor, so ArrangeAroundPoint needs one of the other two.
        /// </summary>
        public EditableSegment YGuide;
        public EditableSegment XGuide;
        /// <summary>
        /// Exposed through IsLocked2; IsLocked ignores it and returns false.
        /// </summary>
        public bool Locked;
        public bool HasFixedSize;

        public virtual TSDGraph Graph()
        {
            return (TSDGraph)Payload;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSRect GetContentRect()
        {
            TSRect tsrect = new TSRect();
            PrinoVanTailor tailor = Graph().getTailor();
            tsrect.setLeft(GetFirstSideValue() + tailor.getOriginalLeftMargin());
            tsrect.setRight(GetThirdSideValue() - tailor.getOriginalRightMargin());
            tsrect.setBottom(GetFourthSideValue() + tailor.getOriginalBottomMargin());
            tsrect.setTop(GetSecondSideValue() - tailor.getOriginalTopMargin());
            return tsrect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PositionGuides(ConstraintSystem system, double xMargin, double yMargin)
        {
            PrinoVanTailor tailor = Graph().getTailor();
            double width =
                tailor.getOriginalLeftMargin() + tailor.getOriginalRightMargin() + system.Tolerance() + xMargin;
            double height = tailor.getOriginalBottomMargin() + tailor.getOriginalTopMargin() + yMargin;
            system.AddInequality(GetFourthSide(), GetSecondSide(), height, height + system.Tolerance());
            system.AddInequality(GetFirstSide(), GetThirdSide(), width, width + system.Tolerance());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarginFrameNode(ConstraintSystem system, TSDGraph g, ExpandableNodeBounds parent, TSConstRect r, bool useFrameSize)
            : base(r)
        {
            if (useFrameSize)
            {
                SetSize(new TSSize(g.getFrameBounds().getSize()));
            }
            else
            {
                SetSize(new TSSize(0.0, 0.0));
            }

            HasFixedSize = true;
            Locked = false;
            YGuide = system.GetOrCreateConstraint(new Object());
            YGuide.SetCrossCoord(g.expandedTransformY(0.0));
            YGuide.SetOrientation(Direction.Right);
            XGuide = system.GetOrCreateConstraint(new Object());
            XGuide.SetCrossCoord(g.expandedTransformX(0.0));
            XGuide.SetOrientation(Direction.Down);
            Status = 0;
            Payload = g;
            SetParent(parent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarginFrameNode(ConstraintSystem system, TSDGraph g, TSConstRect r, bool nested)
            : base(r)
        {
            Size = new TSSize(0.0, 0.0);
            Payload = g;
            HasFixedSize = false;
            Locked = false;
            YGuide = system.GetOrCreateConstraint(new Object());
            YGuide.SetCrossCoord(g.expandedTransformY(0.0));
            YGuide.SetOrientation(Direction.Right);
            XGuide = system.GetOrCreateConstraint(new Object());
            XGuide.SetCrossCoord(g.expandedTransformX(0.0));
            XGuide.SetOrientation(Direction.Down);
            if (nested)
                Status = 1;
            else
                Status = 0;
            SetParent(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarginFrameNode(TSDGraph g)
            : base(g.getFrameBounds())
        {
            Size = new TSSize(0.0, 0.0);
            Payload = g;
            HasFixedSize = false;
            Locked = false;
            YGuide = null;
            XGuide = null;
            Status = 0;
            SetParent(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSRect Inflate(double l)
        {
            TSRect tsrect = GetContentRect();
            tsrect.setLeft(tsrect.getLeft() - l);
            tsrect.setRight(tsrect.getRight() + l);
            tsrect.setBottom(tsrect.getBottom() - l);
            tsrect.setTop(tsrect.getTop() + l);
            return tsrect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSRect GetRectInset(TBox box)
        {
            TSRect tsrect = GetContentRect();
            tsrect.setLeft(tsrect.getLeft() + box.GetLeftMargin());
            tsrect.setRight(tsrect.getRight() - box.GetRightMargin());
            tsrect.setBottom(tsrect.getBottom() + box.GetBottomMargin());
            tsrect.setTop(tsrect.getTop() - box.GetTopMargin());
            return tsrect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ApplySideFlags(int pri)
        {
            if ((pri & 4) == 0)
            {
                SetRightEdge(-1E+200);
            }
            else
            {
                SetRightEdge(GetFourthSideValue() + Graph().getTailor().getBottomMargin() - 0.1);
            }

            if ((pri & 8) == 0)
            {
                SetBottomEdge(1E+200);
            }
            else
            {
                SetBottomEdge(GetSecondSideValue() - Graph().getTailor().getTopMargin() + 0.1);
            }

            if ((pri & 1) == 0)
            {
                SetLeftEdge(-1E+200);
            }
            else
            {
                SetLeftEdge(GetFirstSideValue() + Graph().getTailor().getLeftMargin() - 0.1);
            }

            if ((pri & 2) == 0)
                SetTopEdge(1E+200);
            else
                SetTopEdge(GetThirdSideValue() - Graph().getTailor().getRightMargin() + 0.1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ClampMargins()
        {
            if (GetOwner2() != null)
            {
                TSDGraph tsdGraph = (TSDGraph)Payload;
                PrinoVanTailor tailor = tsdGraph.getTailor();
                TSConstRect tsConstRect = tsdGraph.getBounds();
                double right = GetThirdSideValue() - tsConstRect.getRight();
                double left = tsConstRect.getLeft() - GetFirstSideValue();
                double top = GetSecondSideValue() - tsConstRect.getTop();
                double bottom = tsConstRect.getBottom() - GetFourthSideValue();
                double rightMargin = Math.max(right, tailor.getOriginalRightMargin());
                double leftMargin = Math.max(left, tailor.getOriginalLeftMargin());
                double bottomMargin = Math.max(bottom, tailor.getOriginalBottomMargin());
                double topMargin = Math.max(top, tailor.getOriginalTopMargin());
                tailor.setRightMarginInternal(rightMargin);
                tailor.setLeftMarginInternal(leftMargin);
                tailor.setBottomMarginInternal(bottomMargin);
                tailor.setTopMarginInternal(topMargin);
            }

            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Apply(ConstraintSystem system)
        {
            // Adds the base constraints first. When there is an owner, each side is partitioned
            // together with the owner's matching side, using a fresh two-element list per pair.
            // The margin bounds come last, with no extra space.
            base.Apply(system);
            if (GetOwner2() != null)
            {
                TBox owner = GetOwner2();
                TSArrayList tsArrayList = new TSArrayList(2);
                ((List)tsArrayList).add(GetFirstSide());
                ((List)tsArrayList).add(owner.GetFirstSide());
                system.PartitionConstraints((List)tsArrayList);
                tsArrayList = new TSArrayList(2);
                ((List)tsArrayList).add(GetSecondSide());
                ((List)tsArrayList).add(owner.GetSecondSide());
                system.PartitionConstraints((List)tsArrayList);
                tsArrayList = new TSArrayList(2);
                ((List)tsArrayList).add(GetThirdSide());
                ((List)tsArrayList).add(owner.GetThirdSide());
                system.PartitionConstraints((List)tsArrayList);
                tsArrayList = new TSArrayList(2);
                ((List)tsArrayList).add(GetFourthSide());
                ((List)tsArrayList).add(owner.GetFourthSide());
                system.PartitionConstraints((List)tsArrayList);
            }

            PositionGuides(system, 0.0, 0.0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ArrangeAroundPoint(ConstraintSystem system, TSConstPoint newCorner)
        {
            PrinoVanTailor tailor = Graph().getTailor();
            // Each call passes the same value as lower and upper bound, tying a side to a guide at
            // a fixed offset. A left margin of 10, XGuide at 0 and a corner x of 50 give an offset
            // of -40.
            double offset = tailor.getOriginalLeftMargin() + XGuide.GetCrossCoord() - newCorner.getX();
            system.AddInequalityChecked(GetFirstSide(), XGuide, offset, offset, false);
            offset = tailor.getOriginalBottomMargin() + YGuide.GetCrossCoord() - newCorner.getY();
            system.AddInequalityChecked(GetFourthSide(), YGuide, offset, offset, false);
            offset = tailor.getOriginalRightMargin() + newCorner.getX() - XGuide.GetCrossCoord();
            system.AddInequalityChecked(XGuide, GetThirdSide(), offset, offset, false);
            offset = tailor.getOriginalTopMargin() + newCorner.getY() - YGuide.GetCrossCoord();
            system.AddInequalityChecked(YGuide, GetSecondSide(), offset, offset, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsAncestorOf(PathShape shape)
        {
            while (true)
            {
                if (shape != null)
                {
                    if (shape != this)
                        shape = shape.GetOwner();
                    else
                        break;
                }
                else
                    break;
            }

            return shape == this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Accept(EdgeRoutingParams routing)
        {
            if (GetOwner() == null)
            {
                Environment = 1.0;
            }
            else
            {
                Environment = routing.verticalWeight - routing.horizontalWeight;
            }
        }

        public virtual bool IsLocked2()
        {
            return Locked;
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
            return 2;
        }

        public override bool IsActive()
        {
            return false;
        }

        public override bool IsVisible()
        {
            return true;
        }

        public override bool IsReady()
        {
            return false;
        }
    }
}
