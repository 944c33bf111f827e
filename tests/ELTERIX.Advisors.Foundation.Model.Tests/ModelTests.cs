/*
 * Builds a drawing with one SKU and one container through drawing.Components.Add and checks their
 * text form, the SKU's default validation state and that the two get distinct IDs. It then reads
 * BaseObjectAttribute from two SKU properties by reflection to check the storage name and update
 * flag each one declares.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace ELTERIX.Advisors.Foundation.Model.Tests
{
    /// <summary>
    /// The advisor model as the synchroniser uses it: a drawing's tree built through its
    /// collections, and the storage names its attributes give each property.
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void Tree_IsBuiltThroughCollections_AndNamesItsStoredProperties()
        {
            Drawing drawing = new Drawing { DrawingFullPath = "Branch/Rack A" };
            SKU chassis = drawing.Components.Add<SKU>();
            chassis.CatalogNumber = "C9300-24T";
            Container rack = drawing.Components.Add<Container>();
            rack.Name = "Rack";
            rack.Quantity = 2;

            // ToString gives the catalog number or name with the quantity in brackets: the SKU's
            // unset quantity shows as 1, the rack's as the 2 set above.
            Assert.Equal(new[] { "C9300-24T(1)", "Rack(2)" }, drawing.Components.Select(c => c.ToString()));
            Assert.Equal("NotValidated", chassis.ValidationState);
            Assert.NotEqual(chassis.ID, rack.ID);

            BaseObjectAttribute related = typeof(SKU).GetProperty("IsRelatedToSite").GetCustomAttribute<BaseObjectAttribute>();
            BaseObjectAttribute type = typeof(SKU).GetProperty("BaseObjectType").GetCustomAttribute<BaseObjectAttribute>();
            Assert.Equal(".UNIQUE_IsRelatedToSite", related.AttributeName);
            Assert.True(related.IsToUpdate);
            Assert.Equal(".UNIQUE_BaseObjectType", type.AttributeName);
            // BaseObjectType carries a storage name like IsRelatedToSite but, unlike it, is not
            // marked for update.
            Assert.False(type.IsToUpdate);
        }
    }
}
