/*
 * Builds the XML document saved for a vendor's price lists. It has a Root with a Header whose
 * Status is always Success, and a PayLoad holding one PriceList element per entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalreTix;

namespace ELTERIX.GARNOVEX.Foundation.PriceListAuthentication
{
    public class PriceListXml : XDocument
    {
        public PriceListXml(IList<PriceList> priceLists) : 
            base(new XDeclaration("1.0", "utf-8", null))
        {
            ElterixLogger.Instance.DefaultLogger.WriteInfo("Build Price Lists xml");
            Add(new XElement("Root"));
            Root.Add(new XElement("Header", new XElement("Status", "Success")));
            Root.Add(new XElement("PayLoad", string.Empty));

            AddPriceListNodes(priceLists);
        }

        private void AddPriceListNodes(IList<PriceList> priceLists)
        {
            ElterixLogger.Instance.DefaultLogger.WriteInfo("Add Price Lists nodes to xml");
            foreach (PriceList priceList in priceLists)
            {
                // Each entry becomes a PriceList element with the ID as its id attribute, a fixed
                // shortDesc of EX, and the description as its text; an empty list leaves PayLoad
                // empty.
                Descendants("PayLoad").FirstOrDefault().Add(
                    new XElement("PriceList",
                        new XAttribute("id", priceList.Id),
                        new XAttribute("shortDesc", "EX"),
                        priceList.Description)
                    );
            }
        }
    }
}
