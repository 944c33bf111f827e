/*
 * Wraps a drawing node as a layout box so its size and placement can be worked out and written
 * back. The constructor sizes the box from the node, stores the node as payload and attaches it to
 * a parent layout. ExpandToInclude widens the box around rectangles, Apply adds its constraints
 * and borders, and UpdateNodeBounds copies the resulting rectangle onto a collapsed node.
 */
namespace com.soldetro.common
{
	using System;

	public class ExpandableNodeBounds:TBox
	{
		public ExpandableNodeBounds(com.soldetro.drawing.TSDNode tsdn, TBox parentLayout, com.soldetro.drawing.geometry.TSConstRect rect):base(rect)
		{
			// An expanded node starts as a zero-size box; a collapsed one starts at its original
			// size.
			if (tsdn.isExpanded())
				Size = new com.soldetro.drawing.geometry.TSSize(0, 0);
			else
				Size = new com.soldetro.drawing.geometry.TSSize(tsdn.getOriginalSize());
			Payload = tsdn;
			Status = 0;
			SetParent(parentLayout);
		}
		public virtual void  UpdateNodeBounds()
		{
			// Status 3 skips the write-back; the constructor starts at 0.
			if (Status != 3)
			{
				com.soldetro.drawing.TSDNode tsdn = (com.soldetro.drawing.TSDNode) Payload;
				com.soldetro.drawing.geometry.TSRect rect = ToRect();
				
				if (!tsdn.isExpanded())
					tsdn.setBoundsInternal(rect);
			}
		}
		public virtual com.soldetro.drawing.TSDNode GetNode()
		{
			return (com.soldetro.drawing.TSDNode) Payload;
		}
		public virtual void  ExpandToInclude(com.soldetro.drawing.geometry.TSConstRect rect, bool b)
		{

			// True grows margins, false grows offsets. Each side keeps the larger of its current
			// amount and the rectangle's overhang: first side at 10 and rect left at 4 gives at
			// least 6, while a rect inside the box leaves non-negative amounts as they are.
			int m = (b)?1:0;
			if (m == 1)
			{
				SetLeftMargin(System.Math.Max(GetLeftMargin(), GetFirstSideCoordinate() - rect.getLeft()));
				SetBottomMargin(System.Math.Max(GetBottomMargin(), GetFourthSideCoordinate() - rect.getBottom()));
				SetRightMargin(System.Math.Max(GetRightMargin(), rect.getRight() - GetThirdSideCoordinate()));
				SetTopMargin(System.Math.Max(GetTopMargin(), rect.getTop() - GetSecondSideCoordinate()));
			}
			else
			{
				SetLeftOffset(System.Math.Max(GetLeftOffset(), GetFirstSideCoordinate() - rect.getLeft()));
				SetBottomOffset(System.Math.Max(GetBottomOffset(), GetFourthSideCoordinate() - rect.getBottom()));
				SetRightOffset(System.Math.Max(GetRightOffset(), rect.getRight() - GetThirdSideCoordinate()));
				SetTopOffset(System.Math.Max(GetTopOffset(), rect.getTop() - GetSecondSideCoordinate()));
			}
		}
		public override void  Apply(ConstraintSystem system)
		{

			// Base constraints go in before the borders. Owner2 must be a MarginFrameNode or the
			// cast throws.
			base.Apply(system);
			DrawBorders(system, (MarginFrameNode) Owner2);
		}
		public override void  Accept(EdgeRoutingParams layoutInfo)
		{

			Environment = layoutInfo.horizontalWeight;
		}
		/// <summary>
		/// Fixed answers: this box is always locked and at level 0, and the remaining status
		/// queries are false.
		/// </summary>
		public override bool IsLocked()
		{
			return true;
		}
		public override bool IsValid2()
		{
			return false;
		}
		public override int GetLevel()
		{
			return 0;
		}
		public override bool IsActive()
		{
			return false;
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
