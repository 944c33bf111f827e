/*
 * Checks that a label map built for 50000 nodes and no edges starts with an empty node list.
 */
using com.soldetro.common;
using Xunit;

public class GraphLabelMapTests
{
    [Fact]
    public void AMapForManyNodesAndNoEdgesIsBuilt()
    {
        GraphLabelMap map = new GraphLabelMap(50000, 0);

        Assert.Equal(0, map.GetNodeList().size());
    }
}
