/*
 * Round-trips a BOM report through XmlHelper. ConvertToList reads the project's discount for each
 * kind of item, and the three nodes, into a DiscountItemList. ConvertToXml then writes them back,
 * and the test checks the useProjectDiscount flag on each written node.
 */
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Solbetia.SetDiscount.Tests
{
    public class XmlHelperTests
    {
        [Fact]
        public void ItemsStillOnTheProjectDiscountOfTheirKindAreSavedAsUsingIt()
        {
            // The switch's discount of 10 equals the project hardware discount of 10, and the
            // software item's 25 equals the software discount of 25, so both stay Yes. The
            // router's 20 differs from the project's 10, so it is expected back as No even though
            // its input says Yes.
            string bom = "<report><body><nodeList projectName=\"Campus\" projectHardwareDiscount=\"10\" projectSoftwareDiscount=\"25\" projectServicesDiscount=\"5\" projectSubscriptionsDiscount=\"0\" /><group type=\"bom\">" +
                         "<node modelCatalogNum=\"C9300-24T\" vendorName=\"Cisco\" unitPrice1=\"5200.00\" category=\"Switches\" discount=\"10\" useProjectDiscount=\"Yes\" SourceBomIndex=\"1\" />" +
                         "<node modelCatalogNum=\"DNA-E-24\" vendorName=\"Cisco\" unitPrice1=\"900.00\" category=\"Software\" discount=\"25\" useProjectDiscount=\"Yes\" SourceBomIndex=\"2\" />" +
                         "<node modelCatalogNum=\"ISR4331/K9\" vendorName=\"Cisco\" unitPrice1=\"3100.00\" category=\"Routers\" discount=\"20\" useProjectDiscount=\"Yes\" SourceBomIndex=\"3\" />" +
                         "</group></body></report>";
            XmlHelper helper = new XmlHelper();
            DiscountItemList list = new DiscountItemList();
            string xml = null, errMsg = null;

            Assert.True(helper.ConvertToList(bom, ScopeMode.Instance, list, ref errMsg, new Hashtable()));
            Assert.True(helper.ConvertToXml(list, helper.ProjectDiscounts, ref xml, ref errMsg, new Hashtable()));

            // Each node reads as "catalog number=flag", and the list is sorted before comparing,
            // so the order in which nodes are written does not matter.
            Assert.Equal(new[] { "C9300-24T=Yes", "DNA-E-24=Yes", "ISR4331/K9=No" },
                XElement.Parse(xml).Elements("node").Select(n => (string)n.Attribute("modelCatalogNum") + "=" + (string)n.Attribute("useProjectDiscount")).OrderBy(s => s));
        }
    }
}
