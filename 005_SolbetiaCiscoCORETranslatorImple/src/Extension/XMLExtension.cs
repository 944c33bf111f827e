/*
 * Extension methods that read quantities, prices, paths, durations and flags from the
 * configuration response XML. They also walk the ancestor chain to place an element relative to
 * class, instance, category and majorline nodes, and build XaaS terms and selection request XML.
 * Most accessors rest on GetNamedValue, GetIntNamedValue and GetDecimalNamedValue, which return
 * null, -1 or 0 instead of throwing when a child is missing or cannot be parsed.
 * CreateXAASRequestFromResponse ties things together: it resolves a product model and price id,
 * builds a header through CreateXAASHeaderNode and CreateXAASNode, and turns each selected element
 * into select entries. No static state is held between calls.
 */
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solbetia.CiscoCORE.Translator.Implementation.Constants;
using System.Text;
using System.Globalization;

namespace Solbetia.CiscoCORE.Translator.Implementation.Extension
{
    public static class XMLExtension
    {
        /// <summary>
        /// Serialising through a StreamWriter with Encoding.UTF8, rather than to a string, makes
        /// the XML declaration report UTF-8 instead of UTF-16.
        /// </summary>
        public static string ToUTF8String(this XDocument doc)
        {
            var result = string.Empty;
            using (var ms = new System.IO.MemoryStream())
            using (var writer = new System.IO.StreamWriter(ms, Encoding.UTF8))
            {
                doc.Save(writer);
                // The buffer is read inside the using block, once Save has written the document.
                result = Encoding.UTF8.GetString(ms.ToArray());
            }
            return result;
        }

