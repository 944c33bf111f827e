/*
 * Maps an existing configuration whose first major line carries a reference SKU ending in "-RF"
 * onto that RF product through CORE translation calls, then looks for replacements for the parts
 * the RF configuration does not keep. Optimize reads the RF SKU and price list from the selection
 * response, translates the RF SKU alone, rebuilds the original selection as a tree under it,
 * translates that tree and regenerates the selection CORE accepted. Compare diffs the submitted
 * tree against the accepted one, and ProceedRemain tries several lookups for each left-over item.
 * Results build up in shared collections: a content list of responses, a config-path-to-response
 * map, attention messages and unmatched locations. Optimize returns these together. HandleSpare
 * runs the same spare-then-RF lookup for a single SKU.
 */
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.CiscoCORE.Translator.Implementation.Extension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Constants = Solbetia.CiscoCORE.Translator.Implementation.Constants;

namespace Solbetia.CiscoCORE.Translator.Implementation
{
    /// <summary>
    /// Holds no state; every collection is created in Optimize and passed down to the helpers,
    /// which fill it in place.
    /// </summary>
    public class RFOptimizer
    {
        /// <summary>
        /// Called before each lookup step; setting bCanceled to true makes the running method stop
        /// early: Optimize and HandleSpare return null, and ProceedRemain leaves its loop.
        /// </summary>
        public delegate void ProgressMethod(string msg, ref bool bCanceled);

