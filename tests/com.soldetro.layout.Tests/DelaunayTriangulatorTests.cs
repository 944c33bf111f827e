using System.Reflection;
using com.soldetro.common;
using com.soldetro.util;
using Xunit;

// The triangulation itself builds a graph, which waits on the licence check; its mapping holds
// the triangulator's node map, set here as Execute leaves it.
public class DelaunayTriangulatorTests
{
    private class Triangulator : DelaunayTriangulator
    {
        public void ResetForNextRun() => Reset();
    }

    [Fact]
    public void ResettingKeepsTheMappingHandedOutEarlier()
    {
        Triangulator triangulator = new Triangulator();
        TSHashMap nodeMap = new TSHashMap();
        GridCell cell = new GridCell(1, 2);
        nodeMap.put(cell, "node");
        typeof(DelaunayTriangulator).GetField("nodeMap", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(triangulator, nodeMap);

        triangulator.ResetForNextRun();

        Assert.Equal("node", nodeMap.get(cell));
    }
}