        /// <summary>
        /// Returns the integer text of the roq child, or 0 when the child is missing or its text is
        /// not an integer, for example "12" gives 12 and "abc" gives 0.
        /// </summary>
        public static int GetROQ(this XElement elem)
        {
            var roqElement = elem.Element("roq");
            if (roqElement == null) return 0;

            try
            {
                return Convert.ToInt32(roqElement.Value);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Treats duration as months and returns whole years by integer division, for example "30"
        /// gives 2.
        /// </summary>
        public static int GetDurationYear(this XElement elem)
        {
            var roqElement = elem.Element("duration");
            if (roqElement == null) return 0;

            try
            {
                return Convert.ToInt32(roqElement.Value) / 12;
            }
            catch
            {
                try
                {
                    // Fallback for decimal text, parsed with en-US so "." is the separator;
                    // Convert.ToInt32 rounds half to even, so "29.5" becomes 30 and yields 2.
                    return Convert.ToInt32(Convert.ToDouble(roqElement.Value, new CultureInfo("en-US")))/ 12;
                }
                catch { }
                return 0;
            }
        }

        /// <summary>
        /// Companion to GetDurationYear that returns the months left after whole years, for example
        /// "30" gives 6 and "14.6" rounds to 15 and gives 3.
        /// </summary>
        public static int GetDurationMonth(this XElement elem)
        {
            var roqElement = elem.Element("duration");
            if (roqElement == null) return 0;

            try
            {
                return Convert.ToInt32(roqElement.Value) % 12;
            }
            catch
            {
                try
                {
                    return Convert.ToInt32(Convert.ToDouble(roqElement.Value, new CultureInfo("en-US"))) % 12;
                }
                catch { }
                return 0;
            }
        }


        /// <summary>
        /// Looks at the nearest class at or above the element and is true only when its type
        /// attribute equals CoreValues.SINGLE; with no class ancestor, or no type attribute, the
        /// result is false.
        /// </summary>
        public static bool IsUnderSingleClass(this XElement elem)
        {
            var myClass = GetClass(elem);
            if (myClass == null) return false;

            var typeElem = myClass.Attribute(Constants.CoreAttributes.TYPE);
            if (typeElem == null) return false;
            
            return (typeElem.Value == Constants.CoreValues.SINGLE);
        }

        /// <summary>
        /// True only for the exact shape element, then category parent, then instance grandparent;
        /// any other parent name or a missing ancestor gives false.
        /// </summary>
        public static bool IsChildOfInstance(this XElement elem)
        {
            var parent = elem.Parent;
            if (parent == null) return false;
            if (parent.Name != Constants.CoreTags.CATEGORY) return false;

            parent = parent.Parent;
            if (parent == null)  return false;
            if (parent.Name != Constants.CoreTags.INSTANCE)  return false;

            return true;
        }

        /// <summary>
        /// Same shape as IsChildOfInstance, but the instance must also have a parent that is not a
        /// majorline; an instance that is the document root gives false.
        /// </summary>
        public static bool IsChildOfInstanceButNotUnderRoot(this XElement elem)
        {
            var parent = elem.Parent;
            if (parent == null) return false;
            if (parent.Name != Constants.CoreTags.CATEGORY) return false;

            parent = parent.Parent;
            if (parent == null) return false;
            if (parent.Name != Constants.CoreTags.INSTANCE) return false;

            parent = parent.Parent;
            if (parent == null) return false;
            if (parent.Name == Constants.CoreTags.MAJORLINE) return false;

            return true;
        }

        /// <summary>
        /// Counterpart of IsChildOfInstanceButNotUnderRoot: true only when the instance's parent is
        /// a majorline.
        /// </summary>
        public static bool IsChildOfInstancenderRoot(this XElement elem)
        {
            var parent = elem.Parent;
            if (parent == null) return false;
            if (parent.Name != Constants.CoreTags.CATEGORY) return false;

            parent = parent.Parent;
            if (parent == null) return false;
            if (parent.Name != Constants.CoreTags.INSTANCE) return false;

            parent = parent.Parent;
            if (parent == null) return false;
            if (parent.Name == Constants.CoreTags.MAJORLINE) return true;

            return false;
        }

        /// <summary>
        /// A missing configurable child yields null from GetNamedValue, so the result is false; the
        /// comparison is case-sensitive.
        /// </summary>
        public static bool IsConfigurable(this XElement elem)
        {
            return XMLExtension.GetNamedValue(elem,Constants.CoreTags.CONFIGURABLE)  == Constants.CoreValues.TRUE;
        }

        /// <summary>
        /// Only majorline elements are checked. The set child is looked up without a namespace,
        /// while attributes and itemtype must be in the urn:q3fy14 namespace, and the value must be
        /// exactly "BUNDLE".
        /// </summary>
        public static bool AmIBundleByAttribute(this XElement elem)
        {
            XNamespace ns = "urn:q3fy14";
            var ret = false;
            if (elem.Name == Constants.CoreTags.MAJORLINE)
            {
                var serviceableNode = elem.Element("set");
                if (serviceableNode != null)
                {
                    var attributesNode = serviceableNode.Element(ns + "attributes");
                    if (attributesNode != null)
                    {
                        var itemTypeNode = attributesNode.Element(ns + "itemtype");
                        if (itemTypeNode != null)
                        {
                            if (itemTypeNode.Value == "BUNDLE")
                                ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The list is cleared first, so it only ever holds paths found in this call. A positive
        /// systemQuantity returns true at once and leaves the list empty. Otherwise the result is
        /// true when any child is a class, an option with no ui, an option whose ui is not
        /// excluded, or an excluded option holding an item with a positive userQuantity. Any stops
        /// at the first true child, so later children add no paths.
        /// </summary>
        public static bool HasClassOrNonHiddenOptionAndCheckQty(this XElement elem, LinkedList<string> qtyViolatedPathes = null)
        {
            if (qtyViolatedPathes != null)
                qtyViolatedPathes.Clear();
            
            if(elem.GetSystemQty() > 0)
            {
                return true;
            }

            var qty = elem.GetUserQty();
            return elem.Elements().Any(cur =>
            {
                var name = cur.Name;
                if (name == Constants.CoreTags.CLASS)
                {
                    return true;
                }
                else if (name == Constants.CoreTags.OPTION)
                {
                    var uiElement = cur.Element(Constants.CoreTags.UI);
                    if (uiElement == null)
                    {
                        return true;
                    }

                    var excludeAttr = uiElement.Attribute(Constants.CoreTags.EXCLUDE);
                    if (excludeAttr != null)
                    {
                        if (excludeAttr.Value == Constants.CoreValues.TRUE)
                        {
                            // Inside an excluded option, each item with no user quantity is
                            // checked against this element's user quantity. For example, with a
                            // user quantity of 2, an item whose system quantity is 3 leaves 3 % 2
                            // = 1, so its path is recorded.
                            foreach (var item in cur.Elements(Constants.CoreTags.ITEM))
                            {
                                if (item.GetUserQty() > 0)
                                {
                                    return true;
                                }
                                if (qtyViolatedPathes != null)
                                {
                                    if (item.GetSystemQty() % qty != 0)
                                    {
                                        qtyViolatedPathes.AddLast(item.GetPath());
                                    }
                                }
                            }
                            return false;   // Items are not allowed to be selected - Unless they are not nested option of current option
                        }
                    }
                    return true;
                }

                return false;
            });

        }


        /// <summary>
        /// Climbs from the element through item ancestors to the first element that is not an item,
        /// and checks only that element's ui for hide or exclude equal to CoreValues.TRUE. When the
        /// element is not an item, only its own ui is checked.
        /// </summary>
        public static bool IsUnderHiddenUISingle(this XElement elem)
        {
            XElement cur = elem;
            var foundOptionOrClass = false;
            while (cur != null)
            {
                if (cur.Name != Constants.CoreTags.ITEM)
                {
                    foundOptionOrClass = true;
                    var uiElement = cur.Element(Constants.CoreTags.UI);
                    if (uiElement != null)
                    {
                        var hideAttr = uiElement.Attribute(Constants.CoreTags.HIDE);
                        if (hideAttr != null)
                        {
                            if (hideAttr.Value == Constants.CoreValues.TRUE)
                            {
                                return true;
                            }
                        }

						hideAttr = uiElement.Attribute(Constants.CoreTags.EXCLUDE);
						if (hideAttr != null)
						{
							if (hideAttr.Value == Constants.CoreValues.TRUE)
							{
								return true;
							}
						}
					}

                }
                // Stopping after the first non-item element keeps the ui flags of options higher
                // up from affecting the result.
                if (foundOptionOrClass)
                {
                    break;
                }
                cur = cur.Parent;
            }
            return false;
        }

        /// <summary>
        /// Returns the nearest element at or above elem named "class", the same text as
        /// CoreTags.CLASS, or null when there is none.
        /// </summary>
        public static XElement GetClass(this XElement elem)
        {
            XElement cur = elem;
            while (cur != null)
            {
				if (cur.Name == "class")
				{
					return cur;
				}

                cur = cur.Parent;
            }
            return null;
        }

        /// <summary>
        /// Returns the nearest instance at or above the element, so in nested instances the
        /// innermost one wins; null when there is none.
        /// </summary>
        public static XElement GetInstanseRoot(this XElement elem)
        {
            XElement cur = elem;
            while (cur != null)
            {
				if (cur.Name == Constants.CoreTags.INSTANCE)
				{
					return cur;
				}

                cur = cur.Parent;
            }
            return null;
        }

        /// <summary>
        /// Returns an empty string rather than null for a null element or a missing name child, so
        /// callers can concatenate or compare without checking.
        /// </summary>
        public static string GetClassName(this XElement elem)
        {
            if (elem == null) return String.Empty;

            var nameElement = elem.Element("name");
            if (nameElement == null) return String.Empty;

            return nameElement.Value;
        }

		public static bool IsRedundancyavailable(this XElement elem)
		{
			if (elem == null) return false;

			var redundancyElem = elem.Element(Constants.CoreTags.REDUNDANCY_AVAILABLE);
			if (redundancyElem == null) return false;

			// The text is lowercased before the comparison, unlike IsConfigurable, so the check
			// does not depend on the case of the source text.
			return redundancyElem.Value.ToLower() == Constants.CoreValues.TRUE;
		}

		public static bool GetIsSelected(this XElement elem)
        {
            // Exact, case-sensitive match on the literal "true"; a missing child gives false.
            return XMLExtension.GetNamedValue(elem, "selected") == "true";
        }

        public static int GetUserQty(this XElement elem)
        {
            // Yields -1 when the child is missing or not an integer, so callers that test for > 0
            // treat both cases as no quantity.
            return XMLExtension.GetIntNamedValue(elem, "userQuantity");
        }

        public static int GetSystemQty(this XElement elem)
        {
            return XMLExtension.GetIntNamedValue(elem, "systemQuantity");
        }

        public static decimal GetPrice(this XElement elem)
        {
            return XMLExtension.GetDecimalNamedValue(elem, "price");
        }
        public static decimal GetExtendedPrice(this XElement elem)
        {
            return XMLExtension.GetDecimalNamedValue(elem, "extendedprice");

        }

        public static string GetName(this XElement elem)
        {
            return XMLExtension.GetNamedValue(elem, "name");
        }
       
        public static string GetPath(this XElement elem)
        {
            return XMLExtension.GetNamedValue(elem, Constants.CoreTags.PATH);
        }


        /// <summary>
        /// Returns null both for a null element and for a missing child. Value is the text of the
        /// child including all its descendant text.
        /// </summary>
        public static string GetNamedValue(this XElement elem, string key)
        {
            if (elem == null) return null;

            var node = elem.Element(key);
            if (node == null) return null;

            try
            {
                return node.Value;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The -1 fallback for a null element, a missing child or non-integer text, for example
        /// "1.5", lets callers tell "not set" apart from a real 0.
        /// </summary>
        public static int GetIntNamedValue(this XElement elem, string key)
        {
            if (elem == null) return -1;

            var node = elem.Element(key);
            if (node == null) return -1;

            try
            {
                return Convert.ToInt32(node.Value);
            }
            catch
            {
                return -1;
            }
        }

        public static decimal GetDecimalNamedValue(this XElement elem, string key)
        {
            if (elem == null) return 0;

            var node = elem.Element(key);
            if (node == null) return 0;

            try
            {
                // Parsed with en-US, so "12.50" gives 12.50 whatever the machine culture; failures
                // give 0.
                return Convert.ToDecimal(node.Value, new CultureInfo("en-US"));
            }
            catch
            {
                return 0;
            }
        }

      

        /// <summary>
        /// Walks from elem up to the root. At each selected element the previous candidate moves
        /// into highest and the current path into bundle, so at the end bundle holds the outermost
        /// selected path and highest the second outermost. For example, with selected chain A
        /// (elem), B, C (root side), bundle ends as C and highest as B.
        /// </summary>
        public static string GetContainerPath(this XElement elem, bool bForBundle, ref bool underBundle)
        {
            string highest = string.Empty;
            string bundle = string.Empty;
            underBundle = false;
            XElement cur = elem;
            while (cur != null)
            {
                var curPath = cur.GetPath();
                if (cur.GetIsSelected())
                {
                    highest = bundle;
                    bundle = curPath;
                }
                cur = cur.Parent;
            }

            // For usage lines - we want the first selected element that came our parent
            if (!bForBundle)
            {
                // For the A, B, C example this returns C, the outermost selected path, or an empty
                // string when nothing is selected.
                return bundle;
            }

            // special case - this element is a bundle - container is the highest
            if (elem.GetPath() == highest)
            {
                // Reached when elem is itself the second-outermost selected element; starting from
                // B in the example returns C and sets underBundle.
                underBundle = true;
                return bundle;
            }
            if (highest == string.Empty)
            {
                // At most one selected element was found, so the outermost one, or an empty
                // string, is returned.
                return bundle;
            }
            // For elem A in the example, this returns B.
            return highest;
        }

        /// <summary>
        /// With an empty key, returns the document's root element when it is selectionsgroup,
        /// otherwise the root when it is selections, else null. With a key, searches the selections
        /// under a root selectionsgroup for one whose first select has that path.
        /// </summary>
        public static XElement GetSelections(this XDocument doc, string key)
        {
			if (string.IsNullOrEmpty(key))
            {
                var selectionsgroup = doc.Element(Constants.CoreTags.SELECTIONSGROUP);
                if (selectionsgroup != null)
                {
                    return selectionsgroup;
                }
                return doc.Element(Constants.CoreTags.SELECTIONS);
            }
            try
            {
                foreach (var sel in doc.Element(Constants.CoreTags.SELECTIONSGROUP).Elements(Constants.CoreTags.SELECTIONS))
                {
                    try
                    {
                        // A selections element with no select makes First throw; the inner catch
                        // skips it and the search goes on.
                        if (sel.Elements(Constants.CoreTags.SELECT).First().GetPath() == key)
                        {
                            return sel;
                        }
                    }
                    catch { }
                }
            }
            catch
            {
                // A missing root selectionsgroup makes Elements fail on null, which lands here and
                // gives null.
                return null;
            }
            return null;
        }

        /// <summary>
        /// Without a product model the header holds only the XaaS terms; otherwise productmodel and
        /// priceid come first, then the terms. The country code passed on is null, so
        /// CreateXAASNode writes "US" unless the node sits under an option.
        /// </summary>
        public static XElement CreateXAASHeaderNode(XElement xaasNode, string productModel, int plID, bool isDefault)
        {
            if (productModel == null)
            {
                return new XElement("header",
                    CreateXAASNode(xaasNode, isDefault, null));
            }
            else
            {
                return new XElement("header",
                    new XElement("productmodel") { Value = productModel },
                    new XElement("priceid") { Value = plID.ToString() },
                    CreateXAASNode(xaasNode, isDefault, null));
            }
        }

        #region XaaS

        /// <summary>
        /// Create the terms part to send to validate
        /// This will be based on the terms from the full configuration response + user countryCode
        /// </summary>
        /// <param name="xaasRequest"></param>
        /// <param name="inCountryCode"></param>
        /// <returns></returns>
        public static XElement CreateXAASNode(this XDocument xaasRequest, string inCountryCode)
        {
            // Copies the first xaasterms element anywhere in the document through XElement's copy
            // constructor, so changing the country does not touch the request document.
            var xaasRequestTerms = xaasRequest.Descendants("xaasterms")?.FirstOrDefault();
            if (xaasRequestTerms == null) return null;

            XElement xaasResult = new XElement(xaasRequestTerms);

            if (!string.IsNullOrEmpty(inCountryCode))
            {
                // The name attribute of the first servicetocountry is replaced only when a country
                // code is given; without that element the copy is returned unchanged.
                var servToCountryNode = xaasResult.Descendants("servicetocountry")?.FirstOrDefault();
                if (servToCountryNode != null)
                {
                    servToCountryNode.SetAttributeValue("name", inCountryCode);
                }
            }
            return xaasResult;
        }

        /// <summary>
        /// Parses with en-US rules, so slash dates are read month first. Null or unparsable text
        /// gives null.
        /// </summary>
        private static DateTime? ParseDateTime(string val)
        {
            DateTime res;
            CultureInfo en = CultureInfo.CreateSpecificCulture("en-US");
            DateTimeStyles styles = DateTimeStyles.None;

            if (val != null && DateTime.TryParse(val, en, styles, out res))
            {
                return res;
            }

            return null;
        }

        /// <summary>
        /// A null element fails. If any of from, to or requested is missing or unparsable there is
        /// nothing to check and it passes; otherwise requested must lie within from and to
        /// inclusive.
        /// </summary>
        private static bool VerifyDate(XElement elem)
        {
            if (elem == null) return false;

            var from = ParseDateTime(elem.Attribute("from")?.Value);
            var to = ParseDateTime(elem.Attribute("to")?.Value);
            var requested = ParseDateTime(elem.Attribute("requested")?.Value);

            if (from == null || to == null || requested == null) return true;

            return requested.Value >= from.Value && requested.Value <= to.Value;
        }

        public static XElement CreateXAASNode(this XElement xaasNode, bool isDefault, string inCountryCode)
        {
            // The code is read from the node's own servicetocountry name, and only when
            // inCountryCode is non-empty; otherwise it stays null and "US" is written further
            // down.
            string xaasCountryCode = !string.IsNullOrEmpty(inCountryCode) ? xaasNode.Element("servicetocountry")?.Attribute("name")?.Value : null;

            var xaasNodeTerms = xaasNode.Element("terms");
            // Picks which attribute of each terms child to read; with "default", GetXAASValue
            // falls back to "selected" when the default is empty.
            string version = isDefault ? "default" : "selected";
            var prepay = GetXAASValue(xaasNodeTerms, version, "prepay");
            var initial = GetXAASValue(xaasNodeTerms, version, "initial");
            var renewal = GetXAASValue(xaasNodeTerms, version, "renewal");
            XNamespace xNamespace = "urn:q4fy15";
            // billingModel is the only term looked up and written in the urn:q4fy15 namespace.
            var billingModel = GetXAASValue(xaasNodeTerms, version, xNamespace + "billingModel");
            var startDate = xaasNode?.Element("startdate")?.Attribute("requested")?.Value;
            // The end date is kept only when VerifyDate passes; a missing enddate element fails
            // VerifyDate, so no enddate is written.
            var endDate = VerifyDate(xaasNode?.Element("enddate")) ? xaasNode?.Element("enddate")?.Attribute("requested")?.Value : null;

            // Missing prepay and initial values are filled with "1" and "12"; renewal and
            // billingModel are written as read.
            XElement result = new XElement("xaasterms",
                new XElement("terms",
                new XElement("prepay",
                    new XAttribute("selected", prepay ?? "1")),
                new XElement("initial",
                    new XAttribute("selected", initial ?? "12")),
                new XElement("renewal",
                    new XAttribute("selected", renewal)),
                new XElement(xNamespace + "billingModel",
                    new XAttribute("selected", billingModel))
                ));
            if (startDate != null)
            {
                result.Add(new XElement("startdate",
                    new XAttribute("requested", startDate)));
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                result.Add(new XElement("enddate",
                    new XAttribute("requested", endDate)));
            }

            // Need to check if element is not under option seems like some bug on server side
            if (xaasNode.Parent?.Parent?.Name != Constants.CoreTags.OPTION)
            {
                // AddFirst puts servicetocountry ahead of terms. It is left out when the XaaS
                // node's grandparent is an option element.
                result.AddFirst(new XElement("servicetocountry",
                                new XAttribute("name", xaasCountryCode ?? "US")));
            }

            return result;
        }

        /// <summary>
        /// Reads the attrName attribute of the key child. When it is empty and attrName is not
        /// already "selected", the selected attribute is read instead; a null terms element gives
        /// null.
        /// </summary>
        private static string GetXAASValue(XElement termsElem, string attrName, XName key)
        {
            var value = termsElem?.Element(key)?.Attribute(attrName)?.Value;

            if (string.IsNullOrEmpty(value) && attrName != "selected")
            {
                value = termsElem?.Element(key)?.Attribute("selected")?.Value;
            }

            return value;
        }

        /// <summary>
        /// Returns null when root has no xaasterms child in the urn:q1fy16 namespace, or when no
        /// product model can be found. The model is searched in the argument, then root's
        /// productmodel, then the sibling header's productmodel.
        /// </summary>
        public static XElement CreateXAASRequestFromResponse(this XElement root, string productModel, int plID, XDocument src, bool isDefault)
        {
            XNamespace ns = "urn:q1fy16";
            var xaasElement = root.Element(ns + "xaasterms");

            if (xaasElement == null) return null;
            var headerNode = root.Parent?.Element(Constants.CoreTags.HEADER);
            if (string.IsNullOrEmpty(productModel))
            {
                productModel = root != null ? GetNamedValue(root, Constants.CoreTags.PRODUCT_MODEL) : null;
                if (string.IsNullOrEmpty(productModel))
                {
                    productModel = headerNode != null ? GetNamedValue(headerNode, Constants.CoreTags.PRODUCT_MODEL) : null;
                }
                if (string.IsNullOrEmpty(productModel))
                {
                    return null;
                }
            }
            XElement headerElem;
            if (plID == 0)
            {
                // GetIntNamedValue gives -1 for a missing priceid, so the > 0 test keeps plID at 0
                // in that case.
                var priceID = headerNode?.GetIntNamedValue(Constants.CoreTags.PRICE_ID);
				if (priceID != null && priceID > 0)
					plID = priceID.Value;
			}

            HashSet<string> names = null;
			Dictionary<string, XElement> pathToNode = null;
			if (src != null)
            {
				// names holds every distinct select path in src, and pathToNode maps each path to
				// its first select. Items whose name matches one of those paths count as selected
				// below.
				var elemsSelect = src.Descendants("select");
				names = new HashSet<string>(
					elemsSelect.Where(cur => cur.Element("path")?.Value != null)
						.Select(cur => cur.Element("path")?.Value).Distinct().ToArray());
				pathToNode = elemsSelect.Where(cur => cur.Element("path")?.Value != null).GroupBy(cur => cur.Element("path").Value)
							.ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault());
			}
		    headerElem = CreateXAASHeaderNode(xaasElement, productModel, plID, isDefault);

			// Inject the big and dirty query into one place - CreateXAASRequestFromResponse
			var selectElems = root.DescendantsAndSelf().Where(cur => cur.Element("selected")?.Value == "true" ||
										names != null && cur.Name == "item" && !string.IsNullOrEmpty(cur.Element("name")?.Value) && names.Contains(cur.Element("name").Value))
                .SelectMany(cur =>
                {
                    var ret = new List<XElement>();

                    var userQtyStr = cur.Element("userQuantity")?.Value;
                    var systemQtyStr = cur.Element("systemQuantity")?.Value;
                    var path = cur.Element("path")?.Value;
                    var expanded = cur.Element("expanded")?.Value == "true";
					var defaulted = cur.Element("defaulted")?.Value == "true";
					// An element without a path cannot be addressed in a request, so it gives no
					// entries.
					if (path == null)
                    {
                        return ret;
                    }

					// Add user qty for a major line and option to the result
					var name = cur.Element("name")?.Value;
					if (!string.IsNullOrEmpty(name) && names != null && names.Contains(name) && string.IsNullOrEmpty(userQtyStr) && string.IsNullOrEmpty(systemQtyStr))
					{
						// Unusual - major lines don't have a user qty by default - so we'll fix it here as a temporary measure
						XElement clazzNode;
						// For a name-matched item with no quantities, the quantity is copied from
						// the matching select when its selectiontype contains USER in any case,
						// otherwise "1" is used. For example, a select with selectiontype
						// USERDEFAULT and quantity 3 gives "3".
						if (pathToNode != null && pathToNode.TryGetValue(name, out clazzNode) && clazzNode != null)
						{
							var selectionType = clazzNode.Element("selectiontype")?.Value;
							if (selectionType != null && selectionType.IndexOf("USER", StringComparison.InvariantCultureIgnoreCase) >= 0)
							{
								userQtyStr = clazzNode.Element("quantity")?.Value;
							}
						}
						if (string.IsNullOrEmpty(userQtyStr))
							userQtyStr = "1";
					}

					// A user entry is typed USEREXPAND when expanded, else USERDEFAULT when
					// defaulted, else USER; a quantity of "0" writes nothing.
					if (!string.IsNullOrEmpty(userQtyStr) && userQtyStr != "0")
                    {
                        ret.Add(new XElement("select",
                            new XElement("path") { Value = path },
                            new XElement("quantity") { Value = userQtyStr },
                            new XElement("selectiontype") { Value = expanded ? "USEREXPAND" : (defaulted ? "USERDEFAULT" : "USER") }
                             )
                        );
                    }

                    // One element can yield two select entries for the same path, one for its user
                    // quantity and one typed SYSTEM.
                    if (!string.IsNullOrEmpty(systemQtyStr) && systemQtyStr != "0")
                    {
                        ret.Add(new XElement("select",
                            new XElement("path") { Value = path },
                            new XElement("quantity") { Value = systemQtyStr },
                            new XElement("selectiontype") { Value = "SYSTEM" }
                             )
                        );
                    }

                    return ret;
                }).ToArray();

            // Create the selections from each selected element
            return new XElement("selections",
                headerElem, selectElems );
        }
        #endregion


    }
}
