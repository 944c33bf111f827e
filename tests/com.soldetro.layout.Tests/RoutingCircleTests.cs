/*
 * Checks routing and circle helpers on their own: attaching and detaching ports on a cell side,
 * the smallest enclosing circle, clipping a point to a box side, and prepending to a routed path.
 */
using com.soldetro.common;
using com.soldetro.drawing.geometry;
using Xunit;

// Routing and circle helpers of 175 that run without a graph (graphs wait on the licence check).
public class RoutingCircleTests
{
    [Fact]
    public void AFreshPortAttachesAndAnUnlinkedOneDetachesWithoutLosingTheSide()
    {
        QuadEdge cell = new QuadEdge();
        Port first = new Port(0);
        first.CreateReversed();
        Port loose = new Port(0);
        loose.CreateReversed();
        // The loose port gets its own level and sequence before attaching to the same cell.
        loose.BaseLevel = 5;
        loose.Sequence = 9;

        first.AttachTo(cell);
        loose.AttachTo(cell);
        // Detaching the loose port must leave the first port as both head and tail of side 0.
        loose.Detach();

        Assert.Same(first, cell.Sides[0].head);
        Assert.Same(first, cell.Sides[0].tail);
    }

    [Fact]
    public void TheSmallestCircleOfARepeatedPointAndAnotherSpansBoth()
    {
        PathHolder input = new PathHolder();
        input.GetPath().add(new TSConstPoint(0.0, 0.0));
        // The repeated point must not disturb the result: the circle through (0, 0) and (10, 0)
        // has radius 5.
        input.GetPath().add(new TSConstPoint(0.0, 0.0));
        input.GetPath().add(new TSConstPoint(10.0, 0.0));
        SmallestCircleSolver solver = new SmallestCircleSolver();

        solver.Initialize(input);
        solver.RunStep();

        Assert.Equal(5.0, ((CircleResult)solver.GetOutput()).GetRadius(), 6);
    }

    [Fact]
    public void APointNearTheLeftSideIsClippedToTheLeftSide()
    {
        BendNode box = new BendNode(0.0, 0.0, null);
        box.SetBounds(0.0, 0.0, 100.0, 50.0);
        // The point is 5 from the left side, 95 from the right and 25 from the top and bottom, so
        // the left side is nearest.
        TSPoint point = new TSPoint(5.0, 25.0);

        int side = box.ClipPoint(point, new DistanceVector(4));

        // The left side is reported as 3, and the point moves to x 0 with y unchanged.
        Assert.Equal(3, side);
        Assert.Equal(0.0, point.getX());
        Assert.Equal(25.0, point.getY());
    }

    [Fact]
    public void PrependingAPointMovesTheFirstSegmentOfALongerPath()
    {
        RoutedPath path = new RoutedPath();
        path.TryAppend(new EditableSegment(new TSConstPoint(0.0, 0.0), new TSConstPoint(10.0, 0.0), Direction.Right));
        path.TryAppend(new EditableSegment(new TSConstPoint(10.0, 0.0), new TSConstPoint(10.0, 10.0), Direction.Up));
        // Called for its effect on the path; its result is not used.
        path.IsClosedPath();

        // The new point moves the first segment's start rather than adding a segment, so the count
        // stays 2 and point 0 has y 5.
        path.PrependSegmentAt(new TSConstPoint(0.0, 5.0));

        Assert.Equal(2, path.GetChildCount());
        Assert.Equal(5.0, path.GetPoint(0).getY());
    }
}
