/*
 * Checks geometry primitives: a ray with zero direction, the order in which composed transforms
 * apply, polygon containment across a notch, and the angular order of directions.
 */
using System.Threading.Tasks;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.service.layout;
using Xunit;

// Geometry the layouts and the nested drawing rest on; none of it needs a graph.
public class GeometryTests
{
    [Fact]
    public void ARayWithoutDirectionEndsInsteadOfHanging()
    {
        TSConstRect rect = new TSConstRect(0, 0, 10, 10);
        // Start and direction point coincide; running on a task lets a hang fail the five-second
        // wait instead of blocking the test run.
        Task<TSConstPoint> ray = Task.Run(() => rect.intersectionWithRay(new TSConstPoint(5, 5), new TSConstPoint(5, 5)));

        Assert.True(ray.Wait(5000));
        Assert.Null(ray.Result);
    }

    [Fact]
    public void ComposingAppliesThisTransformAndThenTheOther()
    {
        TSExpTransform inner = new TSExpTransform();
        inner.setScale(2);
        inner.setOffsetX(10);
        TSExpTransform outer = new TSExpTransform();
        outer.setScale(3);
        outer.setOffsetX(5);

        inner.compose(outer);

        // compose applies inner first and then outer: 1 × 2 + 10 = 12, then 12 × 3 + 5 = 41.
        Assert.Equal(outer.transformX(2 * 1 + 10.0), inner.transformX(1));
    }

    [Fact]
    public void ARectangleCrossingAVerticalOutlineEdgeIsNotContained()
    {
        // A square with a narrow notch cut from the top between x 60 and 70; the rectangle's
        // corners and centre lie inside, but it spans the notch.
        java.util.ArrayList points = new java.util.ArrayList();
        foreach (double[] p in new[] { new[] { 0.0, 0 }, new[] { 100.0, 0 }, new[] { 100.0, 100 }, new[] { 70.0, 100 }, new[] { 70.0, 40 }, new[] { 60.0, 40 }, new[] { 60.0, 100 }, new[] { 0.0, 100 } })
        {
            points.add(new TSConstPoint(p[0], p[1]));
        }
        TSPolygonShape shape = new TSPolygonShape(points);

        // The first four arguments span x 10 to 50 and y 60 to 80, left of the notch, so the
        // rectangle is inside.
        Assert.True(shape.contains(10, 60, 50, 80, 50, 50, 100, 100));
        // Widened to x 90, the rectangle spans the notch between x 60 and 70 and is refused.
        Assert.False(shape.contains(10, 60, 90, 80, 50, 50, 100, 100));
    }

    [Fact]
    public void DirectionsOnTheNegativeXAxisSortBeforeAllOthers()
    {
        // The comparer type is not public, so it is looked up by name and created through its
        // non-public constructor.
        java.util.Comparator byAngle = (java.util.Comparator)System.Activator.CreateInstance(
            typeof(TSCommonGraphLayoutHelper).Assembly.GetType("com.soldetro.service.layout.PointAngleComparer"), true);
        TSConstPoint left = new TSConstPoint(-1, 0);

        Assert.True(byAngle.compare(left, new TSConstPoint(0, 1)) < 0);
        Assert.True(byAngle.compare(left, new TSConstPoint(0, -1)) < 0);
        // Straight up sorts before straight down.
        Assert.True(byAngle.compare(new TSConstPoint(0, 1), new TSConstPoint(0, -1)) < 0);
    }
}
