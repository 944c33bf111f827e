/*
 * Checks layout helpers on their own: default connector label kind and side, rank stability of the
 * two-pass sorter, and merging chains in a partition forest.
 */
using com.soldetro.common;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using Xunit;

// Layout helpers of 175's common folder that run without a graph (graphs wait on the licence
// check).
public class LayoutHelperTests
{
    /// <summary>
    /// An empty subclass gives the test an instance of TSConnectorLabel.
    /// </summary>
    private class ConnectorLabel : TSConnectorLabel
    {
    }

    [Fact]
    public void AConnectorLabelWithNothingStoredGetsTheDefaultKindAndSide()
    {
        LabelStore store = new LabelStore();
        ConnectorLabel label = new ConnectorLabel();

        // With nothing stored for the label, the store returns its default kind and side.
        Assert.Equal(1, store.GetConnectorLabelKind(label));
        Assert.Equal(4, store.GetConnectorLabelSide(label));
    }

    [Fact]
    public void TheSorterRanksTheSameCoordinatesAlikeInEitherInputOrder()
    {
        // The same object's rank must not depend on whether it came first or second in the input.
        Assert.Equal(RankOfFirst(false), RankOfFirst(true));
    }

    private static int RankOfFirst(bool reversedInput)
    {
        // The two items hold the same pair of values in swapped slots, with identical flags.
        NodeCoordinates first = Coordinates(0, 5);
        NodeCoordinates second = Coordinates(5, 0);
        TSArrayList items = new TSArrayList();
        items.add(reversedInput ? second : first);
        items.add(reversedInput ? first : second);
        ItemListHolder2 holder = new ItemListHolder2();
        holder.SetItems(items);
        TwoPassSorter sorter = new TwoPassSorter();
        sorter.Initialize(holder);
        sorter.RunStep();
        // The rank is read from the same object whichever order the items were added in.
        return first.GetRank();
    }

    private static NodeCoordinates Coordinates(int firstValue, int secondValue)
    {
        NodeCoordinates coordinates = new NodeCoordinates();
        coordinates.SetFirst(firstValue);
        coordinates.SetSecond(secondValue);
        coordinates.SetFirstFlag(1);
        coordinates.SetSecondFlag(0);
        return coordinates;
    }

    [Fact]
    public void MergingAChainJoinsItsEdgeWithTheTargetsEdgeToTheSameChain()
    {
        PartitionForest forest = new PartitionForest(8);
        Chain target = forest.AddNode(Segment(0.0));
        Chain source = forest.AddNode(Segment(5.0));
        Chain other = forest.AddNode(Segment(10.0));
        // Target and source each get an edge to the same third chain.
        forest.Connect(target, other);
        forest.Connect(source, other);

        // After the merge the two edges to other are joined into one, so target and other each
        // hold a single pending edge.
        forest.MergeNodes(target, source);

        Assert.Equal(1, target.GetPending().size());
        Assert.Equal(1, other.GetPending().size());
    }

    private static OrientedSegment Segment(double x)
    {
        // A vertical segment of length 10 at the given x.
        return new OrientedSegment(new TSConstPoint(x, 0.0), new TSConstPoint(x, 10.0), Direction.Up);
    }
}
