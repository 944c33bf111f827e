/*
 * Follows MainViewModel from a recorded envelope through one selection and one quantity change.
 * The tree, the options of the selected group and the messages panel are each rebuilt from what
 * the service returns after UpdateQty.
 */
using System.Linq;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.CCWConfigurator.Tests;
using Solbetia.Guided.Config.ViewModel.Panels;
using Xunit;

namespace Solbetia.Guided.Config.ViewModel.Tests
{
    /// <summary>
    /// The guided-config view model over an envelope of the CCW configuration service: its panels
    /// follow the tree, the selected item's options and CORE's messages.
    /// </summary>
    public class MainViewModelTests
    {
        [Fact]
        public void ThePanels_FollowTheEnvelopeThroughASelectionAndAQuantityChange()
        {
            var service = new CCWConfigurationService(new CoreSelections.Recorded("response-2.xml"), null, null, null, null);
            var vm = new MainViewModel(service.GetIntialEnvelop(CoreSelections.Token()), service);
            // The panels stay empty until Update has run.
            vm.Update();

            var root = vm.DeviceTreePanel.Children.Single();
            // A root's name joins the product, two bracketed numbers and the extended price.
            Assert.Equal("C9300-24T [1] [0] Extended Price=5200.00", root.Name);
            var modules = root.Children.Single();
            Assert.Equal("Network modules", modules.Name);
            // The first word of each child name is the product number.
            Assert.Equal(new[] { "C9300-NM-8X" }, modules.Children.Select(c => c.Name.Split(' ')[0]));

            modules.IsSelected = true;
            Assert.Equal("Network modules", vm.OptinalGroupPanel.SelectedGroup.Name);
            // The options list both modules, with C9300-NM-4G not yet ordered.
            Assert.Equal(new[] { "C9300-NM-8X:1", "C9300-NM-4G:0" }, vm.OptinalGroupPanel.OptionalItems.Select(o => o.ProductName + ":" + o.Qty));
            Assert.False(vm.MessagesPanel.HasMessages);

            // Setting C9300-NM-4G to 1 sends the change to the service and rebuilds the panels
            // from its response.
            vm.UpdateQty(vm.OptinalGroupPanel.OptionalItems.Last(), 1);

            // Both modules now appear under Network modules.
            Assert.Equal(new[] { "C9300-NM-8X", "C9300-NM-4G" }, vm.DeviceTreePanel.Children.Single().Children.Single().Children.Select(c => c.Name.Split(' ')[0]));
            Assert.True(vm.MessagesPanel.HasMessages);
            // Two modules against a maximum of one produces a message, shown as the selected
            // message's text.
            Assert.Equal("Quantity 2 of network modules exceeds the maximum of 1 for C9300-24T.", vm.MessagesPanel.SelectedMessageText);
        }
    }
}
