using System.Reflection;
using System.Runtime.Serialization;
using com.soldetro.common;
using com.soldetro.util;
using Xunit;

// The constructor sizes the system from a graph, and graphs wait on the licence check, so the
// system is made here with the empty lists and maps the constructor would give it.
public class ConstraintSystemTests
{
    [Fact]
    public void AnInvalidatedSystemIsRecomputedOnTheNextUpdate()
    {
        ConstraintSystem system = (ConstraintSystem)FormatterServices.GetUninitializedObject(typeof(ConstraintSystem));
        foreach (string name in new[] { "nodes", "vertices", "levels" })
        {
            typeof(ConstraintSystem).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, new TSArrayList());
        }
        typeof(ConstraintSystem).GetField("levelMap", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, new TSHashMap());
        system.SetAutoUpdate(true);
        system.EnsureUpdated();

        system.Invalidate();

        Assert.True(system.EnsureUpdated());
    }
}
