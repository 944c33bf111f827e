/*
 * Drives HubProjectRepositoryVm with delegates in place of the Hub client. One is a search
 * delegate that filters the four HubItem projects by name, and another is a load delegate that
 * always throws. The tests check that search results are sorted by ModifyDate, newest first, and
 * cut into pages of the page size. They check that a search with no match gives a status naming
 * the criteria and one empty page. They also check that an exception from the first load reaches
 * StatusText, which the test has to poll for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Solbetia.WpfControls.ViewModels.HubProjectRepository;
using Xunit;

namespace Solbetia.WpfControls.Tests
{
    public class HubProjectRepositoryTests
    {
        // A project as the Hub client hands it to the repository view model (read through dynamic).
        public class HubItem
        {
            /// <summary>
            /// Only the day differs between items, so the day alone sets the order: south (9),
            /// branch (7), lab (5), north (3).
            /// </summary>
            public HubItem(string id, string name, int day)
            {
                Id = id;
                Name = name;
                ModifyDate = new DateTime(2026, 1, day);
            }

            public object ProjectData => null;
            public string Id { get; }
            public string Name { get; }
            public string Description => Name + " design";
            public bool CanBeDeletedByUser => true;
            public DateTime? ModifyDate { get; }
            public DateTime? LastUpdate => null;
            public string UpdateUserFullName => "Dana Levi";
            public bool IsShared => false;
            public bool IsUploadBeingProcessed => false;
            public bool IsOutsideUpload => false;
        }

        private static readonly HubItem[] Hub =
        {
            new HubItem("p1", "Campus north", 3), new HubItem("p2", "Campus south", 9),
            new HubItem("p3", "Campus lab", 5), new HubItem("p4", "Branch office", 7),
        };

        // The repository window's search (HubProjectRepositoryBridge.InvokeHubProjectsConfiguration's view model):
        // the Hub's matches are listed newest first, in pages of the page size.
        [Fact]
        public void SearchListsMatchesNewestFirstInPages()
        {
            // The first argument, 2, is the page size. The search delegate returns the projects
            // whose name contains the criteria, which for "Campus" is three of the four.
            var vm = new HubProjectRepositoryVm(2, null,
                (sender, criteria) => Hub.Where(p => p.Name.Contains(criteria)).Cast<object>().ToList(), null, null);
            vm.RefreshData("Campus");
            Assert.True(vm.SearchMode);

            vm.SearchHubProjectCommand.Execute(null);

            // The matches are north (3), south (9) and lab (5). Sorted newest first they give
            // south, lab, north, and cut into pages of two they give [south, lab] and [north].
            Assert.Equal(new[] { "Campus south", "Campus lab" }, vm.PagedCollection[0].Select(p => p.Name));
            Assert.Equal(new[] { "Campus north" }, vm.PagedCollection[1].Select(p => p.Name));
            Assert.Equal(2, vm.PagedCollection.Count);
            Assert.Equal(string.Empty, vm.StatusText);
        }

        [Fact]
        public void SearchWithNoMatchSaysSoAndShowsOneEmptyPage()
        {
            var vm = new HubProjectRepositoryVm(2, null, (sender, criteria) => new List<object>(), null, null);
            vm.RefreshData("Warehouse");

            vm.SearchHubProjectCommand.Execute(null);

            Assert.Contains("Warehouse", vm.StatusText);
            Assert.Single(vm.PagedCollection);
            Assert.Empty(vm.PagedCollection[0]);
        }

        // The first load fails (the Hub is unreachable): the status says so instead of staying on 'refreshing'.
        [Fact]
        public void FailedLoadIsReportedInTheStatus()
        {
            // The load delegate throws on every call. The first load is not awaited by the test,
            // so StatusText is polled for up to five seconds.
            var vm = new HubProjectRepositoryVm(2, (object sender, int page, int size, int take, out int total) =>
                throw new InvalidOperationException("Hub unreachable"), null, null, null);

            // SpinUntil returns false on timeout without failing, so the following assert is what
            // reports a status that never changed.
            SpinWait.SpinUntil(() => vm.StatusText != null && vm.StatusText.Contains("failed"), 5000);

            Assert.Contains("failed to retrieved projects", vm.StatusText);
        }
    }
}
