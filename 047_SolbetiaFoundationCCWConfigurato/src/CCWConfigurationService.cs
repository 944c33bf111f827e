/*
 * Keeps the configurator's whole state as XML strings in the envelope's token and rebuilds
 * everything else from them. For a read, the service builds a parser from the token's request,
 * response, intermediate response and fixed-items entries. For a change, it builds an action
 * parser and edits the resolved XML node; RefreshToken then writes the new XML back and
 * LoadConsolidatedTree regenerates the tree, the totals, the validity and fixed-item flags, and
 * the active tree item, optional group and options. Service, unresolved and private-content nodes
 * have no place in the regenerated tree, so they are carried over from the old tree and rescaled
 * by parent quantity. State snapshots and Cleanup strip the XML and credentials, and
 * RestoreEnvelop replays the saved request to rebuild a working envelope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Threading.Tasks;
using Solbetia.Foundation.CCWConfigurator.Generators;
using Solbetia.Foundation.CCWConfigurator.CCWXML;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Foundation.CCWConfigurator.Extensions;
using Solbetia.Foundation.CCWConfigurator.Helper;

namespace Solbetia.Foundation.CCWConfigurator
{
    /// <summary>
    /// Keeps only its collaborators as fields. All configuration state travels in the
    /// ConfigurationEnvelop and its token, which every public operation takes and returns.
    /// </summary>
    public class CCWConfigurationService : IConfigurationService
    {
        /// <summary>
        /// OnCheckSupported, GetResponse and GenerateInitialBundle are called on this, and it is
        /// handed to every parser. OverideCommunicator replaces it and forwards the new value to
        /// the two providers.
        /// </summary>
        private IBeldeTia           communicator        ;
        /// <summary>
        /// Backs Validate, the candidate lookups and TranslateToCiscoOne. When it is null, those
        /// return the envelope unchanged, a null result, or never call back.
        /// </summary>
        private IValidationProvider        validationProvider  ;
        /// <summary>
        /// Builds envelopes and tokens for GenerateEnvelopEx, XMLToEnvelop and the bundle branch of
        /// ResetConfiguration. When it is null, the first two return null and the reset uses the
        /// parser's own reset.
        /// </summary>
        private IGenerateEnvelopProvider   generateEnvelopProvider;
        private ILogger                    logger              ;
        /// <summary>
        /// Supplies tree items, optional groups, options and quantity or date handling for
        /// identifiers that IsExternalID recognises. When it is null, external option updates fall
        /// through to the XML path and no provider groups are added.
        /// </summary>
        private IExternalItemsProvider     externalItemsProvider;

        /// <summary>
        /// Spared cisco vendor ID
        /// </summary>
        static public int CiscoVendorID { get { return 88; } }


        /// <summary>
        /// Create instance of CCWConfigurationService object
        /// </summary>
        /// <param name="iconfigurator"></param>
        /// <param name="iprovider"></param>
        /// <param name="igenerateEnvelopProvider"></param>
        public CCWConfigurationService(IBeldeTia iconfigurator
                                    ,IValidationProvider iprovider
                                    ,IGenerateEnvelopProvider igenerateEnvelopProvider
                                    ,IExternalItemsProvider iexternalItemsProvider
                                    ,ILogger ilogger)
        {
            // Only stores the references; no collaborator is called here, so none has to be ready
            // before the first operation.
            communicator        = iconfigurator;
            validationProvider  = iprovider;
            generateEnvelopProvider = igenerateEnvelopProvider;
            logger          = ilogger;
            externalItemsProvider = iexternalItemsProvider;
        }
        /// <summary>
        ///     Increase quantity for option . Increase quantity if item exist or creates if not exist
        /// </summary>
        /// <param name="envelop"></param>
        /// <param name="option"></param>
        /// <param name="quantity"></param>
        /// <returns></returns>
        public ConfigurationEnvelop Attach(ConfigurationEnvelop envelop, Option option, int quantity)
        {
            // Adds to the option's current Qty and sets the sum: Qty 2 attached with 3 sends 5 to
            // SetQuantity. The option is dereferenced here, so it must be non-null.
            return SetQuantity(envelop, option, option.Qty + quantity);
        }


        /// <summary>
        ///  Decrease quantity for option. if item not exist - the method do nothing.
        /// </summary>
        /// <param name="envelop"></param>
        /// <param name="option"></param>
        /// <param name="quantity"></param>
        /// <returns></returns>
        public ConfigurationEnvelop Detach(ConfigurationEnvelop envelop, Option option, int quantity)
        {
            // Subtracts from the current Qty with no clamping here: Qty 2 detached by 3 sends -1
            // to SetQuantity.
            return SetQuantity(envelop, option, option.Qty - quantity);
        }

        /// <summary>
        ///  Change active tree item - gets new active consolidated tree tem
        /// </summary>
        /// <param name="envelop"></param>
        /// <param name="treeItem"></param>
        /// <returns></returns>
        public ConfigurationEnvelop ChangeActiveConsolidatedTreeItem(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem)
        {
            // A read parser is enough because changing the selection edits no XML. Without request
            // and response in the token, the envelope comes back unchanged.
            var parser = this.GetParser(envelop.Token);
            if (parser != null)
            {
                SetActiveConsolidatedTreeItem(parser, envelop, treeItem);
            }
            return envelop;
        }

        /// <summary>
        /// Select active optional group
        /// </summary>
        /// <param name="envelop"></param>
        /// <param name="optionalGroup"></param>
        /// <returns></returns>
        public ConfigurationEnvelop ChangeActiveOptionalGroup(ConfigurationEnvelop envelop, OptionalGroup optionalGroup)
        {
            // Same guard as for tree items: with no parser, the current group and options stay as
            // they were.
            var parser = this.GetParser(envelop.Token);
            if (parser != null)
            {
                SetActiveOptionalGroup(parser, envelop, optionalGroup);
            }
            return envelop;
        }

        /// <summary>
        /// First call - intial envelop.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public ConfigurationEnvelop GetIntialEnvelop(ConfigurationToken token)
        {
            // Default is not finalizing, so when the check is supported an intermediate response
            // is computed first.
            return GetIntialEnvelopEx(token, false);
        }


        public ConfigurationEnvelop GetIntialEnvelopEx(ConfigurationToken token, bool bFinalize)
        {
            // No BasicRequest, so no filter, price list, country or credentials are copied into
            // the envelope.
            return GetIntialEnvelopEx1(token, bFinalize, null);
        }

        public ConfigurationEnvelop GetIntialEnvelopEx1(ConfigurationToken token, bool bFinalize, BasicRequest request)
        {
            // No explicit credentials, so only credentials held in the request's filter can reach
            // the token.
            return GetIntialEnvelopEx2(token, bFinalize, request, null, null);
        }

        public ConfigurationEnvelop GetIntialEnvelopEx2(ConfigurationToken token, bool bFinalize, BasicRequest request, string userName, string password)
        {
            // The intermediate response is built from the token's request before the parser is
            // made, because GetParser reads it back from the token. When finalizing, whatever
            // intermediate value the token already holds is used unchanged.
            if (communicator.OnCheckSupported() && !bFinalize)
            {
                UpdateIntermidResponse(token, token.GetValue("request"));
            }
            // Returns null rather than an empty envelope when the token lacks request or response.
            var parser = this.GetParser(token);
            if (parser == null)
            {
                return null;
            }
            ConfigurationEnvelop ret = new ConfigurationEnvelop();
            ret.Token = token;
            // Runs before LoadConsolidatedTree, so the envelope's filter and token entries are
            // already set when the tree and active item are built.
            UpdateEnvelopFormBasicRequest(request, ret, userName, password);
            // bKeepExternalItems is false: a new envelope has no earlier tree whose service or
            // unresolved nodes could be carried over.
            LoadConsolidatedTree(parser, ret, false, null);
            return ret;
        }

        /// <summary>
        /// Copies the request's filter and token fields, then the credentials. Credentials in the
        /// filter take precedence; the separate userName and password are used only when both are
        /// non-empty and the filter has none. With a null request nothing at all is copied, not
        /// even explicit credentials.
        /// </summary>
        private static void UpdateEnvelopFormBasicRequest(BasicRequest request, ConfigurationEnvelop ret, 
                                                          string userName, string password)
        {
            if (request != null)
            {
                ret.ConfigurationFilter = request.ConfigurationFilter;
                CCWConfigurationService.UpdateTokenFromRequest<BasicRequest>(request, ret);
                if ((request.ConfigurationFilter != null)&&(request.ConfigurationFilter.CiscoCridentals != null))
                {
                    CCWConfigurationService.UpdateCridentials(request.ConfigurationFilter.CiscoCridentals.UserName, request.ConfigurationFilter.CiscoCridentals.Password, ret);
                }
                else  if ((!string.IsNullOrEmpty(userName))&&(!string.IsNullOrEmpty(password)))
                {
                    CCWConfigurationService.UpdateCridentials(userName, password, ret);
                }
            }
        }

        /// <summary>
        /// Builds an envelope that carries only an error: an empty token, zero totals and a root
        /// flagged IsUnresovedRoot. This is the same shape LoadConsolidatedTree produces when the
        /// response has no physical root.
        /// </summary>
        public ConfigurationEnvelop GetEnvelopeFromError(string err, string errCode, bool isConnectivityError)
        {
            ConfigurationEnvelop envelop = new ConfigurationEnvelop()
            {
                Token = new ConfigurationToken(),
                TotalLeadTime = 0,
                TotalPrice = (decimal)0.0,
            };

            envelop.ConsolidatedTree = new ConsolidatedTreeItem()
            {
                OriginalItem = new ItemIdentifier(),
            };
            envelop.ConsolidatedTree.OriginalItem.SetValue("IsUnresovedRoot", "1");
            

            // The error type follows SetDisclaimer's rule: an empty code with isConnectivityError
            // false yields an Info message, anything else a RegularError.
            SetDisclaimer(envelop, errCode, err, isConnectivityError);
            return envelop;
        }

        /// <summary>
        /// Stores the generated intermediate XML under intemidResponse. A null result is stored as
        /// an empty string, so the key exists after every call and GetParser then passes an empty
        /// value on.
        /// </summary>
        private void UpdateIntermidResponse(ConfigurationToken token, string request)
        {
            var response = CCWXMLParser.GenerateIntermidiateXML(communicator, request);
            if (response != null)
            {
                token.SetValue("intemidResponse", response);
            }
            else
            {
                token.SetValue("intemidResponse", string.Empty);
            }
        }
        /// <summary>
        /// Read-side parser, built only when both request and response are non-empty. Otherwise it
        /// is null, which each caller here treats as leaving the envelope unchanged or returning
        /// null.
        /// </summary>
        private CCWXMLParser GetParser(ConfigurationToken token)
        {
            CCWXMLParser parser = null;
            if (token != null)
            {
                string request = token.GetValue("request");
                string response = token.GetValue("response");
                string aditional = token.GetValue("intemidResponse");
                string fixedItemsInfo = token.GetValue("fixedItemsInfo");
                if(!string.IsNullOrEmpty(request) && !string.IsNullOrEmpty(response))
                {
                    parser = new CCWXMLParser(communicator, request, response, aditional, fixedItemsInfo);
                }
                if(parser != null)
                {
                    // Violation messages saved by RefreshToken are parsed back into XML for
                    // message generation. Text that is not well-formed XML leaves
                    // ViolatedErrorsXML unset instead of failing the call.
                    string allErrors = token.GetValue("violationMessages");
                    if (!string.IsNullOrEmpty(allErrors))
                    {
                        try
                        {
                            parser.ViolatedErrorsXML = XDocument.Parse(allErrors);
                        }
                        catch (Exception )
                        {

                        }
                    }
                }
            }
            return parser;
        }
        /// <summary>
        /// Action-side parser for edits, also given the .locCountryCode token value. It blanks
        /// extraMessagesXML first, so a value left by an earlier call is gone before
        /// SetActiveConsolidatedTreeItem reads it.
        /// </summary>
        private CCWXMLActionParser GetActionParser(ConfigurationToken token)
        {
            CCWXMLActionParser parser = null;
            if (token != null)
            {
                token.SetValue("extraMessagesXML", "", true);
                string request = token.GetValue("request");
                string response = token.GetValue("response");
                string aditional = token.GetValue("intemidResponse");
                string fixedItemsInfo = token.GetValue("fixedItemsInfo");
                if (!string.IsNullOrEmpty(request) && !string.IsNullOrEmpty(response))
                {
                    parser = new CCWXMLActionParser(communicator, request, response, aditional, fixedItemsInfo, token.GetValue(".locCountryCode"));
                }

            }
            return parser;
        }

        /// <summary>
        /// Update quantities for cloned subscription tree item.
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="factorToMultiply"></param>
        /// <param name="factorToDelete"></param>
        private void UpdateUserQtyAndExtendedPrice(ConsolidatedTreeItem treeNode, int factorToMultiply, int factorToDelete)
        {
            // Rescales a moved subtree by the ratio factorToMultiply / factorToDelete. Equal
            // factors mean a ratio of 1, so nothing changes.
            if (factorToMultiply == factorToDelete)
            {
                return;
            }
            // A zero or negative old total gives no usable ratio, so the subtree keeps its values.
            if (factorToDelete <= 0)
            {
                return;
            }
            // Example with 3/2: UserQty 4 becomes 12/2 = 6 and ExtendedPrice 100 becomes 150.
            // UserQty uses integer division, so 3 becomes 9/2 = 4, while the decimal price stays
            // exact.
            treeNode.UserQty = (treeNode.UserQty * factorToMultiply) / factorToDelete;
            treeNode.ExtendedPrice = (treeNode.ExtendedPrice * (decimal)factorToMultiply) / (decimal)factorToDelete;

            // Every descendant gets the same ratio, because it belongs to the same moved parent.
            if(treeNode.Children != null)
            {
                foreach(var child in (List<ConsolidatedTreeItem>)treeNode.Children)
                {
                    this.UpdateUserQtyAndExtendedPrice(child, factorToMultiply, factorToDelete);
                }
            }
        }

        /// <summary>
        /// Add items for replace with source. The SKU . duration and source are identical 
        /// </summary>
        /// <param name="envelop"></param>
        /// <param name="oldTree"></param>
        /// <param name="map"></param>
        /// <param name="replaceInfoList"></param>
        private void AddItemsForReplace(ConfigurationEnvelop envelop 
                                        , ConsolidatedTreeItem oldTree
                                        , Dictionary<ConsolidatedTreeItem,List<ConsolidatedTreeItem>> map
                                        , List<ReplaceInfo> replaceInfoList)
        {
            // Needs an old tree, a new tree, at least one collected parent and at least one
            // ReplaceInfo. Without any of these, clones receive no copies.
            if (oldTree == null ||
                envelop == null ||
                envelop.ConsolidatedTree == null ||
                map == null ||
                replaceInfoList == null)
            {
                return;
            }
            if (map.Count == 0 ||
                replaceInfoList.Count == 0)
            {
                return;
            }
            // Indexes the old parents by identifier with BaseTokenEqualityComparer, so a
            // regenerated node can be matched to its old counterpart by value rather than by
            // object. A later entry with an equal identifier overwrites an earlier one.
            Dictionary<ItemIdentifier,ConsolidatedTreeItem> idOldMap = new Dictionary<ItemIdentifier,ConsolidatedTreeItem>(new BaseTokenEqualityComparer());
            foreach(var kpair in map)
            {
                if(kpair.Key != null &&
                   kpair.Key.OriginalItem != null)
                {
                    idOldMap[kpair.Key.OriginalItem] = kpair.Key;
                }
            }
            AddItemsForReplaceRecursive(envelop, 
                                        oldTree,
                                        envelop.ConsolidatedTree,
                                        map,
                                        replaceInfoList,
                                        idOldMap);
        }

        /// <summary>
        /// Walks the new tree and handles each regular item that some ReplaceInfo maps to a source.
        /// It takes each of the item's own containers, rewrites a copy of the container's id to the
        /// source's configPath and compoundPath, and finds that container among the old parents. It
        /// then adds a copy of every item collected there. Copies get the clone's paths and lose
        /// ExternalID.
        /// </summary>
        private void AddItemsForReplaceRecursive(ConfigurationEnvelop envelop
                                                 , ConsolidatedTreeItem oldTree
                                                 , ConsolidatedTreeItem newTree
                                                 , Dictionary<ConsolidatedTreeItem, List<ConsolidatedTreeItem>> map
                                                 , List<ReplaceInfo> replaceInfoList
                                                 , Dictionary<ItemIdentifier, ConsolidatedTreeItem> idOldMap)
        {
            // Children are visited before copies are added below, so the new copies are never
            // searched again.
            if(newTree.Children != null)
            {
                foreach(var child in (List<ConsolidatedTreeItem>)newTree.Children)
                {
                    AddItemsForReplaceRecursive(envelop, oldTree, child, map, replaceInfoList, idOldMap);
                }
            }
            if(newTree.OriginalItem == null)
            {
                return;
            }
            if(newTree.TreeItemType != ConsolidatedTreeItemType.RegularItem)
            {
                return;
            }
            ItemIdentifier sourceId = null;
            // The first ReplaceInfo that returns a source identifier wins; later entries are not
            // consulted.
            foreach(var replace in replaceInfoList)
            {
                sourceId = replace.GetSourceID(newTree);
                if(sourceId != null)
                {
                    break;
                }
            }
            if(sourceId == null)
            {
                return;
            }
            if(newTree.Children == null)
            {
                return;
            }
            foreach(var child in (List<ConsolidatedTreeItem>)newTree.Children)
            {
                if(child.OriginalItem != null)
                {
                    if (child.TreeItemType == ConsolidatedTreeItemType.ContainerItem)
                    {
                        ItemIdentifier childID = new ItemIdentifier();
                        childID.CopyContentFrom(child.OriginalItem);
                        // Only a container at the same configPath and compoundPath as its regular
                        // item counts as that item's own container.
                        if (childID.GetValue("configPath") == newTree.OriginalItem.GetValue("configPath") && childID.GetValue("compoundPath") == newTree.OriginalItem.GetValue("compoundPath"))
                        {
                            childID.SetValue("configPath", sourceId.GetValue("configPath"));
                            childID.SetValue("compoundPath", sourceId.GetValue("compoundPath"));
                            ConsolidatedTreeItem matchTreeItem = null;
                            if (idOldMap.TryGetValue(childID, out matchTreeItem))
                            {
                                List<ConsolidatedTreeItem> lstForadd = null;
                                if (map.TryGetValue(matchTreeItem, out lstForadd))
                                {
                                    foreach (var reployItem in lstForadd)
                                    {
                                        if (reployItem.OriginalItem != null)
                                        {
                                            // A new node is built because the original item is
                                            // still moved to its own parent by
                                            // RefreshServicesAndUnresolvedItems, and one object
                                            // cannot sit in two places. Children are not copied,
                                            // so only the item itself is duplicated.
                                            var newItem = new ConsolidatedTreeItem()
                                            {
                                                IsPhysical = reployItem.IsPhysical,
                                                IsRemoveEnabled = reployItem.IsRemoveEnabled,
                                                IsUserQuantityEditable = reployItem.IsUserQuantityEditable,
                                                UserQty = reployItem.UserQty,
                                                SystemQty = reployItem.SystemQty,
                                                Description = reployItem.Description,
                                                Name = reployItem.Name,
                                                TreeItemType = reployItem.TreeItemType,
                                                ExtendedPrice = reployItem.ExtendedPrice,
                                                VendorID = reployItem.VendorID,
                                            };
                                            newItem.OriginalItem = new ItemIdentifier();

                                            newItem.OriginalItem.CopyContentFrom(reployItem.OriginalItem);
                                            newItem.OriginalItem.SetValue("configPath", newTree.OriginalItem.GetValue("configPath"));
                                            newItem.OriginalItem.SetValue("compoundPath", newTree.OriginalItem.GetValue("compoundPath"));
                                            newItem.OriginalItem.RemoveKey("ExternalID");


                                            if (child.Children == null)
                                            {
                                                child.Children = new ConsolidatedTreeItemList();
                                            }
                                            child.Children.Add(newItem);
                                            // Keeps the unresolved flag in step with copies, since
                                            // RefreshServicesAndUnresolvedItems cleared it before
                                            // calling here.
                                            if (newItem.TreeItemType == ConsolidatedTreeItemType.UnresolvedItem)
                                            {
                                                envelop.SetHasUnrseolvedFlag(true);
                                            }
                                        }
                                    }
                                }
                                
                            }

                        }
                        
                    }

                }
            }

        }
        /// <summary>
        /// Update consolidated tree. Add external node
        /// </summary>
        /// <param name="envelop"></param>
        private void RefreshServicesAndUnresolvedItems(ConfigurationEnvelop envelop, ConsolidatedTreeItem oldTree, List<ReplaceInfo> replaceInfoList)
        {
            // The unresolved flag is recomputed from scratch: cleared here, then set again by any
            // unresolved item moved or copied into the new tree.
            envelop.SetHasUnrseolvedFlag(false);
            Dictionary<ConsolidatedTreeItem, List<ConsolidatedTreeItem>> map = new Dictionary<ConsolidatedTreeItem, List<ConsolidatedTreeItem>>();
            Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem> dateAlignedSubscriptions = new Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem>();
            // Gathers from the old tree, per parent, the service, unresolved and private-content
            // nodes, plus one dated subscription per parent, so they can be carried into the tree
            // just generated.
            CollectItemsToMove(map, oldTree, dateAlignedSubscriptions);
            // Runs before the move loop, so copies for cloned items take quantities and prices
            // from the items before the loop rescales them in place.
            AddItemsForReplace(envelop, oldTree, map, replaceInfoList);
            foreach (var pair in map)
            {
                // Old parents are found in the new tree by identifier. If a parent no longer
                // exists, its collected items are not carried over.
                var cur = envelop.GetConsolidatedTreeItem(pair.Key.OriginalItem);
                if (cur != null)
                {
                    ConsolidatedTreeItem prevNode = pair.Key;
                    if (pair.Value != null)
                    {
                        foreach (var item in pair.Value)
                        {
                            // The Contains check skips an item that is no longer under its old
                            // parent, so no item is moved twice.
                            if (prevNode.Children != null && prevNode.Children.Contains(item))
                            {
                                ConsolidatedTreeItem curTreeItemWhereUpdate = null;
                                // The divisor is the old parent's UserQty plus SystemQty. For a
                                // non-physical parent it is instead the total of the node that
                                // GetConsolidatedTreeItemWithPhysicalParent returns from the old
                                // tree, when there is one.
                                int factorToDelete = prevNode.UserQty + prevNode.SystemQty;
                                if (item.OriginalItem != null && !prevNode.IsPhysical)
                                {
                                    oldTree.GetConsolidatedTreeItemWithPhysicalParent(item.OriginalItem, ref curTreeItemWhereUpdate);
                                    if (curTreeItemWhereUpdate != null)
                                    {
                                        factorToDelete = curTreeItemWhereUpdate.UserQty + curTreeItemWhereUpdate.SystemQty;
                                    }
                                }
                                prevNode.Children.Remove(item);
                                

                                if (cur.Children == null)
                                {
                                    cur.Children = new ConsolidatedTreeItemList();
                                }
                                cur.Children.Add(item);

                                if (item.TreeItemType == ConsolidatedTreeItemType.UnresolvedItem)
                                {
                                    envelop.SetHasUnrseolvedFlag(true);
                                }
                                // The multiplier is worked out the same way on the new tree. A
                                // parent going from 2 to 4 units doubles each item: UserQty 1
                                // becomes 1*4/2 = 2.
                                int factorToMultiply = cur.UserQty + cur.SystemQty;
                                

                                if (envelop.ConsolidatedTree != null && !cur.IsPhysical &&
                                     item.OriginalItem != null)
                                {
                                    curTreeItemWhereUpdate = null;
                                    envelop.ConsolidatedTree.GetConsolidatedTreeItemWithPhysicalParent(item.OriginalItem, ref curTreeItemWhereUpdate);
                                    if (curTreeItemWhereUpdate != null)
                                    {
                                        factorToMultiply = curTreeItemWhereUpdate.UserQty + curTreeItemWhereUpdate.SystemQty;
                                    }
                                }

                                UpdateUserQtyAndExtendedPrice(item, factorToMultiply, factorToDelete);

                            }
                        }
                    }
                }
            }
            // Dated subscriptions keep their chosen range. It is moved onto the matching
            // subscription node of the new tree, whose name is rebuilt, and cleared on the old
            // node.
            foreach(var pair in dateAlignedSubscriptions)
            {
                var cur = envelop.GetConsolidatedTreeItem(pair.Key.OriginalItem);
                if(cur != null )
                {
                    var subscriptionNode = cur.GetSubscriptionNode(pair.Key.OriginalItem);
                    if (subscriptionNode != null && subscriptionNode.OriginalItem != null)
                    {
                        subscriptionNode.DateRange = pair.Value.DateRange;
                        subscriptionNode.UpdateSubscriptionName();
                        pair.Value.DateRange = null;
                    }
                }
            }
        }

        /// <summary>
        /// Collect items. Add tree items with type == Unresolved or Service
        /// </summary>
        /// <param name="map"></param>
        /// <param name="oldTree"></param>
        private static void CollectItemsToMove(Dictionary<ConsolidatedTreeItem, List<ConsolidatedTreeItem>> map, ConsolidatedTreeItem oldTree, Dictionary<ConsolidatedTreeItem,ConsolidatedTreeItem> dateAlignedSubscriptions)
        {
            // Children of service, unresolved and private-content type are collected for their
            // parent and not descended into. A subscription child with a DateRange is recorded as
            // the parent's dated subscription and not descended into either. Every other child is
            // searched recursively. A parent enters map only when it has at least one collected
            // child.
            if(oldTree == null)
            {
                return;
            }
            if(oldTree.Children == null)
            {
                return;
            }
            List<ConsolidatedTreeItem> lst = new List<ConsolidatedTreeItem>();
            foreach(var item in (List<ConsolidatedTreeItem>)oldTree.Children)
            {
                if(item.TreeItemType == ConsolidatedTreeItemType.ServiceItem  ||
                   item.TreeItemType == ConsolidatedTreeItemType.UnresolvedItem ||
                   item.TreeItemType == ConsolidatedTreeItemType.PrivateContentItem)
                {
                    lst.Add(item);
                    continue;
                }
                if(item.IsSubscription &&   item.DateRange != null)
                {
                    // The first dated subscription found under a parent is kept; later ones under
                    // the same parent are ignored.
                    if(dateAlignedSubscriptions != null && !dateAlignedSubscriptions.ContainsKey(oldTree))
                    {
                        dateAlignedSubscriptions[oldTree] = item;
                    }
                    continue;
                }
                CollectItemsToMove(map,item,dateAlignedSubscriptions);
            }
            if (lst.Count > 0)
            {
                map[oldTree] = lst;
            }
        }

        private void AddExternalFolders(ConfigurationEnvelop envelop, ConsolidatedTreeItem cur,bool isBundleRoot)
        {
            if(cur.Children != null)
            {
                foreach (var child in (List < ConsolidatedTreeItem > )cur.Children )
                {
                    AddExternalFolders(envelop, child,false);
                }
            }
            if (cur.TreeItemType != ConsolidatedTreeItemType.RegularItem)
            {
                return;
            }
            var items = externalItemsProvider.GetOptinalGroupsTreeItems(envelop, cur, isBundleRoot);

            if (items != null && items.Count > 0)
            {
                if (cur.Children == null)
                {
                    cur.Children = new ConsolidatedTreeItemList();
                }
                cur.Children.AddRange(items);
            }
        }

        /// <summary>
        /// Rebuilds the tree and everything derived from it, in this order: totals reset, tree
        /// generated, external folders added, old extra nodes optionally carried over, totals and
        /// root quantity limits computed, validity and fixed flags applied. Last, an active tree
        /// item is chosen and its groups and options are built.
        /// </summary>
        private void LoadConsolidatedTree(CCWXMLParser parser, ConfigurationEnvelop envelop, bool bKeepExternalItems, List<ReplaceInfo> replaceInfoList)
        {
            var rootElement = parser.GetPhysicalRoot();
            envelop.TotalLeadTime = 0;
            envelop.TotalPrice = (decimal)0.0;
            // No physical root: the envelope gets an empty root flagged IsUnresovedRoot and the
            // parser's global disclaimer. The method returns before any selection, groups or
            // options are recomputed.
            if (rootElement == null)
            {
                envelop.ConsolidatedTree = new ConsolidatedTreeItem()
                {
                    OriginalItem = new ItemIdentifier(),
                };
                envelop.ConsolidatedTree.OriginalItem.SetValue("IsUnresovedRoot", "1");
                string err = string.Empty;
                var dis = parser.GetGlobalDisclaimer(ref err);
                SetDisclaimer(envelop, err, dis, false);
                return;
            }
            // Captured before the tree is replaced, because RefreshServicesAndUnresolvedItems
            // takes extra nodes from it.
            var oldConsolidatedItem = envelop.ConsolidatedTree;
            if(communicator.OnCheckSupported())
            {
                // When the check is supported, AddMissingItems is applied to the tree generated
                // from the response, with the tree generated from the intermediate XML as
                // reference.
                var intermiRoot = parser.GetPhysicalRootForIntermidate();
                if (intermiRoot == null)
                {
                    envelop.ConsolidatedTree = ConsolidatedTreeItemGenerator.Generate(rootElement,null);
                }
                else
                {
                    envelop.ConsolidatedTree = ConsolidatedTreeItemGenerator.Generate(rootElement, null);
                    if (envelop.ConsolidatedTree != null)
                    {
                        var etalon = ConsolidatedTreeItemGenerator.Generate(intermiRoot, null);
                        if (etalon != null)
                        {
                            envelop.ConsolidatedTree.AddMissingItems(etalon);
                        }
                    }
                }
            }
            else
            {
                envelop.ConsolidatedTree = ConsolidatedTreeItemGenerator.Generate(rootElement, null);
            }
            // The provider adds its folders to the newly generated tree before old nodes are
            // carried over and before totals are computed.
            if (externalItemsProvider != null)
            {
                if(externalItemsProvider != null)
                {
                    externalItemsProvider.AddExternalFolders(envelop, envelop.ConsolidatedTree, parser.IsBundle);
                }
            }
            // Action refreshes pass true by default; ResetConfiguration passes false, so a reset
            // drops carried-over service, unresolved and private-content nodes.
            if (bKeepExternalItems)
            {
                this.RefreshServicesAndUnresolvedItems(envelop, oldConsolidatedItem, replaceInfoList);
            }
            if (envelop.ConsolidatedTree != null)
            {
                UpdateSummary(envelop);
                // The root quantity is editable only when the major line holds nothing but a
                // service. Otherwise min and max stay 0.
                var xmlServicesLine = CCWXMLParser.IsMajorLineHasOnlyService(rootElement);
                envelop.RootModifyQuantityEnabled = xmlServicesLine != null;
                int min = 0;
                int max = 0;
                if (xmlServicesLine != null)
                {
                    CCWXMLParser.GetMinAndMaxForSevice(xmlServicesLine, ref min, ref max);
                }
                envelop.RootModifyQuantityMin = min;
                envelop.RootModifyQuantityMax = max;

                UpdateValidFlag(envelop);
                UpdateFixedItems(parser, envelop.ConsolidatedTree);
            }

            // Tries to keep the previous selection by searching the new tree for a node whose
            // identifier equals the previous active one.
            var treeItem = this.CheckValidityForActiveConsolidatedTreeItem(envelop, envelop.ConsolidatedTree);
            if(treeItem == null)
            {
                if (envelop.ConsolidatedTree != null)
                {
                    if (envelop.ConsolidatedTree.Children != null &&
                        envelop.ConsolidatedTree.Children.Count > 0)
                    {
                        // Fallback selection: the root for a service-only major line, otherwise
                        // the first top-level child. A tree with no children leaves treeItem null,
                        // which clears the selection.
                        if (CCWXMLParser.IsMajorLineHasOnlyService(rootElement) != null)
                        {
                            treeItem = envelop.ConsolidatedTree;
                        }
                        else
                        {
                            treeItem = envelop.ConsolidatedTree.Children.First();
                        }

                    }


                }
            }
            SetActiveConsolidatedTreeItem(parser, envelop, treeItem);

        }

        /// <summary>
        /// Stores the text as Disclaimer. When it is non-empty, it also becomes a message typed
        /// Info only when there is no error code and no connectivity problem, RegularError
        /// otherwise. For the code CORE-007, in any letter case, the given text is replaced with a
        /// fixed price-list message.
        /// </summary>
        private static void SetDisclaimer(ConfigurationEnvelop envelop, string errCode, string ret, bool bIsConnectivity)
        {
            if (errCode != null && errCode.Equals("CORE-007", StringComparison.InvariantCultureIgnoreCase))
            {
                ret = "The SKU you are working with is not available on the price list you've selected. Please change your default price list.";
            }

            envelop.Disclaimer = ret;
            if (!string.IsNullOrEmpty(ret))
            {
                envelop.DisclaimerMessage = new ConfigurationMessage()
                {
                    Message = ret,
                    MessageType = string.IsNullOrEmpty(errCode) && !bIsConnectivity ? MessageType.Info : MessageType.RegularError
                };
                
            }
            
        }

        /// <summary>
        /// Requires a non-null tree; both totals come from the tree's own calculations.
        /// </summary>
        private static void UpdateSummary(ConfigurationEnvelop envelop)
        {
            envelop.TotalLeadTime = envelop.ConsolidatedTree.CalculateTotalLeadTime();

            envelop.TotalPrice = envelop.ConsolidatedTree.CalculateTotalPrice();
        }

        /// <summary>
        /// Turns every item element anywhere in the fixed-items XML into an identifier with
        /// configPath and compoundPath; a missing compoundPath becomes empty. Returns null, not an
        /// empty list, when there is no such XML.
        /// </summary>
        public static IEnumerable<ItemIdentifier> GetFixedItems(CCWXMLParser parser)
        {
            var fixedItemsInfo = parser.GetFixedItemsInfoXML();
            if (fixedItemsInfo == null)
            {
                return null;
            }
            List<ItemIdentifier> ret = new List<ItemIdentifier>();
            foreach (var item in fixedItemsInfo.Descendants("item"))
            {
                ItemIdentifier id = new ItemIdentifier();
                id.SetValue("configPath", item.GetNamedValue("configPath"));
                string compPath = item.GetNamedValue("compoundPath");
                if(compPath == null)
                {
                    compPath = string.Empty;
                }
                id.SetValue("compoundPath", compPath);
                ret.Add(id);
            }
            return ret;
        }

        /// <summary>
        /// Marks each fixed item found in the tree as not removable. Identifiers without a matching
        /// node are ignored, and no item is made removable here.
        /// </summary>
        public static void UpdateFixedItems(CCWXMLParser parser, ConsolidatedTreeItem treeNode)
        {
            if(treeNode  == null)
            {
                return;
            }
           
            var fixedItems = GetFixedItems(parser);
            if (fixedItems != null)
            {
                foreach (var id in fixedItems)
                {
                    var item = treeNode.GetConsolidatedTreeItem(id);
                    if (item != null)
                    {
                        item.IsRemoveEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// The tree is valid only when the token's IsValid is exactly 1. A missing token, the empty
        /// value RefreshToken stores after each edit, or any other text gives false.
        /// </summary>
        private static void UpdateValidFlag(ConfigurationEnvelop envelop)
        {
            var flag = envelop.Token != null ? envelop.Token.GetValue("IsValid") : string.Empty;
            envelop.ConsolidatedTree.IsValid = flag == "1";
        }

        /// <summary>
        /// Depth-first search, parent before children, for the node whose identifier equals the
        /// envelope's current active identifier. Returns null when nothing was active or that node
        /// is gone.
        /// </summary>
        private ConsolidatedTreeItem CheckValidityForActiveConsolidatedTreeItem(ConfigurationEnvelop envelop, ConsolidatedTreeItem cur)
        {
            if(cur == null)
            {
                return null;
            }
            if(cur.OriginalItem != null &&
                envelop.ActiveConsolidatedTreeItem != null &&
                cur.OriginalItem.EqualsTo(envelop.ActiveConsolidatedTreeItem))
            {
                return cur;
            }
            if (cur.Children == null)
            {
                return null;
            }
            
            foreach (var child in (List<ConsolidatedTreeItem>)cur.Children)
            {
                var checkEnvelop = this.CheckValidityForActiveConsolidatedTreeItem(envelop, child);
                if (checkEnvelop != null)
                {
                    return checkEnvelop;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the item is the root, or, for a bundle, one of the root's physical children.
        /// Such items do not receive the external provider's extra optional groups.
        /// </summary>
        private bool IsRootOrBundleChild(CCWXMLParser parser, ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem)
        {
            if ((envelop.ConsolidatedTree == null) || (treeItem == null))
            {
                return false;
            }
            if (envelop.ConsolidatedTree.OriginalItem == null ||
                treeItem.OriginalItem == null)
            {
                return false;
            }
            if (envelop.ConsolidatedTree.OriginalItem.EqualsTo(treeItem.OriginalItem))
            {
                return true;
            }
            if (parser.IsBundle)
            {
                List<ConsolidatedTreeItem> lst = new List<ConsolidatedTreeItem>();
                envelop.ConsolidatedTree.CollectPhysicalChildren(lst);
                foreach (var item in lst)
                {
                    if (item.OriginalItem != null &&
                        item.OriginalItem.EqualsTo(treeItem.OriginalItem))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tries the default lookup first. Only when it finds nothing and OnCheckSupported is true
        /// does it repeat the lookup with the flag set to true.
        /// </summary>
        private XElement ResolveTreeItem(CCWXMLParser parser, ItemIdentifier id)
        {
            var ret = CCWIDToXMLService.ResolveXMLNode(id,parser);
            if(ret == null && communicator.OnCheckSupported())
            {
                ret = CCWIDToXMLService.ResolveXMLNode(id, parser, true);
            }
            return ret;
        }
        /// <summary>
        /// Makes treeItem active and rebuilds everything that depends on it: optional groups or the
        /// extended XAAS group, validation messages, and finally the active optional group and its
        /// options. A null item clears all of these.
        /// </summary>
        private void SetActiveConsolidatedTreeItem(CCWXMLParser parser, ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem)
        {
            if (treeItem == null)
            {
                envelop.OptionalGroups = null;
                envelop.ActiveConsolidatedTreeItem = null;
                envelop.ValidationMessages = null;
                envelop.ExtendedOptionalGroups = null;
                envelop.MainExtededOptionGroup = null;
                SetActiveOptionalGroup(parser, envelop, null);

                return;
            }

            // Identifiers are compared by reference here, so any identifier object other than the
            // one already stored counts as a new selection. Outside IsMTMode, a new selection
            // drops the extended groups.
            if (!object.ReferenceEquals(treeItem?.OriginalItem, envelop?.ActiveConsolidatedTreeItem) &&
                externalItemsProvider != null &&
                    !externalItemsProvider.IsMTMode
                )
            {
                envelop.ExtendedOptionalGroups = null;
            }
            string allErrors = envelop.Token.GetValue("extraMessagesXML");
            // External and service identifiers have no node in the XML, so they go straight to the
            // else branch.
            XElement currentNode = IsExternalID(treeItem.OriginalItem) || IsServiceID(treeItem.OriginalItem) ?  null : ResolveTreeItem(parser, treeItem.OriginalItem);

            // Assigned before the generators and providers below run; each of them receives the
            // envelope.
            envelop.ActiveConsolidatedTreeItem = treeItem.OriginalItem;

            Solbetia.Foundation.Configurator.ConfigurationServiceContract.OptionalGroup newActiveGroup = null;
            if (currentNode != null)
            {
                // With intermediate support the node is looked up again with the flag set. If that
                // fails, non-service items fall to the branch without a node, while
                // service-related ones keep the first result.
                if (communicator.OnCheckSupported())
                {
                    XElement el = CCWIDToXMLService.ResolveXMLNode(treeItem.OriginalItem, parser, true);
                    if (el != null)
                    {
                        currentNode = el;
                    }
                    else
                    {
                        if (!CCWIDToXMLService.IsServiceRelated(treeItem.OriginalItem))
                        {
                            currentNode = null;
                        }
                    }
                }
                envelop.OptionalGroups = null;
                envelop.MainExtededOptionGroup = null;
                // XAAS roots and xaasterms nodes get a terms-and-payment group. The provider's
                // disclaimer is passed only when neither the parent nor the grandparent is an
                // OPTION element.
                if(currentNode != null &&
                   (currentNode.AmIXAASRoot() ||
                    currentNode.Name?.LocalName == "xaasterms"))
                {
                    if(currentNode?.Parent?.Name == CoreTags.OPTION ||
                       currentNode?.Parent?.Parent?.Name == CoreTags.OPTION)
                    {
                        envelop.MainExtededOptionGroup = XAASExtendedGroupGenerator.GenerateTermsAndPaymentForSubscriptions(envelop, currentNode, parser, null);
                    }
                    else
                    {
                        envelop.MainExtededOptionGroup = XAASExtendedGroupGenerator.GenerateTermsAndPaymentForSubscriptions(envelop, currentNode, parser, this.externalItemsProvider?.XAASConfigDisclaimer);
                    }
                }
                else if (currentNode != null && 
                    currentNode.Name == CoreTags.CLASS &&
                    currentNode.AmIUnderXAASNode()
                   )
                {
                    // A class element inside an XAAS node gets a generated extended group instead
                    // of regular optional groups.
                    envelop.MainExtededOptionGroup = XAASExtendedGroupGenerator.Generate(envelop, currentNode, parser);
                }
                else
                {
                    envelop.OptionalGroups = OptionalGroupGenerator.GetOptionalGroups(currentNode);
                }
                // Provider groups are appended for every node that is neither the root nor a
                // bundle's physical child. The list is created when the XML gave none.
                if (externalItemsProvider != null && !IsRootOrBundleChild(parser, envelop, treeItem))
                {
                    var extralist = externalItemsProvider.GetOptionalGroups(envelop, treeItem);
                    if (extralist != null)
                    {
                        if (envelop.OptionalGroups == null)
                        {
                            envelop.OptionalGroups = new List<Solbetia.Foundation.Configurator.ConfigurationServiceContract.OptionalGroup>();
                        }
                        envelop.OptionalGroups.AddRange(extralist);
                    }
                }
                envelop.ValidationMessages = ConfigurationMessageGenerator.GetMessageCollection(envelop, treeItem, allErrors, parser);
            }
            else
            {
                envelop.MainExtededOptionGroup = null;
                // Without an XML node, only an external container gets groups: extended groups
                // when the provider returns them, otherwise the provider's plain optional groups.
                if (externalItemsProvider != null 
                    && treeItem.TreeItemType == ConsolidatedTreeItemType.ContainerItem 
                    && IsExternalID(treeItem.OriginalItem))
                {
                    envelop.ExtendedOptionalGroups = externalItemsProvider.GetExtendedOptionalGroups(envelop, treeItem);
                    if(envelop.ExtendedOptionalGroups == null)
                    {
                        envelop.OptionalGroups = externalItemsProvider.GetOptionalGroups(envelop, treeItem);
                    }
                    else
                    {
                        envelop.OptionalGroups = null;
                        newActiveGroup = null;
                    }
                }else
                {
                    envelop.OptionalGroups = null;
                }

                envelop.ValidationMessages = ConfigurationMessageGenerator.GetMessageCollection(envelop, treeItem, allErrors, parser);
            }

            // Keeps the previously active group when a group with an equal identifier is still
            // offered, otherwise takes the first one. With no groups, the null group clears the
            // selection and options.
            if (envelop.OptionalGroups != null && envelop.OptionalGroups.Count > 0)
            {
                foreach (var group in envelop.OptionalGroups)
                {
                    if (group.OriginalItem.EqualsTo(envelop.ActiveOptionalGroup))
                    {
                        newActiveGroup = group;
                        break;
                    }
                }
                if (newActiveGroup == null)
                {
                    newActiveGroup = envelop.OptionalGroups.First();
                }
            }
            SetActiveOptionalGroup(parser, envelop, newActiveGroup);

        }


        private static bool IsSameSelection(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem)
        {
            return envelop != null &&
                   envelop.ActiveConsolidatedTreeItem != null &&
                   treeItem.OriginalItem != null &&
                   envelop.ActiveConsolidatedTreeItem.EqualsTo(treeItem.OriginalItem);
        }

        /// <summary>
        /// Sets the active group and fills Options. External groups get their options from the
        /// provider. Other groups use the group's XML node, looked up with the flag set first and,
        /// for service-related groups, again without it. A null group clears the active group and
        /// options.
        /// </summary>
        private void SetActiveOptionalGroup(CCWXMLParser parser, ConfigurationEnvelop envelop, Solbetia.Foundation.Configurator.ConfigurationServiceContract.OptionalGroup optionalGroup)
        {
            if(optionalGroup  == null)
            {
                envelop.ActiveOptionalGroup = null;
                if(envelop.ActiveConsolidatedTreeItem != null)
                {
                    CCWIDToXMLService.ResolveXMLNode(envelop.ActiveConsolidatedTreeItem, parser);
                }
                envelop.Options = null;
                return;
            }
            envelop.ActiveOptionalGroup = optionalGroup.OriginalItem;

            if (externalItemsProvider != null && externalItemsProvider.IsExternalOptionGroup(envelop.ActiveOptionalGroup))
            {
                envelop.Options = externalItemsProvider.GetOptions(envelop);
                return;
            }

            XElement currentNode = CCWIDToXMLService.ResolveXMLNode(optionalGroup.OriginalItem, parser, true);
            if(currentNode == null &&
               CCWIDToXMLService.IsServiceRelated(optionalGroup.OriginalItem))
            {
                currentNode = CCWIDToXMLService.ResolveXMLNode(optionalGroup.OriginalItem, parser, false);
            }
            if (currentNode != null)
            {
                
                envelop.Options = OptionGenerator.Generate(envelop,currentNode,parser);
            }
            else
            {
                envelop.OptionalGroups = null;
            }
        }

        /// <summary>
        /// A null option leaves the envelope unchanged; otherwise the option's identifier goes
        /// through SetQuantityForOption.
        /// </summary>
        public ConfigurationEnvelop SetQuantity(ConfigurationEnvelop envelop, Option option, int quantity)
        {
            if (option != null)
            {
                return SetQuantityForOption(envelop, option.OriginalItem, quantity);
            }
            return envelop;
        }

        /// <summary>
        /// Commits an action: writes the parser's new request and response (and the intermediate
        /// XML when supported) into the token, marks the configuration unvalidated, stores
        /// violations as XML text for GetParser, and reloads the tree. It must follow every parser
        /// edit, or the token keeps the old XML and the next call works from it.
        /// </summary>
        private void RefreshToken(ConfigurationEnvelop envelop, CCWXMLActionParser parser, bool bKeepExternalItems = true, List<ReplaceInfo> replaceInfoList = null)
        {

            envelop.Token.SetValue("request", parser.CurrentRequest, true);
            envelop.Token.SetValue("response", parser.CurrentResponse, true);
            if (communicator.OnCheckSupported())
            {
                envelop.Token.SetValue("intemidResponse", parser.IntermidResponse, true);
            }
            // Any edit invalidates an earlier validation, so UpdateValidFlag during the reload
            // marks the tree not valid.
            envelop.Token.SetValue("IsValid", "", true);
            envelop.Token.SetValue("prevValidDBVer", "", true);
            envelop.ValidationDate = null; 
            envelop.Token.SetValue("violationMessages", parser.ViolatedErrorsXML != null ? parser.ViolatedErrorsXML.ToString() : string.Empty, true);
            // The action parser serves as the read parser for the reload, so the reload sees the
            // edited XML directly.
            this.LoadConsolidatedTree(parser, envelop, bKeepExternalItems, replaceInfoList);

            // The connectivity message is set only when the reloaded tree has a name, and its
            // wording depends on the provider's IsMTMode.
            if(parser.IsConnectivityIssue())
            {
                if(!string.IsNullOrEmpty(envelop?.ConsolidatedTree?.Name))
                {
                    envelop.ConnectivityDisclaimer = new ConfigurationMessage()
                    {
                        MessageType = MessageType.RegularError,
                        Message = externalItemsProvider != null && !externalItemsProvider.IsMTMode ?
                                    $"Configuring {envelop?.ConsolidatedTree?.Name} requires online access.\r\n" +
                                    "Either DesignXpert lacks internet connectivity, or problems exist inside the Cisco environment.\r\n" +
                                    "Please recheck your network connection and try again.\r\n" +
                                    "If you continue to encounter this message, contact support@vendor.example."
                        : "Connectivity problem with cisco.com. Please try later.",
                    };
                }
            }
        }



        /// <summary>
        /// Selects the tree node and group where a message's source lives. From the source's XML
        /// element it climbs to the nearest selected ancestor. If that ancestor is a major line,
        /// has a mapping attribute or is its own compound, the element one step below it on the
        /// climbed path is used instead.
        /// </summary>
        public ConfigurationEnvelop NavigateToMessageSource(ConfigurationEnvelop envelop, ItemIdentifier messageSourceID)
        {
            var parser = GetParser(envelop.Token);
            if(parser != null)
            {
                var el = CCWIDToXMLService.ResolveXMLNode(messageSourceID, parser);
                if(el != null)
                {
                    var curEl = el;
                    var lastNode = (XElement)null;

                    // If the source element is itself selected and qualifies for that step down,
                    // lastNode is still null and nothing gets selected.
                    for (; curEl != null; curEl = curEl.Parent)
                    {
                        if (curEl.GetIsSelected())
                        {
                            break;
                        }
                        lastNode = curEl;
                    }
                    if(curEl != null)
                    {
                        if(curEl.Name == CoreTags.MAJORLINE ||
                           curEl.Attribute(CoreAttributes.MAPPING) != null ||
                           curEl.GetCompound() == curEl
                           )
                        {
                            curEl = lastNode;
                        }
                    }
                    if(curEl != null && envelop.ConsolidatedTree != null)
                    {
                        var id = CCWIDToXMLService.GetItemIdentifyer(curEl);
                        if(id != null)
                        {
                            var item = envelop.GetConsolidatedTreeItem(id);
                            if(item != null)
                            {
                                this.SetActiveConsolidatedTreeItem(parser, envelop, item);
                                // The message source identifier itself picks the group, so the
                                // group is chosen only when that identifier is among the groups
                                // just built.
                                var group = envelop.GetOptionalGroup(messageSourceID);
                                if(group != null)
                                {
                                    this.SetActiveOptionalGroup(parser, envelop, group);
                                }
                            }
                        }
                    }

                }
            }
            return envelop;
        }

        /// <summary>
        /// Only editable items change. A zero on any node but the root removes that node. External
        /// items update through the provider and all others through their XML node, each followed
        /// by RefreshToken. Without an action parser, a stand-alone service with a positive
        /// quantity is rescaled locally: 2 units at 200 set to 5 gives 200*5/2 = 500.
        /// </summary>
        public ConfigurationEnvelop SetQuantity(ConfigurationEnvelop envelop,ConsolidatedTreeItem treeItem, int quantity)
        {

            if(treeItem != null && treeItem.IsUserQuantityEditable)
            {
                // A zero on the root is not treated as a removal and goes on to the normal
                // quantity update.
                if(quantity == 0 && envelop != null && treeItem != envelop.ConsolidatedTree)
                {
                    return RemoveConsolidatedTreeItem(envelop, treeItem.OriginalItem);
                }
                var parser = GetActionParser(envelop.Token);
                if (parser != null)
                {



                    if (treeItem.OriginalItem != null && 
                        externalItemsProvider != null && 
                        IsExternalID(treeItem.OriginalItem))
                    {
                        externalItemsProvider.UpdateQtyForExistingItem(parser, envelop, quantity, treeItem.OriginalItem);
                        
                        this.RefreshToken(envelop, parser);
                        
                    }
                    else
                    {
                        // An identifier that resolves to no XML node changes nothing, and the
                        // token is not refreshed.
                        var currentNode = CCWIDToXMLService.ResolveXMLNode(treeItem.OriginalItem, parser);
                        if (currentNode != null)
                        {
                            string msg = string.Empty;
                            parser.UpdateQty(currentNode, quantity, ref msg);
                            this.RefreshToken(envelop, parser);
                            

                        }
                    }
                }
                else if (envelop.IsStandAloneService() && quantity > 0)
                {
                    var oldQty = envelop.ConsolidatedTree.UserQty;
                    envelop.ConsolidatedTree.UserQty = quantity;
                    envelop.ConsolidatedTree.ExtendedPrice = (envelop.ConsolidatedTree.ExtendedPrice * quantity) / oldQty;
                    envelop.TotalPrice = envelop.ConsolidatedTree.CalculateTotalPrice();
                    // The local rescale runs no parser, so old validation messages are removed
                    // rather than left describing the previous quantity.
                    envelop.ValidationMessages = null;
                }
            }
           return envelop;
        }

        /// <summary>
        /// Same null guard as SetQuantity, then the identifier overload.
        /// </summary>
        public ConfigurationEnvelop SetRedundancy(ConfigurationEnvelop envelop, Option option, bool isRedundant)
        {
            if(option != null)
            {
                return SetRedundancy(envelop, option.OriginalItem, isRedundant);
            }
            return envelop;
        }

        /// <summary>
        /// A service identifier has a non-empty ExtraService value; such nodes are never resolved
        /// against the XML.
        /// </summary>
        private static bool IsServiceID(ItemIdentifier treeItemID)
        {
            if(treeItemID == null)
            {
                return false;
            }
            return !string.IsNullOrEmpty(treeItemID.GetValue("ExtraService"));
        }

        /// <summary>
        /// An identifier is external when any one of ExternalID, externalNewKey,
        /// externalOptionalGroupID or the externalOptionalGroupType key has a non-empty value.
        /// </summary>
        protected static bool IsExternalID(ItemIdentifier treeItemID)
        {
            if (treeItemID == null)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(treeItemID.GetValue("ExternalID")))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(treeItemID.GetValue("externalNewKey")))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(treeItemID.GetValue("externalOptionalGroupID")))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(treeItemID.GetValue(CCWConfiguratorConstants.externalOptionalGroupType)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Adds the node and, recursively, its descendants as long as each one is an external
        /// private-content item. The walk stops at the first node that is not, without looking
        /// below it.
        /// </summary>
        public void CollectPrivateContentItems(ConsolidatedTreeItem treeItem, List<ConsolidatedTreeItem> list)
        {
            if(treeItem == null ||
               treeItem.OriginalItem == null ||
               !IsExternalID(treeItem.OriginalItem))
            {
                return;
            }
            if(treeItem.TreeItemType != ConsolidatedTreeItemType.PrivateContentItem)
            {
                return;
            }
            list.Add(treeItem);
            if(treeItem.Children != null)
            {
                foreach(var child in (List<ConsolidatedTreeItem>)treeItem.Children)
                {
                    this.CollectPrivateContentItems(child, list);
                }
            }
        }

        /// <summary>
        /// Appends the current options that have external identifiers. Nothing is added when no
        /// options are shown or the active tree item is a spares group.
        /// </summary>
        public void CollectExternalOptions(ConfigurationEnvelop envelop, List<Option> opts)
        {
            if(envelop == null  ||
               envelop.Options == null)
            {
                return;
            }
            if(envelop.ActiveConsolidatedTreeItem != null &&
               envelop.ActiveConsolidatedTreeItem.GetValue(CCWConfiguratorConstants.externalOptionalGroupType) == CCWConfiguratorConstants.spares)
            {
                return;
            }
            foreach(var item in envelop.Options)
            {
                if(item.OriginalItem != null && IsExternalID(item.OriginalItem))
                {
                    opts.Add(item);
                }
            }
        }
        /// <summary>
        /// Removes through the XML when the identifier resolves to a node. Otherwise, only
        /// unresolved, private-content or service nodes that have a parent are removed directly
        /// from the tree, and that parent becomes active.
        /// </summary>
        public ConfigurationEnvelop RemoveConsolidatedTreeItem(ConfigurationEnvelop envelop, ItemIdentifier treeItemID)
        {
            var parser = this.GetActionParser(envelop.Token);
            if (parser != null)
            {
                var currentNode = IsExternalID(treeItemID) || IsServiceID(treeItemID) ? null :  CCWIDToXMLService.ResolveXMLNode(treeItemID, parser);
                

                if (currentNode != null)
                {
                    string msg = string.Empty;
                    parser.Drop(currentNode, ref msg);
                    this.RefreshToken(envelop, parser);
                    
                }
                else if(envelop.ConsolidatedTree != null)
                {
                    ConsolidatedTreeItem parentItem = null;
                    ConsolidatedTreeItem item = envelop.ConsolidatedTree.GetConsolidatedTreeItem(treeItemID, ref parentItem);
                    if(item  != null  && parentItem != null)
                    {
                        if(item.TreeItemType == ConsolidatedTreeItemType.UnresolvedItem ||
                           item.TreeItemType == ConsolidatedTreeItemType.PrivateContentItem ||
                           item.TreeItemType == ConsolidatedTreeItemType.ServiceItem
                        )
                        {
                            // Removal happens before RefreshToken, whose reload collects extra
                            // nodes from this tree to carry over; removing afterwards would bring
                            // the node back.
                            parentItem.Children.Remove(item);
                            this.SetActiveConsolidatedTreeItem(parser, envelop, parentItem);
                            this.RefreshToken(envelop, parser);
                            
                        }
                    }
                }

            }
               return envelop;
        }

        /// <summary>
        /// Resolves the identifier among the envelope's current options before delegating.
        /// </summary>
        public ConfigurationEnvelop Attach(ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity)
        {
            var option = envelop.GetOption(optionId);
            return this.Attach(envelop, option, quantity);
        }

        /// <summary>
        /// Resolves the identifier among the envelope's current options before delegating.
        /// </summary>
        public ConfigurationEnvelop Detach(ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity)
        {
            var option = envelop.GetOption(optionId);
            return this.Detach(envelop, option, quantity);
        }

        /// <summary>
        /// Looks the node up by identifier; a miss passes null, which clears the selection when a
        /// parser is available.
        /// </summary>
        public ConfigurationEnvelop ChangeActiveConsolidatedTreeItem(ConfigurationEnvelop envelop, ItemIdentifier treeItemId)
        {
            var item = envelop.GetConsolidatedTreeItem(treeItemId);
            return this.ChangeActiveConsolidatedTreeItem(envelop, item);
        }

        /// <summary>
        /// Looks the group up by identifier; a miss passes null, which clears the active group and
        /// its options.
        /// </summary>
        public ConfigurationEnvelop ChangeActiveOptionalGroup(ConfigurationEnvelop envelop, ItemIdentifier optionalGroupId)
        {
            var item = envelop.GetOptionalGroup(optionalGroupId);
            return this.ChangeActiveOptionalGroup(envelop, item);
        }


        /// <summary>
        /// Public entry for quantity changes: no day count, end date reset, and the success flag
        /// discarded.
        /// </summary>
        public ConfigurationEnvelop SetQuantityForOption(ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity)
        {
            bool bBooling = false;
            return this.SetQuantityForOptionInternal(envelop, optionId, quantity, 0, true, ref bBooling);
        }

        /// <summary>
        /// Applies one quantity or term change to an option, then refreshes the token. External
        /// options go to the provider. Otherwise an element is chosen from the response and
        /// intermediate XML, and status reports whether the parser accepted the edit.
        /// </summary>
        public ConfigurationEnvelop SetQuantityForOptionInternal(ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity, int days, bool resetEndDate, ref bool status)
        {
            var parser = this.GetActionParser(envelop.Token);
            if (parser != null)
            {
                if(externalItemsProvider != null && this.externalItemsProvider.IsExternalOption(optionId))
                {
                    envelop = externalItemsProvider.SetQuantityForOption(parser, envelop, optionId, quantity);
                    this.RefreshToken(envelop, parser);
                    return envelop;
                }
                XElement orgElem = CCWIDToXMLService.ResolveXMLNode(optionId, parser);
                XElement intermdElem = communicator != null && communicator.OnCheckSupported() ? CCWIDToXMLService.ResolveXMLNode(optionId, parser, true) : null;
                XElement currentNode = this.ChooseElementToUpdateQty(optionId, orgElem, intermdElem);
                if (currentNode != null)
                {
                    string msg = string.Empty;
                    bool isSubsc = CCWXMLParser.IsSubscription(currentNode);
                    // days is placed on the parser only for the edit below, and the previous value
                    // is restored right after it.
                    var orgDays = parser.DaysSupported;
                    parser.DaysSupported = days;
                    string xaaskey  = optionId.GetValue("xaasParamKey");
                    string xaasVal  = optionId.GetValue("xaasParamVal");
                    // An initial term with no value takes the quantity as its value: quantity 12
                    // updates the term initial to 12.
                    if(xaaskey == "initial" && string.IsNullOrEmpty(xaasVal))
                    {
                        xaasVal = quantity.ToString();
                    }
                    var dateRangeNode = optionId.GetValue("xaasDateRangeNode");
                    // Dispatch order: a key with a value updates that XAAS term; otherwise an
                    // element under an XAAS node gets an XAAS quantity; otherwise a date-range
                    // node updates that range; otherwise the plain quantity changes.
                    bool updated = !string.IsNullOrEmpty(xaaskey) && !string.IsNullOrEmpty(xaasVal) ? parser.UpdateXAASTerm(currentNode, xaaskey, xaasVal, ref msg)  : currentNode.AmIUnderXAASNode() ? parser.UpdateXAASQty(currentNode, quantity, ref msg) : !string.IsNullOrEmpty(dateRangeNode) ? parser.UpdateXAASRangeNode(currentNode, dateRangeNode, quantity, ref msg) :  parser.UpdateQty(currentNode, quantity, ref msg);
                    parser.DaysSupported = orgDays;
                    // Set after the edit and left on the parser for the RefreshToken that follows.
                    parser.EndDaysSetMode = !resetEndDate;
                    status = updated;
                    
                    // After an accepted change to a subscription found in the response XML with
                    // resetEndDate, any chosen end date on the tree's subscription node is
                    // dropped: EndDate returns to the default DateTime and EndDateSupported to
                    // false.
                    if (isSubsc && (orgElem != null) && resetEndDate && updated)
                    {
                        // The lookup identifier copies only configPath and compoundPath from the
                        // option's identifier.
                        ItemIdentifier subscID = new ItemIdentifier();
                        subscID.CopyValue(optionId, "configPath");
                        subscID.CopyValue(optionId, "compoundPath");
                        
                        if (envelop.ConsolidatedTree != null)
                        {
                            var subsc = envelop.GetConsolidatedTreeItem(subscID);
                            if (subsc != null)
                            {
                                var dsubscNode = subsc.GetSubscriptionNode(subscID);
                                if (dsubscNode != null && dsubscNode.DateRange != null && dsubscNode.DateRange.EndDateSupported)
                                {
                                    dsubscNode.DateRange.EndDate = new DateTime();
                                    dsubscNode.DateRange.EndDateSupported = false;
                                }
                            }
                        }
                        
                        
                    }
                    this.RefreshToken(envelop, parser);
                    
                }
            }
            else if(envelop.IsStandAloneService() && externalItemsProvider != null)
            {
                // With no action parser, only a stand-alone service can still change, and only
                // through the provider.
                envelop = externalItemsProvider.UpdateStandAloneService(envelop, quantity);
            }
            
            return envelop;
        }

        /// <summary>
        /// Picks which XML element receives a quantity update. The response element is used when
        /// the check is not supported or no intermediate element exists. Otherwise the intermediate
        /// element is used, unless a response element exists and the intermediate one already has a
        /// quantity above zero.
        /// </summary>
        private XElement ChooseElementToUpdateQty(ItemIdentifier id, XElement orgelem, XElement intermidElement)
        {
            XElement retElement = null;
            if (communicator != null && !communicator.OnCheckSupported())
            {
                retElement = orgelem;
            }
            else if (intermidElement == null)
            {
                retElement = orgelem;
            }
            else
            {
                retElement = intermidElement;
                if (orgelem != null && CCWXMLParser.GetItemQty(retElement) > 0)
                {
                    retElement = orgelem;
                }
            }
            if (retElement == null)
            {
                if (CCWIDToXMLService.IsServiceRelated(id))
                {
                    retElement = orgelem;
                }
            }
            if(retElement != null)
            {
                // A false multi-flavor element is replaced by the first of its related items, when
                // there is one.
                if (retElement.IsFalseMultyFlavor())
                {
                    var list = CCWXMLParser.GetRelatedItems(retElement, retElement.GetPath(), null);
                    if (list != null)
                    {
                        var related = list.FirstOrDefault();
                        if (related != null)
                        {
                            return related;
                        }
                    }

                }
            }
            return retElement;
        }
        /// <summary>
        /// Finds the tree node by identifier and applies SetQuantity's tree-item rules. A missing
        /// node leaves the envelope unchanged.
        /// </summary>
        public ConfigurationEnvelop SetQuantityForTreeItem(ConfigurationEnvelop envelop, ItemIdentifier treeItemId, int quantity)
        {
            ConsolidatedTreeItem currentNode = envelop.GetConsolidatedTreeItem(treeItemId);

            return SetQuantity(envelop, currentNode, quantity);
        }

        /// <summary>
        /// Toggles redundancy on the option's XML node and refreshes. An identifier that does not
        /// resolve changes nothing.
        /// </summary>
        public ConfigurationEnvelop SetRedundancy(ConfigurationEnvelop envelop, ItemIdentifier optionId, bool isRedundant)
        {
            var parser = this.GetActionParser(envelop.Token);
            if (parser != null)
            {
                XElement currentNode = CCWIDToXMLService.ResolveXMLNode(optionId, parser);
                if (currentNode != null)
                {
                    string msg = string.Empty;
                    parser.UpdateRedundency(currentNode, isRedundant, ref msg);

                    this.RefreshToken(envelop, parser);
                    
                }
            }
            return envelop;
        }

        /// <summary>
        /// Sets every option with a positive quantity to zero. Identifiers are gathered first
        /// because each SetQuantityForOption call reloads the tree and replaces envelope.Options,
        /// which a loop over the live list would still be reading.
        /// </summary>
        public ConfigurationEnvelop ClearActiveOptions(ConfigurationEnvelop envelop)
        {
            if(envelop == null || envelop.Options == null)
            {
                return envelop;
            }
            List<ItemIdentifier> lstOpts = new List<ItemIdentifier>();
            foreach(var item in envelop.Options)
            {
                if(item.OriginalItem != null  && item.Qty > 0)
                {
                    lstOpts.Add(item.OriginalItem);
                }
            }
            foreach(var opt in lstOpts)
            {
                envelop =  this.SetQuantityForOption(envelop, opt, 0);
            }
            return envelop;
        }

        /// <summary>
        /// No request, so the provider receives null for it.
        /// </summary>
        public ConfigurationEnvelop GenerateEnvelop(string productName, int priceListID)
        {
            return this.GenerateEnvelopEx(productName, priceListID, null);
        }

        /// <summary>
        /// Delegates entirely to the envelope-generation provider, passing this service along.
        /// Returns null without a provider.
        /// </summary>
        public ConfigurationEnvelop GenerateEnvelopEx(string productName, int priceListID, BasicRequest request)
        {
            if (this.generateEnvelopProvider != null)
            {
               return this.generateEnvelopProvider.GenerateEnvelop(this, productName, priceListID, request);
            }
            return null;
        }

        /// <summary>
        /// Returns the state only; unlike GenerateStateAndCleanup, the token keeps its XML and
        /// credentials.
        /// </summary>
        public ConfigurationEnvelopState GenerateState(ConfigurationEnvelop envelop)
        {
            return EnvelopStateGenerator.Generate(envelop);
        }
        /// <summary>
        /// Snapshots the envelope, adds what the XML cannot restore, then cleans the token. For
        /// each parent of service, unresolved or private-content nodes, AdditionalNodes gets a node
        /// holding a copy of the parent's identifier and those same child objects. Dated
        /// subscriptions go to DateRangeSubscriptions. Stand-alone services skip both lists.
        /// </summary>
        public ConfigurationEnvelopState GenerateStateAndCleanup(ConfigurationEnvelop envelop)
        {
            var retState = EnvelopStateGenerator.Generate(envelop);

            if(envelop.ConsolidatedTree != null && retState != null)
            {
                if(!envelop.IsStandAloneService())
                {
                    Dictionary<ConsolidatedTreeItem, List<ConsolidatedTreeItem>> map = new Dictionary<ConsolidatedTreeItem, List<ConsolidatedTreeItem>>();
                    Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem> dateAlignedSubscriptions = new Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem>();
                    CollectItemsToMove(map, envelop.ConsolidatedTree, dateAlignedSubscriptions);

                    foreach (var pair in map)
                    {
                        if (retState.AdditionalNodes == null)
                        {
                            retState.AdditionalNodes = new List<ConsolidatedTreeItem>();
                        }
                        ConsolidatedTreeItem addItem = new ConsolidatedTreeItem()
                        {
                            OriginalItem = new ItemIdentifier(),
                            Children = new ConsolidatedTreeItemList()
                        };

                        // Only the identifier is copied; RestoreEnvelop uses it to find the parent
                        // again in the rebuilt tree.
                        addItem.OriginalItem.CopyContentFrom(pair.Key.OriginalItem);
                        if (pair.Value != null)
                        {
                            foreach (var child in pair.Value)
                            {
                                addItem.Children.Add(child);
                            }
                        }

                        retState.AdditionalNodes.Add(addItem);
                    }
                    foreach (var pair in dateAlignedSubscriptions)
                    {
                        var subscription = pair.Value;
                        if (subscription != null)
                        {
                            if (retState.DateRangeSubscriptions == null)
                            {
                                retState.DateRangeSubscriptions = new List<ConsolidatedTreeItem>();
                            }
                            retState.DateRangeSubscriptions.Add(subscription);
                        }
                    }
                }
                
            }
            // Cleanup runs after the state has been generated from the complete envelope.
            this.Cleanup(envelop);
            return retState;
        }

        /// <summary>
        /// Removes the XML request, response, intermediate response, stored violations and both
        /// credential entries. Other keys, such as IsValid, fixedItemsInfo and the .loc entries,
        /// stay. Afterwards GetParser and GetActionParser return null for this envelope until a
        /// request and response are stored again.
        /// </summary>
        public void Cleanup(ConfigurationEnvelop envelop)
        {
            if(envelop != null && envelop.Token != null)
            {
                envelop.Token.RemoveKey("request");
                envelop.Token.RemoveKey("response");
                envelop.Token.RemoveKey("intemidResponse");
                envelop.Token.RemoveKey("violationMessages");
                envelop.Token.RemoveKey("CCOID");
                envelop.Token.RemoveKey("CCOPWD");

            }

        }

        /// <summary>
        /// Rebuilds a working envelope from a state. The saved request is sent again through the
        /// communicator, the answer seeds a new token, and the usual initial load builds the tree.
        /// Saved extra nodes, subscription date ranges, .loc token entries and the previous
        /// selection are applied on top, and all saved token values are applied last.
        /// </summary>
        public ConfigurationEnvelop RestoreEnvelop(BasicRequest br,ConfigurationEnvelopState state, string userName, string password, bool bFinalize)
        {
            this.LogInfo("CCWConfigurationService.RestoreEnvelop => Start");
            var src = EnvelopStateGenerator.RestoreRequestStr(state);
            var query = src != null ? src.ToString() : null;
            string resp = null;
            // The request is sent only when the state yields one; the URL is derived from that
            // request.
            if (!string.IsNullOrEmpty(query))
            {
                this.communicator.GetResponse(CCWXMLParser.GetSelectURL(src), query, out resp);
            }

            ConfigurationToken token = new ConfigurationToken();
            // Both request and answer are needed. With either missing, the token has no XML and,
            // outside the stand-alone path, the initial load returns null.
            if (!string.IsNullOrEmpty(query) && !string.IsNullOrEmpty(resp))
            {
                token.SetValue("request", query, true);
                token.SetValue("response", resp, true);
            }
            // The end-of-life avoidance flag is carried into the token only for an initial
            // configuration request that asks for it.
            if(br != null && br is InitialConfigurationRequest && br.AvoidEOL())
            {
                token.SetAvoidEOL();
            }
            // Saved fixed-item information is put back, so the initial load marks those items
            // non-removable again.
            var fixedInfo = EnvelopStateGenerator.RestoreFixedInfo(state);
            if(!string.IsNullOrEmpty(fixedInfo))
            {
                token.SetValue("fixedItemsInfo", fixedInfo, true);
            }
            ConfigurationEnvelop ret = null;
            bool isStandAloneService = state != null && state.IsStandAloneService();
            // A stand-alone service is rebuilt by the provider from the first saved extra node
            // rather than from XML.
            if(isStandAloneService && this.externalItemsProvider != null && state.AdditionalNodes != null)
            {
                ret = externalItemsProvider.CreateServiceBasedEnvelopFromTree(state.AdditionalNodes.FirstOrDefault());
                ret.Token = token;
                UpdateEnvelopFormBasicRequest(br, ret, null, null);
            }else
            {
                ret = this.GetIntialEnvelopEx1(token, bFinalize, br);
            }
            if (ret != null)
            {
                ret.ValidationDate = state.ValidationDate;
                // Saved extra nodes are attached back under the parents found by identifier; nodes
                // whose parent no longer exists are dropped.
                if(!isStandAloneService && state.AdditionalNodes != null)
                {
                    if(ret.ConsolidatedTree != null)
                    {
                        Dictionary<ConsolidatedTreeItem, List<ConsolidatedTreeItem>> map = new Dictionary<ConsolidatedTreeItem, List<ConsolidatedTreeItem>>();
                        foreach (var item in state.AdditionalNodes)
                        {
                            if (item.Children != null &&
                                item.OriginalItem != null)
                            {
                                var realItem = ret.GetConsolidatedTreeItem(item.OriginalItem);
                                if (realItem != null)
                                {
                                    map[realItem] = (List<ConsolidatedTreeItem>)item.Children;
                                }
                            }
                        }
                        foreach (var pair in map)
                        {
                            ConsolidatedTreeItem prevNode = pair.Key;

                            foreach (var item in pair.Value)
                            {

                                if (prevNode.Children == null)
                                {
                                    prevNode.Children = new ConsolidatedTreeItemList();
                                }
                                prevNode.Children.Add(item);
                            }
                        }
                    }

                }
                ret.ValidationDate = state.ValidationDate;
                // Saved ranges are applied to the subscription items found by identifier, together
                // with their name and price. A new DateRangeInfo is created, so the restored item
                // does not share the state's object.
                if (state.DateRangeSubscriptions != null)
                {
                    if(ret.ConsolidatedTree != null)
                    {
                        foreach(var subscription in state.DateRangeSubscriptions)
                        {
                            if(subscription.Children != null && 
                               subscription.OriginalItem != null &&
                               subscription.DateRange != null )
                            {
                                var realItem = ret.GetConsolidatedTreeItem(subscription.OriginalItem);
                                if(realItem  != null)
                                {
                                    realItem.DateRange = new DateRangeInfo()
                                    {
                                        StartDate = subscription.DateRange.StartDate,
                                        EndDate   = subscription.DateRange.EndDate,
                                        EndDateSupported = subscription.DateRange.EndDateSupported
                                    };
                                    realItem.Name = subscription.Name;
                                    realItem.ExtendedPrice = subscription.ExtendedPrice;
                                }
                            }
                        }
                    }
                }
                if(state.Token != null && state.Token.KeyValueList != null)
                {
                    // Keys starting with .loc are written before the selection is restored; the
                    // copy of all saved keys follows only after it.
                    foreach( var tokenity in state.Token.KeyValueList)
                    {
                        if(tokenity.Key != null && tokenity.Key.IndexOf(".loc") == 0)
                        {
                            ret.Token.SetValue(tokenity.Key, tokenity.Value, true);
                        }
                    }
                }
                if (!isStandAloneService)
                {
                    // Restores the saved active tree item and group; ones that no longer exist
                    // clear the selection.
                    ret = this.ChangeActiveConsolidatedTreeItem(ret, state.ActiveConsolidatedTreeItem);
                    ret = this.ChangeActiveOptionalGroup(ret, state.ActiveOptionalGroup);
                }
                
                if (state.Token != null && state.Token.KeyValueList != null)
                {
                    // Every saved key is copied back, overwriting values set during the rebuild.
                    // An IsValid of 1 also marks the tree valid directly, because UpdateValidFlag
                    // already ran while the new token had no IsValid.
                    foreach (var tokenity in state.Token.KeyValueList)
                    {
                        if (tokenity.Key == "IsValid" && tokenity.Value == "1")
                        {
                            ret.Token.SetValue("IsValid","1",true);
                            ret.ConsolidatedTree.IsValid = true;

                        }
                        else
                        {
                            ret.Token.SetValue(tokenity.Key, tokenity.Value, true);
                        }
                    }
                }


            }
            if (ret != null)
            {
                // Totals are recalculated last, after restored nodes and date ranges changed the
                // tree.
                UpdateSummary(ret);
            }

            this.LogInfo("CCWConfigurationService.RestoreEnvelop => End");
            return ret;
        }

        /// <summary>
        /// Writes only non-empty values into CCOID and CCOPWD, so an empty argument keeps any value
        /// already there. Cleanup removes both.
        /// </summary>
        public static void UpdateCridentials(string userName, string password, ConfigurationEnvelop ret)
        {
            if (!string.IsNullOrEmpty(userName))
            {
                ret.Token.SetValue("CCOID", userName, true);
            }
            if (!string.IsNullOrEmpty(password))
            {
                ret.Token.SetValue("CCOPWD", password, true);
            }
        }

        /// <summary>
        /// Blanks the stored violations first so none from an earlier edit remain in the token,
        /// then recomputes the total price of the envelope the provider returns. Without a
        /// validation provider, the envelope comes back as it was.
        /// </summary>
        public ConfigurationEnvelop Validate(ConfigurationEnvelop envelop)
        {
            if (this.validationProvider != null)
            {
                if (envelop.Token != null)
                {
                    envelop.Token.SetValue("violationMessages", string.Empty, true);
                }
                var retValue = validationProvider.Validate(envelop);
                if (retValue != null && retValue.ConsolidatedTree != null)
                {
                    retValue.TotalPrice = retValue.ConsolidatedTree.CalculateTotalPrice();
                    UpdateValidFlag(envelop);
                }
                return retValue;


            }
            return envelop; ;
        }

        /// <summary>
        /// Returns the configuration to its starting point. When bundles can be generated, a bundle
        /// or XAAS configuration is regenerated from its product name and days. Otherwise the
        /// parser resets itself and reports whether the tree changed.
        /// </summary>
        public ConfigurationEnvelop ResetConfiguration(ConfigurationEnvelop envelop)
        {
            var parser = GetActionParser(envelop.Token);
            if (parser != null)
            {
                bool bTreeChange = true;
                bool bReconstructed = false;
                if ((communicator != null) && (communicator.GenerateInitialBundle()) && (generateEnvelopProvider != null) )
                {
                    if (parser.IsBundle || parser.ISXAAS)
                    {
                        int daysSupported = 0;
                        string prodName = null;
                        if( (parser.IsBundle && parser.GetParamsForBundle(ref prodName, ref daysSupported)) || 
                            (parser.ISXAAS  && parser.GetParamsForXASS(ref prodName, ref daysSupported)))
                        {
                            var token = generateEnvelopProvider.GenerateToken(prodName, daysSupported, envelop?.Token?.GetValue(".locCountryCode"));
                            if (token != null)
                            {
                                string request = token.GetValue("request");
                                string response = token.GetValue("response");
                                // A regenerated request equal to the current one means the
                                // configuration already is in its starting form, so the tree does
                                // not change.
                                if (request == parser.CurrentRequest)
                                {
                                    bTreeChange = false;
                                    bReconstructed = true;
                                }
                                else if (!string.IsNullOrEmpty(request) && !string.IsNullOrEmpty(response))
                                {
                                    bReconstructed = true;
                                    parser.SetNewRequestAndResponse(XDocument.Parse(request), XDocument.Parse(response));
                                }

                            }
                        }
                    }
                }
                // Falls back to the parser's own reset when regeneration did not apply or produced
                // no usable request and response.
                if (!bReconstructed)
                {
                    bReconstructed = parser.ResetConfiguration(ref bTreeChange);
                }
                if (bReconstructed)
                {
                    // An unchanged tree with no extra nodes and no dated subscriptions needs no
                    // reload, so the envelope is returned as is.
                    if (!bTreeChange && envelop.ConsolidatedTree != null)
                    {
                        Dictionary<ConsolidatedTreeItem, List<ConsolidatedTreeItem>> map = new Dictionary<ConsolidatedTreeItem, List<ConsolidatedTreeItem>>();
                        Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem> dateAlignedSubscriptions = new Dictionary<ConsolidatedTreeItem, ConsolidatedTreeItem>();
                        CollectItemsToMove(map, envelop.ConsolidatedTree, dateAlignedSubscriptions);
                        if (map.Count == 0 && dateAlignedSubscriptions.Count == 0)
                        {
                            return envelop;
                        }

                    }
                    // false drops the carried-over service, unresolved and private-content nodes,
                    // and no date ranges are moved to the reloaded tree.
                    this.RefreshToken(envelop, parser,false);

                }
            }
            return envelop;
        }

        /// <summary>
        /// Removes every removable service node at any depth. If the active item was one of them,
        /// its parent becomes active before the reload, which then carries over only the extra
        /// nodes that remain.
        /// </summary>
        public ConfigurationEnvelop ClearServices(ConfigurationEnvelop envelop)
        {
            var parser = GetActionParser(envelop.Token);
            if (parser != null)
            {
                if (envelop.ConsolidatedTree != null)
                {
                    ConsolidatedTreeItem parentForServiceWasActivee = null;
                    this.RemoveServiceRecursive(envelop, envelop.ConsolidatedTree, ref parentForServiceWasActivee);
                    if(parentForServiceWasActivee  != null)
                    {
                        this.SetActiveConsolidatedTreeItem(parser, envelop, parentForServiceWasActivee);
                    }
                    this.RefreshToken(envelop, parser);
                }
                
            }
            return envelop;
        }


        /// <summary>
        /// Removes qualifying service children of a node, then descends into the remaining
        /// children. Candidates are collected before removal so the child list is not changed while
        /// it is being enumerated. Services that are not removable stay and are searched like any
        /// other child.
        /// </summary>
        private void RemoveServiceRecursive(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem, ref ConsolidatedTreeItem ParentForServiceWasActivee)
        {
            if (treeItem == null)
            {
                return;
            }
            if (treeItem.Children == null)
            {
                return;
            }

            List<ConsolidatedTreeItem> lst = new List<ConsolidatedTreeItem>();
            foreach (var item in (List<ConsolidatedTreeItem>)treeItem.Children)
            {
                if(item.TreeItemType == ConsolidatedTreeItemType.ServiceItem && item.IsRemoveEnabled)
                {
                    lst.Add(item);
                }
            }
            foreach(var child in lst)
            {
                if (child.OriginalItem != null &&
                    envelop.ActiveConsolidatedTreeItem != null &&
                    child.OriginalItem.EqualsTo(envelop.ActiveConsolidatedTreeItem))
                {
                    ParentForServiceWasActivee = treeItem;
                }
                treeItem.Children.Remove(child);
            }
            foreach (var child in (List<ConsolidatedTreeItem>)treeItem.Children)
            {
                this.RemoveServiceRecursive(envelop, child, ref ParentForServiceWasActivee);
            }
        }

        /// <summary>
        /// Clears all subscriptions in the XML. If that succeeded and the active item has a
        /// duration, the selection moves to that item's parent. The token is refreshed whether or
        /// not anything was cleared.
        /// </summary>
        public ConfigurationEnvelop ClearSubscriptions(ConfigurationEnvelop envelop)
        {
            var parser = GetActionParser(envelop.Token);
            if (parser != null && envelop.ConsolidatedTree != null)
            {
                if (parser.ClearAllSubscriptions() && envelop.ActiveConsolidatedTreeItem != null && envelop.ConsolidatedTree != null && !string.IsNullOrEmpty(envelop.ActiveConsolidatedTreeItem.GetValue("duration")))
                {
                    ConsolidatedTreeItem parentItem = null;
                    envelop.ConsolidatedTree.GetConsolidatedTreeItem(envelop.ActiveConsolidatedTreeItem, ref parentItem);
                    if (parentItem != null)
                    {
                        this.SetActiveConsolidatedTreeItem(parser, envelop, parentItem);

                    }
                }
                this.RefreshToken(envelop, parser);
            }
            return envelop;
        }
        /// <summary>
        /// Passes the node and Qty to the parser's clone, which fills map with replacement data
        /// that becomes ReplaceInfo entries. The reload then copies the source's extra nodes onto
        /// each clone through AddItemsForReplace. A clone that reports failure still refreshes when
        /// violations were recorded.
        /// </summary>
        public  ConfigurationEnvelop CloneTreeItem(ConfigurationEnvelop envelop, ItemIdentifier treeItemID, int Qty)
        {
            var parser = this.GetActionParser(envelop.Token);
            if (parser != null)
            {
                if(envelop.ConsolidatedTree != null)
                {
                    var currentNode = CCWIDToXMLService.ResolveXMLNode(treeItemID, parser);
                    if (currentNode != null)
                    {
                        List<Dictionary<string, Dictionary<string, string>>> map = new List<Dictionary<string, Dictionary<string, string>>>();
                        if (parser.CloneTreeItem(currentNode, Qty,map) || parser.ViolatedErrorsXML != null)
                        {
                            List<ReplaceInfo> replaceInfoList = CCWIDToXMLService.ToToReplaceInfoList(treeItemID, map);
                            this.RefreshToken(envelop, parser, true, replaceInfoList);
                        }
                    }
                }
                
            }
            return envelop;

        }
        /// <summary>
        /// Logging is optional: with no logger the message is dropped.
        /// </summary>
        private void LogInfo(string message)
        {
            if(this.logger != null)
            {
                this.logger.Info(message);
            }
        }
        private void LogError(string message)
        {
            if(this.logger != null)
            {
                this.logger.Error(message);
            }
        }

        /// <summary>
        /// Only an InitialConfigurationRequest contributes; for other types, or an envelope without
        /// a token, nothing happens. The price list id is always written, while country code and
        /// STK are written only when non-empty.
        /// </summary>
        public static void UpdateTokenFromRequest<T>(T request, ConfigurationEnvelop envelop)
        {
            InitialConfigurationRequest initReq = request as InitialConfigurationRequest;
            if(initReq != null && envelop.Token != null)
            {
                envelop.Token.SetValue("CCOPLID", initReq.PriceListID.ToString(), true);
                if(!string.IsNullOrEmpty(initReq.CountryCode))
                {
                    envelop.Token.SetValue("CountryCode", initReq.CountryCode,true);
                }
                if(!string.IsNullOrEmpty(initReq.STK))
                {
                    envelop.Token.SetValue("STK", initReq.STK,true);
                }
            }
        }

        /// <summary>
        /// Delegates to the provider with this service; returns null when there is none.
        /// </summary>
        public ConfigurationEnvelop XMLToEnvelop(string xml, int priceListID)
        {
            if(generateEnvelopProvider != null)
            {
                return generateEnvelopProvider.XMLToEnvelop(this, xml, priceListID);
            }
            return null;
        }

        /// <summary>
        /// Callback form; without a validation provider the callback is never invoked.
        /// </summary>
        public void AsyncGetCiscoOneCandidate(ConfigurationEnvelop envelop, Func<string,bool> method )
        {
            if(this.validationProvider != null)
            {
                this.validationProvider.AsyncGetCiscoOneCandidate(this, envelop, method);
            }
        }

        /// <summary>
        /// Task form; without a validation provider it completes at once with a null result.
        /// </summary>
        public Task<string> AsyncGetCiscoOneCandidate(ConfigurationEnvelop envelop)
        {
            if (this.validationProvider != null)
            {
                return this.validationProvider.AsyncGetCiscoOneCandidate(this, envelop);
            }
            return Task.FromResult<string>(null);

        }

        /// <summary>
        /// Applies a date range to a subscription, XAAS or external option. For a subscription with
        /// an end date, the range is first converted to a duration and a start-day count and
        /// applied as a quantity without resetting the end date.
        /// </summary>
        public ConfigurationEnvelop SetDateRange(ConfigurationEnvelop envelop, ItemIdentifier optionId, DateRangeInfo rangeInfo)
        {
            int duration = 0;
            if(optionId != null && 
               !string.IsNullOrEmpty(optionId.GetValue("subscriptionsku")) &&
               rangeInfo != null &&
               rangeInfo.EndDateSupported )
            {
                // An inverted range, with start after end, is refused before anything changes.
                if (rangeInfo.StartDate > rangeInfo.EndDate)
                {
                    return envelop;

                }

                int inidays = 0;
                // CalculateDuration returns the duration and fills inidays, which becomes the
                // parser's day setting for the update.
                duration = EnvelopExtensions.CalculateDuration(rangeInfo, ref inidays );

                bool sts = false;
                envelop = this.SetQuantityForOptionInternal(envelop, optionId, duration, inidays, false, ref sts);
               
                // A rejected update stops here, so the dates are not stored on a subscription
                // whose quantity did not change.
                if(!sts)
                {
                    return envelop;
                }
            }
            
                
                var parser = this.GetActionParser(envelop.Token);
                if (parser != null)
                {
                    // XAAS dates are written as a startdate parameter and, when an end date is
                    // supported, an enddate parameter. The token is refreshed only if the parser
                    // accepts them, and the method returns in either case.
                    if(!string.IsNullOrEmpty(optionId?.GetValue("xaasstartdate")))
                    {
                        var currentNode = CCWIDToXMLService.ResolveXMLNode(optionId, parser);
                        List<Tuple<string, DateTime>> list = new List<Tuple<string, DateTime>>();
                        if (rangeInfo != null)
                        {
                            list.Add(new Tuple<string, DateTime>("startdate", rangeInfo.StartDate));
                            if (rangeInfo.EndDateSupported)
                            {
                                list.Add(new Tuple<string, DateTime>("enddate", rangeInfo.EndDate));
                            }
                        }
                        if(currentNode != null)
                        {
                            string msg = null;
                            if(parser.UpdateXAASDateParam(currentNode, list,ref msg))
                            {
                                this.RefreshToken(envelop, parser);
                            }
                        }
                        return envelop;
                    }
                    if (this.externalItemsProvider != null && this.externalItemsProvider.IsExternalOption(optionId))
                    {
                        envelop = externalItemsProvider.SetDateRange(parser, envelop, optionId, rangeInfo);
                        this.RefreshToken(envelop, parser);

                        return envelop;
                    }else if(optionId != null && !string.IsNullOrEmpty(optionId.GetValue("subscriptionsku")))
                    {
                        // The tree node gets the range only when its duration matches the one just
                        // computed or the range has no end date; a null range clears it. The
                        // following RefreshToken carries the range into the reloaded tree as a
                        // dated subscription.
                        var subscTreeItem = envelop.ConsolidatedTree.GetSubscriptionNode(optionId);
                        if(subscTreeItem != null)
                        {
                            if(rangeInfo == null)
                            {
                                subscTreeItem.DateRange = null;
                            }else if(subscTreeItem.OriginalItem.GetValue("duration") == duration.ToString() || !rangeInfo.EndDateSupported)
                            {
                                subscTreeItem.DateRange = new DateRangeInfo()
                                {
                                    EndDate = rangeInfo.EndDate,
                                    EndDateSupported= rangeInfo.EndDateSupported,
                                    StartDate = rangeInfo.StartDate
                                };
                            }
                        }
                        this.RefreshToken(envelop, parser);
                        return envelop;
                    }

                }
            

            return envelop;
        }

        /// <summary>
        /// Delegates to the validation provider; without one, the envelope is returned unchanged.
        /// </summary>
        public ConfigurationEnvelop TranslateToCiscoOne(ConfigurationEnvelop envelop)
        {
            if(this.validationProvider != null)
            {
                return this.validationProvider.TranslateToCiscoOne(this, envelop);
            }
            return envelop;
        }

        /// <summary>
        /// Replaces the communicator used for later parsers and checks, and forwards it to the
        /// generation and validation providers when they are set.
        /// </summary>
        public void OverideCommunicator(IBeldeTia communicator)
        {
            this.communicator = communicator;
            if(generateEnvelopProvider != null)
            {
                this.generateEnvelopProvider.OverideCommunicator(communicator);
            }
            if(validationProvider != null)
            {
                this.validationProvider.OverideCommunicator(communicator);

            }
        }

        public IValidationProvider GetValidationProvider()
        {
            return this.validationProvider;
        }
    }
}
