/*
 * Binds two entities of different model types over one device after a module is attached, and
 * checks that each maps the module to its own single item.
 */
using System.IO;
using System.Linq;
using Host;
using NreAPI;
using Xunit;

namespace NreAPI.Tests
{
    public class BoundEntityTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(BoundEntityTests).Assembly.Location);

        public class CardModel : BoundObject { }
        public class PortModel : BoundObject { }
        /// <summary>
        /// Builds each bound object with new T(), which the new() constraint allows.
        /// </summary>
        private class Factory<T> : BoundObjectFactory2<T> where T : new()
        {
            protected override T GenerateObject() { return new T(); }
        }

        [Fact]
        public void BoundEntity_FindsItsItemForADeviceAlsoBoundInACollectionOfAnotherType()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Campus.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            Device core = Device.GetDevice(project.FindDevice("Core 1").Index);
            Device module = core.Attach("C9300-NM-8X");
            BoundEntity2<CardModel> cards = BoundEntity2<CardModel>.CreateEntity(new Factory<CardModel>(), core);
            BoundEntity2<PortModel> ports = BoundEntity2<PortModel>.CreateEntity(new Factory<PortModel>(), core);
            Assert.Equal(1, cards.Content.Count);
            PortModel port = ports.Content.Single();

            // Assert.Same checks reference identity: GetItem must hand back the very item held in
            // Content.
            Assert.Same(port, ports.GetItem(module));
            Assert.Same(cards.Content.Single(), cards.GetItem(module));
        }
    }
}