        /// <summary>
        /// Returns null when there is no major line, no "-RF" reference SKU, no integer price list
        /// ID, an empty translation, a failed selection generation, missing debug output or a
        /// cancellation. plID is set as soon as the price list parses, even if a later step returns
        /// null.
        /// </summary>
        public CORETranslatorResponseCompound Optimize(ICommunicator communicator, XDocument inputSelectionRequest, XDocument inputSelectionResponse, Func<string, IEnumerable<string>> skuSelector, ProgressMethod progressMethod, ref bool bCanceled, ref int plID)
        {
            bCanceled = false;
            // Later steps read DebugOptionTree and DebugSelections from this translator's
            // responses and give up when either is null.
            var translator = new CORETranslator(communicator)
            {
                IsCOREDebug = true
            };

            // Only the first major line of the response is considered.
            var rfLine = inputSelectionResponse.Descendants(Constants.CoreTags.MAJORLINE).FirstOrDefault();

            if (rfLine == null) return null;

            progressMethod?.Invoke("Collecting basic parameters...", ref bCanceled);

            if (bCanceled) return null;

            var rfSKU = GetRFSKU(rfLine);

            if (string.IsNullOrEmpty(rfSKU)) return null;

            var priceListId = GetPLID(inputSelectionResponse);

            if (!priceListId.HasValue) return null;

            plID = priceListId.Value;

            progressMethod?.Invoke("Getting initial configuration for " + rfSKU + "...", ref bCanceled);

            if (bCanceled) return null;

            var request = new CORETranslatorRequest
            {
                Root = new ConfigTreeItem
                {
                    ProductName = rfSKU,
                    Quantity = 1
                },
                PriceListId = priceListId.Value
            };

            // Translating the bare RF SKU gives the part number and stored config path that anchor
            // the rebuilt tree below.
            var item = translator.Translate(request).Items?.FirstOrDefault();

            if (item == null) return null;

            var generator = new COREHierarchicalGenerator(communicator);

            var response = new CORETranslatorResponse();

            // The generator rebuilds the original selection from the raw request and response XML;
            // the same response object is passed to both Generate calls.
            var selection = generator.Generate(inputSelectionRequest.ToString(), inputSelectionResponse.ToString(), response);

            if (selection == null) return null;

            progressMethod?.Invoke("Getting initial configuration for " + rfSKU + "...", ref bCanceled);

            if (bCanceled) return null;

            // The rebuilt tree keeps its children but is renamed to the RF part and linked to the
            // RF item's config path, so its translation fits the old options under the RF product.
            var updatedTree = selection.ToConfigTreeItem();
            updatedTree.ProductName = item.PartNumber;
            updatedTree.IPToCPInfo = new IPToCPInfo
            {
                StoredConfigPath = item.ConfigPath
            };

            request = new CORETranslatorRequest
            {
                Root = updatedTree,
                PriceListId = priceListId.Value
            };

            var updatedResp = translator.Translate(request);

            if (updatedResp?.DebugOptionTree == null || updatedResp?.DebugSelections == null)
                return null;

            // Regenerating from the debug output gives the tree CORE actually accepted, which
            // Compare checks against the submitted one.
            var updatedSelection = generator.Generate(updatedResp?.DebugSelections, updatedResp?.DebugOptionTree, response);

            if (updatedSelection == null) return null;

            var contentList = new LinkedList<CORETranslatorResponse>();

            var unmatchedItems = new LinkedList<CCWLocationKey>();

            // The RF response is always the first entry of the content list.
            contentList.AddLast(updatedResp);

            var updatedTree2 = updatedSelection.ToConfigTreeItem();

            // simpleDic1 collects submitted items CORE did not keep, each with the product of its
            // ancestors' quantities; simpleDic2 collects accepted items that were not submitted.
            var simpleDic1 = new Dictionary<ConfigTreeItem, int>();
            var simpleDic2 = new Dictionary<ConfigTreeItem, int>();
            var qtyDiff = new Dictionary<ConfigTreeItem, int>();
            var missedSubscriptions = new List<ConfigTreeItem>();

            // The root's own quantity seeds the multiplier, so nested quantities scale by every
            // ancestor.
            Compare(updatedTree, updatedTree2, simpleDic1, simpleDic2, qtyDiff, missedSubscriptions, updatedTree.Quantity);

            var pathToRespMap = new Dictionary<string, CORETranslatorResponse>();

            // The RF response is keyed by the major line's path, so AddToReturnList will not
            // replace it for that path.
            pathToRespMap.Add(rfLine.GetPath(), updatedResp);

            var pathToAttention = new Dictionary<string, string>();

            ProceedRemain(inputSelectionResponse, skuSelector, progressMethod, ref bCanceled, translator, priceListId, updatedTree, contentList, unmatchedItems, simpleDic1, pathToRespMap, pathToAttention);

            if (bCanceled) return null;

            // Items whose part matched but whose subscription service level or total duration did
            // not are reported as unmatched services carrying the submitted subscription.
            foreach (var cti in missedSubscriptions)
            {
                unmatchedItems.AddLast(new ServiceItemNode
                {
                    ConfigPath = cti.IPToCPInfo?.StoredConfigPath,
                    ServiceList = new LinkedList<ServiceItem>(new[] { cti.SubscriptionItem })
                });
            }
            return new CORETranslatorResponseCompound
            {
                ContentList = contentList,
                UnmatchedItems = unmatchedItems,
                PathToResponseMap = pathToRespMap,
                PathToAttentionMsg = pathToAttention
            };
        }

        /// <summary>
        /// Translates one SKU at the given quantity. When that response's debug option tree names
        /// an "-RF" reference SKU whose own translation has items, it returns both responses.
        /// Otherwise it returns the first response in both tuple members. Returns null on
        /// cancellation or when the first translation has no items.
        /// </summary>
        public static Tuple<CORETranslatorResponse, CORETranslatorResponse> HandleSpare(ProgressMethod progressMethod, ICommunicator communicator, string spareSKU, int qty, int pl, ref bool bCanceled)
        {
            bCanceled = false;
            var translator = new CORETranslator(communicator)
            {
                IsCOREDebug = true
            };
            progressMethod?.Invoke("Looking for " + spareSKU + " replacement...", ref bCanceled);
            if (bCanceled) return null;
            var request = new CORETranslatorRequest
            {
                Root = new ConfigTreeItem
                {
                    ProductName = spareSKU,
                    Quantity = qty
                },
                PriceListId = pl
            };
            var updatedChild = translator.Translate(request);

            if (updatedChild?.Items != null && updatedChild.Items.Any())
            {
                var rfSKU = GetRFSKUFromDocument(updatedChild.DebugOptionTree);
                if (!string.IsNullOrEmpty(rfSKU))
                {
                    var request2 = new CORETranslatorRequest
                    {
                        Root = new ConfigTreeItem
                        {
                            ProductName = rfSKU,
                            Quantity = qty
                        },
                        PriceListId = pl
                    };
                    var response = translator.Translate(request2);
                    if (response?.Items != null && response.Items.Any())
                    {
                        return new Tuple<CORETranslatorResponse, CORETranslatorResponse>(updatedChild, response);
                    }
                }
                return new Tuple<CORETranslatorResponse, CORETranslatorResponse>(updatedChild, updatedChild);
            }
            return null;
        }

