/*
 * Loads a 6 by 5 grid of points 10 apart into NearestPointFinder and checks the nearest point to a
 * position, the nearest to a stored point, and a radius search.
 */
using com.soldetro.common;
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using Xunit;

// The point tree the proximity layout links its points with (ProximityGraphLayout.RunLayout).
public class NearestPointFinderTests
{
    [Fact]
    public void FindsTheNearestOfManyPointsAndSkipsTheQueryPointItself()
    {
        TSArrayList points = new TSArrayList();
        // Points are added column by column, so index 13 is column 2, row 3: the point (20, 30).
        for (int x = 0; x < 6; x++)
        {
            for (int y = 0; y < 5; y++)
            {
                points.add(new TSConstPoint(x * 10.0, y * 10.0));
            }
        }
        TSConstPoint inner = (TSConstPoint)points.get(13);
        NearestPointFinder finder = new NearestPointFinder();
        finder.LoadPoints(points);

        // (30, 20) is √5 away from (31, 18), closer than (30, 10) at about 8.06.
        TSConstPoint nearest = finder.FindNearestPoint(31.0, 18.0);
        // The stored point is excluded, so the answer is one of its neighbours 10 away.
        TSConstPoint neighbour = finder.FindNearestToPoint(inner);

        Assert.Equal(30.0, nearest.getX());
        Assert.Equal(20.0, nearest.getY());
        Assert.NotSame(inner, neighbour);
        Assert.Equal(10.0, neighbour.distance(inner), 6);
        // The centre (20, 20) and its four neighbours at exactly 10 count, so the radius is
        // inclusive; the diagonals at about 14.1 do not.
        Assert.Equal(5, finder.FindPointsWithinRadius(20.0, 20.0, 10.0).size());
    }
}
