using System.Reflection;
using com.soldetro.common;
using Xunit;

// The port spreading of the compaction step (CompactionLayout.ApplyBoundedOffsets), which needs no
// graph; the graphs wait on the licence check.
public class CompactionTests
{
    [Fact]
    public void PortsSpreadWiderThanTheirBandAreRescaledOntoTheBand()
    {
        CompactionLayout layout = new CompactionLayout();
        typeof(CompactionLayout).GetField("minSpacing", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(layout, 100.0);
        double[] recentered = new double[3];

        // Three ports 6 apart on a node 10 wide: the band is [-4, 4].
        typeof(CompactionLayout).GetMethod("ApplyBoundedOffsets", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(layout,
            new object[] { 10.0, 3, new double[] { 6.0, 6.0, 6.0 }, new double[] { -1.0, 0.0, 1.0 }, new double[] { 1.0, 1.0, 1.0 }, recentered });

        Assert.Equal(new double[] { -4.0, 0.0, 4.0 }, recentered);
    }
}
