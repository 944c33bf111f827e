/*
 * Extends the advanced-find parser to save and load a library search. A search holds the search
 * text, match-case and search-type options, which product fields and contexts to search, an
 * optional vendor list, and the pseudo-attributes and query tree handled by the base class.
 * SaveAdvLibQueryToXML builds a settings header element with these parts as children.
 * LoadAdvLibQueryFromXML reads them back from such an element, applying defaults where the
 * product, context or vendor sections are absent. Boolean flags are stored as "1" or "0".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace MitaVel.XMLParsers
{
    public class AdvancedLibFindXMLParser : AdvancedFindXMLParser
    {
        /// <summary>
        /// The result's children are, in order: the find-what collection, the options, the vendors
        /// (only when there are any), the pseudo-attributes, and the advanced options (only when
        /// the query tree yields an element).
        /// </summary>
        public XElement SaveAdvLibQueryToXML(LibQueryObject libObj)
        {
            XElement collection = new XElement(Resource.IDS_FIND_WHAT_COLLECTION);
            XElement settingsXML = new XElement(Resource.IDS_FIND_SETTINGS_HEADER, collection);

            // save Find what:
            XElement find1 = new XElement(
                Resource.IDS_FIND_WHAT_TAG,
                new XAttribute(Resource.IDS_FIND_ITEM, libObj.FindWhat));
            collection.Add(find1);

           // The search type is always written as the library constant, whatever libObj holds.
           // Product and context flags are nested as attributes of two child elements inside the
           // options element.
           XElement options = new XElement(
                Resource.IDS_OPTIONS_COL,
                (new XAttribute(Resource.IDS_SEARCH_TYPE, Resource.IDS_SEARCH_TYPE_LIB)),
                (new XAttribute(Resource.IDS_MATCH_CASE, libObj.MatchExactString ? "1" : "0")),
                new XElement(
                    Resource.IDS_SEARCH_PRODUCTS,
                    new XAttribute(Resource.IDS_NAME, libObj.Name ? "1" : "0"),
                    new XAttribute(Resource.IDS_CATALOG, libObj.PartNumber ? "1" : "0"), 
                    new XAttribute(Resource.IDS_DESCRIPTION, libObj.Description ? "1" : "0")),
                new XElement(
                    Resource.IDS_SEARCH_CONTEXT,
                    new XAttribute(Resource.IDS_SEARCH_CONTEXT_DEVICES, libObj.Devices ? "1" : "0"),
                    new XAttribute(Resource.IDS_SEARCH_CONTEXT_SPARES, libObj.Spares ? "1" : "0"),
                    new XAttribute(Resource.IDS_SEARCH_CONTEXT_SERVICES, libObj.Services ? "1" : "0"),
                    new XAttribute(Resource.IDS_SEARCH_CONTEXT_COMPONENTS, libObj.Components ? "1" : "0")));
            settingsXML.Add(options);

            // A null or empty vendor list writes no vendors collection. On load, obj.Vendors is
            // then left as it was.
            if (libObj.Vendors != null && libObj.Vendors.Count > 0)
            {
                XElement vendorsCollection = new XElement(Resource.IDS_VENDORS_COLLECTION);
                foreach (string vendorID in libObj.Vendors)
                {
                    XElement vendor = new XElement(
                        Resource.IDS_VENDOR,
                        (new XAttribute(Resource.IDS_VENDOR_ID, vendorID)));
                    vendorsCollection.Add(vendor);
                }

                settingsXML.Add(vendorsCollection);
            }

            XElement pseudoAttrs = this.SavePseudoAttributesXML(libObj.PseudoAttributes);
            if (pseudoAttrs != null)
            {
                settingsXML.Add(pseudoAttrs);
            }

            // SaveAdvQueryToXML returns null for an empty query tree, so the advanced-options
            // element appears only when there is at least one condition.
            XElement advancedOptions = this.SaveAdvQueryToXML(libObj);
            if (advancedOptions != null)
            {
                settingsXML.Add(advancedOptions);
            }

            return settingsXML;
        }

        /// <summary>
        /// Expects an element shaped like the output of SaveAdvLibQueryToXML. In particular, its
        /// first options element must carry both the match-case and search-type attributes.
        /// </summary>
        public void LoadAdvLibQueryFromXML(LibQueryObject obj, XElement advElem)
        {
            var findQuery = from el in advElem.Elements(Resource.IDS_FIND_WHAT_COLLECTION)
                            select el;

            if (findQuery != null)
            {
                var results = from query in findQuery.Elements(Resource.IDS_FIND_WHAT_TAG) select query;
                if (results == null)
                {
                    obj.FindWhat = string.Empty;
                }
                else
                {
                    // The find text is taken from the first attribute of the first find-what
                    // element, whatever that attribute is named.
                    string res = results.First().Attributes().First().Value;
                    obj.FindWhat = res;
                }
            }
            else
            {
                obj.FindWhat = string.Empty;
            }

            var optionsCol = from el in advElem.Elements(Resource.IDS_OPTIONS_COL)
                             select el;

            string str = optionsCol.First() != null ? optionsCol.First().Attribute(Resource.IDS_MATCH_CASE).Value : string.Empty;
            // Only the exact value "1" turns a flag on; "0" or anything else leaves it off.
            obj.MatchExactString = str != null && str.Equals("1");
            string type = optionsCol.First() != null ? optionsCol.First().Attribute(Resource.IDS_SEARCH_TYPE).Value : string.Empty;
            // An empty search type falls back to "Lib".
            obj.SearchType = type.Equals(string.Empty) ? "Lib" : type;

            var products = from sons in optionsCol.Elements(Resource.IDS_SEARCH_PRODUCTS) select sons;
            // With no products element, the search defaults to name only. When the element is
            // present, all three of its attributes are expected.
            if (products != null && products.Count() > 0 && products.First() != null)
            {
                var prodContext = products.First();

                string prodName = prodContext.Attribute(Resource.IDS_NAME).Value;
                obj.Name = prodName != null && prodName.Equals("1");
                string prodCatalog = prodContext.Attribute(Resource.IDS_CATALOG).Value;
                obj.PartNumber = prodCatalog != null && prodCatalog.Equals("1");
                string prodDescr = prodContext.Attribute(Resource.IDS_DESCRIPTION).Value;
                obj.Description = prodDescr != null && prodDescr.Equals("1");
            }
            else
            {
                obj.Name = true;
                obj.PartNumber = false;
                obj.Description = false;
            }

            var context = from sons in optionsCol.Elements(Resource.IDS_SEARCH_CONTEXT) select sons;
            // With no context element, the search defaults to devices only. When the element is
            // present, all four of its attributes are expected.
            if (context != null && context.Count() > 0 && context.First() != null)
            {
                var ctx = context.First();

                string dev = ctx.Attribute(Resource.IDS_SEARCH_CONTEXT_DEVICES).Value;
                obj.Devices = dev != null && dev.Equals("1");
                string spare = ctx.Attribute(Resource.IDS_SEARCH_CONTEXT_SPARES).Value;
                obj.Spares = spare != null && spare.Equals("1");
                string serv = ctx.Attribute(Resource.IDS_SEARCH_CONTEXT_SERVICES).Value;
                obj.Services = serv != null && serv.Equals("1");
                string comp = ctx.Attribute(Resource.IDS_SEARCH_CONTEXT_COMPONENTS).Value;
                obj.Components = comp != null && comp.Equals("1");
            }
            else
            {
                obj.Devices = true;
                obj.Spares = false;
                obj.Services = false;
                obj.Components = false;
            }

            var vendorsCol = from el in advElem.Elements(Resource.IDS_VENDORS_COLLECTION) select el;
            // Vendors are replaced with a new list only when the first vendors collection holds at
            // least one vendor element; otherwise obj.Vendors keeps its previous value.
            if (vendorsCol != null && vendorsCol.Count() > 0 && vendorsCol.First() != null)
            {
                var vendorsSeq = from sons in vendorsCol.First().Elements(Resource.IDS_VENDOR) select sons;
                if (vendorsSeq != null && vendorsSeq.Count() > 0)
                {
                    List<string> vendors = new List<string>();
                    foreach (var item in vendorsSeq)
                    {
                        vendors.Add(item.Attribute(Resource.IDS_VENDOR_ID).Value);
                    }

                    obj.Vendors = vendors;
                }
            }

            // Pseudo-attributes are loaded first, then the query tree. Both base methods add to
            // obj's existing collections rather than replacing them.
            this.LoadPseudoAttributesXML(obj, advElem);
            this.LoadAdvQueryFromXML(obj, advElem);
        }
    }
}
