using com.soldetro.common;
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using Xunit;

// The order in which an edge group is expanded (EdgeGroup.ReindexReversed sorts by RankComparer).
public class RankComparerTests
{
    [Fact]
    public void EdgesWhoseStartNeighboursShareACrossCoordinateKeepTheirOrder()
    {
        java.util.Comparator byRank = (java.util.Comparator)System.Activator.CreateInstance(
            typeof(EdgeGroup).Assembly.GetType("com.soldetro.common.RankComparer"), true);
        // Both segments start at the same horizontal segment, so their start neighbours tie.
        EditableSegment neighbour = new EditableSegment(new TSConstPoint(0, 0), new TSConstPoint(20, 0), null);
        BinaryNode first = Edge(neighbour, 5);
        BinaryNode second = Edge(neighbour, 15);
        java.util.ArrayList edges = new java.util.ArrayList(java.util.Arrays.asList(new object[] { first, second }));

        TSSort.sort(edges, byRank);

        Assert.Equal(new object[] { first, second }, edges.toArray());
    }

    private static BinaryNode Edge(EditableSegment neighbour, double x)
    {
        EditableSegment segment = new EditableSegment(new TSConstPoint(x, 0), new TSConstPoint(x, 10), null);
        segment.SetPreviousSegment(neighbour);
        segment.SetNextSegment(neighbour);
        return new BinaryNode(segment);
    }
}
