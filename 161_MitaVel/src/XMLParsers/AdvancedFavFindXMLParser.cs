/*
 * Converts a FavoritesQueryObject to and from one XML settings element. Saving nests a find-what
 * collection, an optional pseudo-attributes element, an options element and an optional
 * advanced-query element. The options element carries the search type and match flags as
 * attributes, plus a nested search-products element holding the seven product flags. Loading finds
 * these children by element name, so their order inside the header is not relied on. Every flag is
 * written as "1" or "0" and read back as true only for "1". Pseudo attributes and the advanced
 * query go through inherited helpers in both directions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;

namespace MitaVel.XMLParsers
{
    public class AdvancedFavFindXmlParser : AdvancedFindXMLParser
    {
        public AdvancedFavFindXmlParser() : base() { }
        
        /// <summary>
        /// The header is created already holding the find-what collection, so that collection comes
        /// first; the find-what tag is added to it afterwards and still ends up inside the header.
        /// </summary>
        public XElement SaveAdvFavQueryToXML(FavoritesQueryObject obj)
        {
            XElement findWhatColl = new XElement(Resource.IDS_FIND_WHAT_COLLECTION);
            XElement resFindList = new XElement(Resource.IDS_FIND_SETTINGS_HEADER, findWhatColl);
            // The find text is stored as the tag's only attribute; the loader reads the tag's
            // first attribute whatever its name, so adding an attribute before this one would
            // break loading.
            XElement findWhat = new XElement(Resource.IDS_FIND_WHAT_TAG,
                new XAttribute(Resource.IDS_FIND_ITEM, obj.FindWhat));
            findWhatColl.Add(findWhat);
            XElement resOptCol = new XElement(Resource.IDS_OPTIONS_COL,
                new XAttribute(Resource.IDS_SEARCH_TYPE, obj.SearchType),
                new XAttribute(Resource.IDS_MATCH_CASE, obj.MatchCase ? "1" : "0"),
                new XAttribute(Resource.IDS_MATCH_WHOLE_WORD, obj.MatchWholeWord ? "1" : "0"),
                new XAttribute(Resource.IDS_LOOK_IN_CHILDS, obj.LookInChildren ? "1" : "0"),
                new XElement(Resource.IDS_SEARCH_PRODUCTS, new XAttribute(Resource.IDS_NAME, obj.Name ? "1" : "0"),
                new XAttribute(Resource.IDS_CATALOG, obj.PartNumber ? "1" : "0"),
                new XAttribute(Resource.IDS_DESCRIPTION, obj.Description ? "1" : "0"),
                new XAttribute(Resource.IDS_VENDOR, obj.Vendor ? "1" : "0"),
                new XAttribute(Resource.IDS_HOST_NAME, obj.HostName ? "1" : "0"),
                new XAttribute(Resource.IDS_IP_ADDR_MASK, obj.IPAddressMask ? "1" : "0"),
                new XAttribute(Resource.IDS_MAC_ADDR, obj.MACAddress ? "1" : "0")
                    )
                );
            // When the helper returns null, no pseudo-attributes element is written.
            XElement resFindPseudoAttrsList = SavePseudoAttributesXML(obj.PseudoAttributes);

            if (resFindPseudoAttrsList != null)
            {
                resFindList.Add(resFindPseudoAttrsList);
            }

            resFindList.Add(resOptCol);

            // The advanced-query element is appended last and skipped when the helper returns
            // null.
            XElement resFindUserPropColColl = SaveAdvQueryToXML(obj);

            if (resFindUserPropColColl != null)
            {
                resFindList.Add(resFindUserPropColColl);
            }
            return resFindList;
        }
        /// <summary>
        /// Expects advElem to be a header element built by SaveAdvFavQueryToXML and overwrites the
        /// matching fields of obj.
        /// </summary>
        public void LoadAdvFavQueryFromXML(FavoritesQueryObject obj, XElement advElem)
        {
            IEnumerable<XElement> fnd_what = from el in advElem.Elements(Resource.IDS_FIND_WHAT_COLLECTION) select el;
            {
                if (fnd_what != null)
                {
                    // Elements on the sequence gathers find-what tags from every collection and
                    // keeps the first; with no tag the find text becomes empty. A tag that is
                    // found must carry at least one attribute, since First() is used.
                    XElement fnd_tag = fnd_what.Elements(Resource.IDS_FIND_WHAT_TAG).FirstOrDefault();
                    if (fnd_tag != null)
                    {
                        string txt = fnd_tag.Attributes().First().Value;
                        obj.FindWhat = txt;
                    }
                    else
                    {
                        obj.FindWhat = "";
                    }
                }
                else
                {
                    obj.FindWhat = "";
                }
            }
            // Only the first options element is read; with none, the match flags and search type
            // on obj keep their previous values.
            IEnumerable<XElement> adv_opts = from el in advElem.Elements(Resource.IDS_OPTIONS_COL) select el;
            {
                if (adv_opts != null)
                {
                    if (adv_opts.Count() > 0)
                    {
                        if (adv_opts.First() != null)
                        {
                            XElement atts = adv_opts.First();

                            // A missing attribute reads as "", so the flag becomes false; only the
                            // exact text "1" gives true, e.g. "0" or "true" both give false.
                            string val = atts.Attribute(Resource.IDS_MATCH_CASE) != null
                                ? atts.Attribute(Resource.IDS_MATCH_CASE).Value
                                : "";
                            obj.MatchCase = (val != null) && val.Equals("1");
                            val = atts.Attribute(Resource.IDS_MATCH_WHOLE_WORD) != null
                                ? atts.Attribute(Resource.IDS_MATCH_WHOLE_WORD).Value
                                : "";
                            obj.MatchWholeWord = (val != null) && val.Equals("1");
                            val = atts.Attribute(Resource.IDS_LOOK_IN_CHILDS) != null
                                ? atts.Attribute(Resource.IDS_LOOK_IN_CHILDS).Value
                                : "";
                            obj.LookInChildren = (val != null) && val.Equals("1");
                            val = atts.Attribute(Resource.IDS_SEARCH_TYPE) != null
                                ? atts.Attribute(Resource.IDS_SEARCH_TYPE).Value
                                : "";
                            // A missing or empty search type falls back to "Proj"; any other text
                            // is kept unchanged.
                            obj.SearchType = val.Equals(string.Empty) ? "Proj" : val;
                        }
                    }
                }
            }
            // Search-products elements are collected from under every options element; with no
            // options element the sequence is empty and the defaults below apply.
            IEnumerable<XElement> findSons = from sons in adv_opts.Elements(Resource.IDS_SEARCH_PRODUCTS)
                                             select sons;

            if (findSons != null && findSons.Count() > 0 && findSons.First() != null)
            {
                XElement atts = findSons.First();
                // Same rule as the options flags: only an exact "1" sets a product flag.
                string val = atts.Attribute(Resource.IDS_NAME) != null
                    ? atts.Attribute(Resource.IDS_NAME).Value
                    : "";
                obj.Name = string.Empty != val && val.Equals("1");
                val = atts.Attribute(Resource.IDS_CATALOG) != null
                    ? atts.Attribute(Resource.IDS_CATALOG).Value
                    : "";
                obj.PartNumber = string.Empty != val && val.Equals("1");
                val = atts.Attribute(Resource.IDS_DESCRIPTION) != null
                    ? atts.Attribute(Resource.IDS_DESCRIPTION).Value
                    : "";
                obj.Description = string.Empty != val && val.Equals("1");
                val = atts.Attribute(Resource.IDS_VENDOR) != null
                    ? atts.Attribute(Resource.IDS_VENDOR).Value
                    : "";
                obj.Vendor = string.Empty != val && val.Equals("1");

                val = atts.Attribute(Resource.IDS_HOST_NAME) != null
                    ? atts.Attribute(Resource.IDS_HOST_NAME).Value
                    : "";
                obj.HostName = string.Empty != val && val.Equals("1");
                val = atts.Attribute(Resource.IDS_IP_ADDR_MASK) != null
                    ? atts.Attribute(Resource.IDS_IP_ADDR_MASK).Value
                    : "";
                obj.IPAddressMask = string.Empty != val && val.Equals("1");
                val = atts.Attribute(Resource.IDS_MAC_ADDR) != null
                    ? atts.Attribute(Resource.IDS_MAC_ADDR).Value
                    : "";
                obj.MACAddress = string.Empty != val && val.Equals("1");
            }
            else
            {
                // Without a search-products element the search defaults to matching by name only,
                // with every other product flag off.
                obj.Name = true;
                obj.PartNumber = false;
                obj.Description = false;
                obj.Vendor = false;
                obj.HostName = false;
                obj.IPAddressMask = false;
                obj.MACAddress = false;
            }
            // Pseudo attributes and the advanced query are loaded after the flags, from the same
            // header element the save method wrote them into.
            LoadPseudoAttributesXML(obj, advElem);
            LoadAdvQueryFromXML(obj, advElem);
        }
    }
}
