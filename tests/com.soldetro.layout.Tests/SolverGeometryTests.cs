/*
 * Checks the cyclic constraint solver with unit weights and the convex hull on small hand-made
 * inputs.
 */
using com.soldetro.common;
using com.soldetro.drawing.geometry;
using Xunit;

// Solvers and geometry of 175's common folder that run without a graph (graphs wait on the licence
// check).
public class SolverGeometryTests
{
    [Fact]
    public void ARingWhoseItemsAllMergeIsPlacedAsOneBlock()
    {
        double[] result = new double[2];

        // If the two items merge into one rigid block 5 apart wanting positions 0 and 1, placing
        // them at c and c + 5 minimises c² + (c + 4)², which gives c = -2 and the result -2 and 3.
        ConstraintSolver5.SolveCyclicWithUnitWeights(2, new double[] { 5.0, 5.0 }, new double[] { 0.0, 1.0 }, result);

        Assert.Equal(new double[] { -2.0, 3.0 }, result);
    }

    [Fact]
    public void AHullLeavesOutPointsInsideItsEdges()
    {
        java.util.ArrayList points = new java.util.ArrayList();
        // (5, 10) lies on the top edge between (10, 10) and (0, 10), so the hull keeps only the
        // four corners.
        foreach (double[] xy in new[] { new[] { 0.0, 0.0 }, new[] { 10.0, 0.0 }, new[] { 10.0, 10.0 }, new[] { 0.0, 10.0 }, new[] { 5.0, 10.0 } })
        {
            points.add(new TSConstPoint(xy[0], xy[1]));
        }
        ItemListHolder input = new ItemListHolder();
        input.SetItems(points);
        ConvexHullAlgorithm hull = new ConvexHullAlgorithm();

        hull.Initialize(input);
        hull.RunStep();

        Assert.Equal(4, ((HullResult)hull.GetOutput()).GetPoints().size());
    }
}