        /// <summary>
        /// For each item CORE dropped, tries in order the SKU with "=" appended, the primary SKU
        /// found through the description, and the first SKU from skuSelector used as a parent of
        /// the original item. A success records a response and skips the later tries. Items that no
        /// step resolves go to unmatchedItems by config path. pl must have a value.
        /// </summary>
        private void ProceedRemain(XDocument inputSelectionResponse, Func<string, IEnumerable<string>> skuSelector, ProgressMethod progressMethod, ref bool bCanceled, ICORETranslator cORETranslator, int? pl, ConfigTreeItem updatedTree, LinkedList<CORETranslatorResponse> contentList, LinkedList<CCWLocationKey> unmatchedItems, Dictionary<ConfigTreeItem, int> remained, Dictionary<string, CORETranslatorResponse> pathToRespMap, Dictionary<string, string> pathToAttention)
        {
            foreach (var cti2 in remained)
            {
                var cti = cti2.Key;
                var configPath = cti.IPToCPInfo?.StoredConfigPath;
                var orgName = cti.ProductName;

                progressMethod?.Invoke("Looking for " + orgName + " replacement...", ref bCanceled);

                if (bCanceled) return;
                var orgQty = cti.Quantity;
                // The item is changed in place: quantity 3 under multiplier 2 becomes 6, and the
                // name gets "=" appended for the spare form of the part.
                cti.Quantity *= cti2.Value;
                cti.ProductName = cti.ProductName + "=";

                if (!HandleComponent(cORETranslator, pl, contentList, pathToRespMap, cti, configPath, orgName, null, null))
                {
                    //Secondary lookup
                    var item = inputSelectionResponse.Descendants(Constants.CoreTags.ITEM).FirstOrDefault(cur=>cur.GetPath()== configPath);
                    if (item != null)
                    {
                        var description = item.GetNamedValue(Constants.CoreTags.DESCRIPTION);
                        if (description != null)
                        {
                            // For example a description "Power Supply Secondary Unit" becomes
                            // "Power Supply Unit", and the first item carrying that description
                            // supplies the primary SKU.
                            var primaryDescription = description.Replace(" Secondary ", " ").Replace(" secondary ", " ");
                            if (!string.IsNullOrEmpty(primaryDescription))
                            {
                                var primarySKU = inputSelectionResponse.Descendants(Constants.CoreTags.ITEM).FirstOrDefault(cur => cur.GetNamedValue(Constants.CoreTags.DESCRIPTION) == primaryDescription)?.GetName();
                                if (!string.IsNullOrEmpty(primarySKU))
                                {
                                    cti.ProductName = primarySKU + "=";
                                    // Passing primarySKU and pathToAttention makes HandleComponent
                                    // record a message explaining the substitution.
                                    if (HandleComponent(cORETranslator, pl, contentList, pathToRespMap, cti, configPath, orgName, primarySKU, pathToAttention))
                                        continue;
                                }
                            }

                        }
                    }

                    //web lookup
                    if (skuSelector!=null)
                    {
                        var first = skuSelector.Invoke(orgName)?.FirstOrDefault();
                        if (!string.IsNullOrEmpty(first))
                        {
                            // The parent takes the multiplier as its quantity while the child gets
                            // back its original name and quantity, so the total count is still
                            // multiplier times quantity.
                            var request = new CORETranslatorRequest
                            {
                                Root = new ConfigTreeItem
                                {
                                    ProductName = first,
                                    Quantity = cti2.Value
                                },
                                PriceListId = pl.Value
                            };
                            cti.ProductName = orgName;
                            cti.Quantity = orgQty;
                            request.Root.Children = new ConfigTreeItemLinkedList();
                            request.Root.Children.Add(cti);
                            var updatedChild = cORETranslator.Translate(request);

                            if (updatedChild?.Items != null && updatedChild.Items.Any())
                            {
                                var attentionMsg = "'" + orgName + "' cannot be ordered as a major line in CCW.\r\nIt needs to be placed under '" + first + "'.";

                                AddToReturnList(pathToRespMap, configPath, updatedChild, contentList, attentionMsg, pathToAttention);
                                continue;
                            }
                        }
                    }
                    // Reached only when every lookup failed; the path is null if the item had no
                    // stored config path.
                    unmatchedItems.AddLast(new CCWLocationKey
                    {
                        ConfigPath = configPath
                    });
                }
            }
        }

