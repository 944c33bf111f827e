/*
 * Extension and helper methods for reading and updating configuration data. They search, walk and
 * modify ConsolidatedTreeItem trees, look up options and groups in a ConfigurationEnvelop, and
 * read flags from several request types. They also format display text and handle dates, price
 * lists and link grouping. Tree searches are recursive and depth-first, return the first match,
 * and report a parent through a ref argument when asked; Descendants supplies a stack-based walk
 * that the price and lead-time totals reuse. Most request readers try InitialConfigurationRequest
 * first and fall back to a ConfigurationEnvelopeRequest's State, each with its own default.
 * Several helpers change the objects they are given in place, such as item names, token values,
 * quantities, ids and child lists.
 */
using Solbetia.Foundation.Configurator.NetConfiguratorContract;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Solbetia.Foundation.CommunicationServiceContract;
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    /// <summary>
    /// Holds no fields. Several methods change the objects passed to them in place, so callers see
    /// results through those objects rather than only through return values.
    /// </summary>
    public static class EnvelopExtensions
    {
        /// <summary>
        /// Entry point for a search of the whole envelope tree; a null envelope, tree or identifier
        /// gives null before the recursive overload runs.
        /// </summary>
        public static ConsolidatedTreeItem GetConsolidatedTreeItem(this ConfigurationEnvelop envelop, ItemIdentifier identifier)
        
        {
            if (envelop == null)
            {
                return null;
            }
            if (envelop.ConsolidatedTree == null)
            {
                return null;
            }
            if (identifier == null)
            {
                return null;
            }
           return GetConsolidatedTreeItem(envelop.ConsolidatedTree, identifier);
        }
        /// <summary>
        /// Depth-first pre-order search: the node itself is tested with EqualsTo before its
        /// children, and the first match in child order is returned, so with duplicate identifiers
        /// the earliest one wins.
        /// </summary>
        public static ConsolidatedTreeItem GetConsolidatedTreeItem(this ConsolidatedTreeItem root, ItemIdentifier identifier)
        {
            if (root == null)
            {
                return null;
            }
            if (identifier == null)
            {
                return null;
            }
            if (root.OriginalItem.EqualsTo(identifier))
            {
                return root;
            }
            if (root.Children != null)
            {
                foreach (ConsolidatedTreeItem cur in root.Children)
                {
                    // A null from a child's subtree means not found there, so the loop goes on to
                    // the next sibling.
                    ConsolidatedTreeItem temp = GetConsolidatedTreeItem(cur, identifier);
                    if (temp != null)
                    {
                        return temp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the two-argument overload, the root itself is never tested; only its descendants
        /// can match. On a match, parent is set to the node whose Children list holds the match;
        /// when nothing matches, parent keeps whatever value the caller passed in.
        /// </summary>
        public static ConsolidatedTreeItem GetConsolidatedTreeItem(this ConsolidatedTreeItem root, ItemIdentifier identifier, ref ConsolidatedTreeItem parent)
        {
            if (root == null)
            {
                return null;
            }
            if (identifier == null)
            {
                return null;
            }
            if (root.Children != null)
            {
                foreach (ConsolidatedTreeItem cur in root.Children)
                {
                    // The child is tested here, before descending, so the current root is still
                    // known and can be stored as the parent.
                    if (cur.OriginalItem.EqualsTo(identifier))
                    {
                        parent = root;
                        return cur;
                    }
                    // The recursive call sets parent only when it also returns a match, so a
                    // failed branch leaves parent untouched for later siblings.
                    ConsolidatedTreeItem temp = GetConsolidatedTreeItem(cur, identifier, ref parent);
                    if (temp != null)
                    {
                        return temp;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same walk as the identifier search with a parent, but a child matches when its
        /// OriginalItem value for key equals value by ordinal string comparison; children with a
        /// null OriginalItem cannot match but are still searched below.
        /// </summary>
        public static ConsolidatedTreeItem GetConsolidatedTreeItemByKeyValue(this ConsolidatedTreeItem root, string key, string value, ref ConsolidatedTreeItem parent)
        {
            if (root == null)
            {
                return null;
            }
            if (root.Children != null)
            {
                foreach (ConsolidatedTreeItem cur in root.Children)
                {
                    if (cur.OriginalItem != null && cur.OriginalItem.GetValue(key) == value)
                    {
                        parent = root;
                        return cur;
                    }

                    ConsolidatedTreeItem temp = GetConsolidatedTreeItemByKeyValue(cur, key, value, ref parent);
                    if (temp != null)
                    {
                        return temp;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Reports the nearest physical ancestor as parent: non-physical levels are flattened away
        /// by CollectPhysicalChildren, so for a physical node under a non-physical group, parent is
        /// the physical node above the group rather than the group itself.
        /// </summary>
        public static ConsolidatedTreeItem GetConsolidatedTreeItemWithPhysicalParent(this ConsolidatedTreeItem root, ItemIdentifier identifier, ref ConsolidatedTreeItem parent)
        {
            if (root == null)
            {
                return null;
            }
            if (identifier == null)
            {
                return null;
            }
            List<ConsolidatedTreeItem> children = new List<ConsolidatedTreeItem>();
            // The collected list holds only physical nodes, so non-physical nodes are never tested
            // for a match and the recursion continues from physical nodes only.
            CollectPhysicalChildren(root, children);
            foreach (ConsolidatedTreeItem cur in children)
            {
                if (cur.OriginalItem.EqualsTo(identifier))
                {
                    parent = root;
                    return cur;
                }
                ConsolidatedTreeItem temp = GetConsolidatedTreeItemWithPhysicalParent(cur, identifier, ref parent);
                if (temp != null)
                {
                    return temp;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Walks the whole subtree and rewrites the metadata entry keyed actionInitiator wherever
        /// its value equals valueToFind exactly. Nodes without that key or with another value are
        /// left as they are, and children are visited whether or not the node changed.
        /// </summary>
        public static void HandleActionInitiatorValueInConsolidatedTree(this ConsolidatedTreeItem treeItem, string valueToFind, string valueToSet)
        {
            if (treeItem == null)
            {
                return;
            }
            StringKeyValuePair actionInitiator = null;
            // Only the first entry with this key is considered; a later entry with the same key is
            // never checked or changed.
            foreach (StringKeyValuePair cur in treeItem.Metadata.KeyValueList)
            {
                if (cur.Key == "actionInitiator")
                {
                    actionInitiator = cur;
                    break;
                }
            }
            if (actionInitiator != null)
            {
                if (actionInitiator.Value == valueToFind)
                {
                    actionInitiator.Value = valueToSet;
                }
            }
            if (treeItem.Children != null)
            {
                foreach (ConsolidatedTreeItem cur in treeItem.Children)
                {
                    HandleActionInitiatorValueInConsolidatedTree(cur, valueToFind, valueToSet);
                }
            }
        }
        public static bool IsServiceOptionGroup(this ConsolidatedTreeItem treeItem)
        {
            if (treeItem == null)
            {
                return false;
            }
            // Both the OptionGroup type and the exact description text are required; a case
            // difference in the text gives false.
            if (treeItem.TreeItemType != ConsolidatedTreeItemType.OptionGroup)
            {
                return false;
            }
            return treeItem.Description == "Cisco Services";
        }
        /// <summary>
        /// Linear scan of the envelope's flat OptionalGroups list, not a tree walk; the first group
        /// whose OriginalItem equals the identifier is returned.
        /// </summary>
        public static OptionalGroup GetOptionalGroup(this ConfigurationEnvelop envelop, ItemIdentifier identifier)
        {
            if (envelop == null)
            {
                return null;
            }
            if (envelop.OptionalGroups == null)
            {
                return null;
            }
            if (identifier == null)
            {
                return null;
            }
            foreach (OptionalGroup og in envelop.OptionalGroups)
            {
                if (og.OriginalItem.EqualsTo(identifier))
                {
                    return og;
                }
            }
            return null;
        }
        /// <summary>
        /// Same linear first-match scan as GetOptionalGroup, over the envelope's Options list.
        /// </summary>
        public static Option GetOption(this ConfigurationEnvelop envelop, ItemIdentifier identifier)
        {
            if (envelop == null)
            {
                return null;
            }
            if (identifier == null)
            {
                return null;
            }
            if (envelop.Options == null)
            {
                return null;
            }
            foreach (Option option in envelop.Options)
            {
                if (option.OriginalItem.EqualsTo(identifier))
                {
                    return option;
                }
            }
            return null;
        }

        /// <summary>
        /// A read-only quantity overrides the user's quantity only when it is positive and adding
        /// is not supported. For example, ReadOnlyQuantity 2 with AddSupported false gives 2, while
        /// the same option with AddSupported true, or with ReadOnlyQuantity 0, gives Qty.
        /// </summary>
        public static int QuanityToPresent(this Option option)
        {
            if (option == null)
            {
                return 0;
            }
            if (option.ReadOnlyQuantity > 0 && !option.AddSupported)
            {
                return option.ReadOnlyQuantity;
            }
            else
                return option.Qty;
        }

        /// <summary>
        /// An option counts as selected only for a positive Qty; zero or negative quantities mean
        /// not selected.
        /// </summary>
        public static bool IsOptionSelected(this Option option)
        {
            if (option == null)
            {
                return false;
            }
            return option.Qty > 0;
        }

        /// <summary>
        /// Requires both a positive Qty and RedundancyAvailable on the same option.
        /// </summary>
        public static bool IsRedundancyEnabled(this Option option)
        {
            if (option == null)
            {
                return false;
            }
            return option.IsOptionSelected() && option.RedundancyAvailable;
        }

        /// <summary>
        /// True when any option in the envelope offers redundancy, whether or not it is selected;
        /// IsRedundancyEnabled also needs the option to be selected.
        /// </summary>
        public static bool IsRedundancyAvailable(this ConfigurationEnvelop envelop)
        { 
            if (envelop == null)
            {
                return false;
            }
            if (envelop.Options == null)
            {
                return false;
            }
            foreach(Option option in envelop.Options)
            {
                if (option.RedundancyAvailable)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Editing is allowed only when ReadOnlyQuantity is exactly zero, so any other value,
        /// negative included, locks the quantity; QuanityToPresent reads the same field but tests
        /// for a positive value.
        /// </summary>
        public static bool IsQuantityEditingEnable(this Option option)
        {
            if (option == null)
            {
                return false;
            }
            return option.ReadOnlyQuantity == 0;
        }
        /// <summary>
        /// Physical items always show Name; other items prefer Description and fall back to Name
        /// when the description is null or empty. A null item gives an empty string, not null.
        /// </summary>
        public static string GetUIName(this ConsolidatedTreeItem treeItem)
        {
            if (treeItem == null)
            {
                return string.Empty;
            }
            if (treeItem.IsPhysical)
            {
                return treeItem.Name;
            }
            if (!string.IsNullOrEmpty(treeItem.Description))
            {
                return treeItem.Description;
            }
            return treeItem.Name;
        }   

        /// <summary>
        /// Iterative depth-first pre-order walk using an explicit stack, so deep trees do not grow
        /// the call stack. The root is yielded first. Children are pushed in list order and popped
        /// in reverse, so siblings come out last to first; the sum and maximum helpers below do not
        /// depend on that order.
        /// </summary>
        public static IEnumerable<ConsolidatedTreeItem> Descendants(this ConsolidatedTreeItem root)
        {
            var nodes = new Stack<ConsolidatedTreeItem>(new[] { root });
            while (nodes.Any())
            {
                // The walk is lazy: each node is popped and yielded before its children are
                // pushed, so a caller that stops early never touches the rest of the tree.
                ConsolidatedTreeItem node = nodes.Pop();
                yield return node;
                if (node.Children != null)
                {
                    foreach (var n in (List<ConsolidatedTreeItem>)node.Children)
                    {
                        nodes.Push(n);
                    }
                }
            }
        }
        
        /// <summary>
        /// Same walk as Descendants, but a ServiceItem node is yielded without descending
        /// into its children.
        /// </summary>
        public static IEnumerable<ConsolidatedTreeItem> DescendantsNoSecondaryService(this ConsolidatedTreeItem root)
        {
            // Children are pushed exactly as in Descendants, so the visiting order matches apart
            // from the skipped subtrees.
            var nodes = new Stack<ConsolidatedTreeItem>(new[] { root });
            while (nodes.Any())
            {
                ConsolidatedTreeItem node = nodes.Pop();
                yield return node;
                if (node.Children != null && node.TreeItemType != ConsolidatedTreeItemType.ServiceItem)
                {
                    foreach (var n in (List<ConsolidatedTreeItem>)node.Children)
                    {
                        nodes.Push(n);
                    }
                }
            }
        }
        
        /// <summary>
        /// Rebuilds a subscription's display name from the SubscrName metadata value and the item's
        /// duration, always with months as the unit. An integer duration is tried first; if that or
        /// the rename throws, the duration is read as a decimal number instead. Any failure in the
        /// second attempt is swallowed and the name stays unchanged.
        /// </summary>
        public static void UpdateSubscriptionName(this ConsolidatedTreeItem subscr)
        {
            try
            {
                int duration = Convert.ToInt32(subscr.OriginalItem.GetValue("duration"));
                UpdateTreeNameForService(subscr, subscr.Metadata.GetValue("SubscrName"), duration, true);
            }
            catch
            { 
                // For VMS: to handle decimal string i.e. 0.1666 for Day
                try
                {
                    // The en-US culture fixes the dot as decimal separator regardless of the
                    // current culture. Convert.ToInt32 on a double rounds to the nearest integer
                    // with ties to even, so 0.1666 becomes 0 and 2.5 becomes 2.
                    double durationd = Convert.ToDouble(subscr.OriginalItem.GetValue("duration"), new CultureInfo("en-US"));
                    int duration = Convert.ToInt32(durationd);
                    UpdateTreeNameForService(subscr, subscr.Metadata.GetValue("SubscrName"), duration, true);
                }
                catch { }
            }
        }

        /// <summary>
        /// Overwrites Name in place; bDurationInMonth only picks the unit word and does not convert
        /// the quantity.
        /// </summary>
        public static void UpdateTreeNameForService(this ConsolidatedTreeItem ServiceItem, string serviceName, int quantity, bool bDurationInMonth)
        {
            if (ServiceItem.DateRange != null)
            {
                if (!ServiceItem.DateRange.EndDateSupported)
                {
                    // With a start date but no end date, the name carries the start date in
                    // yyyy-MM-dd form followed by the quantity and unit, such as 12 Months.
                    ServiceItem.Name = serviceName + " Start Date: "
                        + ServiceItem.DateRange.StartDate.ToString("yyyy-MM-dd")+ " "+ quantity + (bDurationInMonth ? " Months" : " Years");
                    return;
                }
                // When an end date is supported, the quantity and unit are dropped and both dates
                // are shown instead.
                ServiceItem.Name = serviceName + " Start Date: "
                        + ServiceItem.DateRange.StartDate.ToString("yyyy-MM-dd")
                        + " End Date: " + ServiceItem.DateRange.EndDate.ToString("yyyy-MM-dd");
            }
            else
            {
                // Without a date range, the name is just the service name, quantity and unit;
                // quantity 36 with bDurationInMonth false gives 36 Years.
                ServiceItem.Name = serviceName + " " + quantity + (bDurationInMonth ? " Months" : " Years");
            }
        }

        /// <summary>
        /// Finds the first subscription node, depth-first with the node itself tested first, whose
        /// compoundPath and configPath values both equal those of id. Non-subscription nodes with
        /// matching paths are passed over, but their children are still searched.
        /// </summary>
        public static ConsolidatedTreeItem GetSubscriptionNode(this ConsolidatedTreeItem root, ItemIdentifier id)
        {
            if (root == null || id == null)
            {
                return null;
            }
            if (root.IsSubscription && root.OriginalItem.GetValue("compoundPath") == id.GetValue("compoundPath")
                && root.OriginalItem.GetValue("configPath") == id.GetValue("configPath"))
            {
                return root;
            }
            if (root.Children == null)
            {
                return null;
            }
            foreach (ConsolidatedTreeItem cur in root.Children)
            {
                ConsolidatedTreeItem node = GetSubscriptionNode(cur, id);
                if (node != null)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds ExtendedPrice over the item and every descendant, since Descendants yields the
        /// starting node too; for a tree with prices 10, 5 and 2.5 the result is 17.5.
        /// </summary>
        public static decimal CalculateTotalPrice(this ConsolidatedTreeItem treeItem)
        {
            if (treeItem == null)
            {
                return 0;
            }
            decimal totalPrice = default(decimal);
            foreach (ConsolidatedTreeItem cur in treeItem.Descendants() ?? Enumerable.Empty<ConsolidatedTreeItem>())
            {
                totalPrice += cur.ExtendedPrice;
            }
            return totalPrice;
        }

        /// <summary>
        /// True only for a positive SystemQty; UserQty is not considered here, unlike
        /// GetGUIQuantity.
        /// </summary>
        public static bool HasSystemSelection(this ConsolidatedTreeItem treeItem)
        {
            if (treeItem == null)
            {
                return false;
            }
            if (treeItem.SystemQty > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The displayed quantity is the sum of the system-chosen and user-chosen parts: SystemQty
        /// 1 plus UserQty 2 gives 3.
        /// </summary>
        public static int GetGUIQuantity(this ConsolidatedTreeItem treeItem)
        {
            return treeItem.SystemQty + treeItem.UserQty;
        }

        /// <summary>
        /// The result is the largest LeadTime in the subtree, not a sum: lead times 3, 7 and 5 give
        /// 7. The starting value is the item's own LeadTime, which Descendants also yields, so a
        /// lone item returns its own lead time.
        /// </summary>
        public static int CalculateTotalLeadTime(this ConsolidatedTreeItem treeItem)
        {
            if (treeItem == null)
            {
                return 0;
            }
            int maxLeadTime = treeItem.LeadTime;
            foreach (ConsolidatedTreeItem cur in treeItem.Descendants() ?? Enumerable.Empty<ConsolidatedTreeItem>())
            {
                if (cur.LeadTime > maxLeadTime)
                {
                    maxLeadTime = cur.LeadTime;
                }
            }
            return maxLeadTime;
        }

        /// <summary>
        /// Strips every occurrence of the two-character sequence &amp;&amp; from the text, scanning
        /// left to right without overlap, so A &amp;&amp; B becomes A  B with two spaces and
        /// &amp;&amp;&amp; leaves a single &amp;. A null message or null text gives an empty
        /// string.
        /// </summary>
        public static string FormatMessage(this ConfigurationMessage msg)
        {
            string retVal = string.Empty;
            if (msg != null && msg.Message != null)
            {
                retVal = msg.Message.Replace("&&", "");
            }
            return retVal;
        }

        /// <summary>
        /// Counts all validation messages regardless of type; a null envelope or list gives 0.
        /// </summary>
        public static int MessageCount(this ConfigurationEnvelop envelop)
        {
            if (envelop == null)
            {
                return 0;
            }
            if (envelop.ValidationMessages != null)
            {
                return envelop.ValidationMessages.Count;
            }
            return 0;
        }

        /// <summary>
        /// Identifies the root by comparing OriginalItem values with EqualsTo rather than by object
        /// reference, so a separate node carrying the same identifier also counts as root. Any
        /// missing piece gives false.
        /// </summary>
        public static bool IsRoot(this ConsolidatedTreeItem treeItem, ConfigurationEnvelop envelop)
        { 	
            if (treeItem == null || 
                envelop == null ||
                treeItem.OriginalItem == null ||
                envelop.ConsolidatedTree == null ||
                envelop.ConsolidatedTree.OriginalItem == null)
            {
                return false;
            }
            return treeItem.OriginalItem.EqualsTo(envelop.ConsolidatedTree.OriginalItem);
        }

        /// <summary>
        /// True when at least one RegularError message has no extMsgId, meaning it was not attached
        /// from an external source. Messages without an OriginalItem are ignored.
        /// </summary>
        public static bool HasOriginalMessages(this ConfigurationEnvelop envelop)
        {
            if (envelop == null)
            {
                return false;
            }
            if (envelop.ValidationMessages == null)
            { 
                return false;
            }
            foreach(ConfigurationMessage cur in envelop.ValidationMessages)
            {
                if (cur.MessageType == MessageType.RegularError && 
                    cur.OriginalItem != null &&
                    string.IsNullOrEmpty(cur.OriginalItem.GetValue("extMsgId")))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends to children, in tree order, each physical child of treeItem and, for each
        /// non-physical child, the physical nodes found beneath it. It recurses through
        /// non-physical levels only, so nothing below a physical node is added. The caller owns the
        /// list, and entries already in it are kept.
        /// </summary>
        public static void CollectPhysicalChildren(this ConsolidatedTreeItem treeItem, List<ConsolidatedTreeItem> children)
        {
            if (treeItem.Children == null)
            {
                return;
            }
            foreach (ConsolidatedTreeItem cur in treeItem.Children)
            {
                if (cur.IsPhysical)
                {
                    children.Add(cur);
                }
                else
                {
                    CollectPhysicalChildren(cur, children);
                }
            }
        }

        /// <summary>
        /// Searches for a ServiceItem node under physical items. For a non-physical child,
        /// the check starts at that child's children.
        /// </summary>
        public static bool ContainsServices(this ConsolidatedTreeItem treeItem)
        {
            // The starting node is tested for ServiceItem whether or not it is physical.
            if (treeItem.TreeItemType == ConsolidatedTreeItemType.ServiceItem)
            {
                return true;
            }
            if (treeItem.Children == null)
            {
                return false;
            }
            foreach (ConsolidatedTreeItem cur in treeItem.Children)
            {
                if (cur.IsPhysical)
                {
                    if (ContainsServices(cur))
                    {
                        return true;
                    }
                }
                else
                {
                    if (cur.Children != null && cur.Children.Any(child => ContainsServices(child)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Any subscription node anywhere in the subtree, the item itself included, gives true; the
        /// search stops at the first one.
        /// </summary>
        public static bool ContainsSubscriptions(this ConsolidatedTreeItem treeItem)
        {
            if (treeItem.IsSubscription)
            {
                return true;
            }
            if (treeItem.Children == null)
            {
                return false;
            }
            foreach(ConsolidatedTreeItem cur in treeItem.Children)
            {
                if (ContainsSubscriptions(cur))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the item or any descendant has the metadata flag tested here set to "1"; items
        /// without Metadata are not flagged, but their children are still checked.
        /// </summary>
        public static bool ContainsCiscoPrivate(this ConsolidatedTreeItem treeItem)
        {
            if (treeItem.Metadata != null && treeItem.Metadata.GetValue("isCisco") == "1")
            {
                return true;
            }
            if (treeItem.Children == null)
            {
                return false;
            }
            foreach (ConsolidatedTreeItem cur in treeItem.Children)
            {
                if (ContainsCiscoPrivate(cur))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether a change under this subtree needs revalidation. A node with the metadata
        /// flag set to "1" triggers it when optID is null or its externalProductName equals the
        /// node's Name; a flagged node that fails both tests falls through to the other checks. Any
        /// ServiceItem or subscription node also triggers it, and the same optID is passed down
        /// unchanged to every child.
        /// </summary>
        public static bool RevalidateRequired(this ConsolidatedTreeItem treeItem, ItemIdentifier optID)
        {
            if (treeItem.Metadata != null && treeItem.Metadata.GetValue("isCisco") == "1")
            {
                if (optID == null) // CiscoOption is no longer exists
                {
                    return true;
                }
                if (optID.GetValue("externalProductName") == treeItem.Name)
                {
                    return true;
                }
            }
            if (treeItem.TreeItemType == ConsolidatedTreeItemType.ServiceItem)
            {
                return true;
            }
            if (treeItem.IsSubscription)
            {
                return true;
            }
            if (treeItem.Children == null)
            {
                return false;
            }
            foreach (ConsolidatedTreeItem cur in treeItem.Children)
            {
                if (RevalidateRequired(cur, optID))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the exact text "1" counts as month-based; a missing group, item or value, or any
        /// other text, gives false.
        /// </summary>
        public static bool IsDurationMonth(this OptionalGroup group)
        {
            if (group == null)
            {
                return false;
            }
            if (group.OriginalItem == null)
            { 
                return false;
            }
            return group.OriginalItem.GetValue("DurationInMonth") == "1";
        }
        
        /// <summary>
        /// Lead time is treated as irrelevant exactly when the group's duration is in months, so
        /// this gives the same answer as IsDurationMonth; a null group gives false through that
        /// call.
        /// </summary>
        public static bool LeadTimeNotRelevant(this OptionalGroup group)
        {
            if (group.IsDurationMonth())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Merges the children of treeToTakeFrom into sourceTree level by level. Children are
        /// matched by OriginalItem using BaseTokenEqualityComparer, and each matched pair is merged
        /// recursively. Each unmatched child that is not a ContainerItem is moved: removed from
        /// treeToTakeFrom and appended to the end of sourceTree's children. Unmatched containers
        /// stay where they were, and children without an OriginalItem are ignored on both sides.
        /// </summary>
        public static void AddMissingItems(this ConsolidatedTreeItem sourceTree, ConsolidatedTreeItem treeToTakeFrom)
        {
            Dictionary<ItemIdentifier, ConsolidatedTreeItem> map = new Dictionary<ItemIdentifier, ConsolidatedTreeItem>(new BaseTokenEqualityComparer());
            
            Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem> sortedList = new Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem>();

            if (sourceTree.Children != null)
            {
                foreach (ConsolidatedTreeItem cur in sourceTree.Children)
                {
                    if (cur.OriginalItem != null)
                    {
                        // With duplicate identifiers among the source children, the later child
                        // replaces the earlier one in the map, so only the last one receives
                        // matches.
                        map[cur.OriginalItem] = cur;
                    }
                }
            }

            List<ConsolidatedTreeItem> newItems = new List<ConsolidatedTreeItem>();

            if (treeToTakeFrom.Children != null)
            {
                foreach (ConsolidatedTreeItem cur in treeToTakeFrom.Children)
                {
                    if (cur.OriginalItem != null)
                    {
                        ConsolidatedTreeItem row = null;
                        if (map.TryGetValue(cur.OriginalItem, out row) && row != null)
                        {
                            // Matches are collected first and merged after the loop; when two
                            // incoming children match the same source child, the later one wins.
                            sortedList[row] = cur;
                        }
                        else
                        {
                            if (cur.TreeItemType != ConsolidatedTreeItemType.ContainerItem)
                            {
                                newItems.Add(cur);
                            }
                        }
                    }
                }
            }

            // Recursion runs only after the scan, so the child lists of this level are not changed
            // while they are being enumerated.
            foreach (KeyValuePair<ConsolidatedTreeItem, ConsolidatedTreeItem> node in sortedList)
            {
                node.Key.AddMissingItems(node.Value);
            }
            
            // Add new items at the end of the list
            foreach (ConsolidatedTreeItem itemNode in newItems)
            {
                // The child list is created only when something is actually added.
                if (sourceTree.Children == null)
                {
                    sourceTree.Children = new ConsolidatedTreeItemList();
                }
                if (treeToTakeFrom.Children != null)
                { 
                    // Removal happens only after the scan of treeToTakeFrom.Children is over, so
                    // that list is not changed during its own enumeration.
                    treeToTakeFrom.Children.Remove(itemNode); // Do not need it twice
                }
               sourceTree.Children.Add(itemNode);
            }
        }

        /// <summary>
        /// Carries validation results from thatEnvelop onto this envelope. ValidationDate and the
        /// auto-apply flag are always copied, while the tree and token are marked valid only when
        /// bIsValid is true and a tree exists. Nothing is done when thatEnvelop is null, and a
        /// false bIsValid never clears an existing valid mark.
        /// </summary>
        public static void RestoreValidFlag(this ConfigurationEnvelop envelop, ConfigurationEnvelop thatEnvelop, bool bIsValid)
        {
            if (thatEnvelop != null)
            { 
                envelop.ValidationDate = thatEnvelop.ValidationDate;
                if (bIsValid && envelop.ConsolidatedTree != null)
                {
                    envelop.ConsolidatedTree.IsValid = true;
                    // The token entry IsValid is written together with the tree flag, so both
                    // record the same state.
                    envelop.Token.SetValue("IsValid", "1");
                }
                envelop.IsAutoApplyServicesInValidation = thatEnvelop.IsAutoApplyServicesInValidation;
            }
        }
        
        /// <summary>
        /// Validation counts as invoked whenever a non-empty ValidationDate is present, whatever
        /// its content.
        /// </summary>
        public static bool ValidationInvoked(this ConfigurationEnvelop envelop)
        {
            return envelop != null && !string.IsNullOrEmpty(envelop.ValidationDate);
        }

        /// <summary>
        /// Builds a status text followed by a line about services. A null tree gives null, and a
        /// tree without the IsValid flag goes through the token checks below. A valid tree names
        /// ValidationDate or, when that is empty, the current local time formatted for the current
        /// culture.
        /// </summary>
        public static string GetValidationInfo(this ConfigurationEnvelop envelop)
        {
            if (envelop.ConsolidatedTree == null)
            {
                return null;
            }
            string message;
            if (!envelop.ConsolidatedTree.IsValid)
            {
                if (envelop.Token != null)
                {
                    string strOriginalValidationDate = envelop.Token.GetValue("prevValidDBVer");
                    // An invalid tree is still reported as valid when the token has a non-empty
                    // prevValidDBVer and there are no validation messages; the text then cites
                    // ValidationDate if set, otherwise the tree's name. Any other case gives the
                    // not-valid or unknown message.
                    if (!string.IsNullOrEmpty(strOriginalValidationDate) && 
                        (envelop.ValidationMessages == null || (envelop.ValidationMessages != null && envelop.ValidationMessages.Count == 0)))
                    {
                        message = (!string.IsNullOrEmpty(envelop.ValidationDate)) ?
                            string.Format("Valid as of {0} using cisco.com and CCW Ordering System.", envelop.ValidationDate)
                            : string.Format("{0} validated successfully using cisco.com and CCW Ordering System.", envelop.ConsolidatedTree.Name);
                    }
                    else
                    {
                        message = string.Format("{0} is not valid or validation status is unknown.", envelop.ConsolidatedTree.Name);
                    }

                }
                else
                {
                    // A missing token always leads to the not-valid or unknown message for an
                    // invalid tree.
                    message = string.Format("{0} is not valid or validation status is unknown.", envelop.ConsolidatedTree.Name);
                }
            }
            else
            {
                message = string.Format("Valid as of {0} using cisco.com and CCW Ordering System.", 
                    !string.IsNullOrEmpty(envelop.ValidationDate)? 
                    envelop.ValidationDate
                    : DateTime.Now.ToString(CultureInfo.CurrentCulture));
            }
            bool bHasService = envelop.ConsolidatedTree.ContainsServices();
            // The service line begins with a CR LF pair, so it always shows on its own line after
            // the status sentence.
            string msgServ = string.Format("\r\nConfiguration {0} Services.", bHasService ? "includes" : "does not include");
            message += msgServ;
            return message;
        }

        /// <summary>
        /// Stores "1" for true and an empty string for false in the token; HasUnresolvedFlag reads
        /// only "1" as set, so both a cleared and a never-set flag read as false.
        /// </summary>
        public static void SetHasUnrseolvedFlag(this ConfigurationEnvelop envelop, bool flag)
        {
            if (envelop != null && envelop.Token != null)
            {
                envelop.Token.SetValue("hasUnresolved", flag ? "1" : "");
            }
        }
        
        public static bool HasUnresolvedFlag(this ConfigurationEnvelop envelop)
        {
            return envelop != null && envelop.Token != null && envelop.Token.GetValue("hasUnresolved") == "1";
        }

        /// <summary>
        /// Maps a SalesInfo code name to tooltip text. The cp code needs no metadata, while vip,
        /// aeos and reman need Metadata and give null without it. Any other name gives null. For
        /// aeos, the replacement part list is added only when it is non-empty.
        /// </summary>
        public static string TooltipMessage(this SalesInfo si)
        {
            if (si == null)
            {
                return null;
            }
            string msg = null;
            switch (si.Name)
            {
                case "cp":
                    msg = "Part is controlled for export and may require export license";
                    break;
                case "vip":
                    if (si.Metadata != null)
                    {
                        msg = string.Format("Product {0} could be eligible for rebates through VIP program/s {1}. For more information, click www.cisco.com/go/vip."
                            , si.Metadata.GetSafetValue("name"), si.Metadata.GetSafetValue("vipprogram"));
                    }
                    break;
                case "aeos":
                    if (si.Metadata != null)
                    {
                        string replacement = si.Metadata.GetSafetValue("replacementpid");
                        if (!string.IsNullOrEmpty(replacement))
                        {
                            msg = string.Format("Product {0} will no longer be available for sale from Cisco as of {1}. Available replacement Product/s for this item: {2}.", si.Metadata.GetSafetValue("name"),
                                si.Metadata.GetSafetValue("eosdate"), replacement);
                        }
                        else
                        {
                            msg = string.Format("Product {0} will no longer be available for sale from Cisco as of {1}.", si.Metadata.GetSafetValue("name"),
                                si.Metadata.GetSafetValue("eosdate"));
                        }
                    }
                    break;
                case "reman":
                    if (si.Metadata != null)
                    {
                        msg = string.Format("Product {0} has a re-manufactured alternative: {1} - Price {2}."
                            , si.Metadata.GetSafetValue("name"), si.Metadata.GetSafetValue("replacename"),
                            si.Metadata.GetSafetValue("price"));
                    }
                    break;
            }
            return msg;
        }

        /// <summary>
        /// Looks up an attribute by name through Metadata.Attributes, returning null when any link
        /// of that chain is missing or the name is not found.
        /// </summary>
        public static string GetAttrValue(this ConsolidatedTreeItem treeItem, string attrName)
        {
            if (treeItem == null)
            {
                return null;
            }
            MetaInfo metaInfo = treeItem.Metadata;
            if (metaInfo == null)
            {
                return null;
            }
            Attribute attr = metaInfo.Attributes;
            if (attr == null)
            {
                return null;
            }
            return attr.GetAttrValue(attrName);
        }

        /// <summary>
        /// The attribute's own key-value list is searched first, and the first key with that exact
        /// name wins; only then are child attributes searched depth-first in order. An attribute
        /// whose KeyValueList is null returns null at once without looking at its children, and a
        /// child match whose value is null is treated as not found by the loop below.
        /// </summary>
        public static string GetAttrValue(this Attribute attr, string name)
        { 
            if (attr == null)
            {
                return null;
            }
            if (attr.KeyValueList == null)
            {
                return null;
            }
            foreach (StringKeyValuePair cur in attr.KeyValueList)
            {
                if (cur.Key == name)
                {
                    return cur.Value;
                }
            }
            if (attr.Children != null)
            {
                foreach (Attribute cur in attr.Children)
                {
                    string value = cur.GetAttrValue(name);
                    if (value != null)
                    { 
                        return value;
                    }
                }
            }
            return null; 
        }
        
        /// <summary>
        /// Reads the price list id from the bundle header when BundleHeader is present, even if its
        /// Header is null. The first entry of Selections is used only when there is no BundleHeader
        /// at all. A missing, empty or non-numeric id gives 0, since conversion errors are
        /// swallowed.
        /// </summary>
        public static int GetPriceList(this ConfigurationEnvelopState state)
        {  
            string strPlID = null;
            if (state == null)
            {
                return 0;
            }
            if (state.BundleHeader != null)
            {
                if (state.BundleHeader.Header != null)
                {
                    strPlID = state.BundleHeader.Header.PLID;
                }
            }
            else if (state.Selections != null)
            {
                // Special case for Reconfig: CORESelections has PLID
                CORESelections selections = state.Selections.FirstOrDefault();
                if (selections != null && selections.Header != null)
                {
                    strPlID = selections.Header.PLID;
                }
            }
            if (!string.IsNullOrEmpty(strPlID))
            {
                try
                {
                    return Convert.ToInt32(strPlID);
                }
                catch { }
            }
            return 0;
        }

        /// <summary>
        /// Cuts the sequence into consecutive chunks of parts items each, the last chunk possibly
        /// shorter: five items with parts 2 give [a,b], [c,d], [e]. The parameter is a chunk size,
        /// not a chunk count. An empty input gives an empty result, and parts 0 makes the modulo
        /// throw DivideByZeroException.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> list, int parts)
        {
            List<List<T>> cuts = new List<List<T>>();
            int i = 0;
            List<T> curList = null;
            foreach(T cur in list)
            {

                // A new chunk starts whenever the running index is a multiple of parts, so curList
                // is set on the first item and is never null when used.
                if ((i % parts) == 0)
                {
                    curList = new List<T>();
                    cuts.Add(curList);
                    
                } 
                if (curList != null)
                {
                    curList.Add(cur);
                }   
                i++;
            }
            return cuts;
        }
    
        /// <summary>
        /// Flattens every option from the groups and all their nested child groups into one new
        /// list; a null list gives an empty result, never null.
        /// </summary>
        public static IEnumerable<Option> GetAllOptions(this List<ExtendedOptionalGroup> ogs)
        {
            List<Option> list = new List<Option>();
            if (ogs != null)
            {
                CollectAllOptions(ogs, list);
            }
            return list;
        }

        /// <summary>
        /// Depth-first: a group's own options are added before those of its child groups, so the
        /// result follows the group tree in pre-order.
        /// </summary>
        private static void CollectAllOptions(this List<ExtendedOptionalGroup> ogs, List<Option> list)
        {
            if (ogs == null)
            {
                return;
            }
            foreach (ExtendedOptionalGroup og in ogs)
            {
                if (og.Options != null)
                {
                    list.AddRange(og.Options);
                }
                if (og.Children != null)
                {
                    CollectAllOptions(og.Children, list);
                }
            }
        }
        
        /// <summary>
        /// Reads IsNreMode from the request's State; a missing request or state gives false.
        /// </summary>
        public static bool IsNreRequest(this ConfigurationEnvelopeRequest request)
        {
           if(request == null)
           {
               return false;
           }
           if (request.State == null)
           {
               return false;
           }
           return request.State.IsNreMode;
        }

        public static bool IsNreRequest(this InitialConfigurationRequest request)
        {
            if (request == null)
            {
                return false;
            }
            return request.IsNreMode;
        }
        
        /// <summary>
        /// The initial request's own UseErrorPrevention wins. For any other request type, and for
        /// an envelope request without State, the answer defaults to true, so only a present State
        /// can turn it off. The inner braces only scope the two conf variables.
        /// </summary>
        public static bool IsUseErrorPrevention(this BasicRequest request)
        {
            if (request == null)
            {
                return false;
            }
            {
                InitialConfigurationRequest conf = request as InitialConfigurationRequest;
                if (conf != null)
                {
                    return conf.UseErrorPrevention;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                return conf == null || conf.State == null || conf.State.UseErrorPrevention;
            }
        }

        /// <summary>
        /// Falls back to CategoryTree whenever no display mode can be read.
        /// </summary>
        public static TreeDisplayMode GetTreeDisplayMode(this BasicRequest request) 
        { 
            if (request == null)
            {
                return TreeDisplayMode.CategoryTree;
            }
            {
                InitialConfigurationRequest conf = request as InitialConfigurationRequest;
                if (conf != null)
                {
                    return conf.DisplayMode;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                if (conf != null && conf.State != null)
                { 
                    return conf.State.DisplayMode;
                }
            } 
            return TreeDisplayMode.CategoryTree;
        }

        /// <summary>
        /// Same lookup order as IsUseErrorPrevention, and it likewise defaults to true for other
        /// request types or a missing State; only a null request gives false.
        /// </summary>
        public static bool IsPerformValidation(this BasicRequest request)
        {
            if (request == null)
            {
                return false;
            }
            {
                InitialConfigurationRequest conf = request as InitialConfigurationRequest;
                if (conf != null)
                {
                    return conf.PerformValidation;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                return conf == null || conf.State == null || conf.State.PerformValidation;
            }
        }

        /// <summary>
        /// Unlike IsPerformValidation, the fallback here is false: only an initial request's flag
        /// or a present envelope State can make it true.
        /// </summary>
        public static bool CreateExtendedGroups(this BasicRequest request)
        {
            if (request == null)
            {
                return false;
            }
            {
                InitialConfigurationRequest conf = request as InitialConfigurationRequest;
                if (conf != null)
                {
                    return conf.CreateExtendedGroups;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                return conf != null && conf.State != null && conf.State.CreateExtendedGroups;
            }
        }

        /// <summary>
        /// Same shape and false default as CreateExtendedGroups, reading IsGuided.
        /// </summary>
        public static bool IsGuided(this BasicRequest request)
        {
            if (request == null)
            {
                return false;
            }
            {
                InitialConfigurationRequest conf = request as InitialConfigurationRequest;
                if (conf != null)
                {
                    return conf.IsGuided;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                return conf != null && conf.State != null && conf.State.IsGuided;
            }
        }

        /// <summary>
        /// Checks ProductTreeItemRequest first, then an envelope request's State; any other type or
        /// a missing State gives null, so callers must handle a null list.
        /// </summary>
        public static List<NLink> GetConnectedLinks(this BasicRequest request)
        {
            if (request == null)
            {
                return null;
            }
            {
                ProductTreeItemRequest conf = request as ProductTreeItemRequest;
                if (conf != null)
                {
                    return conf.ConnectedLinks;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                if (conf != null && conf.State != null)
                {
                    return conf.State.ConnectedLinks;
                }
            }
            return null;
        }

        
        /// <summary>
        /// False unless an initial request or a present envelope State sets the flag.
        /// </summary>
        public static bool UseNreLibLightDevice(this BasicRequest request)
        {
            if (request == null)
            {
                return false;
            }
            {
                InitialConfigurationRequest conf = request as InitialConfigurationRequest;
                if (conf != null)
                {
                    return conf.UseNreLibLightDevice;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                return conf != null && conf.State != null && conf.State.UseNreLibLightDevice;
            }
        }

        /// <summary>
        /// Returns null for other request types and for an envelope request without State.
        /// </summary>
        public static AutoprovisionInfoType GetAutoprovisionInfo(this BasicRequest request)
        {
            if (request == null)
            {
                return null;
            }
            {
                InitialConfigurationRequest conf = request as InitialConfigurationRequest;
                if (conf != null)
                {
                    return conf.AutoprovisionInfo;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                if (conf != null && conf.State != null)
                {
                    return conf.State.AutoprovisionInfo;
                }
                return null;
            } 
        }
        
        /// <summary>
        /// Falls back to SkipRules.DoNotSkip for a null request, another request type, or an
        /// envelope request without State.
        /// </summary>
        public static SkipRules HandleSkipRules(this BasicRequest request)
        {
            if (request == null)
            {
                return SkipRules.DoNotSkip;
            }
            {
                InitialConfigurationRequest conf = request as InitialConfigurationRequest;
                if (conf != null)
                {
                    return conf.HandleSkipRules;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                if (conf != null && conf.State != null)
                {
                    return conf.State.HandleSkipRules;
                }
            }
            return SkipRules.DoNotSkip;
        }

        /// <summary>
        /// Defaults to true for request types other than the two handled here and for a missing
        /// State, matching IsUseErrorPrevention.
        /// </summary>
        public static bool IsShowInvalidOptions(this BasicRequest request)
        {
            if (request == null)
            {
                return false;
            }
            {
                InitialConfigurationRequest conf = request as InitialConfigurationRequest;
                if (conf != null)
                {
                    return conf.ShowInvalidOptions;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                return conf == null || conf.State == null || conf.State.ShowInvalidOptions;
            }
        }
        
        /// <summary>
        /// Returns the list held by the request or its State; null whenever neither source applies.
        /// </summary>
        public static List<string> GetAttributeList(this BasicRequest request)
        {
            if (request == null)
            {
                return null;
            }
            {
                InitialConfigurationRequest conf = request as InitialConfigurationRequest;
                if (conf != null)
                {
                    return conf.AttributeList;
                }
            }
            {
                ConfigurationEnvelopeRequest conf = request as ConfigurationEnvelopeRequest;
                if (conf != null && conf.State != null)
                {
                    return conf.State.AttributeList;
                }
            }
            return null;
        }

        /// <summary>
        /// True when at least one option in the envelope supports a date range.
        /// </summary>
        public static bool DateRangeSupported(this ConfigurationEnvelop envelop)
        {
            if (envelop == null)
            {
                return false;
            }
            if (envelop.Options == null)
            {
                return false; 
            }
            return envelop.Options.Any(cur => cur.DateRangeSupported);
        }

        /// <summary>
        /// Wraps the option's start date, or gives null when there is no option or no DateRange.
        /// </summary>
        public static DateTime? GetStartDate(this Option option)
        {
            DateTime? retVal = null;
            if (option == null)
            {
                return retVal;
            }
            if (option.DateRange == null)
            {
                return retVal;
            }
            retVal = new DateTime?(option.DateRange.StartDate);
            return retVal;
        }
        /// <summary>
        /// An end date is returned only when the range says end dates are supported, so a range
        /// holding an EndDate with EndDateSupported false still gives null.
        /// </summary>
        public static DateTime? GetEndDate(this Option option)
        {
            DateTime? retVal = null;
            if (option == null)
            {
                return retVal;
            }
            if (option.DateRange == null)
            {
                return retVal;
            }
            if (!option.DateRange.EndDateSupported)
            {
                return retVal;
            }
            retVal = new DateTime?(option.DateRange.EndDate);
            return retVal;
        }

        /// <summary>
        /// Builds the DateRangeInfo passed to the service. With no startDate the range is null, so
        /// endDate is ignored; with a start date, an end date is added and marked supported only
        /// when endDate has a value. The call then goes to the service's own three-argument
        /// SetDateRange.
        /// </summary>
        public static ConfigurationEnvelop SetDateRange(this IConfigurationService service, ConfigurationEnvelop envelop, ItemIdentifier id, DateTime? startDate, DateTime? endDate)
        {
            DateRangeInfo rangeInfo = (startDate == null || startDate == null) ? null : new DateRangeInfo() { StartDate = startDate.Value };
            if (rangeInfo != null)
            {
                if (endDate != null && endDate != null)
                {
                    rangeInfo.EndDate = endDate.Value;
                    rangeInfo.EndDateSupported = true;
                }
            }
            return service.SetDateRange(envelop, id, rangeInfo);
        }
        /// <summary>
        /// The duration is in months and is scaled to days as duration*365/12 in integer arithmetic,
        /// plus one day. Duration 24 gives 731 days, 12 gives 366, and 6 gives 183. A
        /// non-numeric duration throws FormatException.
        /// </summary>
        public static DateTime GetDefaultEndDate(this DateTime startDate, ItemIdentifier id)
        {
            // A null id or a missing duration value leaves the default of one month, which gives
            // 365/12 = 30 in integer division plus one, so 31 days.
            int duration = 1;
            if (id != null)
            {
                string durationS = id.GetValue("duration");
                if (!string.IsNullOrEmpty(durationS))
                {
                    duration = Convert.ToInt32(durationS);
                }
            }
            TimeSpan deltaTime = new TimeSpan((duration * 365 / 12) + 1, 0, 0, 0);
            DateTime endDate = startDate + deltaTime;
            return endDate;
        }

        /// <summary>
        /// Returns the day before the same day-of-month deltaMonth months later. Year and month are
        /// carried with zero-based month arithmetic: a start in month 11 with deltaMonth 3 gives
        /// (10+3)/12 = 1 extra year and (10+3)%12+1 = month 2. A start on day 15 of month 3 with
        /// deltaMonth 2 gives day 14 of month 5, at midnight, since the time of day is dropped.
        /// </summary>
        public static DateTime GetDefaultEndDate(this DateTime startDate, int deltaMonth)
        {
            int newYear = startDate.Year;
            int newMonth = startDate.Month;

            newYear += (newMonth - 1 + deltaMonth) / 12;
            newMonth = (newMonth - 1 + deltaMonth) % 12 + 1;

            int day = startDate.Day;
            // When that day does not exist in the target month, such as day 31 in a 30-day month,
            // the DateTime constructor throws. The catch moves to day 1 of the next month,
            // wrapping December into January of the next year, and subtracting a day then gives
            // the last day of the target month.
            try
            {
                return new DateTime(newYear, newMonth, day, 0, 0, 0, 0) - new TimeSpan(1, 0, 0, 0);
            }
            catch
            {
                newMonth++;
                if (newMonth > 12)
                {
                    newMonth = 1;
                    newYear++;
                }
                return new DateTime(newYear, newMonth, 1, 0, 0, 0, 0) - new TimeSpan(1, 0, 0, 0);
            }
        }
        /// <summary>
        /// Measures the range with DateTimeSpan.CompareDates after moving the end date two days
        /// later. It returns whole months as Months plus 12 times Years and passes the leftover
        /// Days back through the ref argument.
        /// </summary>
        public static int CalculateDuration(this DateRangeInfo rangeInfo, ref int days)
        {
            DateTimeSpan data = DateTimeSpan.CompareDates(rangeInfo.StartDate, rangeInfo.EndDate + new TimeSpan(2, 0, 0, 0));
            int retVal = data.Months + 12 * data.Years;
            days = data.Days;
            return retVal;
        }

        /// <summary>
        /// Gives the endpoint's owner GUID as text, or null when there is no endpoint or the owner
        /// id is Guid.Empty, so such endpoints are left out of the grouping.
        /// </summary>
        private static string GetKeyByOwnerID(NLinkEndpoint ep)
        {
            if (ep == null)
            { 
                return null;
            }
            if (ep.OwnerId == Guid.Empty)
            {
                return null;
            }
            return ep.OwnerId.ToString();
        }

        /// <summary>
        /// Groups links by the owner id of each endpoint, using GetKeyByOwnerID as the key
        /// function.
        /// </summary>
        public static Dictionary<string, Dictionary<NLinkEndpoint, NLink>> GroupByOwnerId(IEnumerable<NLink> links)
        {
            return GroupByEndPoints(links, GetKeyByOwnerID);        
        }

        /// <summary>
        /// Groups links by each endpoint's OwnerClientID; endpoints whose id is null or empty are
        /// left out.
        /// </summary>
        public static Dictionary<string, Dictionary<NLinkEndpoint, NLink>> GroupByOwnerClientID(IEnumerable<NLink> links)
        {
            return GroupByEndPoints(links, cur => cur.OwnerClientID);
        }

        /// <summary>
        /// Files each link twice, once under the key of each endpoint, so a link whose two
        /// endpoints share a key sits twice in the same inner dictionary, keyed by the two endpoint
        /// objects. Endpoints that are null or give a null or empty key are skipped.
        /// </summary>
        public static Dictionary<string, Dictionary<NLinkEndpoint, NLink>> GroupByEndPoints(IEnumerable<NLink> links, Func<NLinkEndpoint, string> getKey)
        {
            Dictionary<string, Dictionary<NLinkEndpoint, NLink>> ret = new Dictionary<string, Dictionary<NLinkEndpoint, NLink>>();

            foreach (NLink link in links)
            {
                UpdateSortMap(ret, link, link.EndPoint1, getKey);
                UpdateSortMap(ret, link, link.EndPoint2, getKey);
            }

            return ret;
        }

        private static void UpdateSortMap(Dictionary<string, Dictionary<NLinkEndpoint, NLink>> ret, NLink link, NLinkEndpoint ep, Func<NLinkEndpoint, string> getKey)
        {
            if (ep != null)
            {
                Dictionary<NLinkEndpoint, NLink> bigList = null;
                string key = getKey(ep);

                if (!string.IsNullOrEmpty(key))
                {
                    if (!ret.TryGetValue(key, out bigList))
                    {
                        bigList = new Dictionary<NLinkEndpoint, NLink>();
                        ret[key] = bigList;
                    }
                    // Dictionary.Add throws ArgumentException if an equal endpoint is already
                    // filed under this key, for instance when the same endpoint appears in two
                    // links.
                    bigList.Add(ep, link);
                }
            }           
        }

        /// <summary>
        /// Copies the price lists from the request onto the response state, from an initial request
        /// directly or from an envelope request's State. Other request types, a missing request
        /// State or a missing response State leave the response unchanged.
        /// </summary>
        public static void UpdatePriceInfo(this BasicRequest request, ConfigurationEnvelopeResponse resp)
        { 
            if (resp.State != null)
            {
                if (request is InitialConfigurationRequest)
                {
                    resp.State.PriceLists = ((InitialConfigurationRequest)request).PriceLists;
                }
                else if (request is ConfigurationEnvelopeRequest && ((ConfigurationEnvelopeRequest)request).State != null)
                { 
                    resp.State.PriceLists = ((ConfigurationEnvelopeRequest)request).State.PriceLists;
                }
            }
        }

        /// <summary>
        /// A question behavior is a checkbox, radio button or numeric text box; select-group
        /// behaviors are classified by the methods below.
        /// </summary>
        public static bool IsQuestion(this BehaviorType bType)
        {
            return bType == BehaviorType.CheckBox ||
                   bType == BehaviorType.RadioButton ||
                   bType == BehaviorType.NumericTextBox;
        }
        /// <summary>
        /// Only inclusive and exclusive questions render as checkboxes or radio buttons; a numeric-input
        /// Question does not.
        /// </summary>
        public static bool IsRadioOrCheckBox(this BehaviorType bType)
        {
            return bType == BehaviorType.CheckBox ||
                   bType == BehaviorType.RadioButton;
        }

        /// <summary>
        /// Single-select groups are the plain and quantity variants.
        /// </summary>
        public static bool IsSingleSelectGroup(this BehaviorType bType)
        {
            return bType == BehaviorType.SingleSelect ||
                   bType == BehaviorType.SingleSelectQty;
        }

        /// <summary>
        /// Covers all four multi-select variants: with and without quantity, each in plain and
        /// single-instance form.
        /// </summary>
        public static bool IsMultySelectGroup(this BehaviorType bType)
        {
            return bType == BehaviorType.MultiSelectSingleInst ||
                   bType == BehaviorType.MultiSelectQtySingleInst ||
                   bType == BehaviorType.MultiSelect ||
                   bType == BehaviorType.MultiSelectQty;
        }

        /// <summary>
        /// Quantity is shown exactly for the three behavior values with Qty in their name, across
        /// single- and multi-select groups.
        /// </summary>
        public static bool ShowQuantity(this BehaviorType bType)
        {
            return bType == BehaviorType.MultiSelectQtySingleInst ||
                   bType == BehaviorType.SingleSelectQty ||
                   bType == BehaviorType.MultiSelectQty;
        }
        /// <summary>
        /// Accepts any object. An initial request answers from its own AvoidEOL property, while an
        /// envelope request's State, an envelope state or an envelope is read through its token,
        /// where only the value "1" means true. Any other object, or a missing state or token,
        /// gives false.
        /// </summary>
        public static bool AvoidEOL(this object request)
        { 
            if (request is InitialConfigurationRequest)
            {
                return ((InitialConfigurationRequest)request).AvoidEOL;
            }
            ConfigurationToken token = null;
                
            if (request is ConfigurationEnvelopeRequest)
            {
                ConfigurationEnvelopeRequest env = request as ConfigurationEnvelopeRequest;
                if (env.State != null)
                {
                    token = env.State.Token;
                }
            }
            else if (request is ConfigurationEnvelopState)
            {
                token = ((ConfigurationEnvelopState)request).Token;
            }
            if (request is ConfigurationEnvelop)
            {
                token = ((ConfigurationEnvelop)request).Token;
            }
            if (token == null)
            {
                return false;
            }
            return token.GetValue("AvoidEOL") == "1";
        }
        /// <summary>
        /// Writes the value "1" that AvoidEOL looks for; a null token is ignored.
        /// </summary>
        public static void SetAvoidEOL(this ConfigurationToken token)
        {
            if (token != null)
            { 
                token.SetValue("AvoidEOL", "1");
            }
        }

        /// <summary>
        /// Maps a price list id from the request to the id that GetPLIdsAndUpdateRequest stores
        /// back into the request.
        /// </summary>
        public delegate int IntToIntMethod(int plID);

        /// <summary>
        /// For initial, product tree list and extended product info requests, finds a price list
        /// with VendorID 88 and stores an id for it back into the request: the delegate's result
        /// for a non-zero PLID, or -1 for PLID 0. Nothing is stored without the delegate, and the
        /// two list requests also need their parameters object.
        /// </summary>
        public static IEnumerable<int> GetPLIdsAndUpdateRequest<T>(T request, IntToIntMethod getciscoPLIDMethod)
        {
            if (request == null)
            { 
                return null;
            }
            IEnumerable<int> retVal = null;
            if (request is InitialConfigurationRequest)
            {
                List<NVendorPriceList> lists = ((request as InitialConfigurationRequest)).PriceLists;
                if (lists != null)
                {
                    // FirstOrDefault takes the earliest list with that vendor id; later lists with
                    // the same id are ignored.
                    NVendorPriceList ciscoPL = lists.FirstOrDefault(cur => cur.VendorID == 88);
                    if (ciscoPL != null)
                    {
                        int plid = ciscoPL.PLID;
                        if (getciscoPLIDMethod != null)
                        {
                            // A PLID of 0 is never passed to the delegate; -1 is stored instead.
                            if (plid != 0)
                            {
                                (request as InitialConfigurationRequest).PriceListID = getciscoPLIDMethod.Invoke(plid);
                            }
                            else
                            {
                                (request as InitialConfigurationRequest).PriceListID = -1;
                            }
                        }
                    }
                    // The result holds the distinct PLIDs of all price lists, not only the one
                    // matched above. The sequence is deferred and reads the list when enumerated.
                    // A request of any other type, or one without lists, gives null.
                    retVal = lists.Select(cur => cur.PLID).Distinct();
                }
            }
            else if (request is BaseProductTreeListRequest)
            {
                BaseProductTreeListRequest pliReq = request as BaseProductTreeListRequest;
                List<NVendorPriceList> lists = pliReq.PriceLists;
                if (lists != null)
                {
                    NVendorPriceList ciscoPL = lists.FirstOrDefault(cur => cur.VendorID == 88);
                    if (ciscoPL != null)
                    {
                        int plid = ciscoPL.PLID;
                        if (getciscoPLIDMethod != null)
                        {
                            if (pliReq.CiscoParameters != null)
                            {
                                if (plid != 0)
                                {
                                    pliReq.CiscoParameters.VendorPriceListID = getciscoPLIDMethod.Invoke(plid);
                                }
                                else
                                {
                                    pliReq.CiscoParameters.VendorPriceListID = -1;
                                }
                            }
                        }
                    }
                    retVal = lists.Select(cur => cur.PLID).Distinct();
                }
            }
            else if (request is ExtendedProductInfoRequest)
            {
                ExtendedProductInfoRequest pliReq = request as ExtendedProductInfoRequest;
                List<NVendorPriceList> lists = pliReq.PriceLists;
                if (lists != null)
                {
                    NVendorPriceList ciscoPL = lists.FirstOrDefault(cur => cur.VendorID == 88);
                    if (ciscoPL != null)
                    {
                        int plid = ciscoPL.PLID;
                        if (getciscoPLIDMethod != null)
                        {
                            if (pliReq.CiscoParameters != null)
                            {
                                if (plid != 0)
                                {
                                    pliReq.CiscoParameters.VendorPriceListID = getciscoPLIDMethod.Invoke(plid);
                                }
                                else
                                {
                                    pliReq.CiscoParameters.VendorPriceListID = -1;
                                }
                            }
                        }
                    }
                    retVal = lists.Select(cur => cur.PLID).Distinct();
                }
            }
            else if (request is ConfigurationEnvelopeRequest)
            {
                // Envelope and finalize requests only report their ids; nothing is written back
                // into them.
                ConfigurationEnvelopeRequest confReq = (request as ConfigurationEnvelopeRequest);
                if (confReq.State != null && confReq.State.PriceLists != null)
                { 
                    retVal = confReq.State.PriceLists.Select(cur => cur.PLID).Distinct();
                }
            }
            else if (request is FinalizeEnvelopeTreeItemRequest)
            {
                FinalizeEnvelopeTreeItemRequest finalizeReq = (request as FinalizeEnvelopeTreeItemRequest);
                if (finalizeReq.State != null && finalizeReq.State.PriceLists != null)
                {
                    retVal = finalizeReq.State.PriceLists.Select(cur => cur.PLID).Distinct();
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Turns segments, each a pair of lower and upper bound, into either a list or a range. If
        /// every segment is a single value and no value repeats, the result is the sorted list of
        /// those values; otherwise it is one range from the smallest lower bound to the largest
        /// upper bound. For example, (4,4),(1,1) gives the list 1, 4, while (1,1),(2,5) gives the
        /// range 1 to 5. Null or empty input gives null.
        /// </summary>
        public static OptionalValuesBase GetOptionalValues(IEnumerable<KeyValuePair<int, int>> segments)
        { 
            SortedList<int, int> values = new SortedList<int,int>();
            if (segments == null || segments.Count() == 0)
            {
                return null;
            }
            // The first segment seeds min and max; it is visited again in the loop, which changes
            // nothing.
            var first = segments.FirstOrDefault();
            int min = first.Key;
            int max = first.Value;

            foreach(KeyValuePair<int, int> cur in segments)
            {
                if (cur.Key < min)
                {
                    min = cur.Key;
                }
                if (cur.Value > max)
                {
                    max = cur.Value;
                }
                if (cur.Key == cur.Value)
                {
                    if (!values.ContainsKey(cur.Key))
                    {
                        values.Add(cur.Key, cur.Value);
                    }
                }
            }
            // A repeated single value is stored once, so (3,3),(3,3) makes the counts differ and
            // yields the range 3 to 3 instead of a list.
            if (values.Count != segments.Count())
            {
                return new OptionalValuesRange() { Lower = min, Upper = max };
            }
            else
            {
                return new OptionalValuesList() { Values = values.Keys.ToList() };
            }
        }

        /// <summary>
        /// Sets a new root quantity and rescales AcQuantity through the whole tree by the ratio of
        /// new to old. Nothing changes when either the current or the new quantity is zero or
        /// negative, which also keeps the divisor in UpdateAcQuantity positive.
        /// </summary>
        public static void UpdateRootQuantity(this ProductTreeItem root, int Qty)
        {
            if (root == null)
            {
                return;
            }
            int oldVal = root.Quantity;
            if (oldVal <= 0 || Qty <= 0)
            { 
                return;
            }
            root.Quantity = Qty;
            if (root.PricingInfo != null)
            {
                root.PricingInfo.Quantity = Qty;
            }
            UpdateAcQuantity(root, Qty, oldVal);
        }
        private static void UpdateAcQuantity(ProductTreeItem cur, int NewQty, int OldQty)
        {
            if (cur == null)
            { 
                return;
            }
            if (cur.PricingInfo == null)
            {
                return;
            }
            // Multiplication comes before division: with AcQuantity 6, old quantity 2 and new
            // quantity 3, the value becomes 6*3/2 = 9. The root's own AcQuantity is scaled too,
            // and a node without PricingInfo stops the walk, so its children keep their old
            // values.
            cur.PricingInfo.AcQuantity = cur.PricingInfo.AcQuantity * NewQty / OldQty;
            if (cur.Children == null)
            {
                return;
            }
            foreach (ProductTreeItem child in cur.Children)
            {
                UpdateAcQuantity(child, NewQty, OldQty);
            }
        }

        /// <summary>
        /// Formats the option's price with a unit suffix. With no unit, a recurring option gives
        /// price Per Month and a usage option gives an empty string; with unit GB, a usage option
        /// gives price Per GB and a recurring option gives price Per GB/Month.
        /// </summary>
        public static string GetGuidedUnitPrice(this Option opt)
        {
            if (opt == null)
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(opt.UnitOfMeasure))
            {
                return opt.IsUsage ? string.Empty : string.Format("{0} Per Month", opt.Price);
            }
            return opt.IsUsage ? string.Format("{0} Per {1}", opt.Price, opt.UnitOfMeasure) :
                string.Format("{0} Per {1}/Month", opt.Price, opt.UnitOfMeasure);
        }
        /// <summary>
        /// Same rules as GetGuidedUnitPrice, but returns only the suffix text without the price.
        /// </summary>
        public static string GetPricePostfix(this ExtendedOptionalGroup group)
        {
            if (string.IsNullOrEmpty(group.UnitOfMeasure))
            {
                return group.IsUsage ? string.Empty : "Per Month";
            }
            return group.IsUsage ? "Per " + group.UnitOfMeasure : "Per " + group.UnitOfMeasure + "/Month";
        }

        /// <summary>
        /// Rewrites ProductID in place across each tree in the list using oldToNew. Ids missing
        /// from the map are left unchanged, and a null list or map does nothing.
        /// </summary>
        public static void UpdateProductIds(this IEnumerable<ProductTreeItem> list, Dictionary<int, int> oldToNew)
        {
            if (list == null || oldToNew == null)
            {
                return;
            }
            foreach(ProductTreeItem cur in list)
            {
                UpdateProductIdReq(cur, oldToNew);
            }
        }
        private static void UpdateProductIdReq(ProductTreeItem pti, Dictionary<int, int> oldToNew)
        {  
            int newId = 0;
            // The map is applied once per node, so an id mapped to another key that is itself in
            // the map is not chained further.
            if (oldToNew.TryGetValue(pti.ProductID, out newId) && newId != pti.ProductID)
            {
                pti.ProductID = newId;
            }
            if (pti.Children != null)
            {
                foreach (var child in pti.Children)
                {
                    UpdateProductIdReq(child, oldToNew);
                }
            }
        }

        /// <summary>
        /// Items without an OriginalItem keep whatever Id they already had.
        /// </summary>
        private static void SetId(ConfigurationItem src)
        {
            if (src.OriginalItem != null)
            {
                src.Id = src.OriginalItem.ToIDStr();
            }
        }
        /// <summary>
        /// Fills the Id of every extended optional group, every option under them, and every slot
        /// tree node from its OriginalItem.
        /// </summary>
        public static void SetIds(this ConfigurationEnvelop envelop)
        {
            SetIds(envelop.ExtendedOptionalGroups);
        }

        private static void SetIds(List<ExtendedOptionalGroup> extOptGroups)
        {
            if (extOptGroups != null)
            {
                foreach (ExtendedOptionalGroup cur in extOptGroups)
                {
                    // GetDescendantsWithRoot is given a test for whether a group has children and
                    // a way to reach them, so it walks each top-level group and all nested groups.
                    foreach (ExtendedOptionalGroup group in cur.GetDescendantsWithRoot(curGroup => curGroup.Children != null && curGroup.Children.Count > 0,
                                curGroup => curGroup.Children))
                    {
                        SetId(group);

                        if (group.Options != null)
                        {
                            foreach (Option op in group.Options)
                            {
                                SetIds(op);
                            }
                        }
                        // Slot tree nodes are walked the same way, so their Id values are set too.
                        if (group.SlotsTree != null)
                        {
                            foreach (ConsolidatedTreeItem node in group.SlotsTree.GetDescendantsWithRoot(curGroup => curGroup.Children != null && curGroup.Children.Count > 0,
                                curGroup => curGroup.Children))
                            {
                                SetId(node);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Recurses into child options and, for a GuidedOption, back into its own optional groups
        /// through the group overload, so ids are set through any nesting of groups and options.
        /// </summary>
        private static void SetIds(Option op)
        {
            SetId(op);

            if (op.Children != null)
            {
                foreach (Option child in op.Children)
                {
                    SetIds(child);
                }
            }
            GuidedOption gOp = op as GuidedOption;
            if (gOp != null)
            {
                SetIds(gOp.OptionalGroups);
            }
        }

        /// <summary>
        /// Clones with no matching list, so every attribute is copied with all its optional values.
        /// </summary>
        public static ServiceAdditionalDataInfo CloneServiceAdditionalDataInfo(this ServiceAdditionalDataInfo src, Func<string, string> method)
        {
            return src.CloneServiceAdditionalDataInfoEx(method, null);
        }

        /// <summary>
        /// Distinct property names across all attribute groups; groups without attributes are
        /// skipped, and the result is a new list.
        /// </summary>
        public static IEnumerable<string> GetPropList(this ServiceAdditionalDataInfo src)
        {
            if (src.AttributeGroups == null)
            {
                return null;
            }
            return src.AttributeGroups.Where(cur => cur.Attributes != null)
                .SelectMany(cur => cur.Attributes).Select(cur => cur.PropertyName).Distinct().ToList();
        }

        /// <summary>
        /// Indexes every attribute by Name; ToDictionary throws ArgumentException when two
        /// attributes in any of the groups share a name.
        /// </summary>
        public static Dictionary<string, ExtendedAttribute> GetExtendedAttributes(this ServiceAdditionalDataInfo src)
        {
            if (src.AttributeGroups == null)
            {
                return null;
            }
            return src.AttributeGroups.Where(cur => cur.Attributes != null)
                .SelectMany(cur => cur.Attributes).ToDictionary(cur => cur.Name, cur => cur);
        }
        
        /// <summary>
        /// Builds a new info object. Groups are always recreated with their display names, even
        /// when filtering leaves them empty. Without a matchingList every attribute is copied with
        /// all its optional values; with one, an attribute is kept only when its PropertyName maps
        /// to a non-null list.
        /// </summary>
        public static ServiceAdditionalDataInfo CloneServiceAdditionalDataInfoEx(this ServiceAdditionalDataInfo src, Func<string, string> method, Dictionary<string, IEnumerable<string>> matchingList)
        {
            if (src == null)
            {
                return null;
            }
            ServiceAdditionalDataInfo retVal = new ServiceAdditionalDataInfo();
            retVal.Behavior = src.Behavior;
            if (src.AttributeGroups != null)
            {
                retVal.AttributeGroups = new List<ExtendedAttributeGroup>();
                foreach (ExtendedAttributeGroup cur in src.AttributeGroups)
                {
                    ExtendedAttributeGroup newGroup = new ExtendedAttributeGroup() { DisplayName = cur.DisplayName };
                    retVal.AttributeGroups.Add(newGroup);
                    if (cur.Attributes != null)
                    {
                        newGroup.Attributes = new List<ExtendedAttribute>();
                        foreach (ExtendedAttribute attr in cur.Attributes)
                        {
                            IEnumerable<string> possibleOptions = null;
                            if (matchingList == null || 
                                (matchingList.TryGetValue(attr.PropertyName, out possibleOptions) && possibleOptions != null))
                            {
                                ExtendedAttribute newAttr = new ExtendedAttribute();
                                newGroup.Attributes.Add(newAttr);
                                newAttr.Name = attr.Name;
                                newAttr.DisplayName = attr.DisplayName;
                                newAttr.Behavior = attr.Behavior;
                                // Optional values are cut to the keys in the matching list, but
                                // the default value's key is kept even when the list lacks it, so
                                // the default stays selectable.
                                newAttr.OptinalValues = attr.OptinalValues != null && possibleOptions != null ?
                                    attr.OptinalValues.Where(cur => possibleOptions.Contains(cur.Key) || cur.Key == attr.DefaultValue).ToList() :
                                    attr.OptinalValues;
                                newAttr.DefaultValue = attr.DefaultValue;
                                // The current value comes from method by attribute Name; when
                                // there is no method, or it gives null or empty, the default value
                                // is used instead.
                                if (method != null)
                                {
                                    newAttr.Value = method(newAttr.Name);
                                }
                                if (string.IsNullOrEmpty(newAttr.Value))
                                {
                                    newAttr.Value = attr.DefaultValue;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// The envelope counts as a stand-alone service when its tree root's OriginalItem has
        /// isStandAloneService equal to "1".
        /// </summary>
        public static bool IsStandAloneService(this ConfigurationEnvelop envelop)
        {
            return envelop != null && envelop.ConsolidatedTree != null && envelop.ConsolidatedTree.OriginalItem != null &&
                envelop.ConsolidatedTree.OriginalItem.GetValue("isStandAloneService") == "1";
        }
        public static bool IsStandAloneService(this ConfigurationItem ti)
        {
            return ti != null && ti.OriginalItem != null &&
                ti.OriginalItem.GetValue("isStandAloneService") == "1";
        }

        /// <summary>
        /// Uses only the first additional node of the state; later nodes are not looked at.
        /// </summary>
        public static bool IsStandAloneService(this ConfigurationEnvelopState state)
        {
            if (state == null || state.AdditionalNodes == null)
            {
                return false;
            }
            ConsolidatedTreeItem node = state.AdditionalNodes.FirstOrDefault();
            if (node == null)
            {
                return false;
            }
            return node.IsStandAloneService();
        }
    }
}
