/*
 * Builds MainViewModel over the initial envelope of a CCWConfigurationService that replays a
 * recorded response. It checks that selecting tree items sets the options panel's SelectedItem,
 * and that MessagesPanel raises property and command notifications on its own.
 */
using System.Collections.Generic;
using System.Linq;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.CCWConfigurator.Tests;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Guided.Config.ViewModel.Panels;
using Solbetia.Guided.Config.ViewModel.Parts;
using Xunit;

namespace Solbetia.Guided.Config.ViewModel.Tests
{
    public class GuidedConfigTests
    {
        [Fact]
        public void TheTreeItemTheUserSelects_IsTheOptionsPanelsSelectedItem()
        {
            // The recorded response "response-2.xml" answers the service; null is passed for its
            // four other arguments.
            var service = new CCWConfigurationService(new CoreSelections.Recorded("response-2.xml"), null, null, null, null);
            var vm = new MainViewModel(service.GetIntialEnvelop(CoreSelections.Token()), service);
            // Update fills the panels from the envelope; the tree has no children before it.
            vm.Update();

            var root = vm.DeviceTreePanel.Children.Single();
            // Setting IsSelected on a tree item sets the options panel's SelectedItem to that same
            // object.
            root.IsSelected = true;
            Assert.Same(root, vm.OptinalGroupPanel.SelectedItem);
            var modules = root.Children.Single();
            modules.IsSelected = true;
            Assert.Same(modules, vm.OptinalGroupPanel.SelectedItem);
        }

        [Fact]
        public void TheMessagesPanel_TellsBindingsOfNewMessagesAndOfASelectionThatCanNavigate()
        {
            var panel = new MessagesPanel();
            var changed = new List<string>();
            panel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            int canNavigateChanged = 0;
            panel.NavigateCommand.CanExecuteChanged += (s, e) => canNavigateChanged++;

            var message = new MessageItem { text = "Quantity 2 exceeds the maximum of 1.", links = new List<string> { "C9300-24T" }, sources = new List<ItemIdentifier> { new ItemIdentifier() } };
            panel.Messages.Add(message);
            // Adding to Messages raises a HasMessages change, so bindings refresh.
            Assert.Contains("HasMessages", changed);

            panel.SelectedMessage = message;
            // Choosing a message raises CanExecuteChanged once for the navigate command.
            Assert.Equal(1, canNavigateChanged);
            // A link of the selected message can be navigated to.
            Assert.True(panel.NavigateCommand.CanExecute("C9300-24T"));
        }
    }
}
