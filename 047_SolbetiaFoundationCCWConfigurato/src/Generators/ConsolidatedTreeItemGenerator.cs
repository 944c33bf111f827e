/*
 * Builds a tree of ConsolidatedTreeItem nodes from a configuration XML element by calling Generate
 * recursively. Generate reads quantities, flags and prices from the element, adds a synthetic XAAS
 * child when an xaasterms element is present, and recomputes subscription prices. It then asks
 * GetConsolidatedTreeItemFromXML which descendant elements to show and recurses into each one. The
 * nearest container item (a major line, or an item whose compoundPath equals its configPath) is
 * passed down so descendants can report their quantity per container. Children that carry a UI
 * group are grouped under shared group nodes, and FilterOutNonRelevantUIGroup then flattens groups
 * that only wrap one same-named node.
 */
using Solbetia.Foundation.CCWConfigurator.Extensions;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solbetia.Foundation.CCWConfigurator.Generators
{
    public class ConsolidatedTreeItemGenerator
    {
        /// <summary>
        /// Service elements take their label from the service-level name value; every other element
        /// uses its own name accessor.
        /// </summary>
        private static string GetNameForItem(XElement elem)
        {
            if (elem.Name == CCWXML.CoreTags.SERVICE)
                return elem.GetNamedValue(CCWXML.CoreTags.SERVICELEVELNAME);
            else
                return elem.GetName();
        }

        /// <summary>
        /// Mirrors GetNameForItem: services read "serviceleveldescription" and all other elements
        /// read "description".
        /// </summary>
        private static string GetDescriptionForItem(XElement elem)
        {
            if (elem.Name == CCWXML.CoreTags.SERVICE)
                return elem.GetNamedValue("serviceleveldescription");
            else
                return elem.GetNamedValue("description");
        }

        /// <summary>
        /// Copies the element's "selected" attribute text into selectedVal, which becomes null when
        /// the attribute is absent; with a null element, selectedVal keeps its incoming value.
        /// </summary>
        private static void AddToXAASBaseToken(BaseToken token, XElement elem, string description, string postfix, ref string selectedVal)
        {
            if (elem == null)
            {
                return;
            }
            CCWIDToXMLService.GetItemIdentifyer(elem);

            string isSelectedValue = elem.Attribute("selected")?.Value;

            selectedVal = isSelectedValue;
        }

        /// <summary>
        /// container is the nearest enclosing container item for elem, null at the top of the
        /// recursion; it only flows downward, so reassigning it here affects this subtree alone.
        /// </summary>
        public static ConsolidatedTreeItem Generate(XElement elem, ConsolidatedTreeItem container = null)
        {
            // Negative quantities are clamped to zero so the later sums and the divisibility test
            // never see negative values.
            int userQty = elem.GetUserQty();
            if (userQty < 0)
                userQty = 0;
            int systemQty = elem.GetSystemQty();
            if (systemQty < 0)
                systemQty = 0;

            #region Deal with SKUs ( ignore the actual selected SKU - map the B&T levelto the parent item  )
            // A selected service SKU takes its quantity from its grandparent, with the system
            // quantity folded into the user quantity: grandparent user 2 and system 3 give userQty
            // 5 and systemQty 0, which also lets IsRemoveEnabled become true.
            if (elem.Name == CCWXML.CoreTags.SELECTEDSERVICESKU)
            {
                var parent = elem.Parent;
                if (parent != null)
                    parent = parent.Parent;
                if (parent != null)
                {
                    userQty = parent.GetUserQty();
                    if (userQty < 0)
                        userQty = 0;
                    systemQty = parent.GetSystemQty();
                    if (systemQty < 0)
                        systemQty = 0;
                    userQty = userQty + systemQty;
                    systemQty = 0;
                }
            }
            #endregion

            #region Basic Data
            // Removal is offered only for items and SKUs that have no system quantity; a
            // non-positive lead time becomes 0; AttentionRequired is set only when an "error"
            // attribute equals the TRUE constant.
            ConsolidatedTreeItem ret = new ConsolidatedTreeItem()
            {
                OriginalItem = CCWIDToXMLService.GetItemIdentifyer(elem),
                Name = GetNameForItem(elem),
                UserQty = userQty,
                SystemQty = systemQty,
                Description = GetDescriptionForItem(elem),
                IsPhysical = (elem.Name == CCWXML.CoreTags.ITEM || elem.Name == CCWXML.CoreTags.SELECTEDSERVICESKU || elem.Name == CCWXML.CoreTags.MAJORLINE),
                IsUserQuantityEditable = CCWXMLParser.IsEditableQtyInTree(elem),
                IsRemoveEnabled = (elem.Name == CCWXML.CoreTags.ITEM || elem.Name == CCWXML.CoreTags.SELECTEDSERVICESKU) && systemQty == 0,
                LeadTime = elem.GetIntNamedValue("leadtime") > 0 ? elem.GetIntNamedValue("leadtime") : 0,
                ExtendedPrice = elem.GetExtendedPrice(),
                AttentionRequired = ((elem.Attribute("error") != null) && (elem.Attribute("error").Value == CCWXML.CoreValues.TRUE)),
                IsServiceable = (elem.GetNamedValue(CCWXML.CoreTags.SERVICEABLE) == CCWXML.CoreValues.TRUE) && elem.GetSetAttrValue("urn:q3fy14", "urn:q1fy15", "isTechServiceable") == CCWXML.CoreValues.TRUE ? true : false,
                SalesInfoList = SalesInfoGenearator.Generate(elem),
                IsSubscription = elem != null && elem.Name == CCWXML.CoreTags.SELECTEDSERVICESKU,
                IsCloneEnabled = elem != null && systemQty == 0 && CCWXMLParser.IsUnderHybridAndMultipeInstanse(elem) && string.IsNullOrEmpty(elem.GetNamedValue("roq")) && !elem.IsFalseMultyFlavor(),
                UnitOfMeasure = elem?.Parent?.GetNamedValue("unitOfMeasure"),
                IsUsage = elem?.Parent?.GetNamedValue("chargeType") == "Usage"
            };
            #endregion

            ret.VendorID = CCWConfigurationService.CiscoVendorID;

            XNamespace ns4 = "urn:q1fy16";

            // The XAAS node is added before any generated children, so when it exists it is always
            // the first child.
            var xaasElem = elem.Element(ns4 + "xaasterms");
            if (xaasElem != null)
            {
                ret.Children = ret.Children ?? new ConsolidatedTreeItemList();
                ConsolidatedTreeItem item = new ConsolidatedTreeItem()
                {
                    OriginalItem = CCWIDToXMLService.GetItemIdentifyer(xaasElem),
                    Name = "XAAS",
                    UserQty = 1,
                    SystemQty = 0,
                    Description = "Terms and Payments",
                    IsPhysical = false
                };

                // HeaderInfo has to exist before UpdateXAASHeaderInfo runs, because that call
                // fills the token it is given.
                item.HeaderInfo = new BaseToken();
                var xaasInfo = item.HeaderInfo;
                XAASExtendedGroupGenerator.UpdateXAASHeaderInfo(xaasElem, xaasInfo);

                ret.Children.Add(item);
            }
            // The subscription name is stored in metadata first, so UpdateSubscriptionName has a
            // value to work from.
            if (ret.IsSubscription)
            {
                ret.Metadata = ret.Metadata ?? new MetaInfo();
                ret.Metadata.SetValue("SubscrName", ret.Name, true);
                ret.UpdateSubscriptionName();
                var baseElem = elem.Parent;

                // An explicit extendedprice value on the SKU wins; otherwise the catalog SKU price
                // is prorated by duration and rounded to cents.
                if (elem.Element("extendedprice") != null)
                {
                    ret.ExtendedPrice = elem.GetDecimalNamedValue("extendedprice");
                }
                else if (baseElem != null)
                {
                    // The reference SKU is the first SKU anywhere under the parent whose name
                    // matches this selected SKU.
                    var sku = baseElem.Descendants(CCWXML.CoreTags.SKU).FirstOrDefault(cur => cur.GetName() == elem.GetName());
                    if (sku != null)
                    {
                        int baseDuration = sku.GetDuration();
                        int realDuration = elem.GetDuration();
                        if (baseDuration > 0 && realDuration > 0)
                        {
                            // Example: price 120, base duration 12, real duration 18 gives
                            // 120*100*18/12 = 18000, rounded to 18000, divided by 100 = 180; a
                            // quantity of 2 then gives an extended price of 360.
                            decimal newPrice = ((decimal)Math.Round(sku.GetPrice() * 100 * realDuration / baseDuration)) / 100;
                            ret.ExtendedPrice = (userQty + systemQty) * newPrice;
                        }
                    }
                }
            }
            if (ret != null)
            {
                // NonConsolidatedQty is the quantity per container unit. Without a container it
                // equals UserQty. With one, user 6 and container total 3 give 2, while user 7, or
                // a container total of 0, leave -1 and no value is set.
                if (ret.IsUserQuantityEditable && ret.UserQty > 0 && ret.SystemQty == 0)
                {
                    int nonConsolidatedQty = ret.UserQty;
                    if (container != null)
                    {
                        nonConsolidatedQty = -1;
                        int containerQty = container.UserQty + container.SystemQty;
                        if (containerQty > 0 && (ret.UserQty % containerQty == 0))
                        {
                            nonConsolidatedQty = ret.UserQty / containerQty;
                        }
                    }

                    if (nonConsolidatedQty > 0)
                        ret.NonConsolidatedQty = new QuantityInfo() { Value = nonConsolidatedQty };
                }
                // Physical items (items, selected SKUs, major lines) become regular items;
                // everything else is shown as software.
                if (ret.IsPhysical)
                    ret.TreeItemType = ConsolidatedTreeItemType.RegularItem;
                else
                    ret.TreeItemType = ConsolidatedTreeItemType.SoftwareItem;
            }

            // A major line, or an item whose compoundPath is non-empty and equal to its
            // configPath, becomes the container for all of its descendants.
            if (elem.Name == CCWXML.CoreTags.MAJORLINE)
                container = ret;
            else
            {
                if (elem.Name == CCWXML.CoreTags.ITEM)
                {
                    if (ret.OriginalItem != null)
                    {
                        var value = ret.OriginalItem.GetValue("compoundPath");
                        if (!string.IsNullOrEmpty(value))
                        {
                            var value2 = ret.OriginalItem.GetValue("configPath");
                            if (value2 == value)
                                container = ret;
                        }
                    }
                }
            }


            // The child element list comes back in display order, and each entry is turned into a
            // child node below.
            var collection = ConsolidatedTreeItemGenerator.GetConsolidatedTreeItemFromXML(elem);

            #region Create Children
            // Under an XAAS root, class groups are not deferred and are generated in place like
            // any other child.
            bool amIXAASRoot = elem.AmIXAASRoot();

            List<XElement> lazyAddList = new List<XElement>();
            if (collection != null)
            {
                var uiGroupMap = new Dictionary<string, ConsolidatedTreeItem>();
                foreach (var item in collection)
                {
                    if (ret.Children == null)
                    {
                        ret.Children = new ConsolidatedTreeItemList();
                    }

                    string uiGroup = item.GetUIGroup();
                    if (!string.IsNullOrEmpty(uiGroup))
                    {
                        AddUIGroup(elem, container, ret, uiGroupMap, item, uiGroup);
                    }
                    else
                    {
                        // Class elements flagged as groups are held back so they can all be placed
                        // under one "Subscriptions" group after the ungrouped children.
                        if ((item.Name == CCWXML.CoreTags.CLASS) &&
                            (item.Attribute("group")?.Value == CCWXML.CoreValues.TRUE) &&
                            (!amIXAASRoot))
                        {
                            // don't show empty groups - like `EX180 Q2/FY16`
                            if (item.IsUIHiddenNoItems())
                                continue;

                            // schedule to lazy add
                            lazyAddList.Add(item);
                            continue;
                        }
                        ret.Children.Add(Generate(item, container));
                    }
                }
                // Each deferred group joins the "Subscriptions" node, which is created on first
                // use and reused if an earlier child already had that group name.
                foreach (var item in lazyAddList)
                {
                    AddUIGroup(elem, container, ret, uiGroupMap, item, "Subscriptions");
                }
                // Flattening runs only when at least one UI group node was created.
                if (uiGroupMap != null && uiGroupMap.Count > 0)
                {
                    FilterOutNonRelevantUIGroup(ret);
                }
            }
            #endregion
            return ret;
        }

        /// <summary>
        /// The first use of a group name creates a node whose identifier comes from the parent
        /// element, tagged with uiGroup so FilterOutNonRelevantUIGroup can recognise it; later
        /// children with the same name go into that same node. ret.Children must already exist,
        /// which Generate ensures.
        /// </summary>
        private static void AddUIGroup(
            XElement elem,
            ConsolidatedTreeItem container,
            ConsolidatedTreeItem ret,
            Dictionary<string, ConsolidatedTreeItem> uiGroupMap,
            XElement item,
            string uiGroup)
        {
            ConsolidatedTreeItem uiGroupADObj = null;
            if (!uiGroupMap.TryGetValue(uiGroup, out uiGroupADObj))
            {
                uiGroupADObj = new ConsolidatedTreeItem()
                {
                    OriginalItem = CCWIDToXMLService.GetItemIdentifyer(elem),
                    Description = uiGroup,
                    Children = new ConsolidatedTreeItemList()
                };
                (uiGroupADObj.OriginalItem).SetValue("uiGroup", uiGroup, true);

                uiGroupMap[uiGroup] = uiGroupADObj;

                ret.Children.Add(uiGroupADObj);
            }
            uiGroupADObj.Children.Add(Generate(item, container));
        }

        /// <summary>
        /// Rebuilds ret.Children in its original order. A group node that holds exactly one child
        /// whose Description equals the group name is replaced by that child; for example,
        /// "Subscriptions" wrapping a single node described "Subscriptions" collapses to the inner
        /// node. Every other child is kept as is.
        /// </summary>
        private static void FilterOutNonRelevantUIGroup(ConsolidatedTreeItem ret)
        {
            if (ret.Children == null)
                return;
            List<ConsolidatedTreeItem> retList = new List<ConsolidatedTreeItem>();
            foreach (var item in ret.Children)
            {
                if (item.OriginalItem == null)
                {
                    retList.Add(item);
                    continue;
                }
                var uiGroup = item.OriginalItem.GetValue("uiGroup");
                if (string.IsNullOrEmpty(uiGroup))
                {
                    retList.Add(item);
                    continue;
                }
                if ((item.Children == null) || (item.Children.Count != 1))
                {
                    retList.Add(item);
                    continue;
                }
                var childGroup = item.Children.First();
                if (childGroup.Description != uiGroup)
                {
                    retList.Add(item);
                    continue;
                }
                item.Children.Remove(childGroup);
                retList.Add(childGroup);
            }
            // The list is rebuilt after the loop rather than edited inside it, because changing
            // the collection during enumeration would fail.
            ret.Children.Clear();
            ret.Children.AddRange(retList);
        }

        public static IEnumerable<XElement> GetConsolidatedTreeItemFromXML(XElement elem)
        {
            // The LinkedList keeps insertion order, and that order becomes the order of the tree's
            // children.
            var treeElements = new LinkedList<XElement>();
            // Get Children
            ConsolidatedTreeItemGenerator.FillPhysicalTreeChildrenReq(elem, treeElements);
            return treeElements;
        }

        /// <summary>
        /// Appends to ret the elements that should appear as children of elem, recursing through
        /// hidden or unselected levels so that their contents show up directly under elem.
        /// </summary>
        private static void FillPhysicalTreeChildrenReq(XElement elem, LinkedList<XElement> ret)
        {
            var amIXAASRoot = elem.AmIXAASRoot();
            if (ConsolidatedTreeItemGenerator.IsBasicRootOrCompoundRoot(elem))
            {
                #region Basic and Compound
                foreach (var cur in elem.Elements())
                {
                    #region where are software licenses
                    // Under an XAAS root, a class is listed when it has a question or option not
                    // excluded from the UI, or an option with a selected item. Unless the parent
                    // is a bundle by attribute, the class then skips the general handling below.
                    if (cur.Name == CCWXML.CoreTags.CLASS & amIXAASRoot)
                    {
                        if (cur.Elements().Any(cur1 =>
                        {
                            if (cur1.Name == CCWXML.CoreTags.QUESTION)
                            {
                                var uiNode = cur1.Element(CCWXML.CoreTags.UI);
                                var exclude = uiNode?.Attribute("exclude");
                                if (exclude == null || exclude.Value != CCWXML.CoreValues.TRUE)
                                    return true;
                            }
                            else if (cur1.Name == CCWXML.CoreTags.OPTION)
                            {
                                var uiNode = cur1.Element(CCWXML.CoreTags.UI);
                                var exclude = uiNode?.Attribute("exclude");
                                if (exclude == null || exclude.Value != CCWXML.CoreValues.TRUE)
                                    return true;
                                if (cur1.Elements(CCWXML.CoreTags.ITEM).Any(cur2 => cur2.GetIsSelected()))
                                    return true;
                            }
                            return false;
                        }
                        ))
                        {
                            ret.AddLast(cur);
                        }

                        if (!elem.AmIBundleByAttribute())
                            continue;
                    }
                    #endregion
                    // A hidden class or option is replaced in the list by its collected contents,
                    // so those contents appear directly under elem instead of under the hidden
                    // node.
                    if (cur.Name == CCWXML.CoreTags.CLASS ||
                        cur.Name == CCWXML.CoreTags.OPTION)
                    {
                        if (cur.IsUiHidden(true))
                        {
                            CollectPhysicalChildren(cur, ret);
                        }
                        else
                            ret.AddLast(cur);
                    }
                    else if (cur.Name == CCWXML.CoreTags.SERVICE)
                    {
                        ret.AddLast(cur);
                    }
                }
                #endregion
            }
            else
            {
                // Outside a root, an XAAS child class or a class group contributes the collected
                // contents of each of its options.
                if (elem.Name == CCWXML.CoreTags.CLASS &&
                ((elem.AmIXAASChild()) ||
                elem.IsClassGroup())
                )
                {
                    foreach (var curChild in elem.Elements(CCWXML.CoreTags.OPTION))
                    {
                        CollectPhysicalChildren(curChild, ret);
                    }
                }
                else if (elem.Name == CCWXML.CoreTags.CLASS &&
                    elem.Parent != null &&
                            ConsolidatedTreeItemGenerator.IsBasicRootOrCompoundRoot(elem.Parent)
                )
                {
                    // A class directly under a root lists the items found in its compound's
                    // instances for this class's path.
                    foreach (var curElement in elem.GetCompound().GetItemsUnderInstanses(elem.GetPath()))
                    {
                        ret.AddLast(curElement);
                    }
                }
                else if (elem.Name == CCWXML.CoreTags.SERVICE)
                {
                    // A service shows only its selected SKU; with no such SKU it contributes
                    // nothing.
                    var skuElem = elem.Element(CCWXML.CoreTags.SELECTEDSERVICESKU);
                    if (skuElem != null)
                    {
                        ret.AddLast(skuElem);
                        return;
                    }
                }
                else
                    CollectPhysicalChildren(elem, ret);
            }
        }

        /// <summary>
        /// A root is a major line, or a major element under a bundle that has a non-empty path.
        /// </summary>
        private static bool IsBasicRootOrCompoundRoot(XElement elem)
        {
            return elem.Name == CCWXML.CoreTags.MAJORLINE || (elem.IsMajorUnderBundle() && !string.IsNullOrEmpty(elem.GetPath()));
        }

        /// <summary>
        /// Selected items and services are appended once, checked with a linear Contains. An
        /// unselected service is appended and then also searched, so its selected SKU lands in the
        /// same flat list. Other unselected elements are searched recursively.
        /// </summary>
        private static void CollectPhysicalChildren(XElement elem, LinkedList<XElement> ret)
        {
            var childs = elem.Elements();
            foreach (var cur in childs)
            {
                if (cur.GetIsSelected())
                {
                    if ((cur.Name == CCWXML.CoreTags.ITEM) || (cur.Name == CCWXML.CoreTags.SERVICE))
                    {
                        if (!ret.Contains(cur))
                            ret.AddLast(cur);
                    }
                }
                else
                {
                    if (cur.Name == CCWXML.CoreTags.SERVICE)
                    {
                        ret.AddLast(cur);
                    }
                    FillPhysicalTreeChildrenReq(cur, ret);
                }
            }
        }
    }
}
