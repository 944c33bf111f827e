/*
 * Sends contract types through DataContractSerializer and back, checking several things. Their
 * values must survive, and a deserialized component must still resolve catalog slots. Collections
 * built from empty arrays must accept further items. After loading, a root's category must head
 * every selection path in the tree. RoundTrip is the shared helper every serialization check goes
 * through.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Solbetia.Foundation.Catalog.Services.Common;
using Solbetia.Foundation.Configurator.Contract;
using Xunit;

namespace Solbetia.Foundation.Configurator.Tests
{
    /// <summary>
    /// The contract types as a service carries them, and the selection paths a loaded tree gets.
    /// </summary>
    public class ConfiguratorContractTests
    {
        /// <summary>
        /// Writes the value to an in-memory stream and reads it back with the same serializer. The
        /// result is a new object built only from what the contract carries.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // Rewinds the stream, because ReadObject reads from the current position, which is
                // at the end after writing.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void ContractTypes_CrossTheDataContractSerializerWithTheirValues()
        {
            var message = new ValidationMessage { Message = "PSU missing", DisplayOrder = new MessageDisplayOrder(2, 5) };
            message.SetSourceID("NG.Quantity.Range");
            var sent = RoundTrip(message);
            Assert.Equal("NG.Quantity.Range", sent.Source.SourceID);
            // DisplayOrder prints as its two constructor values joined by a comma.
            Assert.Equal("2,5", sent.DisplayOrder.ToString());

            var change = RoundTrip(new AtomicChangeQuantityAction(new ConfigurationComponent(), ActionStatus.AppliedAction, 2, 5));
            // The last constructor argument, 5, is expected back as NewQuantity after the trip.
            Assert.Equal(5, change.NewQuantity);

            Assert.Equal("C9300-24T", RoundTrip(new ContentItemID("C9300-24T")).ToString());
            // The slot number 3 comes back as a short inside the original slot identifier.
            Assert.Equal((short)3, RoundTrip(new ContentSlotID(new ExtensionPointIdentifier("C9300-24T", 3))).OriginalSlotID.SlotNumber);
            Assert.Equal("Power.Watts", RoundTrip(new ContentSpecID(new SpecTypeIdentifier("Power.Watts"))).OriginalSpecID.SpecTypeFullName);
        }

        [Fact]
        public void ADeserializedComponent_ResolvesItsCatalogSlots()
        {
            // The component is round-tripped first, so Resolve and GetSlotByID run on a
            // deserialized instance.
            var component = RoundTrip(new ConfigurationComponent(new ContentItemID("C9300-24T")));
            var item = new ContentItemInfo("C9300-24T", "Catalyst 9300", 100);
            var slotID = new ContentSlotID(new ExtensionPointIdentifier("C9300-24T", 1));
            item.AddSlotInfo(new ContentSlotInfo("Network module", 1, slotID));
            // Resolving against a catalog item that holds one slot lets GetSlotByID find that slot
            // by the same ID.
            component.Resolve(item);
            Assert.NotNull(component.GetSlotByID(slotID));
        }

        [Fact]
        public void CollectionsBuiltFromArrays_TakeMoreItems()
        {
            // Starts from zero-length arrays. Combine is expected to add the other result's single
            // applied action, even though that result passes null for its messages.
            var result = new OperationResult(new AtomicAction[0], new OperationMessage[0]);
            result.Combine(new OperationResult(new AtomicAction[] { new AtomicRemoveAction(null, ActionStatus.AppliedAction) }, null));
            Assert.Single(result.AppliedActions);

            // The same check for a category built from an empty item array and then given one
            // child.
            var category = new SelectionCategory(null, "Power", new SelectionItem[0]);
            category.AddChild(new SelectionCategory(null, "AC"));
            Assert.Single(category.Children);

            var parent = new ConfigurationComponent(new ContentItemID("C9300-24T"));
            // The module is built from a selection option with quantity 1, user source and the
            // parent's physical path, then given one child.
            var module = new ConfigurationComponent(new SelectionOption("C9300-NM-8X", "8-port module", new ContentItemID("C9300-NM-8X")),
                1, null, ComponentSource.User, parent.Path.PhysicalPath);
            module.AddChild(new ConfigurationComponent(new ContentItemID("SFP-10G-SR")));
            Assert.Single(module.Children);
        }

        [Fact]
        public void ARootWithACategoryPath_HasItOnceInEverySelectionPath()
        {
            var root = ConfigurationHelper.CreateConfigurationComponent("C9300-24T", null);
            root.SetComponentInfo("C9300-24T", "Catalyst 9300", null);
            // ":" separates levels in the relative path. "Switches" has none, so it is a single
            // category.
            root.SetRelativeSelectionPath("Switches", ":");
            var psu = ConfigurationHelper.CreateConfigurationComponent("PWR-C1-715WAC", root);
            psu.SetComponentInfo("PWR-C1-715WAC", "Power supply", null);
            psu.SetRelativeSelectionPath("Power", ":");

            // Loading fills the selection paths. The root's "Switches" category appears once at
            // the front of the child's path, followed by the child's own "Power" category and
            // option.
            new DesktopConfigurator().LoadConfiguration(root);
            Assert.Equal("Category:Switches > SelectionOption:C9300-24T", root.Path.SelectionPath.ToString());
            Assert.Equal("Category:Switches > SelectionOption:C9300-24T > Category:Power > SelectionOption:PWR-C1-715WAC",
                psu.Path.SelectionPath.ToString());
        }
    }
}
