using Solbetia.Foundation.CCWConfigurator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;


namespace Solbetia.Foundation.CCWConfigurator.Extensions
{
    /// <summary>
    /// Static extension helpers over the configuration XML; most return false, null or an empty
    /// string rather than throw when tags are missing.
    /// </summary>
    static class XMLCoreExtension
    {
        public static bool HasSelectedChildren(this XElement cur)
        {
            // An item counts when its selected child holds exactly the TRUE value.
            IEnumerable<XElement> lst = cur.Elements(CCWXML.CoreTags.ITEM).Where(elem => elem.GetIsSelected());
            if (lst != null && lst.Count() > 0)
                return true;
            return false;
        }

        /// <summary>
        /// To start with check if the given item has at least one instance under it (i.e if it depends upon some other item.)
        /// </summary>
        public static bool HasInstance(this XElement cur)
        {
            // Path value should be present and non-empty for item
            string path = cur.GetPath();
            if (String.IsNullOrEmpty(path))
                return false;

            XElement elem = cur.Parent;
            if (elem == null)
                return false;

            // Find if there is any instance item under its parent in which the current item is included (the path matches).
            XElement res = elem.Elements(CCWXML.CoreTags.INSTANCE).Where<XElement>((XElement c) => { return c.GetPath() == path; }).FirstOrDefault();
            if (res == null)
                return false;

            return true;
        }
        /// <summary>
        /// true if:
        ///		the element has no 'option' children, or
        ///		for each 'option' child, the UI EXCLUDE attribute is TRUE and it has no children 'item'
        /// </summary>
        public static bool IsUIHiddenNoItems(this XElement elem)
        {
            IEnumerable<XElement> lst = elem.Elements(CCWXML.CoreTags.OPTION);

            // 11-May-17 Fix-22314 - no options but only descendantoption or none excluded or with items - should be considered ui hidden
            if (!lst.Any())
                return true;

            // Every option must be excluded and have no items; one visible or populated option
            // makes the element visible.
            return lst.All(cur => (cur.Element(CCWXML.CoreTags.UI)?.Attribute(CCWXML.CoreTags.EXCLUDE)?.Value == CCWXML.CoreValues.TRUE) &&
                !cur.Elements(CCWXML.CoreTags.ITEM).Any());
        }
        /// <summary>
        /// true if the UI tag exists and:
        /// 		HIDE attribute is TRUE or
        /// 		EXCLUDE attribute is TRUE
        /// 	For the configuration tree, only if the item has no selected children and no instance.
        /// </summary>
        public static bool IsUiHidden(this XElement cur, bool bForConfigTree = false)
        {
            XElement uiElem = cur.Element(CCWXML.CoreTags.UI);
            if (uiElem != null)
            {
                XAttribute att;
            	
                // HIDE is checked before EXCLUDE, but both lead to the same result, so their order
                // does not matter.
                att = uiElem.Attribute(CCWXML.CoreTags.HIDE);
                if (att != null && att.Value == CCWXML.CoreValues.TRUE)
                {
                    if (!bForConfigTree)
                    {
                        return true; // On Rules/Validations tree - show always hidden items
                    }
                    else
                    {
                        // If the item has any children then we show it in the configuration tree.
                        return !HasSelectedChildren(cur) && !HasInstance(cur);
                    }
                }

                att = uiElem.Attribute(CCWXML.CoreTags.EXCLUDE);
                if (att != null && att.Value == CCWXML.CoreValues.TRUE)
                {
                    if (!bForConfigTree)
                    {
                        return true; // On Rules/Validations tree - show always hidden items
                    }
                    else
                    {
                        // If the item has any children then we show it in the configuration tree.
                        return !HasSelectedChildren(cur) && !HasInstance(cur);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Given am item element , get the inner instasnce item (the first descendant item under the instance, since no order is mentioned anywhere).
        /// </summary> 
        public static XElement GetInstasnseItem(this XElement item)
        {
            try
            {
                // A missing category throws NullReferenceException here, which the catch turns
                // into null.
                return item.Element(CCWXML.CoreTags.CATEGORY).Element(CCWXML.CoreTags.ITEM);
            }
            catch
            {
                // Do nothing
            }
            return null;
        }
        /// <summary>
        /// Given an Item, check if it is 'configurable'
        /// </summary>

        public static bool HasOptionalGroups(this XElement item)
        {
            // Non-item elements are always treated as configurable.
            if (item.Name == CCWXML.CoreTags.ITEM)
            {
                XElement cfgElem = item.Element("configurable");
                if (cfgElem != null)
                    return (cfgElem.Value == CCWXML.CoreValues.TRUE) ? true : false;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Gets items for the instance given under the path that can be found anywhere in the configuration.
        /// </summary>
        public static IEnumerable<XElement> GetItemsUnderInstanses(this XContainer doc, String path)
        {
            return doc.Descendants(CCWXML.CoreTags.INSTANCE)
                            .Where<XElement>((XElement elem) => { return elem.GetPath() == path; })
                            .Select<XElement, XElement>((item) => { return GetInstasnseItem(item); });
        }
        /// <summary>
        /// Get the main container for the given item. In case there isn't any , will return the document itself
        /// </summary>

        public static XContainer GetCompound(this XElement elem)
        {
            // Falls back to the whole document so callers always get a container to search in,
            // assuming the element belongs to a document.
            XContainer res = elem.GetCompoundElement();
            if (res == null)
                res = elem.Document;

            return res;
        }
        public static XElement GetCompoundElementEx(this XElement elem)
        {

            XElement res = elem.GetCompoundElement();
            if (res != null)
                return res;

            // Climbs until an instance is reached; meeting an item first means the element belongs
            // to that item, so there is no compound.
            XElement instElem = elem;
            while (instElem != null)
            {
                if (instElem.Name == CCWXML.CoreTags.ITEM)
                    return null; // No compound , since an item is the first relevant parent

                if (instElem.Name == CCWXML.CoreTags.INSTANCE)
                    break;
                instElem = instElem.Parent;
            }
            if (instElem == null)
                return null;

            XElement catElem = instElem.Element(CCWXML.CoreTags.CATEGORY);
            if (catElem == null)
                return null;
            XElement itemElem = catElem.Element(CCWXML.CoreTags.ITEM);
            // The first item in the instance's category is returned only when it is its own
            // compound, never a compound above it.
            if (itemElem != null && (itemElem.GetCompoundElement()) == itemElem) // We return the item only if it is its own compound.
                return itemElem;

            return null;
        }
        /// <summary>
        /// Get the main container for the given item. will return the last item on the path indicating that it is an expandable item.
        /// </summary>

        public static XElement GetCompoundElement(this XElement elem)
        {
            XElement res = elem;
            while (res != null)
            {
                XElement elemPath = res.Element(CCWXML.CoreTags.PATH);
                if (elemPath != null)
                {
                    string path = elemPath.Value;

                    // Stops at a selected item whose path contains its own name followed by '#'
                    // past the first character and which sits two levels under an instance that is
                    // itself under the major line; LastIndexOf must be above 0, so a path starting
                    // with that text does not count.
                    if (!String.IsNullOrEmpty(path) && path.LastIndexOf(res.GetName() + "#") > 0 && res.GetIsSelected() && res.Parent != null && res.Parent.Parent != null && res.Parent.Parent.Name == CCWXML.CoreTags.INSTANCE && res.Parent.Parent.Parent != null && res.Parent.Parent.Parent.Name == CCWXML.CoreTags.MAJORLINE) {
                        break;
                    }

                    //This allows, on mapping an item to behave like multiple flavor.
                    //On service level this is required for fixed subscription description in quote to string. 
                    XAttribute attr = elemPath.Attribute(CCWXML.CoreAttributes.MAPPING);
                    // A non-empty mapping attribute on the path also makes this element the
                    // compound, even when it is not selected.
                    if (attr != null && !string.IsNullOrEmpty(attr.Value))
                        break;
                }

                // Walks to the root; returns null when no ancestor qualifies, which callers treat
                // as "no compound".
                res = res.Parent;
            }
            return res;
        }

        public static bool IsSingleSelection(this XElement elem)
        {
            // Artificial TAG, always single selection   
            if (elem.Name == CCWXML.CoreTags.SERVICE)
                return true;
            bool ret = false;
            XElement uiElem = elem.Element(CCWXML.CoreTags.UI);
            if (uiElem != null)
            {
                XAttribute att = uiElem.Attribute("controltype");
                if (att != null)
                    ret = (att.Value == "RADIO");
            }

            return ret;
        }

        public static string GetControlType(this XElement elem)
        {
            return elem?.Element(CCWXML.CoreTags.UI)?.Attribute("controltype")?.Value;
        }

        public static string GetTemplateType(this XElement elem)
        {
            return elem?.Element(CCWXML.CoreTags.UI)?.Attribute("templatename")?.Value;
        }
        public static bool IsUnderSingleSelection(this XElement elem)
        {
            if (elem == null)
                return false;
            if (elem.Parent == null)
                return false;

            return elem.Parent.IsSingleSelection();
        }

        public static string GetCompoundPath(this XElement elem)
        {
            string res = string.Empty;
            XElement bundleElem = elem.GetCompoundElement();
            if (bundleElem != null)
                res = bundleElem.GetPath();

            return res;
        }

        public static bool ShouldDuplicateDescendentQtys(this XElement elem)
        {
            if (elem?.Name != CCWXML.CoreTags.ITEM)
                return false;


            XElement instance = elem.Parent;
            if (instance?.Name != CCWXML.CoreTags.CATEGORY)
                return false;
            instance = instance.Parent;
            // Unlike the check above, a category with no parent throws here.
            if (instance.Name != CCWXML.CoreTags.INSTANCE)
                return false;

            return instance.GetNamedValue("qtyValidationReq") == CCWXML.CoreValues.TRUE;
        }

        public static string GetCompoundPathEx(this XElement elem)
        {
            string res = string.Empty;
            XElement bundleElem = elem.GetCompoundElementEx();
            if (bundleElem != null)
                res = bundleElem.GetPath();

            return res;
        }

        public static XElement GetPhysicalRoot(this XDocument doc)
        {
            IEnumerable<XElement> logical = doc.Descendants(CCWXML.CoreTags.MAJORLINE);
            // The first major line in document order is taken as the physical root.
            if (logical == null || logical.Count() == 0)
                return null;

            return logical.First<XElement>();
        }

        /// <summary>
        /// Returns the user quantity of the compound, else of the major line, else 1; a missing or
        /// unparsable userQuantity yields -1, not 1.
        /// </summary>
        public static int GetFactor(this XElement elem, bool ignoreThis = false)
        {

            int res = 1;

            XElement rootElem = elem.Document.GetPhysicalRoot();
            if (rootElem == null)
                return res;

            if (ignoreThis && rootElem == elem)
                return res;

            res = rootElem.GetIntNamedValue("userQuantity");

            XElement compound = elem.GetCompoundElement();
            // The element being its own compound keeps the major line's quantity, so the later
            // ignoreThis check on compound == elem never changes the result.
            if (compound == null || compound == elem)
                return res;

            if (ignoreThis && compound == elem)
                return res;

            res = compound.GetIntNamedValue("userQuantity");

            return res;

        }
        public static bool IsMajorUnderBundle(this XElement elem)
        {
            return elem.GetPath() == elem.GetCompoundPath();
        }

        /// <summary>
        /// Get the value of the UI group of this element
        /// </summary>
        public static string GetUIGroup(this XElement elem)
        {
            string res = string.Empty;
            if (elem.Name != CCWXML.CoreTags.ITEM && elem.Name != CCWXML.CoreTags.MAJORLINE)
            {
                XElement uiElem = elem.Element(CCWXML.CoreTags.UI);
                if (uiElem != null)
                {
                    XAttribute att = uiElem.Attribute("group");
                    if (att != null)
                        res = att.Value;
                }
            }

            return res;
        }

        public static IEnumerable<XElement> GetServiceNodes(this XElement element)
        {
            return element.Elements(CCWXML.CoreTags.SERVICE);
        }
        public static XElement GetServiceNodeByServiceLevel(this XElement element, string serviceLevel)
        {
            IEnumerable<XElement> services = element.GetServiceNodes().Where(elem => (elem.Element(CCWXML.CoreTags.SERVICELEVELNAME) != null) && ((elem.Element(CCWXML.CoreTags.SERVICELEVELNAME).Value) == serviceLevel));

            // Several services with the same level name resolve to the first in document order.
            if (services == null || services.Count() == 0)
                return null;

            int count = services.Count();

            return services.First();
        }

        /// <summary>
        /// Takes a subscription element and search in it a selected sku node
        /// </summary>  
        public static XElement TakeSubscriptionBySKU(this XElement cur, string sku)
        {
            XElement ret = null;
            // The SKU's parent must be a subscription band directly; SKUs elsewhere in the subtree
            // are ignored.
            IEnumerable<XElement> lst = cur.Descendants(CCWXML.CoreTags.SKU)
                .Where(elem => elem.GetName() == sku && elem.Parent.Name == CCWXML.CoreTags.SUBSCRIPTIONBAND);
            if (lst != null && lst.Count() > 0)
                ret = lst.First();

            return ret;
        }

        //Fix-20747 - Let skus participate in subscription selection
        public static void CollectRelevantSubscriptions(this XElement elem, List<XElement> ret)
        {
            // Quantity is divided by the parent's factor, e.g. 6 units under a compound with
            // userQuantity 3 gives 2 per compound; a factor of 0 throws DivideByZeroException.
            int quantity = CCWXMLParser.GetItemQtySingleForConfig(elem.Parent);
            int factor = elem.Parent.GetFactor(true);
            quantity /= factor;

            //Service- SubscriptionBand Start
            if (quantity != 0)
            {
                IEnumerable<XElement> subscriptionsBand = elem.Elements(CCWXML.CoreTags.SUBSCRIPTIONBAND);
                if (subscriptionsBand != null)
                {
                    foreach (XElement subscriptionBand in subscriptionsBand)
                    {
                        int currMin = 0;
                        int currMax = 0;
                        XAttribute attrMin = subscriptionBand.Attribute("min");

                        if (attrMin != null)
                            currMin = Convert.ToInt32(attrMin.Value);

                        XAttribute attrMax = subscriptionBand.Attribute("max");
                        if (attrMax != null)
                            currMax = Convert.ToInt32(attrMax.Value);

                        // Missing min or max reads as 0, so a band with only max="5" matches 0..5,
                        // and one with only min="2" matches nothing; a band with neither matches
                        // any nonzero quantity.
                        if ((quantity >= currMin && quantity <= currMax)
                         || (attrMin == null && attrMax == null))
                        {
                            // Results are appended to the caller's list, so repeated calls
                            // accumulate duplicates.
                            ret.AddRange(subscriptionBand.Elements(CCWXML.CoreTags.SKU));
                        }
                    }
                }
            }
            // Service- SubscriptionBand End
        }

        //Fix-20747 - Let skus participate in subscription selection
        public static bool VerifySelectedSubscription(this XElement cur, int qty, int days)
        {
            if (cur == null)
                return false;
            XElement physicalService = cur.Element(CCWXML.CoreTags.SERVICE);
            if (physicalService == null)
                return false;

            //Takes all subscriptions relevant for the parent (minor/bundle)
            List<XElement> lst = new List<XElement>();
            physicalService.CollectRelevantSubscriptions(lst);

            //Since now we may take skus we need to go over all subscriptions and take the subscription of the selected sku (Hybrid would be one of them).
            //Also we consider sum of minor quantity, extracted above.
            foreach (XElement sub in lst)
            {
                if (CCWXMLParser.GetItemQty(sub) > 0)
                {
                    int currMin = 0;
                    int currMax = 0;

                    // Without a flexduration element (or with an unparsable one) min and max both
                    // equal the duration, so only that exact quantity matches.
                    GetFlexMinMaxForSubscription(sub, out currMin, out currMax);


                    if (qty >= currMin && qty <= currMax)
                    {
                        // Only the first selected subscription whose range holds qty decides the
                        // result; later ones are never checked.
                        if (currMin < currMax) // A band was selected on the models (min != max)
                            return true;		// So anything will do (Bronze in capacity of <1..3>, therefore if <1 or 2 or 3> are selected fine

                        // A band wasn't selected on the models (min == max), but time increase must be 0...
                        return days == 0; // Because otherwise it is illegal (extended in years when nothing is selected in the model)
                    }
                }
            }
            return false;
        }
        public static int GetDuration(this XElement selectedServiceSKUNode)
        {
            // The strict integer parse fails on values like "12.0"; the fallback parses them as
            // en-US doubles and rounds them.
            int res = selectedServiceSKUNode.GetIntNamedValue(CCWXML.CoreTags.DURATION);
            if (res <= 0)
            {
                //Fix-7032-Microsoft configurations support
                //This case the service_as_a_svc brings error subscriptionNode is null
                res = selectedServiceSKUNode.GetIntNamedValueEx(CCWXML.CoreTags.DURATION);
            }
            return res;
        }
        public static void GetFlexMinMaxForSubscription(this XElement elem, out int minVal, out int maxVal)
        {
            int duration = elem.GetIntNamedValue(CCWXML.CoreTags.DURATION);
            minVal = duration;
            maxVal = duration;
            XElement durElem = elem.Element("flexduration");
            if (durElem != null)
            {
                XAttribute attMin = durElem.Attribute("min");
                XAttribute attMax = durElem.Attribute("max");
                if (attMin != null && !string.IsNullOrEmpty(attMin.Value) && attMax != null && !string.IsNullOrEmpty(attMax.Value))
                {
                    try
                    {
                        // A failure on max after min parsed leaves minVal from the attribute and
                        // maxVal equal to the duration.
                        minVal = Convert.ToInt32(attMin.Value);
                        maxVal = Convert.ToInt32(attMax.Value);
                    }
                    catch
                    {
                        // Do nothing
                    }
                }
            }
        }
        public static bool IsDefaulted(this XElement node)
        {
            XElement defaultedNode = node.Element("defaulted");
            if (defaultedNode != null)
            {
                return (defaultedNode.Value == CCWXML.CoreValues.TRUE);
            }
            return false;
        }
        #region XAAS
        public static bool AmIXAASRoot(this XElement elem)
        {
            // These namespace URIs must match the document exactly for the tags to be found.
            XNamespace ns = "urn:q1fy16";
            return elem?.Element(ns + "xaasterms") != null;
        }
        public static bool AmIBundleByAttribute(this XElement elem)
        {
            XNamespace ns = "urn:q3fy14";
            if (elem.Name == CCWXML.CoreTags.MAJORLINE)
                return elem.Element("set")?.Element(ns + "attributes")?.Element(ns + "itemtype")?.Value == "BUNDLE";
            return false;
        }
        public static bool AmIUnderXAASNode(this XElement elem)
        {
            //We assume the items in the class wont be attributed under current XAAS parent
            bool isUnderClassGroup = (elem.IsClassGroup());    
            XElement parent = elem.Parent;
            // Searches at most five ancestors up; deeper XAAS roots are not found.
            int lvlsToLookinto = 5;
            int count = 0;
            while (parent != null && count < lvlsToLookinto)
            {
                isUnderClassGroup = isUnderClassGroup || parent.IsClassGroup();
                if (parent.AmIXAASRoot())
                    return !parent.AmIBundleByAttribute() | isUnderClassGroup;

                parent = parent.Parent;
            }
            return false;
        }
        public static bool AmIXAASChild(this XElement elem)
        {
            XElement parent = elem.Parent;
            if (parent == null || !parent.AmIXAASRoot())
                return false;
            return (elem.IsClassGroup() || !parent.AmIBundleByAttribute());
        }
        public static bool IsClassGroup(this XElement elem)
        {
            if (elem.Name == CCWXML.CoreTags.CLASS)
                return elem.Attribute("group")?.Value == CCWXML.CoreValues.TRUE;
            else
                return false;
        }
        #endregion
    }
}
