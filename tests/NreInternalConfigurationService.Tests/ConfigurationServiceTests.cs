/*
 * Each test gets its own temp folder holding a copy of Campus.xml. The constructor loads that copy
 * with the default device library, opens it in the native host and keeps the project ID the main
 * frame gives it. xUnit builds a new instance for every test, so every test starts from a freshly
 * opened project, and Dispose removes the folder afterwards. The tests drive
 * NreBasicConfigurationServiceImpl request by request, passing each response's State into the next
 * request, and export the open project through ProjectExporter by its ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using NreInternalConfigurationService;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Xunit;

namespace NreInternalConfigurationService.Tests
{
    /// <summary>
    /// The basic configuration service and the project export over the host stand-in: a project the
    /// host opened (a copy of Campus.xml in a temp folder), whose library and catalogue (the C9300
    /// chassis offers network modules and needs a power supply) the configurations are made from.
    /// </summary>
    public class ConfigurationServiceTests : IDisposable
    {
        /// <summary>
        /// Taken from the test assembly's location, so Campus.xml is found beside the built tests
        /// whatever the current directory is.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(ConfigurationServiceTests).Assembly.Location);
        /// <summary>
        /// The per-instance GUID means each test copies into an empty folder; File.Copy would throw
        /// if the target already existed.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "configservice-" + Guid.NewGuid().ToString("N"));
        private readonly NreBasicConfigurationServiceImpl service = new NreBasicConfigurationServiceImpl();
        private readonly int projectID;

        public ConfigurationServiceTests()
        {
            Directory.CreateDirectory(folder);
            string copy = Path.Combine(folder, "Campus.xml");
            // The project is loaded from the copy, so the shipped Campus.xml beside the tests is
            // only ever read.
            File.Copy(Path.Combine(Dir, "Campus.xml"), copy);
            HostProject project = HostProject.Load(copy, DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            // The project is opened first and its ID taken afterwards; that ID is the only handle
            // the export tests pass on.
            projectID = HostMainFrame.IdOf(project);
        }

        public void Dispose()
        {
            // A recursive delete, since the folder still holds the project copy when the test
            // ends.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Builds a one-entry identifier: for example, Id("productID", "1003") names a product to
        /// add, and Id("itemID", "0.1") names an item already in the tree.
        /// </summary>
        private static ItemIdentifier Id(string key, string value)
        {
            ItemIdentifier id = new ItemIdentifier();
            id.SetValue(key, value, true);
            return id;
        }

        /// <summary>
        /// An initial configuration of product 1001 made without validation, used as the base by
        /// tests that only need something to change.
        /// </summary>
        private ConfigurationState NewSwitch()
        {
            return service.GetInitialConfigurationByProductID(new ProductIDBasedRequest { ProductID = 1001 }).State;
        }

        [Fact]
        public void TheProjectsDevicesAndLinksAreExportedAsProductTrees()
        {
            List<ProductTreeItem> items = new List<ProductTreeItem>();
            List<NLink> links = new List<NLink>();
            IDHandlerInfo ids = new IDHandlerInfo { TakeNbjUIDAsClientID = true, TakePriceInfo = true };
            // The exporter fills the two lists it is given instead of returning them.
            ProjectExporter.GetTopLevelProductTreeItemsAndLinks(ids, projectID, new Dictionary<int, int>(), items, links);

            // There are three top-level items in name order; the uplink module shows up only as a
            // child of items[0].
            Assert.Equal(new[] { "Core 1", "Edge", "Server 1" }, items.Select(i => i.InstanceName));
            Assert.Equal(new[] { 1001, 1002, 1005 }, items.Select(i => i.ProductID));
            Assert.Equal("Uplink module", items[0].Children.Single().InstanceName);
            // A child records its top-level item's Id as RootItemId.
            Assert.Equal(items[0].Id, items[0].Children[0].RootItemId);
            Assert.Equal(5200m, items[0].PricingInfo.UnitPrice);
            // ClientID is the host device's Index as a string, which lets an item be matched back
            // to the project.
            Assert.Equal(HostMainFrame.ProjectById(projectID).FindDevice("Edge").Index.ToString(), items[1].ClientID);

            // Only one link is exported. Its first end points to the core item by Id, and its
            // second end to the edge device by ClientID, with the port stored as a serialised
            // NPortKey.
            NLink link = links.Single();
            Assert.Equal(items[0].Id, link.EndPoint1.OwnerId);
            Assert.Equal(items[1].ClientID, link.EndPoint2.OwnerClientID);
            Assert.Equal("Gi0/0/0", link.EndPoint2.LocatorKey.Deserialise<NPortKey>().InstName);
        }

        [Fact]
        public void AConfigurationIsMadeCheckedCorrectedExtendedAndDrawn()
        {
            // With validation and error prevention on, the bare chassis comes back with exactly
            // one violation, and its correction offers a single option to add.
            ConfigurationResponse made = service.GetInitialConfigurationByProductID(new ProductIDBasedRequest { ProductID = 1001, PerformValidation = true, UseErrorPrevention = true });
            ConfigurationMessage missing = made.ConfigurationMessages.Single();
            Assert.Equal(MessageType.ViolationError, missing.MessageType);
            Assert.Equal("PWR-C1-715WAC", missing.ErrorCorectionInfo.OptionsToAdd.Options.Single().ProductName);

            ErrorCorrectionRequest correct = new ErrorCorrectionRequest { State = made.State };
            correct.ErrorCorectionInfoList.Add(missing.ErrorCorectionInfo);
            // The correction is sent back with the state it was raised against; a changed
            // configuration with null messages means the corrected state passes.
            ErrorCorrectionResponse corrected = service.PerformAutomaticErrorCorrection(correct);
            Assert.True(corrected.IsConfigurationChanged);
            Assert.Null(corrected.ConfigurationMessages);

            // Adds two of product 1003 under item 0. It becomes the second child, after the power
            // supply, so its itemID reads 0.2.
            ConfigurationResponse added = service.Add(new ModifyConfigurationRequest { State = corrected.State, ItemToModify = Id("itemID", "0"), ItemToAdd = Id("productID", "1003"), Quantity = 2 });
            ConsolidatedTreeItem tree = added.State.ConsolidatedTree;
            Assert.Equal(new[] { "Power supply 715W", "8-port 10G network module" }, tree.Children.Select(c => c.Name));
            Assert.Equal(2, tree.Children[1].UserQty);
            Assert.Equal("0.2", tree.Children[1].OriginalItem.GetValue("itemID"));

            // Add accepted a quantity of 2, but Validate on the same state reports a violation
            // about a limit of 1.
            ConfigurationResponse validated = service.Validate(new ConfigurationRequest { State = added.State, PerformErrorPrevention = true });
            Assert.Contains(validated.ConfigurationMessages, m => m.MessageType == MessageType.ViolationError && m.Message.Contains("no more than 1"));

            LayoutResponse layout = service.GenerateDeviceLayout(new LayoutRequest { State = added.State, DeviceView = DeviceViewID.Front, Dimensions = new Size { Width = 300, Height = 90 } });
            // Only the image's first two bytes are compared, not its pixels.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, layout.Image.Take(2));
            Assert.Equal(2, layout.GraphicalSlots.Count);
        }

        [Fact]
        public void AProductNoOptionClassOffersIsRefusedAndTheConfigurationKept()
        {
            ConfigurationState state = NewSwitch();
            // Product 1005 is offered by no option class here. Add answers with a RegularError and
            // returns the very same state object, unchanged.
            ConfigurationResponse refused = service.Add(new ModifyConfigurationRequest { State = state, ItemToAdd = Id("productID", "1005") });
            Assert.Equal(MessageType.RegularError, refused.ConfigurationMessages.Single().MessageType);
            Assert.Same(state, refused.State);
            Assert.Empty(refused.State.ConsolidatedTree.Children);
        }

        [Fact]
        public void ReplaceTakesTheRemovedItemsPlace()
        {
            ConfigurationState state = service.Add(new ModifyConfigurationRequest { State = NewSwitch(), ItemToAdd = Id("productID", "1003") }).State;
            state = service.Add(new ModifyConfigurationRequest { State = state, ItemToAdd = Id("productID", "1006") }).State;
            // Each Add's result feeds the next request; item 0.1 is replaced with product 6003.
            ConfigurationResponse replaced = service.Replace(new ModifyConfigurationRequest { State = state, ItemToModify = Id("itemID", "0.1"), ItemToAdd = Id("productID", "6003") });
            Assert.Equal(new[] { "Power supply 715W", "4-port 1G network module" }, replaced.State.ConsolidatedTree.Children.Select(c => c.Name));
        }

        [Fact]
        public void ReplaceWithoutAStateAnswersThatNoConfigurationWasGiven()
        {
            // The request has no State: Replace answers with a null State and one message rather
            // than throwing.
            ConfigurationResponse replaced = service.Replace(new ModifyConfigurationRequest { ItemToModify = Id("itemID", "0.1"), ItemToAdd = Id("productID", "6003") });
            Assert.Null(replaced.State);
            Assert.Equal("No configuration was given", replaced.ConfigurationMessages.Single().Message);
        }

        [Fact]
        public void AnUnknownProductOrProjectGivesNothing()
        {
            // An unknown product ID gives a null state and a message naming the ID.
            ConfigurationResponse unknown = service.GetInitialConfigurationByProductID(new ProductIDBasedRequest { ProductID = 9999 });
            Assert.Null(unknown.State);
            Assert.Contains("9999", unknown.ConfigurationMessages.Single().Message);

            List<ProductTreeItem> items = new List<ProductTreeItem>();
            // An ID that matches no open project leaves the list empty instead of failing.
            ProjectExporter.GetTopLevelProductTreeItemsAndLinks(new IDHandlerInfo(), projectID + 100, new Dictionary<int, int>(), items, new List<NLink>());
            Assert.Empty(items);
        }
    }
}