        /// <summary>
        /// Returns true whenever the first translation of cti yields items, and then records one
        /// response. It records the RF SKU's response when the first response's debug tree names an
        /// "-RF" reference SKU whose translation covers every requested part quantity, and records
        /// the first response otherwise. Once an RF SKU is found, cti.ProductName stays set to it.
        /// pl must have a value.
        /// </summary>
        private bool HandleComponent(ICORETranslator cORETranslator, int? pl, LinkedList<CORETranslatorResponse> contentList, Dictionary<string, CORETranslatorResponse> pathToRespMap, ConfigTreeItem cti, string configPath, string orgName, string primaryName, Dictionary<string, string> pathToAttention)
        {
            var bDone = false;
            var request = new CORETranslatorRequest
            {
                Root = cti,
                PriceListId = pl.Value
            };
            var updatedChild = cORETranslator.Translate(request);

            // An attention message is built only for the primary-SKU retry, where both primaryName
            // and pathToAttention are passed.
            var msg = primaryName != null && pathToAttention != null ? "SKU '" + orgName + "' is secondary.\r\nA replacement was found for the related primary SKU '" + primaryName + "'." : null;
            if (updatedChild?.Items != null && updatedChild.Items.Any())
            {
                //Try handling RF SKU
                var rfSKU = GetRFSKUFromDocument(updatedChild.DebugOptionTree);
                if (!string.IsNullOrEmpty(rfSKU))
                {
                    cti.ProductName = rfSKU;
                    //Handle RF SKU...
                    var request2 = new CORETranslatorRequest
                    {
                        Root = cti,
                        PriceListId = pl.Value
                    };
                    var updatedChild2 = cORETranslator.Translate(request2);
                    if (updatedChild2?.Items != null && updatedChild2.Items.Any())
                    {
                        // Is there coverge?
                        var map = GetMissingCoverege(cti, updatedChild2.Items);

                        if (!HaveMissingCoverge(map))
                        {
                            AddToReturnList(pathToRespMap, configPath, updatedChild2, contentList, msg, pathToAttention);
                            bDone = true;
                            return bDone;
                        }
                    }
                }
                AddToReturnList(pathToRespMap, configPath, updatedChild, contentList, msg, pathToAttention);
                bDone = true;
                return bDone;

            }
            return bDone;
        }

        /// <summary>
        /// The first response recorded for a config path takes the map entry and its attention
        /// message. Later responses for the same path, or for an empty path, are still appended to
        /// the content list. Attention keys are only added together with a new map key, so they
        /// cannot collide.
        /// </summary>
        private static void AddToReturnList(Dictionary<string, CORETranslatorResponse> pathToRespMap, string configPath, CORETranslatorResponse alterupdatedChild, LinkedList<CORETranslatorResponse> contentList, string attentionMessage, Dictionary<string, string> pathToAttention)
        {
            if (!string.IsNullOrEmpty(configPath) && !pathToRespMap.ContainsKey(configPath))
            {
                pathToRespMap.Add(configPath, alterupdatedChild);
                if (pathToAttention != null && !string.IsNullOrEmpty(attentionMessage))
                    pathToAttention.Add(configPath, attentionMessage);
            }
            contentList.AddLast(alterupdatedChild);
        }

