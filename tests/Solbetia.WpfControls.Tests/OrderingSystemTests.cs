using System;
using System.Collections.Generic;
using System.IO;
using Solbetia.WpfControls.Model.CCWOrderingSystem;
using Solbetia.WpfControls.ViewModels.CCWOrderingSystem;
using Xunit;

namespace Solbetia.WpfControls.Tests
{
    public class OrderingSystemTests
    {
        // The confirmation window's grid selects a configuration set into SelectConfigSet (its bound
        // SelectedItem); Share and Open selected then hand the host that set's id and order type.
        [Fact]
        public void ShareAndOpenActOnTheSelectedConfigurationSet()
        {
            var shared = new List<string>();
            var opened = new List<string>();
            var vm = new OrderingSystemVm(null, "Campus", "CCW_BP_ID", "CCW_BP_KEY", "CCW_ID", "CCW_KEY",
                new Dictionary<string, string>(), new Dictionary<string, string>(), null, "Global Price List", false,
                (id, type) => { shared.Add(id + "/" + type); return false; },
                (string id, int type, ref string url) => { opened.Add(id + "/" + type); return false; },
                null, null, false, false, false);
            Assert.False(vm.ShareConfigurationEnable);

            vm.SelectConfigSet = new ConfigSetData { UploadID = "CS-1002", UploadType = OrderType.ORDER_INFO_TYPE_CCW };
            Assert.True(vm.ShareConfigurationEnable);
            vm.ShareCommand.Execute(null);
            vm.OpenSelectedCommand.Execute(null);

            var expected = "CS-1002/" + (int)OrderType.ORDER_INFO_TYPE_CCW;
            Assert.Equal(new[] { expected }, shared);
            Assert.Equal(new[] { expected }, opened);
        }

        // The window's Open button is always shown: it is offered only once a row of the grid is selected.
        [Fact]
        public void OpenSelectedIsOfferedOnlyOnceARowIsSelected()
        {
            var vm = NewVm(null);
            Assert.False(vm.OpenSelectedCommand.CanExecute(null));

            vm.SelectConfigSet = new ConfigSetData { UploadID = "CS-1002", UploadType = OrderType.ORDER_INFO_TYPE_CCW };
            Assert.True(vm.OpenSelectedCommand.CanExecute(null));
        }

        // The window's log folder link: the folder as a file URI, and no link (null) without a folder.
        [Fact]
        public void LogFolderLinkIsTheFolderUri()
        {
            var folder = Path.Combine(Path.GetTempPath(), "CCW logs");
            Assert.Equal(new Uri(folder).AbsoluteUri, NewVm(folder).LogFolderPathURI);
            Assert.Null(NewVm(null).LogFolderPathURI);
        }

        // A quote row with no end customer, intended use or deal type reads those as empty (null).
        [Fact]
        public void QuoteWithoutEndCustomerReadsAsEmpty()
        {
            var quote = new QuoteData { DealId = "Q-4711" };
            Assert.Equal("Q-4711", quote.DealId);
            Assert.Null(quote.EndCustomerName);
            Assert.Null(quote.IntendedUse);
            Assert.Null(quote.DealType);
        }

        private static OrderingSystemVm NewVm(string logFolderPath)
        {
            return new OrderingSystemVm(null, "Campus", "CCW_BP_ID", "CCW_BP_KEY", "CCW_ID", "CCW_KEY",
                new Dictionary<string, string>(), new Dictionary<string, string>(), null, "Global Price List", false,
                null, null, null, logFolderPath, false, false, false);
        }
    }
}
