/*
 * Stretches a layout toward a target width-to-height ratio by adding constraints to a
 * ConstraintSystem. Supports measures the current bounds and picks the axis to stretch. It first
 * runs a KeepPositionAction with the same gap, then gives each locked box and each inner edge
 * segment on that axis a target. Each target is its position pushed away from the bounds' center
 * by the needed scale.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using IKVM.Attributes;
using java.util;

#nullable disable
namespace com.soldetro.common
{
  [Implements(new string[] {"com.soldetro.common.ILayoutOption"})]
  public class AspectRatioAction : java.lang.Object, ILayoutOption
  {
    // Desired width divided by height; zero or less makes Supports return without adding anything.
    private double ratio = 1f;
    // Weight passed to every offset and bound this option adds, and to the KeepPositionAction it
    // runs.
    private double gap = 1f;

    public AspectRatioAction(double ratio, double gap)
    {
      this.ratio = ratio;
      this.gap = gap;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public AspectRatioAction() : this(1.0, 1.0)
    {
    }

    public virtual string GetName() => "Aspect ratio";

    public virtual void SetRatio(double ratio) => this.ratio = ratio;

    public virtual void SetGap(double gap) => this.gap = gap;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool Supports(ConstraintSystem system)
    {
      if ((double) this.ratio <= 0.0)
        return true;
      // Constraints recorded under the names of these three options are cleared before the bounds
      // are measured.
      system.ClearBounds("Compression");
      system.ClearBounds("Aspect ratio");
      system.ClearBounds("Keep position");
      TSRect bounds = system.ComputeBounds();
      double currentRatio = (double) bounds.getWidth() / (double) bounds.getHeight();
      double scale;
      bool horizontal;
      double low;
      double high;
      // Example: bounds 200 wide and 100 high give 2.0; a target of 3.0 is wider, so scale is 1.5
      // along the horizontal axis, while a target of 1.0 gives scale 2.0 along the vertical axis
      // instead.
      if ((double) this.ratio > currentRatio)
      {
        scale = (double) this.ratio / currentRatio;
        horizontal = true;
        low = (double) bounds.getLeft();
        high = (double) bounds.getRight();
      }
      else
      {
        scale = currentRatio / (double) this.ratio;
        horizontal = false;
        low = (double) bounds.getBottom();
        high = (double) bounds.getTop();
      }
      // Bounds the segments picked by the horizontal flag at their current positions before the
      // scaled targets below are added.
      new KeepPositionAction(this.gap, (Set) null, horizontal, !horizontal, true).Supports(system);
      double center = (low + high) / 2.0;
      java.util.Iterator vertexIterator = system.Vertices().iterator();
      while (vertexIterator.hasNext())
      {
        TBox box = (TBox) vertexIterator.next();
        if (box.IsLocked())
        {
          EditableSegment startSide = ((RectangularShape) (object) box).GetStartSide(horizontal);
          EditableSegment endSide = ((RectangularShape) (object) box).GetEndSide(horizontal);
          double middle = ((double) startSide.GetCrossCoord() + (double) endSide.GetCrossCoord()) / 2.0;
          // The box midpoint's distance from the center is multiplied by scale, so center 100,
          // midpoint 120 and scale 1.5 give a target of 130.
          double target = ((middle - center) * scale) + center;
          system.AddOffset((OrientedSegment) startSide, (OrientedSegment) endSide, target, this.gap);
        }
      }
      java.util.Iterator edgeIterator = system.Edges().iterator();
      while (edgeIterator.hasNext())
      {
        OrthogonalEdgeRouter2 router = (OrthogonalEdgeRouter2) edgeIterator.next();
        if (router.IsValid2())
        {
          java.util.Iterator segmentIterator = ((RoutedPath) (object) router).GetChildren().iterator();
          while (segmentIterator.hasNext())
          {
            EditableSegment segment = (EditableSegment) segmentIterator.next();
            // First and last segments are left alone; only inner segments that are vertical when
            // stretching horizontally, or horizontal otherwise, get a scaled target.
            if (!((RoutedPath) (object) router).IsFirstSegment((OrientedSegment) segment) && !((RoutedPath) (object) router).IsLastSegment((OrientedSegment) segment) && ((object) segment.GetOrientationNode() == (object) Orientation.Horizontal) == !horizontal)
            {
              double target = ((double) segment.GetCrossCoord() - center) * scale + center;
              system.AddBound(segment, target, this.gap);
            }
          }
        }
      }
      return true;
    }
  }
}
