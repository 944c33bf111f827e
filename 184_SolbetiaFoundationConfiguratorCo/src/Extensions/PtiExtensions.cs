/*
 * Compares an original product tree with an edited copy and turns the differences into a flat list
 * of PtiAction records: node adds, deletes and field updates, plus attribute and location adds,
 * deletes and updates. Nodes on both sides are matched by ClientID parsed as a Guid, through two
 * id maps built first. Those maps then feed the added-node pass and then the deleted/updated pass,
 * all appending to one shared action list. Other helpers send attribute updates through
 * IUpdateConfig or spec requests through IProductSpecProviderService and copy attribute ids,
 * AttributeTree or values back onto the returned items. A last group filters or tags top-level
 * items by the SXAdvisorRelated attribute.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.CommunicationServiceContract;
using Solbetia.Foundation.CommunicationServiceContract.Interfaces;
using System.Collections.Concurrent;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    /// <summary>
    /// Stateless helpers; the only shared member is the static attribute name used by the advisor
    /// helpers at the end.
    /// </summary>
    public static class PtiExtensions
    {
        // Alter according to Product Config Schema
        public static readonly string SXAdvisorRelatedAttributeName = "SXAdvisorRelated";

        /// <summary>
        /// Starts an empty action list, fills it through the four-argument overload and returns it.
        /// </summary>
        public static List<PtiAction> GetChanges(this ProductTreeItem pti, ProductTreeItem modifiedPti, List<string> attributesToIgnore)
        {
            var actions = new List<PtiAction>();
            GetChanges(pti, modifiedPti, attributesToIgnore, actions);
            return actions;
        }
        
        /// <summary>
        /// Appends to the caller's list, so actions already in it stay first and shift the Order
        /// numbers that add actions receive. A null original tree yields an empty map, so the whole
        /// edited tree comes out as add actions under a null parent and no deletes.
        /// </summary>
        public static void GetChanges(this ProductTreeItem pti, ProductTreeItem modifiedPti, List<string> attributesToIgnore, List<PtiAction> actions)
        {
            // Only the edited side is checked here; a null original is handled by the map builder
            // returning an empty map.
            if (modifiedPti == null)
            {
                throw new Exception("Not Supported");
            }
            // Forming map of guid to pti for both the old and new
            var ptiIdMap = CreateIdToPtiMap(pti);
            // Both maps are keyed by ClientID, not by Id, so a node counts as the same node only
            // when its ClientID survives the edit.
            var modifiedPtiToIdMap = CreateIdToPtiMap(modifiedPti);

            // Handling Added 
            HandleAddedPtis(modifiedPti, ptiIdMap, actions);
            // Handle Deleted/Updated
            HandleDeletedAndUpdatedPtis(pti, modifiedPti, ptiIdMap, modifiedPtiToIdMap, attributesToIgnore, actions);
        }

        /// <summary>
        /// Returns null rather than an empty sequence for a null item. The predicate stops descent
        /// at nodes with a null or empty Children list, and the selector yields that list.
        /// </summary>
        public static IEnumerable<ProductTreeItem> GetDescendantsWithRoot(this ProductTreeItem pti)
        {
            if (pti == null)
            {
                return null;
            }
            return GenericHelper.GetDescendantsWithRoot(pti, (cur) => cur.Children != null && cur.Children.Any(), (cur) => cur.Children);
        }

        /// <summary>
        /// Collects, for every item and each of its descendants that has attributes, one update
        /// entry per attribute whose key is in attrNames, tagged with the node's Id. The entries
        /// and the whole input list go to updateConfig in one request. The returned items come from
        /// the response, not the inputs; with bCreateGuid their attribute ids are first aligned
        /// with the inputs. A null response returns null.
        /// </summary>
        public static IEnumerable<ProductTreeItem> UpdateAttributeTree(IEnumerable<string> attrNames, IEnumerable<ProductTreeItem> ptis, IUpdateConfig updateConfig, bool bCreateGuid = true)
        {
            // A HashSet gives constant-time key checks inside the per-attribute filter below.
            HashSet<string> hs = new HashSet<string>(attrNames.Distinct());
            List<UpdateAttributeNodeType> updatelist = ptis.SelectMany(cur1 => cur1.GetDescendantsWithRoot().Where(cur => cur.Attributes != null)
                     .SelectMany(cur => {
                         var dictionary = cur.GetAttrValMap();// covert all attributes to dict
                         if (dictionary == null)
                             return null;
                         // for each k ,v register as update
                         return dictionary.Where(pair => hs.Contains(pair.Key)).Select(pair => new UpdateAttributeNodeType() { AttributeName = pair.Key, AttributeValue = pair.Value, Id = cur.Id });
                     })
                ).ToList();

            UpdateAttributeProductTreeListRequest request = new UpdateAttributeProductTreeListRequest()
            {
                UpdateList = updatelist,
                PayLoad = ptis != null ? ptis.ToList() : null
            };
            // One call carries all updates for all trees, so the service sees the complete payload
            // alongside the list.
            UpdateAttributeProductTreeListResponse updateAttributeResponse = updateConfig.UpdateAttributes(request);
            if (updateAttributeResponse == null)
                return null;
            // Ids are copied only when the caller asked for them and the service sent items back.
            if (updateAttributeResponse.PayLoad != null && bCreateGuid)
            {
                UpdateAttrGuild(ptis, updateAttributeResponse.PayLoad);
            }

            return updateAttributeResponse.PayLoad;
        }

        /// <summary>
        /// Same as the name-list overload, except that a key of attrNamesMap selects an attribute
        /// and its value is the name sent as AttributeName. Example: map {"Color" → "ColourCode"}
        /// and a node with Color = "Red" produce an entry with AttributeName "ColourCode",
        /// AttributeValue "Red" and that node's Id.
        /// </summary>
        public static IEnumerable<ProductTreeItem> UpdateAttributeTree(Dictionary<string, string> attrNamesMap, IEnumerable<ProductTreeItem> ptis, IUpdateConfig updateConfig, bool bCreateGuid)
        {
            List<UpdateAttributeNodeType> updatelist = ptis.SelectMany(cur1 => cur1.GetDescendantsWithRoot().Where(cur => cur.Attributes != null)
                     .SelectMany(cur => {
                         var dictionary = cur.GetAttrValMap();// covert all attributes to dict
                         if (dictionary == null)
                             return null;
                         // for each k ,v register as update
                         return dictionary.Where(pair => attrNamesMap.ContainsKey(pair.Key)).Select(pair => new UpdateAttributeNodeType() { AttributeName = attrNamesMap[pair.Key], AttributeValue = pair.Value, Id = cur.Id });
                     })
                ).ToList();

            UpdateAttributeProductTreeListRequest request = new UpdateAttributeProductTreeListRequest()
            {
                UpdateList = updatelist,
                PayLoad = ptis != null ? ptis.ToList() : null
            };
            UpdateAttributeProductTreeListResponse updateAttributeResponse = updateConfig.UpdateAttributes(request);
            if (updateAttributeResponse == null)
                return null;
            if (updateAttributeResponse.PayLoad != null && bCreateGuid)
            {
                UpdateAttrGuild(ptis, updateAttributeResponse.PayLoad);
            }

            return updateAttributeResponse.PayLoad;
        }

        /// <summary>
        /// Builds and sends the same request as UpdateAttributeTree, but returns nothing: the
        /// response's AttributeTree values are written onto the caller's own items, matched by Id.
        /// </summary>
        public static void UpdateAttributeTreeAlter(IEnumerable<string> attrNames, IEnumerable<ProductTreeItem> ptis, IUpdateConfig updateConfig, bool bCreateGuid = true)
        {
            HashSet<string> hs = new HashSet<string>(attrNames.Distinct());
            List<UpdateAttributeNodeType> updatelist = ptis.SelectMany(cur1 => cur1.GetDescendantsWithRoot().Where(cur => cur.Attributes != null)
                     .SelectMany(cur => {
                         var dictionary = cur.GetAttrValMap();// covert all attributes to dict
                         if (dictionary == null)
                             return null;
                         // for each k ,v register as update
                         return dictionary.Where(pair => hs.Contains(pair.Key)).Select(pair => new UpdateAttributeNodeType() { AttributeName = pair.Key, AttributeValue = pair.Value, Id = cur.Id });
                     })
                ).ToList();

            UpdateAttributeProductTreeListRequest request = new UpdateAttributeProductTreeListRequest()
            {
                UpdateList = updatelist,
                PayLoad = ptis != null ? ptis.ToList() : null
            };
            UpdateAttributeProductTreeListResponse updateAttributeResponse = updateConfig.UpdateAttributes(request);
            // When the response has no items, the inputs are left unchanged.
            if (updateAttributeResponse.PayLoad != null)
            {
                MergeAttrTrees(ptis, updateAttributeResponse.PayLoad);
            }
        }

        /// <summary>
        /// Map-based variant of the in-place update: keys pick attributes and values are the names
        /// sent to the service, as in the map overload of UpdateAttributeTree.
        /// </summary>
        public static void UpdateAttributeTreeAlter(Dictionary<string, string> attrNamesMap, IEnumerable<ProductTreeItem> ptis, IUpdateConfig updateConfig, bool bCreateGuid)
        {
            List<UpdateAttributeNodeType> updatelist = ptis.SelectMany(cur1 => cur1.GetDescendantsWithRoot().Where(cur => cur.Attributes != null)
                     .SelectMany(cur => {
                         var dictionary = cur.GetAttrValMap();// covert all attributes to dict
                         if (dictionary == null)
                             return null;
                         // for each k ,v register as update
                         return dictionary.Where(pair => attrNamesMap.ContainsKey(pair.Key)).Select(pair => new UpdateAttributeNodeType() { AttributeName = attrNamesMap[pair.Key], AttributeValue = pair.Value, Id = cur.Id });
                     })
                ).ToList();

            UpdateAttributeProductTreeListRequest request = new UpdateAttributeProductTreeListRequest()
            {
                UpdateList = updatelist,
                PayLoad = ptis != null ? ptis.ToList() : null
            };
            UpdateAttributeProductTreeListResponse updateAttributeResponse = updateConfig.UpdateAttributes(request);
            if (updateAttributeResponse.PayLoad != null)
            {
                MergeAttrTrees(ptis, updateAttributeResponse.PayLoad);
            }
        }

        /// <summary>
        /// Flattens both lists (every root and descendant) into Id-keyed dictionaries, skipping
        /// nodes whose Id is Guid.Empty. Each source node whose Id also appears on the destination
        /// side takes that node's AttributeTree. Example: source node Id A and returned node Id A
        /// with tree T leave the source node holding T; source nodes without a match keep theirs.
        /// Two nodes with the same non-empty Id on one side make ToDictionary throw.
        /// </summary>
        private static void MergeAttrTrees(IEnumerable<ProductTreeItem> ptis, IEnumerable<ProductTreeItem> destList)
        {
            Dictionary<Guid, ProductTreeItem> srcMap = ptis?.SelectMany(cur => cur.GetDescendantsWithRoot()).Where(cur => cur.Id != Guid.Empty).ToDictionary(cur => cur.Id, cur => cur);
            Dictionary<Guid, ProductTreeItem> dstMap = destList?.SelectMany(cur => cur.GetDescendantsWithRoot()).Where(cur => cur.Id != Guid.Empty).ToDictionary(cur => cur.Id, cur => cur);
            // If either list is null, no tree is copied.
            if (srcMap != null && dstMap != null)
            {
                foreach (var cur in srcMap)
                {
                    ProductTreeItem item = null;
                    if (dstMap.TryGetValue(cur.Key, out item) && item != null)
                    {
                        cur.Value.AttributeTree = item.AttributeTree;
                    }
                }
            }
        }

        /// <summary>
        ///  Keep original guid if possible
        /// </summary>
        private static void UpdateAttrGuild(IEnumerable<ProductTreeItem> srcList, List<ProductTreeItem> list)
        {
            // Maps each non-empty input Id to its attributes keyed by Key, keeping the first
            // attribute when a key repeats; a node with null Attributes maps to null.
            var dict = srcList?.SelectMany(cur => cur.GetDescendantsWithRoot()).Where(cur => cur.Id != Guid.Empty).ToDictionary(cur => cur.Id, cur => cur.Attributes == null ? null : cur.Attributes.GroupBy(cur1 => cur1.Key).ToDictionary(cur1 => cur1.Key, cur1 => cur1.FirstOrDefault()));
            // Walks every node of every returned tree, including roots, and fixes the Id of each
            // attribute on it.
            list.ForEach(cur => cur.GetDescendantsWithRoot().ToList().ForEach(cur1 => {
                Dictionary<string, NAttribute> subDict = null;
                // subDict stays null when there are no inputs or the returned node's Id has no
                // input node, so every attribute on it falls through to the empty-Id check.
                if (dict != null && !dict.TryGetValue(cur1.Id, out subDict))
                    subDict = null;
                if (cur1.Attributes != null)
                {
                    foreach (var attr in cur1.Attributes)
                    {
                        NAttribute ori = null;
                        // On a key match the original attribute's Id is copied even over a
                        // non-empty returned Id. The entry is then removed, so a second attribute
                        // with the same key on the returned node cannot take the same Id. Example:
                        // input node has Color(id1); returned node has Color and Size with empty
                        // Ids, so Color gets id1 and Size gets a new Guid.
                        if(subDict != null && subDict.TryGetValue(attr.Key, out ori) && ori != null)
                        {
                            subDict.Remove(attr.Key);
                            attr.Id = ori.Id;
                        }
                        // Attributes with no original counterpart and no Id get a fresh Guid, so
                        // none leaves here with Guid.Empty.
                        if(attr.Id == Guid.Empty)
                        {
                            attr.Id = Guid.NewGuid();
                        }
                    }
                }
            }));
        } 

        /// <summary>
        /// Asks the spec service for the attributes named by the map's keys across the whole
        /// payload, then writes the resulting values back as attributes on the returned items. The
        /// returned items come from the response, not the inputs.
        /// </summary>
        public static IEnumerable<ProductTreeItem> RevertNAttributes(Dictionary<string, string> attrNamesMap, IEnumerable<ProductTreeItem> ptis, IProductSpecProviderService scpcService, bool bCreateGuid)
        {
                 var responseMultipleItems = scpcService.GetSpecs(new BaseProductTreeListRequest()
                 {
                     PayLoad = ptis != null ? ptis.ToList() : null,
                     SpecParams = new SpecRequestParams()
                     {
                         AttributeNames = attrNamesMap.Keys.ToList()
                     }
                 });
            // The per-node update happens only when the service returned items; the returned list
            // is given back either way.
            if (responseMultipleItems.PayLoad != null)
                 responseMultipleItems.PayLoad.ForEach(cur => cur.GetDescendantsWithRoot().ToList().ForEach(cur1 =>
                {
                    // Nodes without spec items get no attribute update but still have SpecInfo
                    // cleared below.
                    if (cur1.SpecInfo?.Items != null)
                    {
                        // Groups spec items by Name and takes the string value of the first item
                        // per name. Only names that are map keys are kept, and each is renamed to
                        // its map value. Example: map {"Color" → "ColourCode"} and spec items
                        // Color = "Red", Size = "M" yield {"ColourCode": "Red"}. Two keys that map
                        // to the same value make the second ToDictionary throw.
                        var attrValDict = cur1.SpecInfo?.Items.GroupBy(cur2 => cur2.Name).ToDictionary(cur2 => cur2.Key, cur2 => cur2.Select(cur3 => cur3.GetStringValue()).FirstOrDefault()).Where(pair => attrNamesMap.ContainsKey(pair.Key)).ToDictionary(pair=>attrNamesMap[pair.Key],pair=>pair.Value);
                        cur1.UpdateAttributes(attrValDict, bCreateGuid);
                    }
                    // SpecInfo is cleared on every visited node, so the returned items carry
                    // attributes but no spec data.
                    cur1.SpecInfo = null;
                }));
             return responseMultipleItems.PayLoad;
        }

        /// <summary>
        /// Name-list variant: the requested names are deduplicated, and no name filter or renaming
        /// is applied to the response. Every spec item name the service returns is written as an
        /// attribute under that same name.
        /// </summary>
        public static IEnumerable<ProductTreeItem> RevertNAttributes(IEnumerable<string> attrNames, IEnumerable<ProductTreeItem> ptis, IProductSpecProviderService scpcService, bool bCreateGuid)
        {
            var responseMultipleItems = scpcService.GetSpecs(new BaseProductTreeListRequest()
            {
                PayLoad = ptis != null ? ptis.ToList() : null,
                SpecParams = new SpecRequestParams()
                {
                    AttributeNames = attrNames.Distinct().ToList()
                }
            });
            if (responseMultipleItems.PayLoad != null)
                responseMultipleItems.PayLoad.ForEach(cur => cur.GetDescendantsWithRoot().ToList().ForEach(cur1 =>
                {
                    if (cur1.SpecInfo?.Items != null)
                    {
                        // The first string value per Name wins when the service returns several
                        // items with one name.
                        Dictionary<string, string> attrValDict = cur1.SpecInfo?.Items.GroupBy(cur2 => cur2.Name).ToDictionary(cur2 => cur2.Key, cur2 => cur2.Select(cur3 => cur3.GetStringValue()).FirstOrDefault());
                        AttributeExtensions.UpdateAttributes(cur1,attrValDict, bCreateGuid);
                    }
                    cur1.SpecInfo = null;
                }));
            return responseMultipleItems.PayLoad;
        }

        /// <summary>
        /// Iterates the original map. A ClientID present on both sides gets field, attribute and
        /// location comparisons, appended in that order. A ClientID missing from the edited side
        /// gets a delete action. A removed subtree therefore yields one delete per node, since each
        /// descendant's ClientID is also gone. Delete and update actions refer to nodes by Id,
        /// while matching uses ClientID.
        /// </summary>
        public static void HandleDeletedAndUpdatedPtis(ProductTreeItem pti, ProductTreeItem modifiedPti,
            Dictionary<Guid, ProductTreeItem> ptiToIdMap, Dictionary<Guid, ProductTreeItem> modifiedPtiToIdMap, List<string> attributesToIgnore, List<PtiAction> result)
        {
            foreach (var ptiPair in ptiToIdMap)
            {
                // Compare shared nodes
                if (modifiedPtiToIdMap.ContainsKey(ptiPair.Key))
                {
                    var otherPti = modifiedPtiToIdMap[ptiPair.Key];
                    // A null entry on either side stops the whole diff with an exception, leaving
                    // the actions appended so far in the caller's list.
                    if (otherPti == null || ptiPair.Value == null)
                    {
                        throw new Exception("Not Supported" );
                    }
                    ptiPair.Value.CompareProductTreeItems(otherPti, result);
                    // Handling attribute deletions and additions
                    HandleAttributes(ptiPair.Value, otherPti, attributesToIgnore, result);
                    HandleLocations(ptiPair.Value, otherPti, result);
                }
                else
                {
                    var key = ptiPair.Key;
                    // A deleted node must have a non-empty ClientID and an item; otherwise the
                    // diff throws.
                    if (key == Guid.Empty || ptiPair.Value == null)
                    {
                        throw new Exception("Not Supported" );
                    }
                    // The parent is the first original node whose Children list contains this
                    // item. A deleted root has no such node and gets Guid.Empty as its parent id.
                    // The search scans every original node for each deletion.
                    var parentPti = ptiToIdMap.Values.FirstOrDefault(p => p != null && p.Children != null && p.Children.Contains(ptiPair.Value));
                    var action = new PtiActionDelete() { PtiToDelete = ptiPair.Value.Id, ParentPtiId = parentPti != null ? parentPti.Id : Guid.Empty, ActionType = PtiActionType.ActionDelete };
                    result.Add(action);
                }
            }
        }
        /// <summary>
        /// Pairs attributes by Key, skipping any key in attributesToIgnore on both passes, so that
        /// list must be non-null whenever either item has attributes. Example: original {Color =
        /// Red, Size = M} and edited {Color = Blue, Weight = 2} yield an update for Color with
        /// Value Blue, a delete for Size and an add for Weight. All three carry the original item's
        /// Id.
        /// </summary>
        public static void HandleAttributes(ProductTreeItem pti, ProductTreeItem modifiedPti, List<string> attributesToIgnore, List<PtiAction> actions)
        {
            if (pti.Attributes != null)
            {
                foreach (var attr in pti.Attributes)
                {
                    // Deleted Attribute
                    if (attributesToIgnore.Contains(attr.Key))
                        continue;
                    var modified = modifiedPti.Attributes?.Where(a => a.Key == attr.Key);
                    // No attribute with this key on the edited side, or no attributes at all
                    // there, means the original attribute was removed.
                    if (modified == null || modified.Count() == 0)
                    {
                        var action = new PtiActionDeleteAttribute() { ActionType = PtiActionType.ActionDelete, AttributeId = attr.Id, PtiId = pti.Id };
                        actions.Add(action);
                    }
                    else
                    {
                        // With repeated keys, only the first edited attribute with the key is
                        // compared, and every original attribute with that key is compared against
                        // it.
                        var modifiedAttr = modified.FirstOrDefault();
                        // The keys already match through the filter above, so the Value comparison
                        // decides. Only Value is ever put into Changes.
                        if (attr.Key != modifiedAttr.Key || attr.Value != modifiedAttr.Value)
                        {
                            var action = new PtiActionUpdateAttribute() { ActionType = PtiActionType.ActionUpdate, AttributeId = attr.Id, PtiId = pti.Id, Changes = new Dictionary<string, object>() };
                            if (attr.Value != modifiedAttr.Value)
                                action.Changes["Value"] = modifiedAttr.Value;
                            actions.Add(action);
                        }
                    }
                }
            }
            if (modifiedPti.Attributes != null)
            {
                foreach (var modifiedAttr in modifiedPti.Attributes)
                {
                    if (attributesToIgnore.Contains(modifiedAttr.Key))
                        continue;
                    var attr = pti.Attributes?.Where(a => a.Key == modifiedAttr.Key);
                    // The add pass records keys absent from the original, including every key when
                    // the original has no attributes. It keeps the edited attribute's own Id, Key
                    // and Value.
                    if (attr == null || attr.Count() == 0)
                    {
                        PtiActionAttribute action = new PtiActionAddAttribute() { ActionType = PtiActionType.ActionAdd, AttributeId = modifiedAttr.Id, PtiId = pti.Id, Key = modifiedAttr.Key, Value = modifiedAttr.Value };
                        actions.Add(action);
                    }
                }
            }
        }
        /// <summary>
        /// The deletion pass reads the edited side's Locations.Locations without a null check, so
        /// the edited item needs non-null Locations when the original has locations.
        /// </summary>
        public static void HandleLocations(ProductTreeItem pti, ProductTreeItem modifiedPti, List<PtiAction> actions)
        {
            // First pass: each original location is looked up among the edited ones with
            // NLocation.Find. A match goes to CompareLocations, which may add an update. A miss
            // becomes a delete action.
            if (pti.Locations != null && pti.Locations.Locations != null)
            {
                foreach (var location in pti.Locations.Locations)
                {
                    var otherLocation = location.Find(modifiedPti.Locations.Locations);
                    if (otherLocation != null)
                    {
                        CompareLocations(location, otherLocation, pti, actions);
                    }
                    else
                    {
                        var action = new PtiActionDeleteLocation() { ActionType = PtiActionType.ActionDelete, LoactionId = location.Id, PtiId = pti.Id };
                        actions.Add(action);
                    }
                }
            }
            // Second pass: edited locations with no counterpart in the original become add actions
            // carrying the edited NLocation object. When the original has no locations, all of
            // them are adds.
            if (modifiedPti.Locations != null && modifiedPti.Locations.Locations != null)
            {
                foreach (var modifiedLocation in modifiedPti.Locations.Locations)
                {
                    var otherLocation = (pti.Locations == null || pti.Locations.Locations == null) ? null : modifiedLocation.Find(pti.Locations.Locations);
                    // Handling Adding Location
                    if (otherLocation == null)
                    {
                        var action = new PtiActionAddLocation() { ActionType = PtiActionType.ActionAdd, LocationToAdd = modifiedLocation, PtiId = pti.Id };
                        actions.Add(action);
                    }
                }
            }
        }
        /// <summary>
        /// Builds at most one update action for a matched location pair, with dotted keys such as
        /// "Address.City" or "Type.Name". Null fields on the edited side never clear a value. The
        /// result is true when nothing changed and false when an update action was appended.
        /// </summary>
        public static bool CompareLocations(NLocation location, NLocation otherLocation, ProductTreeItem pti, List<PtiAction> actions)
        {
            if (location == null || otherLocation == null)
            {
                throw new Exception("NLocation is null");
            }
            var action = new PtiActionUpdateLocation() { ActionType = PtiActionType.ActionUpdate, Changes = new Dictionary<string, object>(), PtiId = pti.Id };

            // When the original had no address, every non-null field of the edited address is
            // recorded, including ClientID and Id, which the both-present branch below does not
            // compare.
            if (otherLocation.Address != null && location.Address == null)
            {
                var prefix = "Address.";
                if (otherLocation.Address.Street != null)
                {
                    action.Changes[prefix + "Street"] = otherLocation.Address.Street;
                }
                if (otherLocation.Address.Name != null)
                {
                    action.Changes[prefix + "Name"] = otherLocation.Address.Name;
                }
                if (otherLocation.Address.Street1 != null)
                {
                    action.Changes[prefix + "Street1"] = otherLocation.Address.Street1;
                }
                if (otherLocation.Address.Street2 != null)
                {
                    action.Changes[prefix + "Street2"] = otherLocation.Address.Street2;
                }
                if (otherLocation.Address.Street3 != null)
                {
                    action.Changes[prefix + "Street3"] = otherLocation.Address.Street3;
                }
                if (otherLocation.Address.City != null)
                {
                    action.Changes[prefix + "City"] = otherLocation.Address.City;
                }
                if (otherLocation.Address.StateOrProvince != null)
                {
                    action.Changes[prefix + "StateOrProvince"] = otherLocation.Address.StateOrProvince;
                }
                if (otherLocation.Address.ZipCode != null)
                {
                    action.Changes[prefix + "ZipCode"] = otherLocation.Address.ZipCode;
                }
                if (otherLocation.Address.CountryCode != null)
                {
                    action.Changes[prefix + "CountryCode"] = otherLocation.Address.CountryCode;
                }
                if (otherLocation.Address.Floor != null)
                {
                    action.Changes[prefix + "Floor"] = otherLocation.Address.Floor;
                }
                if (otherLocation.Address.Room != null)
                {
                    action.Changes[prefix + "Room"] = otherLocation.Address.Room;
                }
                if (otherLocation.Address.Building != null)
                {
                    action.Changes[prefix + "Building"] = otherLocation.Address.Building;
                }
                if (otherLocation.Address.AddressNotes != null)
                {
                    action.Changes[prefix + "AddressNotes"] = otherLocation.Address.AddressNotes;
                }
                if (otherLocation.Address.ClientID != null)
                {
                    action.Changes[prefix + "ClientID"] = otherLocation.Address.ClientID;
                }
                if (otherLocation.Address.Id != null)
                {
                    action.Changes[prefix + "Id"] = otherLocation.Address.Id;
                }
            }
            // if both != null 
            if (location.Address != null && otherLocation.Address != null)
            {
                var prefix = "Address.";
                if (otherLocation.Address.Street != null && location.Address.Street != otherLocation.Address.Street)
                {
                    action.Changes[prefix + "Street"] = otherLocation.Address.Street;
                }
                // A change from a null name to "Default" is not recorded. Any other differing
                // non-null name, such as "Main" to "Default", is.
                if (otherLocation.Address.Name != null && location.Address.Name != otherLocation.Address.Name)
                {
                    if (location.Address.Name == "Default" && otherLocation.Address.Name == null)
                    {
                        // DONT CHANGE SINCE HAS TO BE DEFAULT
                    }
                    else if (location.Address.Name == null && otherLocation.Address.Name == "Default")
                    {
                        // DONT CHANGE SINCE HAS TO BE DEFAULT
                    }
                    else
                        action.Changes[prefix + "Name"] = otherLocation.Address.Name;
                }
                if (otherLocation.Address.Street1 != null && location.Address.Street1 != otherLocation.Address.Street1)
                {
                    action.Changes[prefix + "Street1"] = otherLocation.Address.Street1;
                }
                if (otherLocation.Address.Street2 != null && location.Address.Street2 != otherLocation.Address.Street2)
                {
                    action.Changes[prefix + "Street2"] = otherLocation.Address.Street2;
                }
                if (otherLocation.Address.Street3 != null && location.Address.Street3 != otherLocation.Address.Street3)
                {
                    action.Changes[prefix + "Street3"] = otherLocation.Address.Street3;
                }
                if (otherLocation.Address.City != null && location.Address.City != otherLocation.Address.City)
                {
                    action.Changes[prefix + "City"] = otherLocation.Address.City;
                }
                if (otherLocation.Address.StateOrProvince != null && location.Address.StateOrProvince != otherLocation.Address.StateOrProvince)
                {
                    action.Changes[prefix + "StateOrProvince"] = otherLocation.Address.StateOrProvince;
                }
                if (otherLocation.Address.ZipCode != null && location.Address.ZipCode != otherLocation.Address.ZipCode)
                {
                    action.Changes[prefix + "ZipCode"] = otherLocation.Address.ZipCode;
                }
                if (otherLocation.Address.CountryCode != null && location.Address.CountryCode != otherLocation.Address.CountryCode)
                {
                    action.Changes[prefix + "CountryCode"] = otherLocation.Address.CountryCode;
                }
                if (otherLocation.Address.Floor != null && location.Address.Floor != otherLocation.Address.Floor)
                {
                    action.Changes[prefix + "Floor"] = otherLocation.Address.Floor;
                }
                if (otherLocation.Address.Room != null && location.Address.Room != otherLocation.Address.Room)
                {
                    action.Changes[prefix + "Room"] = otherLocation.Address.Room;
                }
                if (otherLocation.Address.Building != null && location.Address.Building != otherLocation.Address.Building)
                {
                    action.Changes[prefix + "Building"] = otherLocation.Address.Building;
                }
                if (otherLocation.Address.AddressNotes != null && location.Address.AddressNotes != otherLocation.Address.AddressNotes)
                {
                    action.Changes[prefix + "AddressNotes"] = otherLocation.Address.AddressNotes;
                }
            }
            // Type follows the address pattern: a newly present type records its non-null Name,
            // and an existing one records a differing non-null Name.
            if (otherLocation.Type != null && location.Type == null)
            {
                var prefix = "Type.";
                if (otherLocation.Type.Name != null)
                {
                    action.Changes[prefix + "Name"] = otherLocation.Type.Name;
                }
            }
            if (location.Type != null && otherLocation.Type != null)
            {
                var prefix = "Type.";
                if (otherLocation.Type.Name != null && location.Type.Name != otherLocation.Type.Name)
                {
                    action.Changes[prefix + "Name"] = otherLocation.Type.Name;
                }
            }
            
            if (otherLocation.Description != null && location.Description != otherLocation.Description)
            { 
                action.Changes["Description"] = otherLocation.Description;
            }
            // IsDefault is always compared, so a change to false is recorded too, unlike the
            // nullable fields above.
            if (location.IsDefault != otherLocation.IsDefault)
            {
                action.Changes["IsDefault"] = otherLocation.IsDefault;
            }

            // An action with an empty Changes map is dropped, so an unchanged pair adds nothing.
            if (action.Changes.Count > 0)
            {
                actions.Add(action);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collects one branch entry per topmost new node into a scratch list. Each branch is then
        /// expanded into per-node add actions in result. Only the expanded actions reach result;
        /// the cast holds because the helper adds nothing but PtiActionAddBranch.
        /// </summary>
        public static void HandleAddedPtis(ProductTreeItem modifiedPti,Dictionary<Guid,ProductTreeItem> ptiIdMap, List<PtiAction> result)
        {
            List<PtiAction> toAddList = new List<PtiAction>();
            // The walk starts with no parent, so a new edited root gets a null ParentPtiId.
            HandleAddedPtisHelper(modifiedPti, null, ptiIdMap, toAddList);
            foreach(var item in toAddList)
            {
                PtiActionAddBranch addBranch = (PtiActionAddBranch)item;
                CreateAddActions(addBranch.PtiToAdd, addBranch.ParentPtiId, result);
            }
        }
        /// <summary>
        /// Appends an add for root, then recurses over its children in list order, so a parent
        /// always comes before its children. Order is the list count just after appending, counting
        /// actions already present. Example: an empty list and branch B (children C, D) under
        /// parent P give B Order 1 with parent P, C Order 2 and D Order 3, both with parent B.Id.
        /// </summary>
        public static void CreateAddActions(this ProductTreeItem root, Guid? parentId, List<PtiAction> actions)
        {
            var action = new PtiActionAdd() { ParentPtiId = parentId, PtiToAdd = root, ActionType = PtiActionType.ActionAdd };
            actions.Add(action);
            action.Order = actions.Count;
            if(root.Children != null)
            {
                foreach(var cur in root.Children)
                {
                    CreateAddActions(cur, root.Id, actions);
                }
            }
        }

        /// <summary>
        /// Descends through edited nodes whose ClientID exists in the original tree. Each child is
        /// passed the matching original node as its parent, so a new node's ParentPtiId is that
        /// original node's Id. The first node not found is recorded as a branch and its subtree is
        /// not walked further, since CreateAddActions adds the whole subtree.
        /// </summary>
        public static void HandleAddedPtisHelper(ProductTreeItem modifiedPti, ProductTreeItem ptiParent, Dictionary<Guid, ProductTreeItem> ptiMap, List<PtiAction> actions)
        {
            // Guid.Parse throws when ClientID is null or not a GUID, which stops the whole diff.
            if (ptiMap.ContainsKey(Guid.Parse(modifiedPti.ClientID)))
            {
                var otherPti = ptiMap[Guid.Parse(modifiedPti.ClientID)];
                if (otherPti == null)
                {
                    throw new Exception("The parent is null");
                }
                if (modifiedPti.Children != null)
                {
                    foreach (var child in modifiedPti.Children)
                    {
                        HandleAddedPtisHelper(child, otherPti, ptiMap, actions);
                    }
                }
            }
            else
            {
                Guid? parentId = null;
                if (ptiParent != null)
                {
                    parentId = ptiParent.Id;
                }
                var action = new PtiActionAddBranch() { PtiToAdd = modifiedPti, ParentPtiId = parentId, ActionType = PtiActionType.ActionAdd };
                actions.Add(action);
            }
        }
        /// <summary>
        /// Compares the scalar fields of a matched pair and appends one update action listing the
        /// edited values that differ. A ProductID change throws, so a node cannot switch product in
        /// place.
        /// </summary>
        public static bool CompareProductTreeItems(this ProductTreeItem pti, ProductTreeItem otherPti, List<PtiAction> actions)
        {
            if (pti == null || otherPti == null)
            {
                throw new Exception("ProductTreeItem is null");
            }

            var action = new PtiActionUpdate() { ActionType = PtiActionType.ActionUpdate, Changes = new Dictionary<string, object>(), PtiId = pti.Id };
            if (pti.ProductID != otherPti.ProductID)
            {
                throw new Exception("ProductID changed");
            }
            // InstanceName is recorded only when the edited value is non-null and differs, so
            // clearing it is not reported.
            if (otherPti.InstanceName != null && pti.InstanceName != otherPti.InstanceName)
            {
                action.Changes["InstanceName"] = otherPti.InstanceName;
            }
            if (pti.SlotIndex != otherPti.SlotIndex)
            {
                action.Changes["SlotIndex"] = otherPti.SlotIndex;
            }
            if (pti.IsFixed != otherPti.IsFixed)
            {
                action.Changes["IsFixed"] = otherPti.IsFixed;
            }
            if (pti.IsSystemSelected != otherPti.IsSystemSelected)
            {
                action.Changes["IsSystemSelected"] = otherPti.IsSystemSelected;
            }
            if(pti.IsPriceIncluded != otherPti.IsPriceIncluded)
            {
                action.Changes["IsPriceIncluded"] = otherPti.IsPriceIncluded;
            }
            // ItemPath and AttributeTree are compared only when both sides have a value, so
            // setting or clearing either one is not reported.
            if (pti.ItemPath != null && otherPti.ItemPath != null && pti.ItemPath != otherPti.ItemPath)
            {
                action.Changes["ItemPath"] = otherPti.ItemPath;
            }
            if (pti.Quantity != otherPti.Quantity)
            {
                action.Changes["Quantity"] = otherPti.Quantity;
            }
            if(pti.AttributeTree != null && otherPti.AttributeTree != null && otherPti.AttributeTree != null && pti.AttributeTree != otherPti.AttributeTree)
            {
                action.Changes["AttributeTree"] = otherPti.AttributeTree;
            }

            // As with locations, true means no differences and false means an update action was
            // appended.
            if (action.Changes.Count > 0)
            {
                actions.Add(action);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a ClientID-keyed map over the item and all its descendants; a null item gives an
        /// empty map.
        /// </summary>
        public static Dictionary<Guid, ProductTreeItem> CreateIdToPtiMap(ProductTreeItem pti)
        {
            Dictionary<Guid, ProductTreeItem> ptiMap = new Dictionary<Guid, ProductTreeItem>();
            CreateIdToPtiMapHelper(pti, ptiMap);
            return ptiMap;
        }
        public static void CreateIdToPtiMapHelper(ProductTreeItem pti, Dictionary<Guid, ProductTreeItem> map)
        {
            if (pti == null || map == null)
            {
                return;
            }
            // Every node's ClientID must parse as a GUID. A repeated ClientID keeps the node
            // visited last, since the indexer overwrites.
            map[Guid.Parse(pti.ClientID)] = pti;
            if(pti.Children == null)
            {
                return;
            }
            foreach(var child in pti.Children)
            {
                CreateIdToPtiMapHelper(child, map);
            }
        }

        /// <summary>
        /// Filters only the given items, not their descendants, keeping those whose
        /// SXAdvisorRelated attribute equals advisorName. Evaluation is deferred until enumeration.
        /// </summary>
        public static IEnumerable<ProductTreeItem> GetAdvisorRelatedItems(this IEnumerable<ProductTreeItem> ptiList, string advisorName)
        {
            if (ptiList == null)
                return null;
            return ptiList.Where(cur => cur.Attributes != null && cur.Attributes.Any(cur1 => cur1.Key == SXAdvisorRelatedAttributeName && cur1.Value == advisorName));
        }

        /// <summary>
        /// Keeps items with no SXAdvisorRelated attribute at all. An item with that attribute is
        /// excluded whatever its value, even null.
        /// </summary>
        public static IEnumerable<ProductTreeItem> GetDesignItems(this IEnumerable<ProductTreeItem> ptiList)
        {
            if (ptiList == null)
                return null;
            return ptiList.Where(cur => cur.Attributes == null || !cur.Attributes.Any(cur1 => cur1.Key == SXAdvisorRelatedAttributeName));
        }

        /// <summary>
        /// Groups items by the value of their first SXAdvisorRelated attribute. Example: A and B
        /// tagged "X", C tagged "Y" and D untagged give {"X": [A, B], "Y": [C]}. Items with no such
        /// attribute or a null value are left out, and only top-level items are examined.
        /// </summary>
        public static Dictionary<string, IEnumerable<ProductTreeItem>> GetAdvisorsRelatedItems(this IEnumerable<ProductTreeItem> ptiList)
        {
            if (ptiList == null)
                return null;
             var nonNullAttriList = ptiList.Where(cur => cur.Attributes != null);
            if (nonNullAttriList == null) return null;
                var partiallyProcessed = nonNullAttriList.Select(cur => {
                    var relate = cur.Attributes.FirstOrDefault(cur1 => cur1.Key == SXAdvisorRelatedAttributeName);
                    return new { AdvisorName = relate?.Value, Pti = cur };
                });
            if (partiallyProcessed == null) return null;
                var filteredPartiallyProcessed = partiallyProcessed.Where(cur => cur.AdvisorName != null);
            if (filteredPartiallyProcessed == null) return null;
                var grouped = filteredPartiallyProcessed.GroupBy(cur => cur.AdvisorName);
            if(grouped == null) return null;
            return grouped.ToDictionary(cur => cur.Key, cur => cur.Select(cur1 => cur1.Pti));
        }

        /// <summary>
        /// Tags each top-level item with advisorName, reusing the first existing SXAdvisorRelated
        /// attribute or appending a new one. A null list does nothing.
        /// </summary>
        public static void SetRelatedAvisor(this IEnumerable<ProductTreeItem> ptiList, string advisorName, bool bCreateGuid)
        {
            if (ptiList == null)
            {
                return;
            }
            foreach (var pti in ptiList)
            {
                // A missing attribute list is created so the tag can always be added.
                if (pti.Attributes == null)
                    pti.Attributes = new List<NAttribute>();
                var found = pti.Attributes.FirstOrDefault(cur1 => cur1.Key == SXAdvisorRelatedAttributeName);
                if (found == null)
                {
                    found = new NAttribute { Key = SXAdvisorRelatedAttributeName };
                    // Without bCreateGuid the new attribute keeps its default Id.
                    if (bCreateGuid)
                        found.Id = Guid.NewGuid();
                    pti.Attributes.Add(found);
                }
                // An existing attribute has its value overwritten, so an item belongs to at most
                // the last advisor set through this method.
                found.Value = advisorName;
            }
        }
    }
}
