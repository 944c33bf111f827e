/*
 * Serves rule-engine envelope requests by working on engine devices kept under an integer index.
 * Initial requests build a device from a product ID, product name, XML, Base64 XML, product tree
 * or consolidated tree, and hand its index to GenerateEnvelopResponse. That method returns the
 * consolidated tree, the active item's optional groups, the total price and, when asked,
 * validation messages, together with a state whose first additional node is the tree. RestoreState
 * can rebuild an index from such a state, and the change methods then locate tree items through
 * the private Engine and change the devices in place. Options carry their product ID and their
 * item's itemID, and groups carry their option class, so later calls can find them again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using NreInternalConfigurationService;
using Device = NreAPI.Device;

namespace NREConfigurationServiceBase
{
    /// <summary>
    /// The envelopes of the engine's own configurations (rule engine mode). The state keeps the
    /// configuration's tree (its first additional node); each call rebuilds the device from it
    /// (RestoreState), changes the device named by its index, and answers the device as an
    /// envelope. Tree items are named by their place ("itemID"), options by the product they add
    /// ("productID") and the item they go in, optional groups by their item and option class.
    /// </summary>
    public static class EnvelopeHandler
    {
        /// <summary>
        /// Key under which OptionalGroups writes the context item's place into each option's
        /// identifier. Place reads it back to find the item an option goes in.
        /// </summary>
        private const string ItemIDKey = "itemID";
        /// <summary>
        /// Key parsed by ProductID(ItemIdentifier) as an invariant-culture integer. A missing or
        /// unparsable value counts as product 0, which the change methods treat as nothing to do.
        /// </summary>
        private const string ProductIDKey = "productID";
        /// <summary>
        /// Key under which each group's name is written into the group's identifier. Offered reads
        /// it back to narrow the products to one option class.
        /// </summary>
        private const string OptionClassKey = "optionClass";
        /// <summary>
        /// Set to the invariant-culture price text by OverridePrice, and removed when the override
        /// is turned off.
        /// </summary>
        private const string OverridePriceAttr = "Override Price";
        private const string UnitOfMeasureAttr = "Unit Of Measure";
        /// <summary>
        /// Written as "1" or "0" on every matching son by SetRedundancy.
        /// </summary>
        private const string RedundantAttr = "Redundant";

        /// <summary>The engine's configuration service: option classes, validation and items found by their place.</summary>
        private class Engine : NreBasicConfigurationServiceImpl
        {
            /// <summary>
            /// Returns null without calling the engine when either argument is null. Item and its
            /// callers can therefore test the result for null instead of guarding their inputs.
            /// </summary>
            public Device Find(Device configuration, ItemIdentifier item)
            {
                return configuration == null || item == null ? null : LoadDeviceFromConsolidatedTree(item, configuration);
            }
        }

        /// <summary>
        /// One shared instance serves every option lookup, validation, library sync and item
        /// search.
        /// </summary>
        private static readonly Engine engine = new Engine();

        #region state

        /// <summary>
        /// Rebuilds a device from the first additional node, where GenerateEnvelopResponse puts the
        /// tree, and passes on the state's light-device flag. A null state, null nodes or an empty
        /// list give -1.
        /// </summary>
        public static int RestoreState(ConfigurationEnvelopState state)
        {
            ConsolidatedTreeItem tree = state == null || state.AdditionalNodes == null ? null : state.AdditionalNodes.FirstOrDefault();
            return tree == null ? -1 : DeviceGenerator.GenerateDevice(tree, state.UseNreLibLightDevice, null);
        }

        /// <summary>
        /// The device as an envelope with its state: the tree, the options of the active item (of
        /// its first optional group when a new group is to be set or none is), and, when validation
        /// is asked, what the engine finds wrong. nonCisco marks a device the CCW configurator does
        /// not know, answered in rule engine mode all the same.
        /// </summary>
        public static ConfigurationEnvelopeResponse GenerateEnvelopResponse(int index, ItemIdentifier active, ItemIdentifier activeGroup, BasicRequest req, bool bSetNewActiveGroup, bool nonCisco = false)
        {
            ConfigurationEnvelopeResponse response = new ConfigurationEnvelopeResponse();
            // The tree is generated afresh from the device under the index, so it reflects every
            // change made since the last call. A null tree ends the call with an error and no
            // state.
            ConsolidatedTreeItem tree = DeviceGenerator.GenerateConsolidateTree(index);
            if (tree == null)
            {
                response.OperationError = new ErrorInfo { ShortErrorText = "No configuration", LongErrorText = "The configuration could not be loaded" };
                return response;
            }
            // Settings come from the previous state on envelope requests and from the request on
            // initial requests. Otherwise they default to no error prevention, no validation,
            // DoNotSkip, PhysicalTree and the full device. The previous token is reused, or a new
            // one is made when there is none.
            ConfigurationEnvelopState old = (req as ConfigurationEnvelopeRequest)?.State;
            InitialConfigurationRequest initial = req as InitialConfigurationRequest;
            ConfigurationEnvelopState state = new ConfigurationEnvelopState
            {
                IsNreMode = true,
                AdditionalNodes = new List<ConsolidatedTreeItem> { tree },
                UseErrorPrevention = old != null ? old.UseErrorPrevention : initial != null && initial.UseErrorPrevention,
                PerformValidation = old != null ? old.PerformValidation : initial != null && initial.PerformValidation,
                HandleSkipRules = old != null ? old.HandleSkipRules : initial != null ? initial.HandleSkipRules : SkipRules.DoNotSkip,
                DisplayMode = old != null ? old.DisplayMode : initial != null ? initial.DisplayMode : TreeDisplayMode.PhysicalTree,
                UseNreLibLightDevice = old != null ? old.UseNreLibLightDevice : initial != null && initial.UseNreLibLightDevice,
                Token = old?.Token ?? new ConfigurationToken()
            };
            // An active identifier that is null or not found in the tree falls back to the root,
            // so the envelope always has an active item.
            ConsolidatedTreeItem activeItem = (active == null ? null : tree.GetConsolidatedTreeItem(active)) ?? tree;
            List<ExtendedOptionalGroup> groups = OptionalGroups(tree, activeItem.OriginalItem);
            // Example: with groups A, B and C, and activeGroup matching B, B is chosen. If
            // bSetNewActiveGroup is set or nothing matches, A is chosen. With no groups, group
            // stays null and Options is an empty list.
            ExtendedOptionalGroup group = bSetNewActiveGroup || activeGroup == null ? groups.FirstOrDefault()
                : groups.FirstOrDefault(g => g.OriginalItem.EqualsTo(activeGroup)) ?? groups.FirstOrDefault();
            ConfigurationEnvelop envelop = new ConfigurationEnvelop
            {
                Token = state.Token,
                ConsolidatedTree = tree,
                IsNreMode = true,
                ActiveConsolidatedTreeItem = activeItem.OriginalItem,
                ExtendedOptionalGroups = groups,
                OptionalGroups = groups.Cast<OptionalGroup>().ToList(),
                ActiveOptionalGroup = group?.OriginalItem,
                Options = group == null ? new List<Option>() : group.Options,
                TotalPrice = tree.Descendants().Sum(i => i.ExtendedPrice),
                ValidationMessages = new List<ConfigurationMessage>(),
                RootModifyQuantityEnabled = true
            };
            // Validation runs on the tree just built, with the state's error-prevention and
            // skip-rule settings. A null answer leaves an empty message list.
            if (state.PerformValidation)
            {
                ConfigurationResponse checkedConfiguration = engine.Validate(new ConfigurationRequest
                {
                    State = new ConfigurationState { ConsolidatedTree = tree },
                    PerformErrorPrevention = state.UseErrorPrevention,
                    RulesToSkip = state.HandleSkipRules
                });
                envelop.ValidationMessages = checkedConfiguration?.ConfigurationMessages ?? new List<ConfigurationMessage>();
            }
            // The chosen item and group are also stored in the state, where ClearActiveOptions,
            // ModifySlot and SetBooleanPropertyValue later read them from req.State.
            state.ActiveConsolidatedTreeItem = envelop.ActiveConsolidatedTreeItem;
            state.ActiveOptionalGroup = envelop.ActiveOptionalGroup;
            response.Envelop = envelop;
            response.State = state;
            return response;
        }

        /// <summary>The option classes of a tree item, their options named with the item they go in.</summary>
        private static List<ExtendedOptionalGroup> OptionalGroups(ConsolidatedTreeItem tree, ItemIdentifier context)
        {
            // Asks the engine for the context item's optional items within the given tree. A null
            // response or a missing unified tree yields an empty list.
            UnifiedConfigurationResponse options = engine.GetOptionalItems(new GetOptionsRequest { State = new ConfigurationState { ConsolidatedTree = tree }, Context = context });
            List<ExtendedOptionalGroup> groups = options?.UnifiedTree?.OptionalGroups ?? new List<ExtendedOptionalGroup>();
            foreach (ExtendedOptionalGroup group in groups)
            {
                // The group name is stamped into the group's identifier and the context's itemID
                // into each option. An option sent back as TargetItemID then names both its
                // product and its place.
                group.OriginalItem.SetValue(OptionClassKey, group.Name, true);
                foreach (Option option in group.Options)
                    option.OriginalItem.SetValue(ItemIDKey, context.GetValue(ItemIDKey), true);
            }
            return groups;
        }

        #endregion

        #region initial envelopes

        /// <summary>
        /// A null device, from an unknown product or a failed build, gives an error-only response.
        /// Otherwise the envelope starts at the root with the first optional group chosen.
        /// </summary>
        private static ConfigurationEnvelopeResponse Initial(Device device, BasicRequest request)
        {
            if (device == null)
            {
                return new ConfigurationEnvelopeResponse { OperationError = new ErrorInfo { ShortErrorText = "Unknown product", LongErrorText = "The library has no such product" } };
            }
            return GenerateEnvelopResponse(device.Index, null, null, request, true);
        }

        /// <summary>
        /// Index-returning builders go through here. The -1 passed for a null request is handed to
        /// Device.GetDevice like any other index.
        /// </summary>
        private static ConfigurationEnvelopeResponse Initial(int index, BasicRequest request)
        {
            return Initial(Device.GetDevice(index), request);
        }

        public static ConfigurationEnvelopeResponse GetInitialEnvelopeByProductID(ProductIDBasedRequest request)
        {
            // A null request becomes a null device, so the caller gets the unknown-product error.
            return Initial(request == null ? null : Device.CreateConfiguration(request.ProductID), request);
        }

        public static ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByProductName(ProductNameBasedRequest request)
        {
            return Initial(request == null ? null : Device.CreateConfiguration(request.ProductName), request);
        }

        public static ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByXML(XMLBasedRequest request)
        {
            // A null request is passed on as index -1 rather than built.
            return Initial(request == null ? -1 : DeviceGenerator.GenerateFromXML(request.XMLData), request);
        }

        public static ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByXMLBase64(XMLBased64Request request)
        {
            string xml = null;
            // Base64 text that cannot be decoded leaves xml null, and the call still goes on to
            // GenerateFromXML with it.
            try
            {
                xml = request == null || request.XMLBased64Data == null ? null : System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(request.XMLBased64Data));
            }
            catch (FormatException)
            {
            }
            return Initial(DeviceGenerator.GenerateFromXML(xml), request);
        }

        public static ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByProductTree(ProductTreeItemRequest request)
        {
            // Both the client and the server IDs of the product tree are kept while the device is
            // built.
            return Initial(request == null ? -1 : DeviceGenerator.GenerateFromProductTreeItem(new IDHandlerInfo { TakeClientID = true, TakeServerID = true }, request.ProductTree), request);
        }

        public static ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByTree(TreeBasedRequest request)
        {
            // The whole request is passed to GenerateDevice along with its light-device flag.
            return Initial(request == null ? -1 : DeviceGenerator.GenerateDevice(request.Source, request.UseNreLibLightDevice, request), request);
        }

        #endregion

        #region changes

        /// <summary>
        /// Root device of the configuration held under the index.
        /// </summary>
        private static Device Configuration(int index)
        {
            return Device.GetDevice(index);
        }

        /// <summary>
        /// Finds the device of a tree item in the current configuration. It is null when the index
        /// has no device or the identifier is null.
        /// </summary>
        private static Device Item(int index, ItemIdentifier item)
        {
            return engine.Find(Configuration(index), item);
        }

        private static int ProductID(ItemIdentifier id)
        {
            int productID;
            // Example: productID "1234" gives 1234, while a missing key, "12a" or a null
            // identifier gives 0.
            return id != null && int.TryParse(id.GetValue(ProductIDKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out productID) ? productID : 0;
        }

        private static int ProductID(Device device)
        {
            // Reads the device's ProductID property; a missing property counts as 0.
            return Convert.ToInt32(device.GetPropertyValue("ProductID") ?? 0, CultureInfo.InvariantCulture);
        }

        private static int Quantity(Device device)
        {
            // A device with no quantity counts as one.
            return Convert.ToInt32(device.Quantity ?? 1, CultureInfo.InvariantCulture);
        }

        private static IEnumerable<Device> Sons(Device device)
        {
            // Takes only the direct sons, via GetSons(false). The list is built at once, so
            // callers may remove sons while looping over it.
            return device == null ? Enumerable.Empty<Device>() : device.GetSons(false).Cast<Device>().ToList();
        }

        /// <summary>The item an option goes in: the one it names, else the configuration's device.</summary>
        private static Device Place(int index, ItemIdentifier option)
        {
            // An option with no itemID, or an empty one, goes in the root device.
            return option != null && !string.IsNullOrEmpty(option.GetValue(ItemIDKey)) ? Item(index, option) : Configuration(index);
        }

        /// <summary>The products of an item's optional group, or of all its option classes when no group is named.</summary>
        private static List<int> Offered(int index, Device item, ItemIdentifier group)
        {
            // Example: a group with option class "X" returns only the products of class X. No
            // group or an empty class returns the products of every class, and an item not found
            // in the tree gives an empty list.
            ConsolidatedTreeItem tree = DeviceGenerator.GenerateConsolidateTree(index);
            ItemIdentifier context = ItemIDOf(index, tree, item);
            string optionClass = group == null ? null : group.GetValue(OptionClassKey);
            return context == null ? new List<int>() : OptionalGroups(tree, context)
                .Where(g => string.IsNullOrEmpty(optionClass) || g.Name == optionClass)
                .SelectMany(g => g.Options).Select(o => ProductID(o.OriginalItem)).ToList();
        }

        /// <summary>The tree item of a device of the configuration.</summary>
        private static ItemIdentifier ItemIDOf(int index, ConsolidatedTreeItem tree, Device device)
        {
            if (tree == null || device == null)
                return null;
            // Tries each tree item in turn, looking up its device and comparing it with the given
            // one, and the first match wins. The cost is therefore the tree's size times the cost
            // of each lookup.
            return tree.Descendants().Select(i => i.OriginalItem)
                .FirstOrDefault(id => SameDevice(Item(index, id), device));
        }

        private static unsafe bool SameDevice(Device a, Device b)
        {
            // Compares the underlying engine objects, so two Device wrappers around the same
            // object count as the same device.
            return a != null && b != null && a.GetActualObject() == b.GetActualObject();
        }

        /// <summary>Sets how many of a product an item holds: one son takes the quantity, others go.</summary>
        private static void SetProductQuantity(Device parent, int productID, int quantity)
        {
            // Product 0 means the identifier named no product, so nothing changes.
            if (parent == null || productID == 0)
                return;
            // Example: product 5 sons with quantities 2 and 3 and a requested 4 leave the first at
            // 4 and remove the second. Requesting 0 removes both, and with no such son, 4 are
            // attached.
            List<Device> same = Sons(parent).Where(s => ProductID(s) == productID).ToList();
            if (quantity <= 0)
            {
                same.ForEach(s => s.Remove());
                return;
            }
            if (same.Count == 0)
            {
                parent.Attach(productID, quantity);
                return;
            }
            same[0].ForceSetQuantity(quantity);
            same.Skip(1).ToList().ForEach(s => s.Remove());
        }

        public static void Attach(int index, ItemIdentifier option, int quantity, AutoprovisionInfoType autoprovisionInfo)
        {
            Device parent = Place(index, option);
            // Nothing happens when the place can't be found or no product is named. A quantity
            // below one is raised to one.
            if (parent != null && ProductID(option) != 0)
                parent.Attach(ProductID(option), Math.Max(quantity, 1));
        }

        public static void AttachOption(int index, ConfigurationEnvelopeRequest req)
        {
            Attach(index, req.TargetItemID, req.Quantity, req.GetAutoprovisionInfo());
        }

        /// <summary>Takes the quantity asked (at least one) of the option's product out of its item.</summary>
        public static void RemoveOption(int index, ConfigurationEnvelopeRequest req)
        {
            Device parent = Place(index, req.TargetItemID);
            int productID = ProductID(req.TargetItemID);
            // Example: sons holding 2 and 3 and a request for 1 give held 5 and a new total of 4,
            // kept in the first son. Asking for 5 or more removes them all.
            int held = Sons(parent).Where(s => ProductID(s) == productID).Sum(Quantity);
            SetProductQuantity(parent, productID, held - Math.Max(req.Quantity, 1));
        }

        public static void SetQuantityForOption(int index, ConfigurationEnvelopeRequest req)
        {
            // The requested quantity becomes the product's total in its item; zero or less removes
            // the product.
            SetProductQuantity(Place(index, req.TargetItemID), ProductID(req.TargetItemID), req.Quantity);
        }

        public static void SetQuantityForTreeItem(int index, ConfigurationEnvelopeRequest req)
        {
            Device item = Item(index, req.TargetItemID);
            if (item == null)
                return;
            // A quantity of zero or less removes the item instead of setting it.
            if (req.Quantity > 0)
                item.ForceSetQuantity(req.Quantity);
            else
                item.Remove();
        }

        /// <summary>Marks the option's items in its item redundant or not (the device's "Redundant" attribute).</summary>
        public static void SetRedundancy(int index, ConfigurationEnvelopeRequest req)
        {
            int productID = ProductID(req.TargetItemID);
            // Every son of the product in the option's item is marked, not only one of them.
            foreach (Device son in Sons(Place(index, req.TargetItemID)).Where(s => ProductID(s) == productID))
                son.SetAttributeValue(null, RedundantAttr, req.Redundancy ? "1" : "0");
        }

        public static void Remove(int index, ConfigurationEnvelopeRequest req)
        {
            Device item = Item(index, req.TargetItemID);
            // Items the device reports as not removable are left in place.
            if (item != null && item.IsRemovable())
                item.Remove();
        }

        /// <summary>Takes out what the active item holds of its active optional group.</summary>
        public static void ClearActiveOptions(int index, ConfigurationEnvelopeRequest req)
        {
            // With no active item in the state, or one not found, the root device is used. With no
            // active group, every option class of the item counts.
            Device item = Item(index, req.State?.ActiveConsolidatedTreeItem) ?? Configuration(index);
            List<int> offered = Offered(index, item, req.State?.ActiveOptionalGroup);
            // Sons are matched to the offered list by product ID only.
            foreach (Device son in Sons(item).Where(s => offered.Contains(ProductID(s))))
                son.Remove();
        }

        /// <summary>Back to the product alone: what is configured in it is taken out.</summary>
        public static void ResetConfiguration(int index, ConfigurationEnvelopeRequest req)
        {
            // Only the root's direct sons are removed; the root device itself stays.
            foreach (Device son in Sons(Configuration(index)))
                son.Remove();
        }

        /// <summary>Moves the item, with what it holds, into the active item.</summary>
        public static void ModifySlot(int index, ConfigurationEnvelopeRequest req)
        {
            Device item = Item(index, req.TargetItemID);
            Device slot = Item(index, req.State?.ActiveConsolidatedTreeItem);
            // The move is a deep copy into the slot followed by removal of the original. If the
            // copy fails the original stays, and moving an item into itself is refused.
            if (item != null && slot != null && !SameDevice(item, slot) && Copy(item, slot, true) != null)
                item.Remove();
        }

        /// <summary>As many copies (at least one) of the item, with what it holds, beside it.</summary>
        public static void Clone(int index, ConfigurationEnvelopeRequest req)
        {
            Device item = Item(index, req.TargetItemID);
            Device parent = item == null ? null : item.PhysicalParent;
            // Copies go into the item's physical parent, so an item with no parent gets no copies.
            for (int i = 0; parent != null && i < Math.Max(req.Quantity, 1); i++)
                Copy(item, parent, true);
        }

        private static Device Copy(Device item, Device parent, bool deep)
        {
            // Attaches a new son of the item's product, then copies the name and quantity and,
            // when deep, each son recursively. A failed attach returns null and stops that branch.
            Device copy = parent.AttachEx(ProductID(item), null, false);
            if (copy == null)
                return null;
            copy.GetProperty("Name").Value = item.Name;
            copy.ForceSetQuantity(Quantity(item));
            if (deep)
            {
                foreach (Device son in Sons(item))
                    Copy(son, copy, true);
            }
            return copy;
        }

        /// <summary>The item's unit of measure: the one its metadata names, kept as the device's attribute.</summary>
        public static void UpdateUnitOfMeasure(int index, ConfigurationEnvelopeRequest req)
        {
            Device item = Item(index, req.TargetItemID);
            // The unit comes from the target identifier's unitOfMeasure value; a missing or empty
            // unit changes nothing.
            string unit = req.TargetItemID == null ? null : req.TargetItemID.GetValue("unitOfMeasure");
            if (item != null && !string.IsNullOrEmpty(unit))
                item.SetAttributeValue(null, UnitOfMeasureAttr, unit);
        }

        public static void OverridePrice(int index, OverridePriceConfigurationRequest req)
        {
            Device item = Item(index, req.TargetItemID);
            if (item == null)
                return;
            // The price is stored as invariant-culture text, so it reads back the same under any
            // locale.
            if (req.ToOverride)
                item.SetAttributeValue(null, OverridePriceAttr, req.Price.ToString(CultureInfo.InvariantCulture));
            else
                item.RemoveAttribute(OverridePriceAttr);
        }

        /// <summary>The products that can stand in the item's place: the others its parent's option class offers.</summary>
        public static OptionListResponse GetRepaceCandidates(int index, ConfigurationEnvelopeRequest req)
        {
            Device item = Item(index, req.TargetItemID);
            Device parent = item == null ? null : item.PhysicalParent;
            ConsolidatedTreeItem tree = DeviceGenerator.GenerateConsolidateTree(index);
            ItemIdentifier context = ItemIDOf(index, tree, parent);
            // Uses only the groups that offer the item's own product, and leaves that product out.
            // An item whose parent is not found in the tree gives an empty list.
            List<Option> options = context == null ? new List<Option>() : OptionalGroups(tree, context)
                .Where(g => g.Options.Any(o => ProductID(o.OriginalItem) == ProductID(item)))
                .SelectMany(g => g.Options).Where(o => ProductID(o.OriginalItem) != ProductID(item)).ToList();
            return new OptionListResponse { Options = options };
        }

        /// <summary>The item is taken out and as many of the product to add put in its parent.</summary>
        public static void Replace(int index, ReplaceConfigurationEnvelopeRequest req)
        {
            Device item = Item(index, req.TargetItemID);
            Device parent = item == null ? null : item.PhysicalParent;
            // The quantity is read before removal, so the new product takes the old item's count.
            int quantity = item == null ? 0 : Quantity(item);
            // The new product is attached only if removal succeeds. Product 0 leaves the item in
            // place.
            if (parent != null && ProductID(req.ItemToAdd) != 0 && item.Remove())
                parent.Attach(ProductID(req.ItemToAdd), quantity);
        }

        public static GetAttributesResponse GetAttributes(int index, GetAttributesConfigurationEnvelopeRequest req)
        {
            Device item = Item(index, req.TargetItemID);
            GetAttributesResponse response = new GetAttributesResponse { Attributes = new List<StringKeyValuePair>() };
            // Names with no such attribute are skipped, and values are turned into
            // invariant-culture text.
            foreach (string name in item == null ? new List<string>() : req.AttributeNames ?? new List<string>())
            {
                NreAPI.Attribute attribute = item.GetAttribute(name);
                if (attribute != null)
                    response.Attributes.Add(new StringKeyValuePair { Key = name, Value = Convert.ToString(attribute.SafeValue, CultureInfo.InvariantCulture) });
            }
            return response;
        }

        public static void SetAttributes(int index, SetAttributesConfigurationEnvelopeRequest req)
        {
            Device item = Item(index, req.TargetItemID);
            // Values are written as given. A missing item or a null attribute list does nothing.
            foreach (StringKeyValuePair pair in item == null ? new List<StringKeyValuePair>() : req.Attributes ?? new List<StringKeyValuePair>())
                item.SetAttributeValue(null, pair.Key, pair.Value);
        }

        /// <summary>A yes/no property of the item (named by the target's "name"), kept as the device's attribute.</summary>
        public static void SetBooleanPropertyValue(int index, SetBooleanConfigPropertyValueConfigurationEnvelopeRequest req)
        {
            // Falls back to the state's active item when the target names no item that can be
            // found.
            Device item = Item(index, req.TargetItemID) ?? Item(index, req.State?.ActiveConsolidatedTreeItem);
            string name = req.TargetItemID == null ? null : req.TargetItemID.GetValue("name");
            if (item != null && !string.IsNullOrEmpty(name))
                item.SetAttributeValue(null, name, req.Value ? "1" : "0");
        }

        /// <summary>The options that can go in the item named (its option classes).</summary>
        public static OptionListResponse GetSlotOptions(int index, ConfigurationEnvelopeRequest req)
        {
            ConsolidatedTreeItem tree = DeviceGenerator.GenerateConsolidateTree(index);
            // The target identifier is used directly as the context for the option lookup.
            List<Option> options = tree == null || req.TargetItemID == null ? new List<Option>() : OptionalGroups(tree, req.TargetItemID).SelectMany(g => g.Options).ToList();
            Device item = Item(index, req.TargetItemID);
            // NumOfSlots counts the offered options. NumOfOccupiedSlots sums the quantities of the
            // item's direct sons, and is zero when the item is not found.
            return new OptionListResponse { Options = options, NumOfSlots = options.Count, NumOfOccupiedSlots = Sons(item).Sum(Quantity) };
        }

        public static OptionListResponse GetComponentsForContext(int index, ContextBasedConfigurationEnvelopeRequest req)
        {
            ConsolidatedTreeItem tree = DeviceGenerator.GenerateConsolidateTree(index);
            return new OptionListResponse { Options = tree == null || req.ContextNodeID == null ? new List<Option>() : OptionalGroups(tree, req.ContextNodeID).SelectMany(g => g.Options).ToList() };
        }

        /// <summary>The envelope of the context item: its optional groups, each holding, as a child, the item with its slots tree.</summary>
        public static ConfigurationEnvelop GenerateEnvelopForContext(int index, ContextBasedConfigurationEnvelopeRequest req)
        {
            // Builds the envelope with the context item active and its first group chosen, then
            // finds that item again in the returned tree.
            ConfigurationEnvelop envelop = GenerateEnvelopResponse(index, req.ContextNodeID, null, req, true).Envelop;
            ConsolidatedTreeItem context = envelop?.ConsolidatedTree?.GetConsolidatedTreeItem(req.ContextNodeID);
            if (envelop == null || context == null)
                return envelop;
            // Every group receives the same context item as a child, with the context's subtree as
            // its SlotsTree.
            foreach (ExtendedOptionalGroup group in envelop.ExtendedOptionalGroups)
                group.Children.Add(new ExtendedOptionalGroup { Name = context.Name, OriginalItem = context.OriginalItem, SlotsTree = context });
            return envelop;
        }

        /// <summary>Takes out what no option class of its parent offers any more.</summary>
        public static void PerformLibrarySync(ConfigurationEnvelopeRequest request, int index)
        {
            Device configuration = Configuration(index);
            // The engine checks the current tree against the library. Sons of the root taken with
            // GetSons(true) are removed when their name matches any action's source item name, so
            // several devices sharing one name all go.
            LibrarySyncResponse sync = engine.PerformLibrarySync(new LibrarySyncRequest { State = new ConfigurationState { ConsolidatedTree = DeviceGenerator.GenerateConsolidateTree(index) } });
            List<string> names = (sync?.LibrarySyncActions ?? new List<LibrarySyncAction>()).Select(a => a.SourceItemName).ToList();
            foreach (Device device in configuration == null ? new List<Device>() : configuration.GetSons(true).Cast<Device>().Where(d => names.Contains(d.Name)).ToList())
                device.Remove();
        }

        public static XMLBasedConfigurationResponse TranslateToXML(int index)
        {
            // Serializes the device under the index back to XML.
            return new XMLBasedConfigurationResponse { XMLData = DeviceGenerator.TranslateToXML(index) };
        }

        #endregion
    }
}
