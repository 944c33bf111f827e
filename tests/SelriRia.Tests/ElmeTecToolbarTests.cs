/*
 * Tests the toolbar control's name lookup and its buttons. Toolbars given a ToolbarName are found
 * through the static GetToolbar, which these tests expect to ignore letter case and to return null
 * for unknown or empty names. A name reused after its first toolbar is disposed should find the
 * newer one. Buttons are enabled or disabled by their numeric command id.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SelriRia.Tests
{
    public class ElmeTecToolbarTests
    {
        /// <summary>
        /// Assumes the toolbar holds exactly one ToolStrip among its child controls; Single throws
        /// otherwise.
        /// </summary>
        static ToolStrip Strip(ElmeTecToolbar toolbar) => toolbar.Controls.OfType<ToolStrip>().Single();

        [Fact]
        public void TheHostFindsItsToolbarByNameAndEnablesItsButtons()
        {
            var main = new ElmeTecToolbar { ToolbarName = "Main" };
            var draw = new ElmeTecToolbar { ToolbarName = "Draw" };
            Assert.True(main.AddButton(32771, "ID_FILE_OPEN", "Open"));
            Assert.True(main.AddSeparator());
            Assert.True(main.AddButton(32772, "ID_FILE_SAVE", "Save"));
            main.MoveWindow(10, 20, 300, 28);

            Assert.Same(main, ElmeTecToolbar.GetToolbar("MAIN"));
            Assert.Same(draw, ElmeTecToolbar.GetToolbar("draw"));
            Assert.Null(ElmeTecToolbar.GetToolbar("Layers"));
            Assert.Null(ElmeTecToolbar.GetToolbar(""));

            main.Enable(32772, false);
            var items = Strip(main).Items.Cast<ToolStripItem>().ToList();
            // The separator has no tooltip, so null is mapped to "" to compare all three items in
            // order.
            Assert.Equal(new[] { "Open", "", "Save" }, items.Select(i => i.ToolTipText ?? ""));
            Assert.True(items[0].Enabled);
            Assert.False(items[2].Enabled);
            // MoveWindow's left, top, width and height arguments are expected to become the
            // control's Bounds.
            Assert.Equal(new System.Drawing.Rectangle(10, 20, 300, 28), main.Bounds);
        }

        [Fact]
        public void AToolbarMadeAgainAfterTheFirstIsClosedIsTheOneFoundByItsName()
        {
            var first = new ElmeTecToolbar { ToolbarName = "Ports" };
            first.Dispose();
            var again = new ElmeTecToolbar { ToolbarName = "Ports" };

            Assert.Same(again, ElmeTecToolbar.GetToolbar("Ports"));
            again.Dispose();
        }
    }
}
