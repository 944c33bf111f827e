/*
 * Turns configuration XML elements into option groups and options for the configuration contract.
 * OptionalGroupGenerator chooses which elements count as groups based on whether the item is a
 * major line, an option or service, a class or anything else, and it skips UI-hidden ones.
 * OptionGenerator builds one Option per visible item child, or per relevant subscription for a
 * service. It then adds subscription date ranges from the envelope's consolidated tree and
 * attaches related items as children.
 */
using Solbetia.Foundation.CCWConfigurator.CCWXML;
using Solbetia.Foundation.CCWConfigurator.Extensions;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solbetia.Foundation.CCWConfigurator.Generators
{
    public class OptionalGroupGenerator
    {
        /// <summary>
        /// Returns an empty list rather than null when elem is null or yields no groups. Each group
        /// keeps the item's description, its identifier and its single-selection flag.
        /// </summary>
        public static List<OptionalGroup> GetOptionalGroups(XElement elem)
        {
            List<OptionalGroup> optsGroups = new List<OptionalGroup>();

            var opts = elem != null? GetOptionGroups(elem):null;

            if (opts != null)
            {
                foreach (var opt in opts)
                {
                    optsGroups.Add(new OptionalGroup { Description = GetDescriptionForItem(opt), OriginalItem = CCWIDToXMLService.GetItemIdentifyer(opt), IsSingleSelection = opt.IsSingleSelection() });
                }
            }

            return optsGroups;
        }

        /// <summary>
        /// Service elements use serviceleveldescription; every other element uses description.
        /// </summary>
        internal static string GetDescriptionForItem(XElement elem)
        {
            if (elem.Name == CoreTags.SERVICE)
            {
                return elem.GetNamedValue("serviceleveldescription");
            }

            return elem.GetNamedValue("description");
        }

        /// <summary>
        /// Returns null only for a null item, and otherwise a list that may be empty. Major lines
        /// and major lines under a bundle return before the hidden-item and class filtering below.
        /// </summary>
        public static IEnumerable<XElement> GetOptionGroups(XElement item)
        {
            if(item == null)
            {
                return null;
            }

            bool childCheck = item.AmIXAASChild();

            List<XElement> optGroups = new List<XElement>();

            if (item.Name == CoreTags.MAJORLINE)
            {
                // A major line yields at most one group: the service element the parser returns
                // for it, if any.
                var service = CCWXMLParser.IsMajorLineHasOnlyService(item);
                if (service != null)
                {
                    optGroups.Add(service);
                }
                return optGroups;
            }
            else if (item.IsMajorUnderBundle())
            {
                return optGroups;
            }

            // An option or service is its own single group, or no group at all when it is hidden
            // in the UI.
            if (item.Name == CoreTags.OPTION || item.Name == CoreTags.SERVICE)
            {
                if (!item.IsUiHidden())
                {
                    optGroups.Add(item);
                }
                return optGroups;
            }

            bool isClassGroup = item.IsClassGroup();

            // For a class item, the source is its question and option children when childCheck
            // holds. Otherwise it is its option children for a class group, or its category
            // children. Any other item uses all of its children, which are filtered below.
            IEnumerable<XElement> optGroupSource = item.Name == CoreTags.CLASS? (childCheck ? item.Elements().Where(cur => cur.Name == CoreTags.QUESTION || cur.Name == CoreTags.OPTION) : (isClassGroup? item.Elements(CoreTags.OPTION) : item.Elements(CoreTags.CATEGORY))) : item.Elements();

            foreach (var opt in optGroupSource)
            {
                if (!opt.IsUiHidden())
                {
                    if (opt.Name == CoreTags.OPTION || opt.Name == CoreTags.CATEGORY || opt.Name == CoreTags.QUESTION)
                    {
                        optGroups.Add(opt);
                    }
                    else if (opt.Name == CoreTags.CLASS)
                    {
                        // A visible nested class contributes its direct category children; those
                        // categories are not checked for hiding.
                        foreach (var subOpt in opt.Elements())
                        {
                            if (subOpt.Name == CoreTags.CATEGORY)
                            {
                                optGroups.Add(subOpt);
                            }
                        }
                    }
                }
            }
            return optGroups;
        }
    }

    public class OptionGenerator
    {
        /// <summary>
        /// Options follow the order of GetOptionalItems. Every element, including related items
        /// added as children, is scaled by the one factor read from elem.
        /// </summary>
        public static List<Option> Generate(ConfigurationEnvelop envelop, XElement elem, CCWXMLParser parser)
        {
            List<Option> options = new List<Option>();

            IEnumerable<XElement> opts = GetOptionalItems(elem);

            int sqty = elem.GetFactor();

            foreach (var opt in opts)
            {
                var option = CreateOptionSingle(sqty, opt, parser);
                if (option != null)
                {
                    // Only subscriptions with a positive quantity look up a date range. The node
                    // is found by the option's identifier, so an envelope without a consolidated
                    // tree gives no range.
                    if (option.Qty > 0 && CCWXMLParser.IsSubscription(opt))
                    {
                        var node = envelop.ConsolidatedTree != null ? envelop.ConsolidatedTree.GetSubscriptionNode(((ConfigurationItem)option).OriginalItem) : null;

                        if (node != null && node.DateRange != null)
                        {
                            option.DateRange = new DateRangeInfo { StartDate = node.DateRange.StartDate, EndDate = node.DateRange.EndDate, EndDateSupported = node.DateRange.EndDateSupported };
                            // When an end date is supported, this overwrites the read-only
                            // quantity set in CreateOptionSingle; for example, Qty 5 gives
                            // ReadOnlyQuantity 5.
                            if (node.DateRange.EndDateSupported)
                            {
                                option.ReadOnlyQuantity = option.Qty;
                            }
                        }
                    }
                    if(option.AddSupported)
                    {
                        var relItems = CCWXMLParser.GetRelatedItems(opt, opt.GetPath(), null);
                        if (relItems != null && relItems.Count() > 0)
                        {
                            foreach (var rel in relItems)
                            {
                                // The children list is created only on the first related item, so
                                // options without related items keep Children null. The
                                // multi-flavor check runs only at that moment and clears
                                // AddSupported, while children continue to be added.
                                if (option.Children == null)
                                {
                                    option.Children = new List<Option>();
                                    if (opt.IsFalseMultyFlavor())
                                    {
                                        option.AddSupported = false;
                                    }
                                }
                                var subOpt = CreateOptionSingle(sqty, rel, parser);
                                if (subOpt != null)
                                {
                                    option.Children.Add(subOpt);
                                }
                            }
                        }
                    }
                    options.Add(option);
                }
            }
            return options;
        }

        /// <summary>
        /// Starts from the element's own quantity. If an identifier and a parser exist, the
        /// parser's check is supported and the quantity is positive, the quantity is re-read from
        /// the node resolved for that identifier. If nothing resolves, the element's own quantity
        /// stands.
        /// </summary>
        static int GetQty(XElement item, CCWXMLParser parser, ItemIdentifier id)
        {
            int qty = CCWXMLParser.GetItemQty(item);
            if (id != null && parser != null && parser.OnCheckSupported() && qty > 0)
            {
                var configItem = CCWIDToXMLService.ResolveXMLNode(id, parser);
                if (configItem != null)
                {
                    qty = CCWXMLParser.GetItemQty(configItem);
                }
            }
            return qty;
        }

        /// <summary>
        /// The price starts from GetPrice and is replaced by a non-negative unitPrice from the
        /// pricing info set when one is present. The bundle discount is applied afterwards, so it
        /// reduces the replaced price.
        /// </summary>
        static Option CreateOptionSingle(int factor, XElement item, CCWXMLParser parser)
        {
            bool isSubscription = CCWXMLParser.IsSubscription(item);
            bool hasFlexDuration = false;
            // A flexduration child matters only for subscriptions. It turns on date ranges with an
            // offset of 1 and sets the read-only quantity to 0.
            if (isSubscription && item.Element("flexduration") != null)
            {
                hasFlexDuration = true;
            }

            ItemIdentifier id = CCWIDToXMLService.GetItemIdentifyer(item);

            var price = item.GetPrice();

            var _xas = (XNamespace)"urn:q4fy14";
            // Finds a set child whose name attribute in the urn:q4fy14 namespace is pricinginfo,
            // then takes its PricingLineBean child. A missing piece at any step gives null.
            var pricingInfo = item.Elements("set").FirstOrDefault(cur => cur.Attribute(_xas + "name")?.Value == "pricinginfo")?.Element("PricingLineBean");
            if(pricingInfo != null)
            {
                var uPrice = pricingInfo.GetDecimalNamedValue("unitPrice");
                if(uPrice >= 0)
                {
                    price = uPrice;
                }
            }

            decimal discPercent = item.GetDecimalNamedValue(CoreTags.BUNDLE_DISCOUNT);
            // Example: a price of 200 with a discount of 25 gives 200 * 75 / 100 = 150, and a
            // discount of 100 gives 0.
            if(discPercent > 0 && discPercent <= 100)
            {
                price = price * (100 - discPercent) / 100;
            }

            // For item elements, Qty uses integer division, so quantity 7 with factor 3 gives 2.
            // Non-subscriptions take roq as the read-only quantity when it is positive, otherwise
            // 0. A lead time below 1 becomes 0. Usage and unit of measure are read from the parent
            // element.
            return new Option
            {
                OriginalItem = id,
                Description = item.GetNamedValue("description"),
                ProductName = item.GetName(),
                Qty = GetQty(item, parser, id) / (item.Name == CoreTags.ITEM ? factor : 1), //If an option then it needs to divide by factor to get per unit quantity
                LeadTime = item.GetIntNamedValue("leadtime") > 0 ? item.GetIntNamedValue("leadtime") : 0,
                Price = price,
                RedundancyAvailable = item.GetNamedValue(CoreTags.REDUNDANCY_AVAILABLE) == CoreValues.TRUE,
                ReadOnlyQuantity = isSubscription ? (hasFlexDuration ? 0 : item.GetIntNamedValue(CoreTags.DURATION)) : (item.GetIntNamedValue("roq") > 0 ? item.GetIntNamedValue("roq") : 0),
                IsRedundent = CCWXMLParser.RedundencyHasBeenAttached(item),
                AddSupported =  !item.GetIsSelected() && CCWXMLParser.IsUnderHybridClass(item),
                SalesInfoList = SalesInfoGenearator.Generate(item),
                DateRangeSupported = hasFlexDuration,
                DateRangeOffset = hasFlexDuration?1:0,
                SourceType = isSubscription ? OptionSourceType.Subscription : OptionSourceType.Physical,
                IsUsage = item.Parent?.GetNamedValue("chargeType") == "Usage",
                UnitOfMeasure = item.Parent?.GetNamedValue("unitOfMeasure"),
                VendorID = CCWConfigurationService.CiscoVendorID
            };
        }

        /// <summary>
        /// For a service, returns the subscriptions it collects into opts. For any other element,
        /// returns its direct item children that are not hidden; deeper descendants are not
        /// included.
        /// </summary>
        public static IEnumerable<XElement> GetOptionalItems(XElement elem)
        {
            List<XElement> opts = new List<XElement>();
            if (elem.Name == CoreTags.SERVICE)
            {
                elem.CollectRelevantSubscriptions(opts);
            }
            else
            {
                //First add all sub ports
                foreach (var subItem in elem.Elements())
                {
                    if (subItem.Name == CoreTags.ITEM && !subItem.IsUiHidden())
                    {
                        opts.Add(subItem);
                    }
                }
            }
            return opts;
        }

    }
}
