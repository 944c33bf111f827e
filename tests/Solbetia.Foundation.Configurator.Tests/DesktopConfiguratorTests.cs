/*
 * Covers DesktopConfigurator on the small switch tree from Switch. It loads, attaches, changes
 * quantities, and validates against quantity limits and shared slots. It also steps through undo
 * and redo, returns to the last valid state, and reads the category tree and options built from
 * selection paths. Describe turns a tree into a string such as
 * "C9300-24Tx1(PWR-C1-715WACx1(),C9300-NM-8Xx1())", so whole trees can be compared after each
 * step.
 */
using System.Collections.Generic;
using System.Linq;
using Solbetia.Foundation.Configurator.Contract;
using Xunit;

namespace Solbetia.Foundation.Configurator.Tests
{
    /// <summary>
    /// The desktop configurator as NreMediator drives it: a tree built with ConfigurationHelper is
    /// loaded, edited, validated, and stepped back and forth through its history.
    /// </summary>
    public class DesktopConfiguratorTests
    {
        /// <summary>A switch with a supply and a module; the module lists its category path.</summary>
        private static ConfigurationComponent Switch()
        {
            var root = ConfigurationHelper.CreateConfigurationComponent("C9300-24T", null);
            root.SetComponentInfo("C9300-24T", "Catalyst 9300", null);
            // An empty relative path gives the root no category. The children use ":" between
            // levels, so "Modules:Uplink" becomes "Modules" with "Uplink" nested in it, as the
            // category test expects.
            root.SetRelativeSelectionPath("", ":");
            var psu = ConfigurationHelper.CreateConfigurationComponent("PWR-C1-715WAC", root);
            psu.SetComponentInfo("PWR-C1-715WAC", "Power supply", null);
            psu.SetRelativeSelectionPath("Power", ":");
            var module = ConfigurationHelper.CreateConfigurationComponent("C9300-NM-8X", root);
            module.SetComponentInfo("C9300-NM-8X", "8-port module", null);
            module.SetRelativeSelectionPath("Modules:Uplink", ":");
            return root;
        }

        private static string Describe(ConfigurationComponent c)
        {
            // Recurses through the tree, writing name, "x" and quantity, then the children in
            // order inside parentheses. A leaf reads like "GLC-TEx6()".
            return c.Name + "x" + c.Quantity + "(" + string.Join(",", c.Children.Select(Describe)) + ")";
        }

        [Fact]
        public void LoadAttachChangeQuantityValidate_UndoRedoReturnThePreviousTree()
        {
            var configurator = new DesktopConfigurator();
            var root = Switch();
            configurator.LoadConfiguration(root);
            string loaded = Describe(configurator.GetConfiguration());
            Assert.Equal("C9300-24Tx1(PWR-C1-715WACx1(),C9300-NM-8Xx1())", loaded);

            // MaxQuantity 4 is the limit that the later quantity of 6 breaks.
            var sfp = new SelectionOption("GLC-TE", "1G SFP", new ContentItemID("GLC-TE")) { MaxQuantity = 4 };
            var attach = configurator.Attach(root, sfp, 2);
            Assert.Equal(OperationStatus.Completed, attach.Status);
            // Exactly one AtomicAddAction is applied. Its ComponentToAdd is the new GLC-TE node
            // whose quantity is changed next.
            var added = (AtomicAddAction)attach.AppliedActions.Single();
            Assert.True(configurator.Validate().IsValid);

            configurator.ChangeQuantity(added.ComponentToAdd, 6);
            string changed = Describe(configurator.GetConfiguration());
            Assert.Equal("C9300-24Tx1(PWR-C1-715WACx1(),C9300-NM-8Xx1(),GLC-TEx6())", changed);
            // A quantity of 6 exceeds MaxQuantity 4, so validation fails with a single message
            // from the "NG.Quantity.Range" source.
            var result = configurator.Validate();
            Assert.False(result.IsValid);
            var message = result.ValidationMessages.Single();
            Assert.Equal("GLC-TE: quantity 6 is above the maximum of 4.", message.Message);
            Assert.Equal("NG.Quantity.Range", message.Source.SourceID);

            // Undo steps back one edit at a time: first to GLC-TE at 2, then to the tree as
            // loaded. A third Undo has nothing left and reports Failed.
            configurator.Undo();
            Assert.Equal("C9300-24Tx1(PWR-C1-715WACx1(),C9300-NM-8Xx1(),GLC-TEx2())", Describe(configurator.GetConfiguration()));
            configurator.Undo();
            Assert.Equal(loaded, Describe(configurator.GetConfiguration()));
            Assert.Equal(OperationStatus.Failed, configurator.Undo().Status);
            // Two Redos reapply the attach and the quantity change in turn, ending at the changed
            // tree.
            configurator.Redo();
            configurator.Redo();
            Assert.Equal(changed, Describe(configurator.GetConfiguration()));
        }

