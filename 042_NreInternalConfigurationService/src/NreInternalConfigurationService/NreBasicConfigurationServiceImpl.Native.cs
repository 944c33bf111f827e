/*
 * Each request rebuilds a host device from the tree carried in its state (LoadState), finds items
 * in it by their dotted itemID paths (FindItem, or FindPlace for additions), applies one change,
 * and sends the device back as a fresh tree through SetConfigurationResponseData. Most operations
 * go through Modify, which runs a change delegate and, on success, re-emits the tree cut to the
 * depth recorded in the incoming tree's "level" metadata. The option-dialog and checking methods
 * (SetMessages, CreateOptionalGroup, CreateErrorPreventionData, LocateSuitableInstallationParents)
 * all work from Module1.GetOptionClasses and from the summed quantities of a device's direct sons.
 * The XML form written by GetAsDataString is the one LoadDeviceFromDataString reads back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;

namespace NreInternalConfigurationService
{
    using NreDevice = NreAPI.Device;

    /// <summary>
    /// The other half of NreBasicConfigurationServiceImpl: a configuration is a device of the host's
    /// library and what is configured in it, held outside the project. Each request carries it as a
    /// tree; the device is rebuilt from the tree, changed, and sent back as a tree whose items are
    /// named by their place ("itemID": "0", "0.1", ...) and carry their product ("productID").
    /// </summary>
    public partial class NreBasicConfigurationServiceImpl
    {
        /// <summary>
        /// FindItem splits this key's value on '.', and its first step must be "0", the
        /// configuration's own device.
        /// </summary>
        internal const string ItemIDKey = "itemID";
        /// <summary>
        /// ProductID(ItemIdentifier) parses this key with the invariant culture and yields 0 when
        /// it is missing or not a number; Attach takes 0 to mean that no product was given.
        /// </summary>
        internal const string ProductIDKey = "productID";
        /// <summary>
        /// SetConfigurationResponseData writes this key on the root's metadata, and Modify reads it
        /// back through GetLevelFromMetadata, so a tree cut to some depth keeps that depth after a
        /// change.
        /// </summary>
        internal const string LevelKey = "level";
        /// <summary>
        /// LocateSuitableInstallationParents sets this to the option class's catalog number on slot
        /// identifiers; FindItem reads only the itemID path, so a slot resolves to the device that
        /// holds the class.
        /// </summary>
        internal const string SlotKey = "slot";

        #region Creation

        public virtual ConfigurationResponse GetInitialConfigurationByProductName(ProductNameBasedRequest request)
        {
            // A null request yields a null response rather than a response carrying an error
            // message.
            if (request == null)
            {
                return null;
            }
            ConfigurationResponse response = new ConfigurationResponse();
            // The 'as' cast means a result of any other type from an override is handled like an
            // unknown product.
            NreDevice device = LoadDeviceFromProductName(request) as NreDevice;
            if (device == null)
            {
                response.AddMessage("Product " + request.ProductName + " is not in the library", MessageType.RegularError);
                return response;
            }
            // Level 0 means the tree is not cut.
            return SetConfigurationResponseData(response, device, 0);
        }

        public virtual ConfigurationResponse GetInitialConfigurationByXML(XMLBasedRequest request)
        {
            if (request == null)
            {
                return null;
            }
            ConfigurationResponse response = new ConfigurationResponse();
            NreDevice device = null;
            try
            {
                // A null XMLData becomes an empty string; an empty or malformed document makes
                // XElement.Parse throw XmlException. That exception is swallowed, so it ends in
                // the same message as a wrong root element or a device that fails to load.
                device = LoadDeviceFromDataString(XElement.Parse(request.XMLData ?? string.Empty), null);
            }
            catch (System.Xml.XmlException)
            {
            }
            if (device == null)
            {
                response.AddMessage("Failed to load the initial configuration from XML", MessageType.RegularError);
                return response;
            }
            return SetConfigurationResponseData(response, device, 0);
        }

        #endregion Creation

        #region Operations

        public virtual ConfigurationResponse Add(ModifyConfigurationRequest request)
        {
            // With itemIsPlace true the item is resolved by FindPlace. A quantity below 1 is
            // raised to 1 (0 becomes 1), and the option-class check in Attach applies.
            return Modify(request, (configuration, item, response) =>
                Attach(item, request.ItemToAdd, Math.Max(request.Quantity, 1), response, false), true);
        }

        public virtual ConfigurationResponse ForcedAttach(ModifyConfigurationRequest request)
        {
            // Identical to Add except that Attach skips the option-class check and attaches one
            // device for each unit of the quantity.
            return Modify(request, (configuration, item, response) =>
                Attach(item, request.ItemToAdd, Math.Max(request.Quantity, 1), response, true), true);
        }

        /// <summary>Removing the configuration's own device leaves no configuration: the state carries no tree.</summary>
        public virtual ConfigurationResponse Remove(ModifyConfigurationRequest request)
        {
            if (request == null)
            {
                return null;
            }
            ConfigurationResponse response = new ConfigurationResponse { State = request.State };
            NreDevice configuration = LoadState(request, response);
            if (configuration == null)
            {
                return response;
            }
            NreDevice item = FindItem(configuration, request.ItemToModify, response);
            if (item == null)
            {
                return response;
            }
            // Remove is only called when IsRemovable is true, because the || stops at the first
            // true operand.
            if (!item.IsRemovable() || !item.Remove())
            {
                response.AddMessage(item.Name + " cannot be removed", MessageType.RegularError);
                return response;
            }
            // Pointers are compared because every Wrap call makes a new wrapper. Once the root is
            // gone there is nothing to convert, so the new state keeps only UseNreLightDevice and
            // carries no Token and no tree.
            if (IsSameDevice(item, configuration))
            {
                response.State = new ConfigurationState { UseNreLightDevice = request.State.UseNreLightDevice };
                return response;
            }
            // Level 0 is used here, so unlike Modify the depth recorded in the request is not
            // applied again and the whole tree is returned.
            return SetConfigurationResponseData(response, configuration, 0);
        }

        public virtual ConfigurationResponse ModifyQuantity(ModifyConfigurationRequest request)
        {
            return Modify(request, (configuration, item, response) =>
            {
                // The item is null when ItemToModify was not given, since Modify looks items up
                // only when they are named.
                if (item == null || request.Quantity <= 0)
                {
                    response.AddMessage("A quantity of at least 1 is needed; use Remove to take an item out", MessageType.RegularError);
                    return false;
                }
                // The quantity is forced to the requested value without any option-class check.
                item.ForceSetQuantity(request.Quantity);
                return true;
            });
        }

        /// <summary>Moves the item, with what is configured in it, into the first slot named.</summary>
        public virtual ConfigurationResponse ModifySlot(ModifyConfigurationRequest request)
        {
            return Modify(request, (configuration, item, response) =>
            {
                // FindSlots returns an empty list when no slot is named or any slot is missing,
                // and it has already added the messages.
                List<NreDevice> slots = FindSlots(configuration, request.Slots, response);
                if (item == null || slots.Count == 0)
                {
                    return false;
                }
                // The item is deep-copied into the first slot before the original is removed, so a
                // failed copy leaves the original in place.
                if (Copy(item, slots[0], true, response) == null)
                {
                    return false;
                }
                // The result of Remove decides success; false makes Modify add its generic
                // message.
                return item.Remove();
            });
        }

        public virtual ConfigurationResponse DeepClone(ModifyConfigurationRequest request)
        {
            // The copy goes into the item's own parent; the root has no parent, so Copy reports
            // that and fails.
            return Modify(request, (configuration, item, response) => item != null && Copy(item, Parent(item), true, response) != null);
        }

        public virtual ConfigurationResponse ShallowClone(ModifyConfigurationRequest request)
        {
            // A shallow copy takes only product, name and quantity, with none of the sons.
            return Modify(request, (configuration, item, response) => item != null && Copy(item, Parent(item), false, response) != null);
        }

        public virtual ConfigurationResponse DeepCloneToSlots(ModifyConfigurationRequest request)
        {
            // All stops at the first slot whose copy fails; in that case Modify returns the state
            // as sent.
            return Modify(request, (configuration, item, response) =>
                item != null && FindSlots(configuration, request.Slots, response).All(slot => Copy(item, slot, true, response) != null));
        }

        public virtual ConfigurationResponse AddDeviceToMultipleSlots(ModifyConfigurationRequest request)
        {
            // The item found by Modify is not used here; each named slot gets the product attached
            // through a non-forced Attach.
            return Modify(request, (configuration, item, response) =>
                FindSlots(configuration, request.Slots, response).All(slot => Attach(slot, request.ItemToAdd, Math.Max(request.Quantity, 1), response, false)));
        }

        /// <summary>Each item named is replaced, in its parent, by as many of the item to add as it counted.</summary>
        public virtual ConfigurationResponse MultipleReplace(MultipleReplaceRequest request)
        {
            if (request == null)
            {
                return null;
            }
            ConfigurationResponse response = new ConfigurationResponse { State = request.State };
            NreDevice configuration = LoadState(request, response);
            if (configuration == null)
            {
                return response;
            }
            // Every id is resolved before anything is removed, so one unknown id aborts the whole
            // request with no change made. A null list means nothing is replaced.
            List<NreDevice> items = (request.ItemsToReplace ?? new List<ItemIdentifier>()).Select(id => FindItem(configuration, id, response)).ToList();
            if (items.Any(item => item == null))
            {
                return response;
            }
            foreach (NreDevice item in items)
            {
                // Parent and quantity are read before Remove, because the device is detached
                // afterwards.
                NreDevice parent = Parent(item);
                int quantity = Quantity(item);
                // The root has no parent and so cannot be replaced. A removed item with quantity 3
                // is replaced through Attach(parent, product, 3), which the engine may merge into
                // an equal item already there.
                if (parent == null || !item.Remove() || !Attach(parent, request.ItemToAdd, quantity, response, false))
                {
                    // Returning at the first failure skips SetConfigurationResponseData, so the
                    // response keeps request.State and does not reflect replacements already made.
                    response.AddMessage("Could not replace " + item.Name, MessageType.RegularError);
                    return response;
                }
            }
            return SetConfigurationResponseData(response, configuration, 0);
        }

        #endregion Operations

        #region OptionDialog

        /// <summary>The option classes of the context item's product, each with the products it offers.</summary>
        public virtual UnifiedConfigurationResponse GetOptionalItems(GetOptionsRequest request)
        {
            if (request == null)
            {
                return null;
            }
            UnifiedConfigurationResponse response = new UnifiedConfigurationResponse { State = request.State };
            NreDevice configuration = LoadState(request, response);
            // When LoadState fails, context stays null and the "No configuration" message is
            // already in the response.
            NreDevice context = configuration == null ? null : FindItem(configuration, request.Context, response);
            if (context == null)
            {
                return response;
            }
            // The item in the request's own tree supplies OriginalItem and Metadata; when it is
            // not found, request.Context is used and Metadata is null.
            ConsolidatedTreeItem contextItem = LocateItemFromConsolidatedTree(request.State.ConsolidatedTree, request.Context);
            response.UnifiedTree = new UnifiedTreeItem
            {
                Name = context.Name,
                OriginalItem = contextItem == null ? request.Context : contextItem.OriginalItem,
                Metadata = contextItem == null ? null : contextItem.Metadata,
                OptionalGroups = Module1.GetOptionClasses(context).Select(oc => CreateOptionalGroup(context, oc)).ToList()
            };
            if (request.RetrieveAvailableSlotsForOptions)
            {
                // Passing true lists every device whose option classes offer the product, even
                // those already at their maximum.
                foreach (Option option in response.UnifiedTree.OptionalGroups.SelectMany(g => g.Options))
                {
                    option.AvailableSlots = LocateSuitableInstallationParents(configuration, ProductID(option.OriginalItem), true);
                }
            }
            return response;
        }

        /// <summary>The limits of each option asked about, as the context item's option classes set them.</summary>
        public virtual ErrorPreventionResponse GetErrorPreventionData(GetErrorPreventionDataRequest request)
        {
            if (request == null)
            {
                return null;
            }
            ErrorPreventionResponse response = new ErrorPreventionResponse();
            // This throwaway response only collects the messages from LoadState and FindItem, and
            // they are dropped. The caller sees failure only through OperationError.
            ConfigurationResponse load = new ConfigurationResponse();
            NreDevice configuration = request.State == null ? null : LoadState(request, load);
            NreDevice context = configuration == null ? null : FindItem(configuration, request.Context, load);
            if (context == null)
            {
                response.OperationError = new ErrorInfo { ShortErrorText = "No context item", LongErrorText = "The context item is not in the configuration" };
                return response;
            }
            List<Module1.OptionClassInfo> classes = Module1.GetOptionClasses(context);
            foreach (Option option in request.Options ?? new List<Option>())
            {
                int productID = ProductID(option.OriginalItem);
                // A product offered by more than one class is judged against the first class that
                // lists it.
                Module1.OptionClassInfo oc = classes.FirstOrDefault(c => c.ComponentIDs.Contains(productID));
                option.ErrorPreventionInfo = oc == null
                    ? new ErrorPreventionData { IsValid = false, ErrorMessages = new List<string> { option.ProductName + " cannot be configured in " + context.Name } }
                    : CreateErrorPreventionData(context, oc, option.Qty);
                // Each option is returned as given, with ErrorPreventionInfo filled in.
                response.Options.Add(option);
            }
            return response;
        }

        /// <summary>Applies the corrections: the options to add are attached, the options to remove taken out.</summary>
        public virtual ErrorCorrectionResponse PerformAutomaticErrorCorrection(ErrorCorrectionRequest request)
        {
            if (request == null)
            {
                return null;
            }
            ErrorCorrectionResponse response = new ErrorCorrectionResponse { State = request.State };
            NreDevice configuration = LoadState(request, response);
            if (configuration == null)
            {
                return response;
            }
            // A null list applies no corrections, but the configuration is still re-sent and
            // checked below.
            foreach (ErrorCorrectionData correction in request.ErrorCorectionInfoList ?? new List<ErrorCorrectionData>())
            {
                if (correction.OptionsToAdd != null && correction.OptionsToAdd.Options != null && correction.OptionsToAdd.Options.Count > 0)
                {
                    // When the parent is not found, FindItem adds a message and that parent's
                    // options are skipped; the other corrections are still applied.
                    NreDevice parent = FindItem(configuration, correction.OptionsToAdd.OriginalItem, response);
                    foreach (Option option in parent == null ? new List<Option>() : correction.OptionsToAdd.Options)
                    {
                        // The |= makes IsConfigurationChanged true if any attach or removal
                        // succeeded.
                        response.IsConfigurationChanged |= Attach(parent, option.OriginalItem, Math.Max(option.Qty, 1), response, false);
                    }
                }
                if (correction.OptionsToRemove != null && correction.OptionsToRemove.Options != null && correction.OptionsToRemove.Options.Count > 0)
                {
                    NreDevice parent = FindItem(configuration, correction.OptionsToRemove.OriginalItem, response);
                    foreach (Option option in parent == null ? new List<Option>() : correction.OptionsToRemove.Options)
                    {
                        int productID = ProductID(option.OriginalItem);
                        // Matching direct sons are taken from the end of the list, up to Qty (at
                        // least 1), and each removal counts as one whatever that son's own
                        // quantity is. With Qty 2 and three matching sons, the last two go. ToList
                        // takes a snapshot, so removals do not disturb the enumeration.
                        foreach (NreDevice son in Sons(parent).Where(s => ProductID(s) == productID).Reverse().Take(Math.Max(option.Qty, 1)).ToList())
                        {
                            response.IsConfigurationChanged |= son.Remove();
                        }
                    }
                }
            }
            // The tree is always re-sent in full (level 0) and always checked with error
            // prevention, whatever the request asked.
            SetConfigurationResponseData(response, configuration, 0);
            SetMessages(response, configuration, true, SkipRules.DoNotSkip);
            return response;
        }

        #endregion OptionDialog

        #region Helpers

        /// <summary>The product of the request's product, made outside the project; fills the response with it.</summary>
        protected virtual NreDevice LoadConfigurationRequestData(InitialConfigurationRequest request, int productID, ConfigurationResponse response, bool useNreLibLightDevice)
        {
            NreDevice device = Module1.CreateConfiguration(productID);
            if (device == null)
            {
                response.AddMessage("Product " + productID.ToString(CultureInfo.InvariantCulture) + " is not in the library", MessageType.RegularError);
                return null;
            }
            SetConfigurationResponseData(response, device, 0);
            // Validation messages are added only when asked for, after the tree has been set.
            if (request.PerformValidation)
            {
                SetMessages(response, device, request.UseErrorPrevention, request.HandleSkipRules);
            }
            return device;
        }

        protected virtual unsafe NreDevice LoadConfigurationRequestData(IDHandlerInfo idHandlerInfo, ProductTreeItem productTree, int level)
        {
            return Module1.Wrap(Module1.CreateNreDevice(idHandlerInfo, productTree, null));
        }

        protected virtual object LoadDeviceFromProductName(ProductNameBasedRequest request)
        {
            // The name is passed as an object; Module1.CreateConfiguration returns null for a null
            // name without calling the host.
            return Module1.CreateConfiguration(request.ProductName);
        }

        protected virtual NreDevice LoadDeviceFromConsolidatedTree(ConsolidatedTreeItem tree)
        {
            return LoadDeviceFromConsolidatedTree(tree, 0, false);
        }

        protected virtual unsafe NreDevice LoadDeviceFromConsolidatedTree(ConsolidatedTreeItem tree, int level, bool useNreLightDevice)
        {
            return Module1.Wrap(Module1.ConvertFromConsolidatedTreeItemInternalWithoutValidateEnvelop(tree, null, useNreLightDevice));
        }

        /// <summary>The device of the configuration that an item of its tree names.</summary>
        protected virtual NreDevice LoadDeviceFromConsolidatedTree(ItemIdentifier item, NreDevice configuration)
        {
            // Passing a null response means a missing item just yields null, with no message
            // added.
            return FindItem(configuration, item, null);
        }

        /// <summary>The configuration as a tree in the response's state; level, when above 0, is how many levels it shows.</summary>
        protected virtual ConfigurationResponse SetConfigurationResponseData(ConfigurationResponse response, NreDevice device, int level)
        {
            // Only Token and UseNreLightDevice move into the fresh state; any other field of the
            // incoming state is not carried over.
            ConfigurationState state = response.State ?? new ConfigurationState();
            ConsolidatedTreeItem tree = Module1.ToTree(device);
            if (level > 0)
            {
                // Level 1 keeps only the root, and level 2 keeps the root and its direct children.
                Cut(tree, level);
            }
            if (tree.Metadata == null)
            {
                tree.Metadata = new MetaInfo();
            }
            // The level is recorded even when it is 0, so the next Modify reads it back and cuts
            // the tree the same way.
            tree.Metadata.SetValue(LevelKey, level.ToString(CultureInfo.InvariantCulture), true);
            response.State = new ConfigurationState { Token = state.Token, UseNreLightDevice = state.UseNreLightDevice, ConsolidatedTree = tree };
            return response;
        }

        protected virtual ProductTreeItem CreateConsolidatedTreeItem(IDHandlerInfo idHandlerInfo, NreDevice device, int parentID, int slotIndex)
        {
            // Module1.ToProductTree converts the whole device with no parent item, so the result
            // is a root item with slot index 0.
            return Module1.ToProductTree(idHandlerInfo, device);
        }

        protected virtual ConsolidatedTreeItem LocateItemFromConsolidatedTree(ConsolidatedTreeItem root, ItemIdentifier item)
        {
            // A null root or item yields null rather than a lookup.
            return root == null || item == null ? null : root.GetConsolidatedTreeItem(item);
        }

        /// <summary>
        /// Whether the removal that starts a Replace came back with errors (Module1.HasErrors), so nothing
        /// is added in place of the item.
        /// </summary>
        protected virtual bool IsEmpty(ConfigurationResponse response)
        {
            return Module1.HasErrors(response);
        }

        protected virtual int GetLevelFromMetadata(MetaInfo metadata)
        {
            int level;
            // Missing metadata, a missing key or a value that is not a number all give 0, which
            // means an uncut tree.
            return metadata != null && int.TryParse(metadata.GetValue(LevelKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out level) ? level : 0;
        }

        /// <summary>
        /// Errors for devices the host holds invalid; with error prevention, a violation for each
        /// option class holding fewer or more items than it allows, with the correction that mends it.
        /// </summary>
        protected virtual void SetMessages(ConfigurationResponse response, NreDevice configuration, bool performErrorPrevention, SkipRules rulesToSkip)
        {
            // GetSons(true) yields every descendant, so the root and all devices under it are
            // checked.
            foreach (NreDevice device in new[] { configuration }.Concat(Sons(configuration, true)))
            {
                if (!device.IsDeviceValid())
                {
                    // This overload tags the message with the device's ItemIdentifier as its
                    // source.
                    AddMessage(response, device, device.Name + " is not valid", MessageType.RegularError, null);
                }
                if (!performErrorPrevention)
                {
                    continue;
                }
                foreach (Module1.OptionClassInfo oc in Module1.GetOptionClasses(device))
                {
                    // The count sums the quantities of the direct sons whose product the class
                    // offers; sons with quantities 2 and 1 give 3.
                    int count = Sons(device).Where(s => oc.ComponentIDs.Contains(ProductID(s))).Sum(s => Quantity(s));
                    // A minimum of 0 or below sets no lower limit.
                    if (oc.MinimumQuantity > 0 && count < oc.MinimumQuantity)
                    {
                        ErrorCorrectionData correction = new ErrorCorrectionData();
                        correction.OptionsToAdd = CreateOptionalGroup(device, oc);
                        // The correction proposes only the class's first product, for the
                        // shortfall: a minimum of 4 with a count of 3 gives Qty 1.
                        correction.OptionsToAdd.Options = correction.OptionsToAdd.Options.Take(1).ToList();
                        correction.OptionsToAdd.Options.ForEach(o => o.Qty = oc.MinimumQuantity - count);
                        AddMessage(response, device, device.Name + " needs at least " + oc.MinimumQuantity + " of " + oc.Description, MessageType.ViolationError, correction);
                    }
                    // A negative maximum means no upper limit; a maximum of 0 allows none at all.
                    if (oc.MaximumQuantity >= 0 && count > oc.MaximumQuantity)
                    {
                        ErrorCorrectionData correction = new ErrorCorrectionData();
                        correction.OptionsToRemove = CreateOptionalGroup(device, oc);
                        // Only products present (Qty > 0) are proposed, each capped at the excess.
                        // With a maximum of 2 and a count of 5 the excess is 3, so an option
                        // holding 2 keeps Qty 2 and one holding 4 gets Qty 3.
                        correction.OptionsToRemove.Options = correction.OptionsToRemove.Options.Where(o => o.Qty > 0).ToList();
                        correction.OptionsToRemove.Options.ForEach(o => o.Qty = Math.Min(o.Qty, count - oc.MaximumQuantity));
                        AddMessage(response, device, device.Name + " takes no more than " + oc.MaximumQuantity + " of " + oc.Description, MessageType.ViolationError, correction);
                    }
                }
            }
        }

        /// <summary>The configuration as XML: a Device element per device (product, name, quantity) holding those configured in it.</summary>
        protected virtual string GetAsDataString(NreDevice device)
        {
            // DisableFormatting produces the XML on one line; LoadDeviceFromDataString reads the
            // same element shape back.
            return ToDataElement(device).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The places in the configuration where the device's product can be configured (the
        /// devices whose option classes offer it); with available false, only those with room left.
        /// </summary>
        protected virtual List<SlotInfo> LocateSuitableInstallationParents(NreDevice device, bool available)
        {
            // The loop climbs to the root so that the search covers the whole configuration, not
            // just the device's own subtree.
            NreDevice configuration = device;
            while (Parent(configuration) != null)
            {
                configuration = Parent(configuration);
            }
            return LocateSuitableInstallationParents(configuration, ProductID(device), available);
        }

        protected virtual LayoutResponse LoadDeviceLayoutByView(DeviceViewID view, LayoutRequest request, NreDevice configuration, byte couldBeDummy)
        {
            // With no configuration and couldBeDummy set, a configuration is made from
            // request.ProductName just to be laid out.
            if (configuration == null && couldBeDummy != 0)
            {
                configuration = Module1.CreateConfiguration(request.ProductName);
            }
            if (configuration == null)
            {
                return new LayoutResponse { DeviceView = view, OperationError = new ErrorInfo { ShortErrorText = "No device to lay out", LongErrorText = "No device to lay out" } };
            }
            return Module1.ProcessLayoutRequest(view, request, configuration);
        }

        /// <summary>What the library no longer allows in the configuration: each item that no option class of its parent offers.</summary>
        protected virtual void SetLibraryCompatibilityData(LibrarySyncResponse response, NreDevice configuration)
        {
            // The list is replaced on each call rather than appended to.
            response.LibrarySyncActions = new List<LibrarySyncAction>();
            foreach (NreDevice device in new[] { configuration }.Concat(Sons(configuration, true)))
            {
                // These are the product IDs that any option class of this device offers.
                List<int> offered = Module1.GetOptionClasses(device).SelectMany(oc => oc.ComponentIDs).ToList();
                // Only direct sons are checked here; since the outer loop visits every device,
                // every non-root device ends up checked against its own parent.
                foreach (NreDevice son in Sons(device).Where(s => !offered.Contains(ProductID(s))))
                {
                    response.LibrarySyncActions.Add(new LibrarySyncAction { SourceItemName = son.Name, ActionType = LibrarySyncActionType.ItemNotInAttachability });
                }
            }
        }

        /// <summary>
        /// Loads the configuration, finds the item to modify (or, for an add, the place: see FindPlace),
        /// applies the change and answers the changed configuration, checked when error prevention is asked.
        /// </summary>
        private ConfigurationResponse Modify(ModifyConfigurationRequest request, Func<NreDevice, NreDevice, ConfigurationResponse, bool> change, bool itemIsPlace = false)
        {
            if (request == null)
            {
                return null;
            }
            ConfigurationResponse response = new ConfigurationResponse { State = request.State };
            NreDevice configuration = LoadState(request, response);
            if (configuration == null)
            {
                return response;
            }
            NreDevice item = null;
            // Adding operations always resolve a place, the root when none is named. The others
            // look an item up only when one is named and otherwise pass null to the delegate.
            if (itemIsPlace || request.ItemToModify != null)
            {
                item = itemIsPlace ? FindPlace(configuration, request.ItemToModify, response) : FindItem(configuration, request.ItemToModify, response);
                if (item == null)
                {
                    return response;
                }
            }
            if (!change(configuration, item, response))
            {
                // The generic message is added only when the change reported no error of its own.
                if (!Module1.HasErrors(response))
                {
                    response.AddMessage("The configuration could not be changed", MessageType.RegularError);
                }
                return response;
            }
            // ConsolidatedTree is not null here, because LoadState only succeeds when the state
            // has a tree; the depth the request recorded is applied again.
            SetConfigurationResponseData(response, configuration, GetLevelFromMetadata(request.State.ConsolidatedTree.Metadata));
            if (request.PerformErrorPrevention)
            {
                SetMessages(response, configuration, true, request.RulesToSkip);
            }
            return response;
        }

        private NreDevice LoadState(ConfigurationRequest request, ConfigurationResponse response)
        {
            // A missing state or tree counts as no configuration, and the message is added below.
            NreDevice configuration = request.State == null || request.State.ConsolidatedTree == null ? null
                : LoadDeviceFromConsolidatedTree(request.State.ConsolidatedTree, 0, request.State.UseNreLightDevice);
            if (configuration == null)
            {
                response.AddMessage("No configuration was given", MessageType.RegularError);
            }
            return configuration;
        }

        private static NreDevice FindItem(NreDevice configuration, ItemIdentifier item, ConfigurationResponse response)
        {
            string path = item == null ? null : item.GetValue(ItemIDKey);
            NreDevice found = string.IsNullOrEmpty(path) ? null : FindItem(configuration, path.Split('.'));
            if (found == null && response != null)
            {
                response.AddMessage("The item " + (path ?? "(none)") + " is not in the configuration", MessageType.RegularError);
            }
            return found;
        }

        private static NreDevice FindItem(NreDevice configuration, string[] steps)
        {
            // For "0.2.1" the walk starts at the root, then takes its son numbered 2, then that
            // son's son numbered 1. A first step other than "0", or any step that is not a number,
            // yields null.
            NreDevice found = steps[0] == "0" ? configuration : null;
            for (int i = 1; found != null && i < steps.Length; i++)
            {
                int serial;
                found = int.TryParse(steps[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out serial) ? Module1.FindSon(found, serial) : null;
            }
            return found;
        }

        /// <summary>
        /// Where an item is added: the item named, or, for an item no longer there (the one a
        /// Replace has just removed), the item it was in; the configuration's device when none is named.
        /// </summary>
        private static NreDevice FindPlace(NreDevice configuration, ItemIdentifier item, ConfigurationResponse response)
        {
            string path = item == null ? null : item.GetValue(ItemIDKey);
            if (string.IsNullOrEmpty(path))
            {
                return configuration;
            }
            string[] steps = path.Split('.');
            // If "0.3.1" is gone but "0.3" exists, the place is "0.3". A single-step path has no
            // parent to fall back to.
            NreDevice found = FindItem(configuration, steps) ?? (steps.Length > 1 ? FindItem(configuration, steps.Take(steps.Length - 1).ToArray()) : null);
            if (found == null)
            {
                response.AddMessage("The item " + path + " is not in the configuration", MessageType.RegularError);
            }
            return found;
        }

        private static List<NreDevice> FindSlots(NreDevice configuration, List<ItemIdentifier> slots, ConfigurationResponse response)
        {
            // Each slot that is not found adds its own message through FindItem.
            List<NreDevice> found = (slots ?? new List<ItemIdentifier>()).Select(slot => FindItem(configuration, slot, response)).ToList();
            if (found.Count == 0)
            {
                response.AddMessage("No slot was given", MessageType.RegularError);
            }
            // If any slot is missing, none are used, so a multi-slot change is not applied to only
            // some of them.
            return found.Any(slot => slot == null) ? new List<NreDevice>() : found;
        }

        private static bool Attach(NreDevice parent, ItemIdentifier product, int quantity, ConfigurationResponse response, bool forced)
        {
            int productID = ProductID(product);
            // A product ID of 0 covers a missing identifier, a missing key and text that is not a
            // number.
            if (productID == 0)
            {
                response.AddMessage("No product to add was given", MessageType.RegularError);
                return false;
            }
            // A non-forced attach needs some option class of the parent to offer the product; a
            // forced attach skips this check.
            if (!forced && !Module1.GetOptionClasses(parent).Any(oc => oc.ComponentIDs.Contains(productID)))
            {
                response.AddMessage("Product " + productID.ToString(CultureInfo.InvariantCulture) + " cannot be configured in " + parent.Name, MessageType.RegularError);
                return false;
            }
            // The engine adds to the quantity of an equal item already there; a forced attach makes a new one.
            bool added = forced ? Enumerable.Range(0, quantity).All(i => parent.ForcedAttach(productID.ToString(CultureInfo.InvariantCulture), -1) != null)
                : parent.Attach(productID, quantity) != null;
            if (!added)
            {
                // Any attach that returns null is reported as a product missing from the library.
                response.AddMessage("Product " + productID.ToString(CultureInfo.InvariantCulture) + " is not in the library", MessageType.RegularError);
            }
            return added;
        }

        /// <summary>A copy of the item (its product, name and quantity; deep: with what is configured in it) in the parent.</summary>
        private static NreDevice Copy(NreDevice item, NreDevice parent, bool deep, ConfigurationResponse response)
        {
            if (parent == null)
            {
                response.AddMessage(item.Name + " has no parent to hold a copy", MessageType.RegularError);
                return null;
            }
            // Only the product is attached; name and quantity are set below, and nothing else is
            // carried over from the item.
            NreDevice copy = parent.AttachEx(ProductID(item), null, false);
            if (copy == null)
            {
                return null;
            }
            copy.GetProperty("Name").Value = item.Name;
            copy.ForceSetQuantity(Quantity(item));
            if (deep)
            {
                // The item's sons are snapshotted before attaching, so copies added during the
                // loop are not enumerated.
                foreach (NreDevice son in Sons(item).ToList())
                {
                    if (Copy(son, copy, true, response) == null)
                    {
                        return null;
                    }
                }
            }
            return copy;
        }

        private static void AddMessage(ConfigurationResponse response, NreDevice device, string text, MessageType type, ErrorCorrectionData correction)
        {
            // The message is tagged with the device's ItemIdentifier and carries the correction,
            // which may be null.
            ConfigurationMessage message = response.AddMessage(text, type);
            message.MessageSources = new List<ItemIdentifier> { Module1.ItemIdentifierOf(device) };
            message.ErrorCorectionInfo = correction;
        }

        private static ExtendedOptionalGroup CreateOptionalGroup(NreDevice device, Module1.OptionClassInfo oc)
        {
            // A class whose maximum is exactly 1 is shown as single selection.
            ExtendedOptionalGroup group = new ExtendedOptionalGroup
            {
                Name = oc.CatalogNumber,
                Description = oc.Description,
                IsSingleSelection = oc.MaximumQuantity == 1,
                OriginalItem = Module1.ItemIdentifierOf(device)
            };
            foreach (Module1.ProductInfo product in oc.Components)
            {
                ItemIdentifier id = new ItemIdentifier();
                id.SetValue(ProductIDKey, product.ProductID.ToString(CultureInfo.InvariantCulture), true);
                // Qty is the summed quantity of the direct sons of this one product, not the class
                // total.
                int qty = Sons(device).Where(s => ProductID(s) == product.ProductID).Sum(s => Quantity(s));
                // AddSupported compares this product's own quantity, not the class total, with the
                // maximum; a negative maximum always allows adding.
                group.Options.Add(new Option
                {
                    OriginalItem = id,
                    ProductName = product.CatalogNumber,
                    Description = product.Name,
                    Price = (decimal)product.Price,
                    Qty = qty,
                    AddSupported = oc.MaximumQuantity < 0 || qty < oc.MaximumQuantity,
                    ErrorPreventionInfo = CreateErrorPreventionData(device, oc, qty)
                });
            }
            return group;
        }

        private static ErrorPreventionData CreateErrorPreventionData(NreDevice device, Module1.OptionClassInfo oc, int quantity)
        {
            // This is the class-wide total, used only in the message text.
            int others = Sons(device).Where(s => oc.ComponentIDs.Contains(ProductID(s))).Sum(s => Quantity(s));
            ErrorPreventionData data = new ErrorPreventionData
            {
                MinimumQuantity = oc.MinimumQuantity,
                MaximumQuantity = oc.MaximumQuantity,
                IsValid = oc.MaximumQuantity < 0 || quantity <= oc.MaximumQuantity,
                ErrorMessages = new List<string>()
            };
            if (!data.IsValid)
            {
                data.ErrorMessages.Add(device.Name + " takes no more than " + oc.MaximumQuantity + " of " + oc.Description + " (" + others + " configured)");
            }
            return data;
        }

        private static List<SlotInfo> LocateSuitableInstallationParents(NreDevice configuration, int productID, bool available)
        {
            List<SlotInfo> slots = new List<SlotInfo>();
            foreach (NreDevice device in new[] { configuration }.Concat(Sons(configuration, true)))
            {
                foreach (Module1.OptionClassInfo oc in Module1.GetOptionClasses(device).Where(c => c.ComponentIDs.Contains(productID)))
                {
                    int count = Sons(device).Where(s => oc.ComponentIDs.Contains(ProductID(s))).Sum(s => Quantity(s));
                    // With available false, classes already at their maximum are skipped; the
                    // count is the class-wide total.
                    if (!available && oc.MaximumQuantity >= 0 && count >= oc.MaximumQuantity)
                    {
                        continue;
                    }
                    ItemIdentifier id = Module1.ItemIdentifierOf(device);
                    // The slot id is the device's path plus the class's catalog number under
                    // SlotKey.
                    id.SetValue(SlotKey, oc.CatalogNumber, true);
                    // SlotID numbers the slots from 1 in the order they are found.
                    slots.Add(new SlotInfo { SlotName = device.Name + "/" + oc.Description, SlotID = slots.Count + 1, NGCategory = oc.CatalogNumber, OriginalItem = id });
                }
            }
            return slots;
        }

        private static XElement ToDataElement(NreDevice device)
        {
            // Each device's sons are nested as child Device elements, recursively.
            return new XElement("Device",
                new XAttribute("ProductID", ProductID(device)),
                new XAttribute("Name", device.Name ?? string.Empty),
                new XAttribute("Quantity", Quantity(device)),
                Sons(device).Select(ToDataElement));
        }

        private static NreDevice LoadDeviceFromDataString(XElement element, NreDevice parent)
        {
            // Any element not named Device makes the load fail, at the root or at any depth.
            if (element.Name != "Device")
            {
                return null;
            }
            // A missing ProductID attribute gives 0.
            int productID = (int?)element.Attribute("ProductID") ?? 0;
            NreDevice device = parent == null ? Module1.CreateConfiguration(productID) : parent.AttachEx(productID, null, false);
            if (device == null)
            {
                return null;
            }
            if (element.Attribute("Name") != null)
            {
                device.GetProperty("Name").Value = (string)element.Attribute("Name");
            }
            // A missing Quantity attribute gives 1.
            device.ForceSetQuantity((int?)element.Attribute("Quantity") ?? 1);
            foreach (XElement son in element.Elements("Device"))
            {
                // One son that fails makes the whole load return null.
                if (LoadDeviceFromDataString(son, device) == null)
                {
                    return null;
                }
            }
            return device;
        }

        private static void Cut(ConsolidatedTreeItem item, int levels)
        {
            // A depth of 1 or less drops the children; SetConfigurationResponseData only calls
            // this when the level is above 0.
            if (levels <= 1)
            {
                item.Children = new ConsolidatedTreeItemList();
                return;
            }
            foreach (ConsolidatedTreeItem child in item.Children ?? new ConsolidatedTreeItemList())
            {
                Cut(child, levels - 1);
            }
        }

        internal static IEnumerable<NreDevice> Sons(NreDevice device, bool recursive = false)
        {
            // With recursive true this yields every descendant rather than only direct sons, as
            // SetMessages and SetLibraryCompatibilityData use it.
            return device.GetSons(recursive).Cast<NreDevice>();
        }

        private static NreDevice Parent(NreDevice device)
        {
            return Module1.GetConfigurationParent(device);
        }

        private static bool IsSameDevice(NreDevice a, NreDevice b)
        {
            unsafe
            {
                // The underlying host objects are compared, since Module1.Wrap creates a new
                // wrapper on every call.
                return a.GetActualObject() == b.GetActualObject();
            }
        }

        internal static int ProductID(NreDevice device)
        {
            // A device with no ProductID property gives 0.
            return Convert.ToInt32(device.GetPropertyValue("ProductID") ?? 0, CultureInfo.InvariantCulture);
        }

        internal static int ProductID(ItemIdentifier product)
        {
            int productID;
            return product != null && int.TryParse(product.GetValue(ProductIDKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out productID) ? productID : 0;
        }

        internal static int Quantity(NreDevice device)
        {
            // A null quantity counts as 1.
            return Convert.ToInt32(device.Quantity ?? 1, CultureInfo.InvariantCulture);
        }

        #endregion Helpers
    }
}
