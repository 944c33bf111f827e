using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Solbetia.WpfControls.Model.HubProjectRepository;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using Xunit;

namespace Solbetia.WpfControls.Tests
{
    public class HubShareProjectTests
    {
        // The share window's add arrows: the users selected in the middle list go to the modify or the
        // read-only list, once each. (The remove arrows are not run here: they remove through
        // DependencyObject.Equals, which Mono's WindowsBase does not implement.)
        [Fact]
        public void AddArrowsPutTheSelectedUsersInTheShareListsOnceEach()
        {
            var ann = new HubShareData("ann@example.com", "1");
            var bob = new HubShareData("bob@example.com", "2");
            var vm = new HubShareProjectVm(new List<HubShareData> { ann, bob }, new List<HubShareData>(), new List<HubShareData>());

            vm.SelectedUsers.Add(ann);
            vm.SelectedUsers.Add(bob);
            vm.AddModifyUserCommand.Execute(null);
            vm.AddModifyUserCommand.Execute(null);
            vm.SelectedUsers = new ObservableCollection<HubShareData> { bob };
            vm.AddReadOnlyUserCommand.Execute(null);
            Assert.Equal(new[] { "ann@example.com", "bob@example.com" }, vm.ModifiedUsers.Select(u => u.Name));
            Assert.Equal(new[] { "bob@example.com" }, vm.ReadOnlyUsers.Select(u => u.Name));
        }
    }
}
