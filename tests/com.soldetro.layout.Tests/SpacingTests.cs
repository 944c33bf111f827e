/*
 * Checks constant-spacing arithmetic, running the outer-size calculation on a worker task with a
 * time limit.
 */
using System.Threading.Tasks;
using com.soldetro.drawing.geometry;
using Xunit;

// Spacing arithmetic that needs no graph.
public class SpacingTests
{
    [Fact]
    public void OuterSizeLeavesTheInnerSizeAfterBothProportionalParts()
    {
        double size = 0;
        // The calculation runs on a task so that a call that never returns fails the test after 10
        // seconds instead of hanging it.
        Task task = Task.Run(() => size = TSSpacing.calculateOuterSize(new TSConstSpacing(0, 100), new TSConstSpacing(0, 100), 80));

        Assert.True(task.Wait(10000), "no answer");
        Assert.Equal(100, size, 6);
    }

    [Fact]
    public void CombinedSpacingTakesTheProportionalPartAsThePercentageItShows()
    {
        TSConstSpacing spacing = new TSConstSpacing(2, 50);

        Assert.EndsWith(": 50.0%", spacing.toString());
        // Combined spacing is the constant 2 plus 50% of 10, which gives 7.
        Assert.Equal(7, spacing.getCombinedSpacing(10), 6);
    }
}
