/*
 * Builds ConstraintSystem objects without running their constructor and sets the private fields
 * each test needs by reflection. One test checks that an update runs again after Invalidate; the
 * other two check how ComputeBounds combines vertex positions with edges.
 */
using System.Reflection;
using System.Runtime.Serialization;
using com.soldetro.common;
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using Xunit;

// The constructor sizes the system from a graph, and graphs wait on the licence check, so the
// system is made here with the empty lists and maps the constructor would give it.
public class ConstraintSystemTests
{
    [Fact]
    public void AnInvalidatedSystemIsRecomputedOnTheNextUpdate()
    {
        // GetUninitializedObject leaves every field null, so the three lists and the level map are
        // set before any update runs.
        ConstraintSystem system = (ConstraintSystem)FormatterServices.GetUninitializedObject(typeof(ConstraintSystem));
        foreach (string name in new[] { "nodes", "vertices", "levels" })
        {
            typeof(ConstraintSystem).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, new TSArrayList());
        }
        typeof(ConstraintSystem).GetField("levelMap", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, new TSHashMap());
        // The first EnsureUpdated runs before Invalidate, so the assertion tests only the call
        // made after invalidation.
        system.SetAutoUpdate(true);
        system.EnsureUpdated();

        system.Invalidate();

        Assert.True(system.EnsureUpdated());
    }

    [Fact]
    public void BoundsSkipAPathThatIsNoRouter()
    {
        ConstraintSystem system = (ConstraintSystem)FormatterServices.GetUninitializedObject(typeof(ConstraintSystem));
        TSArrayList vertices = new TSArrayList();
        // The vertices span x 1 to 5 and y 2 to 7, which is exactly the expected box, so anything
        // the path added would change it.
        vertices.add(new BendNode(1.0, 2.0, null));
        vertices.add(new BendNode(5.0, 7.0, null));
        TSArrayList edges = new TSArrayList();
        edges.add(new RoutedPath());
        typeof(ConstraintSystem).GetField("vertices", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, vertices);
        typeof(ConstraintSystem).GetField("edges", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, edges);

        TSRect bounds = system.ComputeBounds();

        Assert.Equal(new[] { 1.0, 2.0, 5.0, 7.0 }, new[] { bounds.getLeft(), bounds.getBottom(), bounds.getRight(), bounds.getTop() });
    }

    [Fact]
    public void BoundsTakeInALabelLeftOfAnEdgeOnTheLeftOnly()
    {
        ConstraintSystem system = (ConstraintSystem)FormatterServices.GetUninitializedObject(typeof(ConstraintSystem));
        TSArrayList vertices = new TSArrayList();
        vertices.add(new BendNode(0.0, 0.0, null));
        vertices.add(new BendNode(10.0, 10.0, null));
        // An edge along y = 5 with a 2 by 2 label centred 20 left of its start.
        EditableSegment segment = new EditableSegment(new TSConstPoint(0.0, 5.0), new TSConstPoint(10.0, 5.0), Direction.Right);
        // Centred at x = -20 with width 2, the label spans -21 to -19 and y 4 to 6, so it widens
        // only the left side: 0 becomes -21.
        segment.ExpandBounds(-20.0, 0.0, new TSConstRect(0.0, 0.0, 2.0, 2.0));
        OrthogonalEdgeRouter2 router = (OrthogonalEdgeRouter2)FormatterServices.GetUninitializedObject(typeof(OrthogonalEdgeRouter2));
        TSArrayList segments = new TSArrayList();
        segments.add(segment);
        // The segments go in the children field declared on ShapeElement, so the field is looked
        // up on that type.
        typeof(ShapeElement).GetField("children", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(router, segments);
        TSArrayList edges = new TSArrayList();
        edges.add(router);
        typeof(ConstraintSystem).GetField("vertices", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, vertices);
        typeof(ConstraintSystem).GetField("edges", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, edges);

        TSRect bounds = system.ComputeBounds();

        Assert.Equal(new[] { -21.0, 0.0, 10.0, 10.0 }, new[] { bounds.getLeft(), bounds.getBottom(), bounds.getRight(), bounds.getTop() });
    }
}
