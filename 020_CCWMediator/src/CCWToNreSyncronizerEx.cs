using Solbetia.CCWCrossContractTranslator;
using Solbetia.CiscoCORE.Translator.Contracts;
using ElterixAPI;
using JalreTix;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CCWMediator
{
    /// <summary>
    /// Overrides two sync steps of the base synchronizer; the helpers these call unqualified, such
    /// as DeviceFromSyncKey, GetAccumulatedQty, RemoveDeviceWithSyncKey, SetQuantity, SyncXAAS and
    /// bIsViolated, are inherited.
    /// </summary>
    class CCWToNreSyncronizerEx : CCWToNreSyncronizer
    {
        /// <summary> violation
        /// cases:
        ///  for example CCW product found 2 matches: 1 of them with quantity=1 and another one with quantity 100.
        ///  in the following structure NRE should connect CCW item to device with quantity=100 and create a new one
        ///  device with quantity=1:
        ///  TopLevel: Quntity=1,
        ///     Sub1: Quantity = 5 =>should be converted to 5 devices with quantity 1
        ///     Sub2: Quantity = 500 => should be 5 devices with quantity 100, one of them with quantity changed to 1 and one new device
        ///     Sub3: Quantity = 5 =>handled like Sub1
        /// </summary>
        protected override bool SyncQtyViolated(ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical current,
                                                ConfigCoreItemHierarchical root,
                                                Dictionary<string, List<string>> nameToPathMap)
        {
            //devices attribute map
            Dictionary<ConfigCoreItemHierarchical, Dictionary<string, string>> dic = new Dictionary<ConfigCoreItemHierarchical, Dictionary<string, string>>();
            // Only items flagged for splitting, treated as leaves and synced to exactly one parent
            // device are handled, and every false return before the removal loop below leaves all
            // devices untouched.
            if (!current.ShouldBeSplited)
            {
                return false;
            }
            if (!current.HandleAsLeaf)
            {
                return false;
            }
            if (parent.SyncKeys == null || parent.SyncKeys.Count != 1)
            {
                return false;
            }

            // Both rebuilt item devices are attached under this single parent device.
            Device curParent = DeviceFromSyncKey(parent.SyncKeys.FirstOrDefault());
            if (current.ChildrenList == null) return false;
            List<ConfigCoreItemHierarchical> toRecreateChildren = new List<ConfigCoreItemHierarchical>();

            List<ConfigCoreItemHierarchical> toReduceChildren = new List<ConfigCoreItemHierarchical>();
            decimal qtyForRecerateChildren = decimal.Zero;
            decimal currentQuantity = current.Qty;
            // CheckQty both reports a quantity mismatch and records in dic the restore attributes
            // of the item's first resolvable synced device, which the rebuild passes on through
            // InvokeAttach.
            bool qtyIsMismatch = CheckQty(current, root, currentQuantity, dic);
            foreach (ConfigCoreItemHierarchical child in current.ChildrenList)
            {
                // Only one level of children can be rebuilt, so any grandchild aborts before
                // anything is changed.
                if (child.ChildrenList != null && child.ChildrenList.Count > 0)
                {
                    return false;
                }

                // A child whose quantity is not a multiple of the item's goes to the recreate
                // group, whose members must share one quantity no larger than the item's; e.g.
                // with item 100, children 1 and 1 are accepted, while 1 and 2, or a single 150,
                // are refused. Multiples go to the reduce group.
                if (child.Qty % currentQuantity != 0)
                {
                    if (qtyForRecerateChildren != decimal.Zero)
                    {
                        if (qtyForRecerateChildren != child.Qty || qtyForRecerateChildren > currentQuantity)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (child.Qty > currentQuantity)
                        {
                            return false;
                        }

                        qtyForRecerateChildren = child.Qty;
                    }

                    toRecreateChildren.Add(child);
                }
                else
                {
                    toReduceChildren.Add(child);
                }

                // The || short-circuits, so once a mismatch is known CheckQty is not run for the
                // remaining children and their attributes are not recorded in dic.
                qtyIsMismatch = qtyIsMismatch || CheckQty(child, root, child.Qty, dic);
            }

            // More than two synced item devices also counts as a mismatch; the rebuild below
            // leaves at most two.
            qtyIsMismatch = qtyIsMismatch || current.SyncKeys != null && current.SyncKeys.Count > 2;
            if (!qtyIsMismatch)
            {
                // Quantities already agree, so the item is reported as handled without touching
                // any device.
                return true;
            }


            // From here the rebuild is destructive: every device synced to the children and then
            // to the item is removed, and ToList iterates over a copy so the loop is unaffected if
            // removal alters the key list.
            foreach (var child in current.ChildrenList)
            {
                if (child.SyncKeys != null)
                {
                    foreach (var key in child.SyncKeys.ToList())
                    {
                        Device dev = DeviceFromSyncKey(key);
                        if (dev != null)
                            RemoveDeviceWithSyncKey(child, dev);
                    }
                }
            }

            if (current.SyncKeys != null)
            {
                foreach (var key in current.SyncKeys.ToList())
                {
                    Device dev = DeviceFromSyncKey(key);
                    if (dev != null)
                        RemoveDeviceWithSyncKey(current, dev);
                }
            }


            // devIndexes stays empty throughout, since updateOrAttach only takes indexes out of
            // such lists, so each InvokeAttach below can only attach new devices and never shrinks
            // or forces existing ones.
            LinkedList<int> devIndexes = new LinkedList<int>();

            List<Device> devsForRecreateChildren = new List<Device>();

            //if we have children that should increase qty and for rest quantity of current should be created new
            if (qtyForRecerateChildren > decimal.Zero)
            {
                // Worked example: item 100 with child A of 1 and child B of 500 gives
                // qtyForRecerateChildren 1; this first item device takes 1, A is attached under it
                // with 1, and B with 1 * 500 / 100 = 5.
                InvokeAttach(parent, current, root, nameToPathMap, curParent, qtyForRecerateChildren, dic, devIndexes,
                    devsForRecreateChildren);
                // Exactly one distinct device must come back; otherwise whatever was attached is
                // removed and false is returned, and the devices removed above are not restored.
                if (devsForRecreateChildren.Count != 1)
                {
                    foreach (Device dev in devsForRecreateChildren)
                    {
                        RemoveDeviceWithSyncKey(current, dev);
                    }

                    return false;
                }

                foreach (ConfigCoreItemHierarchical child in toRecreateChildren)
                {
                    InvokeAttach(parent, child, root, nameToPathMap, devsForRecreateChildren.FirstOrDefault(),
                        qtyForRecerateChildren,
                        dic, devIndexes, null);
                }

                foreach (ConfigCoreItemHierarchical child in toReduceChildren)
                {
                    // Each reduce child receives the same share of its quantity as the first item
                    // device has of the item's, q * child.Qty / item.Qty.
                    InvokeAttach(parent, child, root, nameToPathMap, devsForRecreateChildren.FirstOrDefault(),
                        qtyForRecerateChildren * child.Qty / currentQuantity,
                        dic, devIndexes, null);
                }
            }


            List<Device> newDev = new List<Device>();

            // The second item device takes the rest of the item's quantity, 100 - 1 = 99 in the
            // example; when no child needed recreating this is the only device and carries the
            // full quantity.
            InvokeAttach(parent, current, root, nameToPathMap, curParent, currentQuantity - qtyForRecerateChildren, dic,
                devIndexes, newDev);
            // On failure both the first and second item devices are removed before returning
            // false.
            if (newDev.Count != 1)
            {
                foreach (Device dev in devsForRecreateChildren.Union(newDev))
                {
                    RemoveDeviceWithSyncKey(current, dev);
                }

                return false;
            }

            //update reduce children according to new device
            foreach (ConfigCoreItemHierarchical child in toReduceChildren)
            {
                // Each reduce child gets what the first device did not take; in the example B gets
                // 500 - 5 = 495 under the 99-unit device, while recreate children stay only under
                // the first device.
                InvokeAttach(parent, child, root, nameToPathMap, newDev.FirstOrDefault(),
                    child.Qty - qtyForRecerateChildren * child.Qty / currentQuantity, dic, devIndexes,
                    null);
            }

            return true;
        }

        //attach those devices that performed(after split) by SyncQtyViolated
        private void InvokeAttach(ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical current,
            ConfigCoreItemHierarchical root, Dictionary<string, List<string>> nameToPathMap,
            Device curParent,
            decimal nonconsolidatedQty,
            Dictionary<ConfigCoreItemHierarchical, Dictionary<string, string>> dic,
            LinkedList<int> devIndexes, List<Device> retList)
        {
            // The looked-up attributes are passed on so updateOrAttach can restore them.
            Dictionary<string, string> attributesToRestore = null;

            if (!dic.TryGetValue(current, out attributesToRestore))
            {
                attributesToRestore = null;
            }

            // The same amount serves as the item total and as the delta, and forceUpdateQty is
            // passed as true.
            updateOrAttach(parent, current, root, nonconsolidatedQty, nonconsolidatedQty, devIndexes, curParent, true,
                nameToPathMap, attributesToRestore,
                retList);
        }

        /// <summary>
        /// Returns true when the item has no sync keys or when the accumulated quantities of its
        /// resolvable devices do not add up to qty; e.g. devices accumulating 3 and 2 match qty 5
        /// but not 6. Keys whose device no longer resolves add nothing.
        /// </summary>
        private static bool CheckQty(ConfigCoreItemHierarchical current, ConfigCoreItemHierarchical root,
            decimal qty, Dictionary<ConfigCoreItemHierarchical, Dictionary<string, string>> dic)
        {
            bool qtyIsMismatch = false;
            Dictionary<string, string> attributesToRestore = null;
            if (current.SyncKeys != null)
            {
                decimal qtySync = decimal.Zero;
                foreach (var key in current.SyncKeys)
                {
                    Device dev = DeviceFromSyncKey(key);
                    if (dev != null)
                    {
                        qtySync += GetAccumulatedQty(root, dev); //leaf

                        if (attributesToRestore == null)
                        {
                            attributesToRestore = dev.GetAttributesToRestoreInCCWSync();
                        }
                    }
                }

                if (qtySync != qty)
                {
                    qtyIsMismatch = true;
                }
            }
            else
            {
                qtyIsMismatch = true;
            }

            if (attributesToRestore != null)
            {
                // An earlier entry for the item is replaced only when a device supplied
                // attributes.
                dic[current] = attributesToRestore;
            }

            return qtyIsMismatch;
        }

        /// <summary> one level complete sync </summary>
        protected override void SyncLevel(ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical current,
            ConfigCoreItemHierarchical root,
            Dictionary<string, List<string>> nameToPathMap, ConfigCoreItemHierarchical intemidRoot)
        {
            // Prunes and totals the devices already synced to current, then, if the total differs
            // from current.Qty, lets FillQtyMaps decide per parent key how much to add or remove,
            // and applies each share through updateOrAttach. Maps are keyed by device index, as an
            // int or in the string form used by sync keys.
            decimal currentQuantity = decimal.Zero;
            Dictionary<int, decimal> unicDeviceQuantityMap = new Dictionary<int, decimal>();
            Dictionary<int, LinkedList<int>> devIndexs = new Dictionary<int, LinkedList<int>>();
            LinkedList<int> globalList = new LinkedList<int>();
            Dictionary<string, decimal> qtyMap = new Dictionary<string, decimal>();
            Dictionary<string, decimal> childPerParentAcQty = new Dictionary<string, decimal>();
            Dictionary<string, string> attrToRestore = null;
            // Without synced parent devices there is nowhere to attach, so the level is flagged as
            // violated.
            if (parent.SyncKeys == null || parent.SyncKeys.Count == 0)
            {
                bIsViolated = true;
                return;
            }

            if (current.SyncKeys != null)
            {
                LinkedList<string> toDel = new LinkedList<string>();

                bool paranetIsLeaf = current.ChildrenList == null || current.ChildrenList.Count == 0;
                HashSet<int> syncedParents = new HashSet<int>();
                foreach (string syncKey in current.SyncKeys)
                {
                    bool createNewparentForChain = false;
                    Device device = DeviceFromSyncKey(syncKey);
                    Device physicalParent = (device != null) ? device.PhysicalParent : null;
                    int relTarget = -1;
                    // A relation map entry replaces the physical parent with the related device as
                    // the parent checked against the parent's keys.
                    if (device != null && systemRelationMap.TryGetValue(device.Index, out relTarget))
                    {
                        //HandleChainPartNumbers - we might not have the req target in existing syncKeys, remove this and attatch to new parent
                        physicalParent = Device.GetDevice(relTarget);
                    }

                    int physicalParentIndex = physicalParent != null ? physicalParent.Index : -1;

                    // True for the first device met under a given parent; syncedParents is filled
                    // further down, and only for devices whose quantity may be changed.
                    createNewparentForChain = !syncedParents.Contains(physicalParentIndex);

                    // Keys whose device no longer exists are only collected here, because a linked
                    // list cannot be changed while it is enumerated; removal happens after the
                    // loop.
                    if (device == null)
                    {
                        toDel.AddLast(syncKey);
                        continue;
                    }

                    //we are removing device deviced within this loop on cases the part number
                    //cannot be attached to the parent
                    if (physicalParent != null && parent.SyncKeys != null &&
                        parent.SyncKeys.Contains(physicalParent.Index.ToString()))
                    {
                        //proceed syncy
                        if (paranetIsLeaf && !createNewparentForChain && IsQuantityAllowed(device) &&
                            !current.ShouldBeSplited)
                        {
                            // For a childless, non-split item, a later quantity-adjustable device
                            // under an already seen parent is deleted when the parent has a single
                            // key, so one device per parent remains; its attributes are saved
                            // first for later attaches.
                            if (parent.SyncKeys == null || parent.SyncKeys.Count <= 1)
                            {
                                toDel.AddLast(syncKey);
                                if (attrToRestore == null)
                                {
                                    attrToRestore = device.GetAttributesToRestoreInCCWSync();
                                }

                                device.Remove(true);
                                continue;
                            }
                        }


                        // The device contributes its own quantity times its parent's accumulated
                        // quantity; e.g. quantity 2 under a parent accumulating 3 counts as 6
                        // units of the item.
                        decimal qty = GetAccumulatedQty(root, physicalParent);
                        // Split items are held at one unit per device before they are counted.
                        if (current.ShouldBeSplited && device.Int32Quantity > 1)
                        {
                            SetQuantity(device, decimal.One);
                        }

                        SyncXAAS(device, current);
                        decimal syncQty = (decimal)device.Int32Quantity * qty;
                        currentQuantity += syncQty;
                        unicDeviceQuantityMap[device.Index] = syncQty;
                        LinkedList<int> parentList = null;

                        // The contribution is recorded per parent in devIndexs (keeping device
                        // order), in globalList across all parents, and summed per parent in
                        // childPerParentAcQty, whose string keys match the parent's sync keys.
                        int phIndex = physicalParent.Index;
                        if (!devIndexs.TryGetValue(phIndex, out parentList))
                        {
                            parentList = new LinkedList<int>();
                            devIndexs[phIndex] = parentList;
                        }

                        parentList.AddLast(device.Index);

                        globalList.AddLast(device.Index);
                        decimal qtyFromMap = default(decimal);
                        string phIndexStr = phIndex.ToString();
                        if (childPerParentAcQty.TryGetValue(phIndexStr, out qtyFromMap))
                        {
                            qtyFromMap = qtyFromMap + syncQty;
                        }
                        else
                        {
                            qtyFromMap = syncQty;
                        }

                        childPerParentAcQty[phIndexStr] = qtyFromMap;

                        //avoid associate item to items that are already synced and has the same parent part number 
                        if (createNewparentForChain &&
                            CCWToNreSyncronizer.IsQuantityAllowed(device)) //cannot be attached to system/chassis
                        {
                            // The first quantity-adjustable device under each parent is marked and
                            // its parent recorded, so later devices under that parent see
                            // createNewparentForChain as false.
                            device.SetAvoidConsiderChildrenForFindChildQuantityDevice(true);

                            if (!syncedParents.Contains(physicalParentIndex))
                                syncedParents.Add(physicalParentIndex); //to handle children

                            createNewparentForChain = false; //not need anymore since can use ExplicitPrerequisites for this cases
                        }
                    }
                    else
                    {
                        // A device that is not under any of the parent's synced devices is
                        // removed, with its attributes saved first.
                        toDel.AddLast(syncKey);
                        if (attrToRestore == null)
                        {
                            attrToRestore = device.GetAttributesToRestoreInCCWSync();
                        }

                        device.Remove(true);
                    }
                }

                // The collected keys are removed now that enumeration of current.SyncKeys has
                // ended.
                foreach (string syncKey in toDel)
                {
                    current.SyncKeys.Remove(syncKey);
                }
            }

            // currentQuantity becomes the signed difference: positive means units must be added,
            // negative means synced devices exceed the item; e.g. item 10 with 7 synced gives 3,
            // with 12 synced gives -2.
            currentQuantity = current.Qty - currentQuantity;
            if (currentQuantity == decimal.Zero)
            {
                return;
            }

            bool fillQtyMapsSucceeded = true;

            if (parent.SyncKeys.Count > 1)
            {
                fillQtyMapsSucceeded = true;
            }

            if (fillQtyMapsSucceeded)
            {

                Dictionary<string, decimal> parentAcQty = new Dictionary<string, decimal>();
                Dictionary<string, decimal> itemQtyMap = new Dictionary<string, decimal>();
                // FillQtyMaps fills qtyMap with the delta per parent key, itemQtyMap with the
                // target total under that key and parentAcQty with the keys considered, and may
                // rewrite devIndexs; on false the level stays as pruned above.
                if (!FillQtyMaps(parent, current, root, currentQuantity, devIndexs, globalList, qtyMap,
                        childPerParentAcQty,
                        parentAcQty, itemQtyMap, intemidRoot))
                {
                    return;
                }

                /*
                 * syncKeys describes the number of devices attached to corresponde parent's syncKeys.
                 * means if we have 2 syncKeys it means that for each of parents a new device sholuld be attached
                 * each attached device has qty, we have syncQty. we need to increase each device with this qty.
                 * qtyMap has structure {syncKey, accumulatedQty, ConfigCoreItem quntity that we want to add to device with this syncKey}
                 * childPerParentAcQty describes how to devide Qty between parents. for exsample if we have item with Qty=100
                 * new qty of each device should be relative to each qty of parent accumulated qty. 
                 * itemQtyMap also describes how to devide qty, but Qty can be greater then syncQty. it means that we
                 * should decrease another device quntity .
                 * 
                 * */
                foreach (string syncKey in parent.SyncKeys)
                {
                    decimal accQty = default(decimal);
                    decimal qtyToAdd = default(decimal);
                    // A parent key is acted on only when all three maps hold it, so keys
                    // FillQtyMaps left out keep their devices as they are.
                    if (parentAcQty.TryGetValue(syncKey, out accQty))
                    {
                        if (qtyMap.TryGetValue(syncKey, out qtyToAdd))
                        {
                            decimal curItemQty = default(decimal);
                            if (itemQtyMap.TryGetValue(syncKey, out curItemQty))
                            {
                                // A parent key that no longer resolves to a device flags the level
                                // and stops.
                                Device device = DeviceFromSyncKey(syncKey);
                                if (device == null)
                                {
                                    bIsViolated = true;
                                    return;
                                }

                                // AvoidSetServiceLogic is switched on only for the update and
                                // switched off again before the result is checked, so the early
                                // return below does not leave it set.
                                device.AvoidSetServiceLogic(true);
                                // For bundle-root parents and parents with an XAAS request,
                                // updateOrAttach sets the first listed device to the target
                                // quantity and removes the others.
                                bool forceQty =
                                    parent
                                        .IsBundleRoot || //do not solve prerequsite on hardware devices under bundle
                                    !string.IsNullOrEmpty(parent.XAASRequest);
                                // The devices to shrink or force are those recorded under this
                                // parent device; a parent without any gets an empty list, so only
                                // new attaches can happen.
                                LinkedList<int> curLinked = null;
                                if (!devIndexs.TryGetValue(device.Index, out curLinked))
                                {
                                    curLinked = new LinkedList<int>();
                                }

                                bool updateRes = updateOrAttach(parent, current, root, curItemQty, qtyToAdd,
                                    curLinked,
                                    device, forceQty, nameToPathMap, attrToRestore, null);
                                device.AvoidSetServiceLogic(false);
                                // A failed attach stops the remaining parent keys, and devices
                                // already changed stay changed.
                                if (!updateRes)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Decides how current's quantity difference is split over the parent's sync keys. Returns
        /// false, always after setting bIsViolated, when a parent key does not resolve or the
        /// parents' accumulated quantities do not sum to parent.Qty.
        /// </summary>
        private bool FillQtyMaps(ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical current,
            ConfigCoreItemHierarchical root, decimal currentQuantity,
            Dictionary<int, LinkedList<int>> devIndexs,
            LinkedList<int> globalList, Dictionary<string, decimal> qtyMap, Dictionary<string, decimal> childPerParentAcQty,
            Dictionary<string, decimal> parentAcQty, Dictionary<string, decimal> itemQtyMap, ConfigCoreItemHierarchical intemidRoot)
        { //calculate coefficient to be capable to split qty between all synkeys.
            bool nonConsolidateChildren = true;
            decimal? eqVal = null;
            foreach (string syncKey in parent.SyncKeys.Distinct())
            {
                Device parentSyncdDevice = DeviceFromSyncKey(syncKey);
                if (parentSyncdDevice == null)
                {
                    bIsViolated = true;
                    return false;
                }

                // nonConsolidateChildren stays true only when no parent device has quantity above
                // 1 and all accumulate the same quantity; e.g. parents accumulating 1, 1, 1
                // qualify, while 1, 1, 2 do not.
                if (parentSyncdDevice.Int32Quantity > 1) //ensure parents are singles
                {
                    nonConsolidateChildren = false;
                }

                decimal accQty = GetAccumulatedQty(root, parentSyncdDevice);
                parentAcQty[syncKey] = accQty;
                if (eqVal != null && eqVal.Value != accQty)
                {
                    nonConsolidateChildren = false;
                }

                eqVal = accQty;
            }

            if (parentAcQty.Count == 0)
            {
                bIsViolated = true;
                return false;
            }

            // The parents must account for the parent item exactly: accumulations 1, 1, 1 pass
            // against parent.Qty 3, but against 4 the level is flagged.
            decimal totalParentQty = parentAcQty.Values.Sum();
            if (totalParentQty <= decimal.Zero || parent.Qty != totalParentQty)
            {
                bIsViolated = true;
                return false;
            }


            // For uneven or multi-unit parents the whole difference goes to the first parent key,
            // targeting the full current.Qty, with globalList as its device list so reductions can
            // take devices from under any parent.
            if (!nonConsolidateChildren)
            {
                string repSyncKey = parent.SyncKeys.FirstOrDefault();
                if (string.IsNullOrEmpty(repSyncKey))
                {
                    bIsViolated = true;
                    return false;
                }

                decimal pqty = default(decimal);
                parentAcQty.TryGetValue(repSyncKey, out pqty);
                parentAcQty.Clear();
                parentAcQty[repSyncKey] = pqty; //replace accumulate device quantity with ccw's item quantity.
                itemQtyMap[repSyncKey] = current.Qty;
                devIndexs.Clear();
                devIndexs[Convert.ToInt32(repSyncKey)] = globalList;
                qtyMap[repSyncKey] = currentQuantity;
            }
            else
            {
                if (currentQuantity > decimal.Zero)
                {
                    // The per-parent share is rounded up and, when the intermediate root divides the
                    // item, kept a multiple of it; e.g. 12 over root 2 and 3 parents gives 4.
                    decimal newSingleQty =
                        intemidRoot != null && current.Qty % intemidRoot.Qty == decimal.Zero
                            ? Math.Ceiling(current.Qty / intemidRoot.Qty / parentAcQty.Count) * intemidRoot.Qty
                            : Math.Ceiling(current.Qty / parentAcQty.Count);
                    // The even split applies only when the share is positive and the item has at
                    // least one unit per parent relative to root.Qty; e.g. item 10, root 1 and 3
                    // parents passes, while item 2 with 3 parents falls to the top-up below.
                    if (newSingleQty > decimal.Zero && current.Qty / root.Qty >= parentAcQty.Count)
                    {
                        decimal alreadyCounted = decimal.Zero;

                        //each parent should get qty = (Qty/count(parent)- ExistingQty)
                        foreach (string syncKey in parent.SyncKeys)
                        {
                            decimal avq1;
                            // Parents with no synced devices count as having 0.
                            if (!childPerParentAcQty.TryGetValue(syncKey, out avq1)) avq1 = decimal.Zero;
                            // The last parents get only what is left, and their existing quantity
                            // is subtracted to give the delta; e.g. 10 over 3 parents with share 4
                            // gives the last one 2.
                            if (current.Qty - alreadyCounted < newSingleQty)
                            {
                                // Once alreadyCounted reaches current.Qty the target is 0 and the
                                // delta is minus the existing quantity, so later parents lose
                                // their devices; e.g. item 4 with share 2 over 3 parents gives
                                // targets 2, 2 and 0.
                                qtyMap[syncKey] = current.Qty - alreadyCounted > decimal.Zero ? current.Qty - alreadyCounted - avq1 : decimal.Zero - avq1;
                                itemQtyMap[syncKey] = current.Qty - alreadyCounted > decimal.Zero ? current.Qty - alreadyCounted : decimal.Zero;
                            }
                            else
                            {
                                // The delta is the target minus what the parent already has; e.g.
                                // target 4 with 3 already synced adds 1.
                                qtyMap[syncKey] = newSingleQty - avq1;
                                itemQtyMap[syncKey] = newSingleQty;
                            }

                            alreadyCounted += newSingleQty;
                        }
                    }
                    else
                    {
                        //we have less parents then parents with quantity
                        //in order to provide Qty we will give to one of the parents Qty-AlreadyParentQty.
                        decimal min = childPerParentAcQty.Any()
                            ? childPerParentAcQty.Min(cur => cur.Value)
                            : decimal.Zero;
                        // With fewer units than parents, the whole shortfall goes to one parent:
                        // the one with the smallest positive synced total, else the first parent
                        // key. E.g. item 3 synced as {p1: 1, p2: 1} over 4 parents gives p1 a
                        // delta of 1 and a target of 2.
                        decimal sumAccParentQty = childPerParentAcQty.Any()
                            ? childPerParentAcQty.Sum(cur => cur.Value)
                            : decimal.Zero;
                        string keyToSync = min > decimal.Zero
                            ? childPerParentAcQty.FirstOrDefault(cur => cur.Value == min).Key
                            : null;
                        if (keyToSync == null) keyToSync = parent.SyncKeys?.FirstOrDefault();

                        if (!string.IsNullOrEmpty(keyToSync))
                        {
                            //(Qty/count(parent)- ExistingQty)
                            decimal avQty = default(decimal);
                            if (!childPerParentAcQty.TryGetValue(keyToSync, out avQty)) avQty = default(decimal);
                            decimal resQty = current.Qty - sumAccParentQty;

                            // Nothing is recorded when the synced total already covers the item,
                            // so SyncLevel skips that parent.
                            if (resQty > decimal.Zero)
                            {
                                qtyMap[keyToSync] = resQty;
                                itemQtyMap[keyToSync] = avQty + resQty;
                            }
                        }
                    }
                }
                else
                {
                    //we can have situation when we want to reduce quantity twice for the same device
                    //this code clears this situation
                    decimal currentQty = decimal.Zero - currentQuantity;
                    //from last to first
                    foreach (string syncKey in parent.SyncKeys.Reverse())
                    {
                        // Reductions walk the parent keys from last to first, emptying whole
                        // parents while the excess covers them and trimming the next; e.g. excess
                        // 5 over p1: 4, p2: 3 removes p2's 3 (target 0) and takes 2 from p1
                        // (target 2).
                        decimal avQty = default(decimal);
                        if (childPerParentAcQty.TryGetValue(syncKey, out avQty))
                        {
                            if (avQty <= currentQty)
                            {
                                qtyMap[syncKey] = decimal.Zero - avQty;
                                currentQty -= avQty;
                                itemQtyMap[syncKey] = decimal.Zero;
                                if (currentQty == decimal.Zero)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                qtyMap[syncKey] = decimal.Zero - currentQty;
                                itemQtyMap[syncKey] = avQty - currentQty;
                                break;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Applies a quantity delta for one item under one parent device: a negative delta shrinks
        /// or removes devices from the end of devIndexs, forceUpdateQty sets the first listed
        /// device to the target and removes the rest, and any positive delta left is attached one
        /// unit per pass. devIndexs is consumed in place, so the caller's list loses the indexes
        /// handled here. Returns false only when every way to attach the part fails.
        /// </summary>
        private bool updateOrAttach(ConfigCoreItemHierarchical parent, ConfigCoreItemHierarchical current,
            ConfigCoreItemHierarchical root,
            decimal itemQty, decimal currentQuantity, LinkedList<int> devIndexs, Device curparent, bool forceUpdateQty,
            Dictionary<string, List<string>> nameToPathMap, Dictionary<string, string> attrToRestore, List<Device> retList)
        {
            decimal qty = GetAccumulatedQty(root, curparent);
            // The delta arrives in item units and becomes units per parent device by dividing by
            // the parent's accumulated quantity; e.g. delta 6 under a parent accumulating 3
            // becomes 2. itemQty stays in item units.
            currentQuantity = currentQuantity / qty;

            HandleUnresolvedByName(curparent, current.PartNumber);

            if (currentQuantity < decimal.Zero)
            {
                //reduce qty
                while (currentQuantity < decimal.Zero && devIndexs.Count > 0)
                {
                    // Devices are taken from the end, so the most recently recorded ones go first.
                    int lastIndex = devIndexs.Last.Value;
                    devIndexs.RemoveLast();
                    Device device = Device.GetDevice(lastIndex);
                    if (device != null)
                    {
                        // Only the last remaining device is shrunk instead of removed, and only if
                        // it keeps at least one unit; e.g. a single device of 5 with delta -2
                        // becomes 3, while with delta -5 it is removed.
                        if (devIndexs.Count == 0 && device.Int32Quantity > 1 &&
                            device.Int32Quantity + currentQuantity > decimal.Zero)
                        {
                            SetQuantity(device, device.Int32Quantity + currentQuantity);
                            SetDiscount(device, current.DiscountPercent);
                            SyncXAAS(device, current);
                            currentQuantity = decimal.Zero;
                            break;
                        }

                        RemoveDeviceWithSyncKey(current, device);
                    }

                    decimal qty1 = decimal.Zero;
                    foreach (int index in devIndexs)
                    {
                        Device dev = Device.GetDevice(index);
                        if (dev != null)
                        {
                            decimal accQty = dev.Int32Quantity * qty;
                            qty1 += accQty;
                        }
                    }

                    // The delta is recomputed from what the remaining devices still hold, so
                    // multi-unit devices count fully; e.g. target 2 with four single devices
                    // removes the last two and stops at 0. If the list runs out first, the delta
                    // stays negative and nothing is attached.
                    currentQuantity = (itemQty - qty1) / qty;
                }
            }

            //force qty to be first
            if (forceUpdateQty && currentQuantity > decimal.Zero && devIndexs.Count > 0)
            {
                // The first listed device is kept and set to itemQty divided by its own parent's
                // accumulated quantity, e.g. 6 under a parent accumulating 2 gives 3, which clears
                // the remaining delta.
                int firstIndex = devIndexs.First.Value;
                devIndexs.RemoveFirst();
                Device firstDev = Device.GetDevice(firstIndex);
                if (firstDev != null && firstDev.PhysicalParent != null)
                {
                    decimal qtyForDev = itemQty / GetAccumulatedQty(root, firstDev.PhysicalParent);
                    SetQuantity(firstDev, qtyForDev);
                    SetDiscount(firstDev, current.DiscountPercent);
                    SyncXAAS(firstDev, current);
                    currentQuantity = decimal.Zero;
                }

                // Every other listed device is removed even when the first could not be updated;
                // in that case the positive delta remains and is attached below.
                foreach (int index in devIndexs)
                {
                    Device device = Device.GetDevice(index);
                    if (device != null)
                    {
                        RemoveDeviceWithSyncKey(current, device);
                    }
                }
            }

            // Consolidation is off for split items when no result list is supplied, and for a
            // single unit whose config path has no matching child under the parent yet; otherwise
            // bConsolidateQty is passed as true.
            bool consolidate1 = false;
            if ((retList == null && (current.ShouldBeSplited)) ||
                (currentQuantity == decimal.One && !string.IsNullOrEmpty(current.ConfigPath) &&
                 CCWToNreSyncronizer.GetChildWithConfigPath(curparent, current.ConfigPath) == null))
            {
                consolidate1 = false;
            }
            else
            {
                consolidate1 = true;
            }

            // An XAAS request on the parent item skips AttachEx and ForcedAttachEx and goes
            // straight to a custom device.
            bool backgroundProcess = parent != null ? !String.IsNullOrEmpty(parent.XAASRequest) : false;


            // The loop runs while i is below the delta, so a fractional delta rounds up, e.g. 2.5
            // gives three passes, and a zero or negative delta attaches nothing.
            for (decimal i = 0m; i < currentQuantity; i++)
            {
                curparent.SetAvoidAutoSolveForPreRequsite(true);
                QtyMatchParam qtyMatchParam = null;
                // With consolidation and a config path, the attach is given the config path
                // attribute to match on.
                if (consolidate1 && !string.IsNullOrEmpty(current.ConfigPath))
                {
                    qtyMatchParam = new QtyMatchParam();
                    qtyMatchParam.matchKeyValueMap = new Dictionary<string, string>();
                    qtyMatchParam.matchKeyValueMap[CCWHelper.SYNC_INFO_CONFIG_PATH_ATTR_NAME] = current.ConfigPath;
                }

                AttachParams attachPar = new AttachParams
                {
                    bConsolidateQty = consolidate1,
                    bAllowExpand = current.ProductType == ProductType.System,
                    bIsSystemSelected = current.ProductType == ProductType.System,
                    qtyMatchParam = qtyMatchParam
                };

                // Fallbacks run in order: AttachEx, ForcedAttachEx, then a custom device carrying
                // the description; if all fail the part is reported and false is returned, leaving
                // units attached in earlier passes in place.
                Device devChild =
                    backgroundProcess ? null : curparent.AttachEx(current.PartNumber, attachPar);
                if (devChild == null)
                {
                    devChild = backgroundProcess
                        ? null
                        : curparent.ForcedAttachEx(current.PartNumber, null, 0, attachPar);
                    if (devChild == null)
                    {
                        devChild = this.AttachCustomDevice(curparent, current.PartNumber,
                            current.Description,
                            backgroundProcess ? "Subscriptions" : null);
                        if (devChild == null)
                        {
                            WriteNonFoundProduct(current.PartNumber);
                            return false;
                        }
                    }
                }

                // The BOM flag is copied down only when the setting is on and the parent's value
                // is exactly "NO".
                if (SetBOMNoUnderBomNO &&
                    curparent.GetAttribute("BOM(y/n)")
                        .SafeValue.ToString() == "NO")
                {
                    devChild.GetAttribute("BOM(y/n)").Value = "NO";
                }

                if (current.SyncKeys == null)
                {
                    current.SyncKeys = new LinkedList<string>();
                }

                // The device index is recorded as a sync key only once, even when several passes
                // return the same device.
                if (!current.SyncKeys.Contains(devChild.Index.ToString()))
                {
                    current.SyncKeys.AddLast(devChild.Index.ToString());
                }

                if (current.ProductType == ProductType.System)
                {
                    devChild.SetIsSystemSelected(true);
                }

                if (!string.IsNullOrEmpty(current.ConfigPath))
                {
                    CCWHelper.SetConfigPath(devChild, current.ConfigPath);
                }

                SyncXAAS(devChild, current);
                SetDiscount(devChild, current.DiscountPercent);
                // Saved attributes are reapplied to each new device, skipping entries with an
                // empty key or value.
                if (attrToRestore != null)
                {
                    foreach (KeyValuePair<string, string> kvp in attrToRestore)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key) && !string.IsNullOrEmpty(kvp.Value))
                        {
                            devChild.GetAttribute(kvp.Key).Value = kvp.Value;
                        }
                    }
                }

                // retList gets each distinct device once, which the count checks in
                // SyncQtyViolated rely on.
                if (retList != null && (!retList.Any(cur => cur.Index == devChild.Index)))
                {
                    retList.Add(devChild);
                }

                // A background attach whose delta equals the whole item quantity sets the first
                // custom device to that quantity and ends the loop, giving one device instead of
                // one per unit.
                if (backgroundProcess && currentQuantity == current.Qty)
                {
                    SetQuantity(devChild, currentQuantity);
                    break;
                }
            }

            return true;
        }
    }
}
