/*
 * Checks that a single value pasted into the hops column of the seed routers grid is validated as
 * a hop count. The private InternalPaste is reached through reflection; it rejects many, reports
 * the hops message and leaves the cell at 2.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EADGUI.Tests
{
    /// <summary>The seed routers grid: values pasted into it.</summary>
    public class SeedRouterControlTests
    {
        [Fact]
        public void OneColumnPastedIntoTheHopsColumn_IsCheckedAsHops()
        {
            using (var control = new SeedRouterControl())
            {
                var grid = (DataGridView)typeof(SeedRouterControl).GetField("seedDataGridView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                grid.Rows.Add("10.0.0.1", "2");
                grid.ClearSelection();
                grid[1, 0].Selected = true;
                // Slot 1 is the message argument; reflection writes the method's by-reference
                // value back into this array, which is why the test reads it from args afterwards.
                object[] args = { grid, "", new[] { "many" } };

                bool pasted = (bool)typeof(SeedRouterControl).GetMethod("InternalPaste", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, args);

                Assert.False(pasted);
                Assert.Equal("Device hops must be be either 1, 2, 3 or 4.", args[1]);
                Assert.Equal("2", grid[1, 0].Value);
            }
        }
    }
}
