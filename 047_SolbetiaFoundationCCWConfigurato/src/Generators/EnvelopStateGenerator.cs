/*
 * Converts between a configuration envelope's XML request and a structured
 * ConfigurationEnvelopState, and back again. Generate reads the token's "request" XML, either a
 * bundle selections group or a single selections block, into header, select and selections
 * objects. It also copies a filtered set of token entries and parses the fixed-items XML.
 * RestoreRequestStr and RestoreFixedInfo run the reverse path, rebuilding XML from that state with
 * the same CCWXML tag constants. Parsing is lenient: missing parts become null, and parse
 * exceptions are swallowed.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Foundation.CCWConfigurator.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solbetia.Foundation.CCWConfigurator.Generators
{
    public class EnvelopStateGenerator
    {
        /// <summary>
        /// Builds XAAS terms from an element that either is "xaasterms" itself or has it as a
        /// direct child, and returns null when neither holds. Once the element is found, every
        /// missing child or attribute simply leaves its property null.
        /// </summary>
        private static COREXaasterms GenerateXAASItems(XElement element)
        {
            XElement xaasterms = element.Name == "xaasterms" ? element : element.Element("xaasterms");
            if (xaasterms == null)
            {
                return null;
            }
            string startDate = xaasterms?.Element("startdate")?.Attribute("requested")?.Value;
            string endDate = xaasterms?.Element("enddate")?.Attribute("requested")?.Value;
            // The billingModel child lives in the "urn:q4fy15" namespace, so it needs a qualified
            // name to be found and, in CreateXAAS, written back.
            XNamespace q4fy15 = "urn:q4fy15";
            // Only the two dates turn empty strings into null; the other properties keep whatever
            // attribute text was read, including an empty string.
            COREXaasterms xaas = new COREXaasterms()
            {
                ServiceToCountry = new COREServicetocountry() { Name = xaasterms?.Element("servicetocountry")?.Attribute("name")?.Value },
                Terms = new CORETerms()
                {
                    PrePay = xaasterms?.Element("terms")?.Element("prepay")?.Attribute("selected")?.Value,
                    Initial = xaasterms?.Element("terms")?.Element("initial")?.Attribute("selected")?.Value,
                    AutoRenewal = xaasterms?.Element("terms")?.Element("renewal")?.Attribute("selected")?.Value,
                    BillingModel = xaasterms?.Element("terms")?.Element(q4fy15 + "billingModel")?.Attribute("selected")?.Value
                },
                Startdate = new COREStartdate() { Requested = string.IsNullOrEmpty(startDate) ? null : startDate },
                Enddate = new COREStartdate() { Requested = string.IsNullOrEmpty(endDate) ? null : endDate }
            };
            return xaas;
        }

        /// <summary>
        /// Returns null for a null envelope, a null token, a non-standalone envelope with no
        /// request XML, or a bundle group lacking a header or select. Otherwise a state is always
        /// returned, even when parsing the XML fails.
        /// </summary>
        public static ConfigurationEnvelopState Generate(ConfigurationEnvelop envelop)
        {

            if (envelop == null)
            {
                return null;
            }

            if (envelop.Token == null)
            {
                return null;
            }

            // The "request" token entry is the XML that the rest of this method parses; it is not
            // copied into the new token below.
            var xml = envelop.Token.GetValue("request");

            ConfigurationEnvelopState retState = new ConfigurationEnvelopState();

            // An empty request is only acceptable for a standalone service, which takes its
            // content from the consolidated tree instead of XML.
            if (string.IsNullOrEmpty(xml))
            {
                if (!envelop.IsStandAloneService())
                {
                    return null;
                }
            }

            // Standalone services skip XML parsing completely and carry the envelope's
            // consolidated tree as the single additional node.
            if (envelop.IsStandAloneService())
            {
                retState.AdditionalNodes = new List<ConsolidatedTreeItem>();
                retState.AdditionalNodes.Add(envelop.ConsolidatedTree);
            }
            else
            {
                // Any parse or read exception is swallowed, so malformed XML yields a state with
                // no header or selections but still with the copied token values below.
                try
                {
                    XDocument doc = XDocument.Parse(xml);
                    if (doc != null)
                    {
                        // A selections group found anywhere in the document marks a bundle: its
                        // header and select form the bundle header, and its selections children
                        // become the options.
                        XElement options = doc.Descendants(CCWXML.CoreTags.SELECTIONSGROUP).FirstOrDefault();
                        if (options != null)
                        {
                            COREHeader header = null;
                            XElement headerEl = options.Element(CCWXML.CoreTags.HEADER);
                            if (headerEl != null)
                            {
                                header = new COREHeader()
                                {
                                    ProductModel = headerEl.GetNamedValue(CCWXML.CoreTags.PRODUCT_MODEL),
                                    PLID = headerEl.GetNamedValue(CCWXML.CoreTags.PRICE_ID),
                                    Elements = CreateHeaderElements(headerEl)
                                };
                            }
                            CORESelect sel = null;
                            XElement selEl = options.Element(CCWXML.CoreTags.SELECT);
                            if (selEl != null)
                            {
                                sel = ProceedSelect(selEl);
                            }

                            // The early return here discards the entire state, token copy
                            // included, and not just the bundle part.
                            if ((header == null) || (sel == null))
                            {
                                return null;
                            }

                            retState.BundleHeader = new COREBundleHeader()
                            {
                                Header = header,
                                Select = sel
                            };
                            //Bundle Option
                            IEnumerable<XElement> selections = options.Elements(CCWXML.CoreTags.SELECTIONS);
                            // Selections that ProceedSelections rejects are skipped, and the
                            // Selections list is created lazily, so it stays null when none are
                            // accepted.
                            if (selections != null)
                            {
                                foreach (XElement selectionline in selections)
                                {
                                    CORESelections select = ProceedSelections(selectionline);
                                    if (select != null)
                                    {
                                        if (retState.Selections == null)
                                        {
                                            retState.Selections = new List<CORESelections>();
                                        }
                                        retState.Selections.Add(select);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a group, only the first selections element in document order
                            // is read, and it becomes a one-item list.
                            XElement selectionsLine = doc.Descendants(CCWXML.CoreTags.SELECTIONS).FirstOrDefault();
                            if (selectionsLine != null)
                            {
                                CORESelections selection = ProceedSelections(selectionsLine);
                                if (selection != null)
                                {
                                    retState.Selections = new List<CORESelections>() { selection };
                                }
                            }
                        }
                    }
                }
                catch
                {
                    //ignore
                }
            }

            retState.ActiveConsolidatedTreeItem = envelop.ActiveConsolidatedTreeItem;
            retState.ActiveOptionalGroup = envelop.ActiveOptionalGroup;
            retState.ValidationDate = envelop.ValidationDate;

            // The new token is filtered: four fixed keys and keys starting with ".loc" are copied,
            // and "fixedItemsInfo" is parsed into FixedInfo instead of being copied. All other
            // keys, "request" included, are dropped.
            retState.Token = new ConfigurationToken();
            foreach (var pair in envelop.Token.KeyValueList)
            {
                switch (pair.Key)
                {
                    case "IsValid":
                    case "CountryCode":
                    case "STK":
                    case "CCOPLID":
                        retState.Token.SetValue(pair.Key, pair.Value, true);
                        break;
                    case "fixedItemsInfo":
                        retState.FixedInfo = GetFixedItemsInfo(pair.Value);
                        break;
                    default:
                        // IndexOf returning 0 means the key begins with ".loc"; for example
                        // ".locName" is kept, while "x.loc" is not.
                        if (pair.Key != null && pair.Key.IndexOf(".loc") == 0)
                        {
                            retState.Token.SetValue(pair.Key, pair.Value, true);
                        }
                        break;
                }
            }

            return retState;
        }

        /// <summary>
        /// Reads one selections block into a header plus its list of selects. A block with no
        /// header is accepted only when the element itself is "xaasterms", in which case the result
        /// carries only XAAS terms.
        /// </summary>
        public static CORESelections ProceedSelections(XElement elem)
        {
            COREHeader header = null;
            List<CORESelect> selects = null;
            XElement headerElement = elem.Element(CCWXML.CoreTags.HEADER);
            if (headerElement != null)
            {
                // Unlike the bundle header in Generate, this header also reads XAAS terms from an
                // xaasterms child of the header element.
                header = new COREHeader()
                {
                    ProductModel = headerElement.GetNamedValue(CCWXML.CoreTags.PRODUCT_MODEL),
                    PLID = headerElement.GetNamedValue(CCWXML.CoreTags.PRICE_ID),
                    XAASItems = GenerateXAASItems(headerElement),
                    Elements = CreateHeaderElements(headerElement)
                };
            }

            if (header == null)
            {
                if (elem.Name == "xaasterms")
                {
                    COREXaasterms xaas = GenerateXAASItems(elem);
                    if (xaas != null)
                    {
                        return new CORESelections()
                        {
                            XAASItems = xaas
                        };
                    }
                }
                return null;
            }

            // An empty product model is stored as null, so CreateHeader later leaves the product
            // model element out.
            if (string.IsNullOrEmpty(header.ProductModel))
            {
                header.ProductModel = null;
            }

            IEnumerable<XElement> selections = elem.Elements(CCWXML.CoreTags.SELECT);
            if (selections == null)
            {
                return null;
            }

            // Each select child is converted in document order, and the resulting list is created
            // only when at least one select is produced.
            foreach (XElement selection in selections)
            {
                CORESelect select = ProceedSelect(selection);
                if (select != null)
                {
                    if (selects == null)
                    {
                        selects = new List<CORESelect>();
                    }
                    selects.Add(select);
                }
            }
            // A header with no select children makes the whole block invalid, and null is returned
            // instead of a header-only result.
            if (selects == null)
            {
                return null;
            }
            return new CORESelections()
            {
                Selects = selects,
                Header = header,
            };
        }


        /// <summary>
        /// Maps each "element" child to a name/value pair, with the element text as the value. An
        /// empty result is returned as null rather than as an empty list.
        /// </summary>
        private static List<HeaderElement> CreateHeaderElements(XElement header)
        {
            List<HeaderElement> headerElements = header.Elements("element")?.Select(cur => new HeaderElement()
            {
                Name = cur.Attribute("name")?.Value,
                Value = cur.Value
            }).ToList();

            return headerElements == null || !headerElements.Any() ? null : headerElements;
        }

        /// <summary>
        /// Converts one select element into a CORESelect; this never returns null, so callers' null
        /// checks never skip a select. Quantity and duration come from GetIntNamedValue, while
        /// redundancy counts as true only when its text equals CoreValues.TRUE.
        /// </summary>
        private static CORESelect ProceedSelect(XElement elem)
        {
            CORESelectSubscription sub = null;
            XElement subEl = elem.Element(CCWXML.CoreTags.SUBSCRIPTION);
            if (subEl != null)
            {
                sub = new CORESelectSubscription()
                {
                    SericeLevel = subEl.GetNamedValue(CCWXML.CoreTags.SERVICELEVELNAME),
                    Duration = subEl.GetIntNamedValue(CCWXML.CoreTags.DURATION)
                };
            }

            string xpathMap = null;

            // The mapping attribute is read from the select element itself, and only when a path
            // child exists; CreateSelect writes it back under the same condition.
            XElement pathEl = elem.Element(CCWXML.CoreTags.PATH);
            if (pathEl != null)
            {
                XAttribute attr = elem.Attribute(CCWXML.CoreAttributes.MAPPING);
                if (attr != null)
                {
                    xpathMap = attr.Value;
                }
            }

            CORESelect select = new CORESelect()
            {
                Path = elem.GetPath(),
                Quantity = elem.GetIntNamedValue(CCWXML.CoreTags.QUANTITY),
                SelectionType = elem.GetNamedValue(CCWXML.CoreTags.SELECTION_TYPE),
                Redundency = elem.GetNamedValue(CCWXML.CoreTags.REDUNDANCY) == CCWXML.CoreValues.TRUE,
                Subscription = sub,
                Mapping = xpathMap,
                XAASItems = GenerateXAASItems(elem)
            };

            return select;
        }

        /// <summary>
        /// Parses the fixed-items XML into item nodes and a bundle name. It returns null for empty
        /// input or any exception, and Nodes stays null when there are no "item" elements.
        /// </summary>
        private static FixedItemsInfo GetFixedItemsInfo(string xmlStr)
        {
            try
            {
                if (string.IsNullOrEmpty(xmlStr))
                {
                    return null;
                }

                XDocument doc = XDocument.Parse(xmlStr);
                if (doc == null)
                {
                    return null;
                }

                FixedItemsInfo info = new FixedItemsInfo();

                // Each "item" element anywhere in the document becomes a node, with its
                // configPath, compoundPath and qty read as strings without validation.
                foreach (XElement node in doc.Descendants("item"))
                {
                    string configPath = node.GetNamedValue("configPath");
                    string compoundPath = node.GetNamedValue("compoundPath");
                    string qty = node.GetNamedValue("qty");

                    if (info.Nodes == null)
                    {
                        info.Nodes = new List<FixedItemNode>();
                    }

                    info.Nodes.Add(new FixedItemNode()
                    {
                        CompoundPath = compoundPath,
                        ConfigPath = configPath,
                        Qty = qty
                    });
                }

                // The bundle name is assigned only when the parser returns a non-empty value, so
                // it otherwise stays at the FixedInfo default.
                string bundleName = CCWXMLParser.GetBundleNameFromXML(doc);
                if (!string.IsNullOrEmpty(bundleName))
                {
                    info.BundleName = bundleName;
                }

                return info;
            }
            catch
            {
                //ignore
            }
            return null;

        }

        /// <summary>
        /// Rebuilds the request XML from a state and wraps it in a UTF-8, standalone XML
        /// declaration. It returns null when CreateElementFromState produces no root.
        /// </summary>
        public static XDocument RestoreRequestStr(ConfigurationEnvelopState state)
        {
            XElement root = CreateElementFromState(state);
            if (root == null)
            {
                return null;
            }

            XDocument doc = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                root
              );

            return doc;
        }

        /// <summary>
        /// A bundle header produces a selections group with the bundle header and select first,
        /// followed by every selections block that can be rebuilt. Without a bundle header, only
        /// the first selection is written, as the root element.
        /// </summary>
        private static XElement CreateElementFromState(ConfigurationEnvelopState state)
        {
            XElement retEl = null;

            if (state.BundleHeader != null)
            {
                if ((state.BundleHeader.Header != null) && (state.BundleHeader.Select != null))
                {
                    XElement header = CreateHeader(state.BundleHeader.Header, true);
                    XElement select = CreateSelect(state.BundleHeader.Select);
                    // If either part fails to build, retEl stays null, and the state's selections
                    // are not written as a fallback.
                    if ((header != null) && (select != null))
                    {
                        XElement selectGroup = new XElement(CCWXML.CoreTags.SELECTIONSGROUP, header, select);
                        if (state.Selections != null)
                        {
                            foreach (CORESelections sls in state.Selections)
                            {
                                XElement selections = CreateSelections(sls);
                                if (selections != null)
                                {
                                    selectGroup.Add(selections);
                                }
                            }
                        }
                        retEl = selectGroup;
                    }
                }
            }
            else if (state.Selections != null)
            {
                // Any selections beyond the first are not written in this non-bundle case.
                CORESelections sls = state.Selections?.FirstOrDefault();
                if (sls != null)
                {
                    retEl = CreateSelections(sls);
                }
            }
            return retEl;
        }

        /// <summary>
        /// Reverse of ProceedSelect: default values are left out instead of written. For example,
        /// Quantity 0 emits no quantity element, and Redundency false emits no redundancy element.
        /// </summary>
        private static XElement CreateSelect(CORESelect sel)
        {
            XElement select = new XElement(CCWXML.CoreTags.SELECT);

            if (!string.IsNullOrEmpty(sel.Path))
            {
                XElement path = new XElement(CCWXML.CoreTags.PATH) { Value = sel.Path };
                select.Add(path);
                // The mapping attribute is tied to the path: without a path it is not written,
                // even when Mapping has a value.
                if (!string.IsNullOrEmpty(sel.Mapping))
                {
                    select.Add(new XAttribute(CCWXML.CoreAttributes.MAPPING, sel.Mapping));
                }
            }
            if (sel.Quantity > 0)
            {
                select.Add(new XElement(CCWXML.CoreTags.QUANTITY) { Value = sel.Quantity.ToString() });
            }
            if (!string.IsNullOrEmpty(sel.SelectionType))
            {
                select.Add(new XElement(CCWXML.CoreTags.SELECTION_TYPE) { Value = sel.SelectionType });
            }
            if (sel.Redundency)
            {
                select.Add(new XElement(CCWXML.CoreTags.REDUNDANCY) { Value = CCWXML.CoreValues.TRUE });
            }
            // A subscription is written only when complete: for example, a non-empty service level
            // with Duration 12 emits both children, while Duration 0 omits the whole subscription.
            if ((sel.Subscription != null) && (!string.IsNullOrEmpty(sel.Subscription.SericeLevel)) && (sel.Subscription.Duration > 0))
            {
                select.Add(new XElement(CCWXML.CoreTags.SUBSCRIPTION,
                    new XElement(CCWXML.CoreTags.SERVICELEVELNAME) { Value = sel.Subscription.SericeLevel },
                    new XElement(CCWXML.CoreTags.DURATION) { Value = sel.Subscription.Duration.ToString() }));
            }
            if (sel.XAASItems != null)
            {
                XElement xaasterms = CreateXAAS(sel.XAASItems);
                if (xaasterms != null)
                {
                    select.Add(xaasterms);
                }
            }

            return select;
        }


        /// <summary>
        /// Builds a header element and returns null when the header or its PLID is missing, which
        /// in turn makes CreateSelections and the bundle path give up. The child order is product
        /// model, price id, the bundle markers, custom elements and then XAAS terms.
        /// </summary>
        private static XElement CreateHeader(COREHeader header, bool isBundle)
        {
            if (header == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(header.PLID))
            {
                return null;
            }

            XElement ret = new XElement(CCWXML.CoreTags.HEADER);

            if (!string.IsNullOrEmpty(header.ProductModel))
            {
                ret.Add(new XElement(CCWXML.CoreTags.PRODUCT_MODEL) { Value = header.ProductModel });
            }

            ret.Add(new XElement(CCWXML.CoreTags.PRICE_ID) { Value = header.PLID });

            // Bundle headers get fixed type and bundle-discount children that ProceedSelections
            // and Generate never read back into the state.
            if (isBundle)
            {
                ret.Add(new XElement(CCWXML.CoreTags.TYPE) { Value = CCWXML.CoreValues.BUNDLE });
                ret.Add(new XElement(CCWXML.CoreTags.BUNDLE_DISCOUNT) { Value = CCWXML.CoreValues.TRUE });
            }

            if (header.Elements != null && header.Elements.Any())
            {
                // Pairs with a null name or value are skipped; for example, Name "a" with Value
                // "1" becomes an element named "element" with a name attribute of "a" and the text
                // "1".
                header.Elements.Where(cur => (cur.Name != null) && (cur.Value != null)).ToList().ForEach(cur =>
                {
                    ret.Add(new XElement("element", new XAttribute("name", cur.Name)) { Value = cur.Value });
                });
            }

            if (header.XAASItems != null)
            {
                XElement xaas = CreateXAAS(header.XAASItems);
                ret.Add(xaas);
            }

            return ret;
        }


        /// <summary>
        /// Writes the terms block with all four selected attributes, then adds the dates and
        /// service country only when they are non-empty.
        /// </summary>
        private static XElement CreateXAAS(COREXaasterms xaasTerms)
        {
            XNamespace q4fy15 = "urn:q4fy15";
            XElement xaas = new XElement("xaasterms",
                    new XElement("terms",
                        new XElement("prepay", new XAttribute("selected", xaasTerms.Terms.PrePay)),
                        new XElement("initial", new XAttribute("selected", xaasTerms.Terms.Initial)),
                        new XElement("renewal", new XAttribute("selected", xaasTerms.Terms.AutoRenewal)),
                        new XElement(q4fy15 + "billingModel", new XAttribute("selected", xaasTerms.Terms.BillingModel))
                        )
                    );

            if (!string.IsNullOrEmpty(xaasTerms?.Startdate?.Requested))
            {
                xaas.Add(new XElement("startdate", new XAttribute("requested", xaasTerms.Startdate.Requested)));
            }
            if (!string.IsNullOrEmpty(xaasTerms?.Enddate?.Requested))
            {
                xaas.Add(new XElement("enddate", new XAttribute("requested", xaasTerms.Enddate.Requested)));
            }
            if (!string.IsNullOrEmpty(xaasTerms.ServiceToCountry?.Name))
            {
                // AddFirst puts servicetocountry ahead of terms, even though it is added last.
                xaas.AddFirst(new XElement("servicetocountry", new XAttribute("name", xaasTerms.ServiceToCountry.Name)));
            }
            return xaas;
        }

        /// <summary>
        /// Rebuilds one selections block from its header and selects; a header-less entry is
        /// written as a bare xaasterms element, which mirrors ProceedSelections.
        /// </summary>
        public static XElement CreateSelections(CORESelections sls)
        {
            if (sls == null)
            {
                return null;
            }

            if (sls.Header == null)
            {
                if (sls.XAASItems != null)
                {
                    return CreateXAAS(sls.XAASItems);
                }
                return null;
            }
            // The header is built as non-bundle, so it carries no type or bundle-discount markers.
            XElement header = CreateHeader(sls.Header, false);
            if (header == null)
            {
                return null;
            }

            XElement selections = new XElement(CCWXML.CoreTags.SELECTIONS);
            selections.Add(header);

            if (sls.Selects != null)
            {
                foreach (CORESelect sel in sls.Selects)
                {
                    XElement select = CreateSelect(sel);
                    if (select != null)
                    {
                        selections.Add(select);
                    }
                }
            }
            return selections;
        }

        /// <summary>
        /// Serializes FixedInfo back into a "fixedItems" element string, the counterpart of
        /// GetFixedItemsInfo, and returns null when there is no state or no FixedInfo.
        /// </summary>
        public static string RestoreFixedInfo(ConfigurationEnvelopState state)
        {
            if (state == null)
            {
                return null;
            }

            if (state.FixedInfo == null)
            {
                return null;
            }

            // The bundleName attribute is always written, falling back to an empty string when no
            // name is set.
            string bundleName = state.FixedInfo.BundleName ?? string.Empty;

            XElement fiEl = new XElement("fixedItems",
                new XAttribute("bundleName", bundleName));


            if (state.FixedInfo.Nodes != null)
            {
                foreach (FixedItemNode node in state.FixedInfo.Nodes)
                {
                    // Every node yields an item element, even when all three of its values are
                    // empty, so the item count matches the node count.
                    XElement itemEl = new XElement("item");
                    fiEl.Add(itemEl);

                    if (!string.IsNullOrEmpty(node.ConfigPath))
                    {
                        itemEl.Add(new XElement("configPath") { Value = node.ConfigPath });
                    }
                    if (!string.IsNullOrEmpty(node.CompoundPath))
                    {
                        itemEl.Add(new XElement("compoundPath") { Value = node.CompoundPath });
                    }
                    if (!string.IsNullOrEmpty(node.Qty))
                    {
                        itemEl.Add(new XElement("qty") { Value = node.Qty });
                    }
                }
            }

            return fiEl.ToString();
        }
    }
}