        /// <summary>
        /// Recursively matches src's children against dest's children by name, inclusion flag and
        /// quantity. A candidate whose subtree leaves nothing extra or remaining is a full match
        /// and is consumed. If only partial candidates exist, the last one tried is consumed and
        /// its sub-results are merged. If none exists, the src child's non-included items go to
        /// remained. Unconsumed dest children go to extra. qty is the product of all src ancestor
        /// quantities.
        /// </summary>
        private static void Compare(ConfigTreeItem src, ConfigTreeItem dest, Dictionary<ConfigTreeItem, int> remained, Dictionary<ConfigTreeItem, int> extra, Dictionary<ConfigTreeItem, int> qtyDiff, List<ConfigTreeItem> missedSubscriptions, int qty)
        {
            var notMatchedDestItems = dest.Children != null ? new LinkedList<ConfigTreeItem>(dest.Children) : new LinkedList<ConfigTreeItem>();

            // With no src children every dest child is extra at the current multiplier.
            if (src.Children == null)
            {
                foreach (var di in notMatchedDestItems)
                {
                    extra[di] = qty;
                }
                return;
            }

            foreach (var cti in src.Children)
            {
                // ToList takes a snapshot because notMatchedDestItems is changed inside the loop
                // below.
                var toProceed = notMatchedDestItems.Where(cur => cur.ProductName == cti.ProductName && cur.IsIncluded == cti.IsIncluded && cur.Quantity == cti.Quantity).ToList();
                var sub_extra = new Dictionary<ConfigTreeItem, int>();
                var sub_remain = new Dictionary<ConfigTreeItem, int>();
                var sub_qtyDiff = new Dictionary<ConfigTreeItem, int>();
                ConfigTreeItem removeThis = null;
                var qtyIssue = false;
                foreach (var dest2 in toProceed)
                {
                    var upQty = cti.Quantity * qty;
                    removeThis = dest2;
                    // Sub-results are cleared for each candidate, so after the loop they hold only
                    // the last candidate's comparison, which is what gets merged when no candidate
                    // fully matched.
                    sub_extra.Clear();
                    sub_remain.Clear();
                    sub_qtyDiff.Clear();

                    Compare(cti, dest2, sub_remain, sub_extra, sub_qtyDiff, missedSubscriptions, upQty);

                    if (!sub_extra.Any() && !sub_remain.Any() && !qtyDiff.Any())
                    {
                        // qtyIssue marks a full match here; with removeThis null it tells the code
                        // below to skip both merging and CollectNotIncluded.
                        qtyIssue = true;
                        removeThis = null;
                        notMatchedDestItems.Remove(dest2);
                        // The subscription counts as matching when cti has none, or when dest2 has
                        // one with the same ServiceLevelCode and TotalDurationMonth.
                        if (cti.SubscriptionItem==null || (dest2.SubscriptionItem!=null && dest2.SubscriptionItem.ServiceLevelCode== cti.SubscriptionItem.ServiceLevelCode && dest2.SubscriptionItem.TotalDurationMonth() == cti.SubscriptionItem.TotalDurationMonth()))
                        {
                            break;
                        }
                        //dest2 matches cti, but the sub item doesn't so we need to re-do it...
                        missedSubscriptions.Add(cti);
                        break;
                    }
                }

                if (removeThis == null)
                {
                    if (!qtyIssue)
                    {
                        var rem = new Dictionary<ConfigTreeItem, int>();

                        // Example: an unmatched included child A of quantity 2 with a non-included
                        // child B, at multiplier 1, adds B with multiplier 2; an unmatched
                        // non-included child is added itself with multiplier 1.
                        CollectNotIncluded(cti, rem, qty);

                        foreach (var kvp in rem)
                            remained.Add(kvp.Key, kvp.Value);
                    }
                    continue;
                }

                notMatchedDestItems.Remove(removeThis);

                foreach (var e in sub_extra)
                    extra.Add(e.Key, e.Value);
                foreach (var r in sub_remain)
                    remained.Add(r.Key, r.Value);
            }
            // Dest children that were never matched become extras at the current multiplier unless
            // a deeper pass already recorded them.
            foreach (var notMatched in notMatchedDestItems)
            {
                if (!extra.ContainsKey(notMatched))
                    extra[notMatched] = qty;
            }
        }