        [Fact]
        public void ANonPositiveQuantity_IsRefusedAndTheTreeKept()
        {
            var configurator = new DesktopConfigurator();
            var root = Switch();
            configurator.LoadConfiguration(root);
            // Quantity 0 is refused with a Failed status and one message. The supply keeps its
            // quantity of 1.
            var result = configurator.ChangeQuantity(root.Children.First(), 0);
            Assert.Equal(OperationStatus.Failed, result.Status);
            Assert.Equal("Quantity 0 is not valid: it must be at least 1.", result.OperationMessages.Single().Message);
            Assert.Equal(1, root.Children.First().Quantity);
        }

        [Fact]
        public void TwoComponentsInOneSlot_AreReportedWithTheirGroupOrder()
        {
            var root = Switch();
            // Both children are placed in slot 1 before loading, so the root has the clash from
            // the start.
            foreach (var child in root.Children)
                child.SetComponentSlotIndex(1);
            var configurator = new DesktopConfigurator();
            configurator.LoadConfiguration(root);
            var result = configurator.Validate();
            Assert.False(result.IsValid);
            var message = result.ValidationMessages.Single();
            Assert.Equal("C9300-24T: slot 1 holds both PWR-C1-715WAC and C9300-NM-8X.", message.Message);
            // Group order 2 is the value the filter below matches on.
            Assert.Equal(2, message.DisplayOrder.GroupOrder);
            // A filter that ignores the slot group leaves a valid result.
            Assert.True(configurator.Validate(m => m.DisplayOrder.GroupOrder == 2).IsValid);
        }

        [Fact]
        public void ReturnToLastValidConfiguration_UndoesTheEditsSinceThen()
        {
            var configurator = new DesktopConfigurator();
            var root = Switch();
            configurator.LoadConfiguration(root);
            // The call fails right after loading. Once Validate has passed, the later call has a
            // state to return to.
            Assert.Equal(OperationStatus.Failed, configurator.ReturnToLastValidConfiguration().Status);
            Assert.True(configurator.Validate().IsValid);
            string valid = Describe(root);
            // Detaching removes the supply, so the following First() is the module, set to
            // quantity 3. Returning to the last valid state is expected to undo both edits.
            configurator.Detach(root.Children.First());
            configurator.ChangeQuantity(root.Children.First(), 3);
            configurator.ReturnToLastValidConfiguration();
            Assert.Equal(valid, Describe(configurator.GetConfiguration()));
        }

        [Fact]
        public void CategoriesAndOptions_ComeFromTheLoadedSelectionPaths()
        {
            var configurator = new DesktopConfigurator();
            var root = Switch();
            configurator.LoadConfiguration(root);
            // Categories follow the children's order: "Power" from the supply, then "Modules",
            // which holds "Uplink" from the module.
            var categories = configurator.GetCategoriesTree(root).ToList();
            Assert.Equal(new[] { "Power", "Modules" }, categories.Select(c => c.Name));
            var uplink = (SelectionCategory)categories[1].Children.Single();
            Assert.Equal("Uplink", uplink.Name);
            Assert.Equal("C9300-NM-8X", configurator.GetSelectionOptions(uplink).Single().Name);
            // Options are listed only under the category that holds them directly, so "Modules"
            // itself has none.
            Assert.Empty(configurator.GetSelectionOptions(categories[1]));

            // A detached module stays an option and can be attached again.
            configurator.Detach(root.Children.Last());
            var option = configurator.GetSelectionOptions(uplink).Single();
            // Attaching the offered option back leaves one C9300-NM-8X in the tree, so the count
            // is 1.
            configurator.Attach(root, option, 1);
            Assert.Equal(1, configurator.CountComponents("C9300-NM-8X"));
        }
    }
}