        /// <summary>
        /// Stops at the first non-included node on each branch, so nothing below a non-included
        /// item is collected; included nodes only pass their scaled quantity down.
        /// </summary>
        private static void CollectNotIncluded(ConfigTreeItem cti, Dictionary<ConfigTreeItem, int> list, int qty)
        {
            if (!cti.IsIncluded)
            {
                list.Add(cti, qty);
                return;
            }
            var chldQty = cti.Quantity * qty;
            if (cti.Children != null)
            {
                foreach (var child in cti.Children)
                {
                    CollectNotIncluded(child, list, chldQty);
                }
            }
        }

        /// <summary>
        /// Any parse failure, including a null string, is caught and yields null, so callers can
        /// pass debug output that may be absent.
        /// </summary>
        public static string GetRFSKUFromDocument(string docStr)
        {
            try
            {
                var doc = XDocument.Parse(docStr);
                var element = doc?.Descendants(Constants.CoreTags.MAJORLINE).FirstOrDefault();
                if (element == null) return null;

                return GetRFSKU(element);
            }
            catch (Exception)
            {
            }

            return null;

        }

        /// <summary>
        /// Reads the name under set, attributes and referencesku, where only the three inner
        /// elements use the namespace; returns null for a null element or a value not ending in
        /// "-RF".
        /// </summary>
        private static string GetRFSKU(XElement element)
        {
            var nameSpace = (XNamespace)"urn:q3fy14";
            var rfSKU = element?.Element("set")?.Element(nameSpace + "attributes")?.Element(nameSpace + "referencesku")?.Element(nameSpace + "name")?.Value;

            if (rfSKU == null || !rfSKU.EndsWith("-RF")) return null;

            return rfSKU;
        }

        /// <summary>
        /// Returns null when there is no header, no price ID element, an empty value or a value
        /// that does not parse as an int; "42" gives 42 and "abc" gives null.
        /// </summary>
        public static int? GetPLID(XDocument doc)
        {
            int? retVal = null;
            var vl = doc.Descendants(Constants.CoreTags.HEADER)?.FirstOrDefault()?.Element(Constants.CoreTags.PRICE_ID)?.Value;

            if (!string.IsNullOrEmpty(vl))
            {
                var priceListID = 0;
                if (int.TryParse(vl, out priceListID))
                {
                    retVal = priceListID;
                }
            }
            return retVal;
        }
        /// <summary>
        /// True when any part still has a positive shortfall.
        /// </summary>
        private bool HaveMissingCoverge(Dictionary<string, decimal> map)
        {
            return map.Any(cur => cur.Value > 0);
        }
        /// <summary>
        /// Example: cti X of quantity 2 with child Y of quantity 3 requests X:2 and Y:6. If the
        /// returned items total Y:4 and contain no X, the map holds X:2 and Y:2, so coverage is
        /// missing. Returned parts absent from the tree are ignored.
        /// </summary>
        private Dictionary<string, decimal> GetMissingCoverege(ConfigTreeItem cti, IEnumerable<ConfigCoreItem> cis)
        {
            var retVal = new Dictionary<string, decimal>();
            CollectCoverdge(retVal, cti, 1);
            var map = cis.GroupBy(cur => cur.PartNumber).ToDictionary(cur => cur.Key, cur => cur.Any()? cur.Sum(cur1 => cur1.Qty):0);
            foreach (var itm in retVal.ToList())
            {
                var check = 0m;
                if (map.TryGetValue(itm.Key, out check))
                {
                    retVal[itm.Key] = itm.Value - check;
                }
            }
            return retVal;
        }
        private void CollectCoverdge(Dictionary<string, decimal> map, ConfigTreeItem cti, int qty)
        {
            // qty is the product of all ancestor quantities, so qtyItem is this node's total count
            // and is passed down as the children's multiplier.
            var qtyItem = qty * cti.Quantity;
            var curVal = 0m;
            // Quantities are accumulated per part number.
            map.TryGetValue(cti.ProductName, out curVal);
            map[cti.ProductName] = curVal + qtyItem;
            if (cti.Children != null)
            {
                foreach (var child in cti.Children)
                {
                    CollectCoverdge(map, child, qtyItem);
                }
            }
        }
    }
}
