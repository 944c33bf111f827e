/*
 * Bridges an NRE engine's Device tree and a DesktopConfigurator. It mirrors a device hierarchy
 * into ConfigurationComponent objects, loads them into the configurator, and turns the
 * configurator's validation output back into device changes and engine rules. Each mirrored
 * component carries a DeviceSyncData holding its device's Index, and later lookups through
 * Device.GetDevice use that Index to reach the matching device again. LoadConfiguration and
 * Validate both act on the single configurator built in the constructor. Both catch every
 * exception, write it to Trace and return a failure value rather than throwing into the engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using ElterixAPI;
using NreAPI;
using Device = NreAPI.Device;
using Solbetia.Foundation.Configurator.Contract;
using Solbetia.Foundation.Configurator;

namespace Solbetia.NGConfigurator.NreMediator
{
    /// <summary>
    /// Implements the engine's external mediator contract, exposing loading and validation as the
    /// engine-facing overrides.
    /// </summary>
    public class NreMediator : NreAPI.IExternalEngineMediator
    {
        /// <summary>
        /// Attached to every component that GetConfigurationComponent creates, so a component
        /// returned by the configurator can be traced back to the Device it mirrors.
        /// </summary>
        public class DeviceSyncData : ICustomData
        {
            public int Id { get; set; }
        }


        #region Members
        /// <summary>
        /// Created once per mediator in the constructor and shared by loading and validation
        /// through the Configurator property.
        /// </summary>
        private readonly DesktopConfigurator _configurator;
        private IConfigurator Configurator => _configurator;

        /// <summary>
        /// Set only by Init; LoadConfigurationInternal checks it so Init runs once per instance,
        /// before the first load.
        /// </summary>
        private bool IsInitialized { get; set; }
        #endregion

        #region Constructors
        public NreMediator()
        {
            _configurator = new DesktopConfigurator();
        }

        #endregion

        /// <summary>
        /// Loads the configuration subtree, defined by the given Device.
        /// The configuration is mirrored based on the device structure.
        /// </summary>
        /// <param name="root">The root device to build the configuration tree from.</param>
        /// <returns>True if loading passed successfully.</returns>
        public override bool LoadConfiguration(Device root)
        {
            try
            {
                // Any exception from building the tree or loading it is logged and reported as
                // false.
                return LoadConfigurationInternal(root);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Loads the configuration subtree, defined by the given Device.
        /// The configuration is mirrored based on the device structure.
        /// </summary>
        /// <param name="device">The root device to build the configuration tree from.</param>
        /// <returns>True if loading passed successfully.</returns>
        private bool LoadConfigurationInternal(Device device)
        {
            if (!IsInitialized)
            {
                Init();
            }

            // Returns null when the given device has no catalog number, and that null is passed on
            // to the configurator unchanged.
            var root = CreateConfigurationTree(device);

            Configurator.LoadConfiguration(root, null);
            // True is returned whenever the configurator call returned without throwing.
            return true;
        }

        /// <summary>
        /// Performs an external validation on the given device.
        /// </summary>
        /// <param name="validateParams">A set of validation parameters that control the external validation.</param>
        /// <param name="device">A Device object representing the configuration root item.</param>
        /// <returns>
        /// If validation passed, returns 1.
        /// If validation failed, returns -1.
        /// </returns>
        public override int Validate(ExternalValidationParams validateParams, Device device)
        {
            try
            {
                return ValidateInternal(validateParams, device);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                // An exception yields -1, the same value a failed validation returns.
                return -1;
            }
        }

        /// <summary>
        /// Performs an external validation on the given device.
        /// </summary>
        /// <param name="validateParams">A set of validation parameters that control the external validation.</param>
        /// <param name="device">A Device object representing the configuration root item.</param>
        /// <returns>
        /// If validation passed, returns 1.
        /// If validation failed, returns -1.
        /// </returns>
        private int ValidateInternal(ExternalValidationParams validateParams, Device device)
        {
            // An empty list replaces null so the Contains checks in ProcessValidationErrors always
            // have a list to search.
            if (validateParams.SkipRules == null)
                validateParams.SkipRules = new List<string>();

            var configurator = Configurator;

            // The first and third arguments are the negations of PerformExpand and
            // PerformErrorCorrection, while UseCache passes through unchanged; for example
            // PerformExpand true with PerformErrorCorrection false gives (false, UseCache, true).
            var validationOptions = new ValidaitonOptions(!validateParams.PerformExpand,
                validateParams.UseCache, !validateParams.PerformErrorCorrection);

            ValidationResult result;
            // A negative GroupOrder validates with no message filter.
            if (validateParams.GroupOrder < 0)
            {
                result = configurator.Validate(null, validationOptions);
            }
            else
            {
                // The delegate returns true for every message outside the requested group: with
                // GroupOrder 2, a message in group 2 gives false and one in group 5 gives true.
                result = configurator.Validate(new IgnoreMessagesDelegate((ValidationMessage it) =>
                {
                    return it.DisplayOrder.GroupOrder != validateParams.GroupOrder;
                }), validationOptions);
            }

            // Applied actions change the device tree only when expansion was requested, and they
            // are processed before the messages are turned into rules.
            if (validateParams.PerformExpand)
            {
                ProcessAppliedActions(device, validateParams.Engine, result, validateParams.SkipRules);
            }
            ProcessValidationErrors(device, validateParams.Engine, result, validateParams.SkipRules);

            // Rules have already been created at this point, so an invalid result still leaves its
            // rules on the engine.
            if (!result.IsValid)
                return -1;

            return 1;
        }

        /// <summary>
        /// Builds the root component with no parent, then copies the physical sons beneath it.
        /// </summary>
        private ConfigurationComponent CreateConfigurationTree(Device device)
        {
            var root = GetConfigurationComponent(null, device);

            if (device.HasChildren())
            {
                MigrateChilds(root, device.GetPhysicalSons(true));
            }
            return root;
        }

        /// <summary>
        /// Depth-first copy: recursion happens only under a non-null component, so a device without
        /// a catalog number drops its whole subtree.
        /// </summary>
        private void MigrateChilds(ConfigurationComponent parent, Collection devices)
        {
            foreach (Device device in devices)
            {
                var newComponent = GetConfigurationComponent(parent, device);
                if (newComponent != null)
                {
                    if (device.HasChildren())
                    {
                        MigrateChilds(newComponent, device.GetPhysicalSons(true));
                    }
                }
            }
        }

        private ConfigurationComponent GetConfigurationComponent(ConfigurationComponent parent, Device device)
        {
            // Devices without a catalog number are not mirrored, and callers treat null as
            // skipping this branch.
            if (string.IsNullOrEmpty(device.CatalogNum))
                return null;

            // The component is named after the device and attached under the given parent, which
            // is null for the root.
            var newComponent = ConfigurationHelper.CreateConfigurationComponent(device.Name, parent);

            ConfigurationHelper.SetComponentInfo(newComponent, device.Name, device.ShortDescription, device.GetAttribute("Name").SafeValue.ToString());

            // Quantity is set only when the device has one; a text such as "3" gives 3, while text
            // that fails to parse leaves quantity at 0 and sets 0.
            int quantity = 0;
            if (device.Quantity != null)
            {
                int.TryParse(device.Quantity.ToString(), out quantity);
                ConfigurationHelper.SetComponentQuantity(newComponent, quantity);
            }

            // Slot index is recorded only for devices with a parent and a positive slot number.
            if (device.Parent != null && device.InSlot > 0)
            {
                ConfigurationHelper.SetComponentSlotIndex(newComponent, device.InSlot);
            }

            ConfigurationHelper.SetRelativeSelectionPath(newComponent, device.ItemPath, ":");

            // This Index is the key that ProcessAppliedActions and ProcessValidationErrors later
            // hand to Device.GetDevice to find this device again.
            ConfigurationHelper.SetComponentCustomData(newComponent, new DeviceSyncData() { Id = device.Index });

            return newComponent;
        }

        private static void ProcessEngineValidationResults(Device device, ExternalEngine engine, ValidationResult result, IList skipRules)
        {
            ProcessAppliedActions(device, engine, result, skipRules);
            ProcessValidationErrors(device, engine, result, skipRules);
        }

        /// <summary>
        /// Mirrors the configurator's applied actions onto the live device tree: additions become
        /// forced attachments by catalog name, removals delete the mirrored device, and every other
        /// action type is passed over.
        /// </summary>
        private static void ProcessAppliedActions(Device device, ExternalEngine engine, ValidationResult result, IList skipRules)
        {
            if (result.AppliedActions != null)
            {
                foreach (var action in result.AppliedActions)
                {
                    var addAction = action as AtomicAddAction;
                    if (addAction != null && addAction.ComponentToAdd != null)
                    {
                        // An added component is attached at position 0 under the device that mirrors
                        // its parent component, or under the root device passed in when none is found.
                        var parentDevice = device;
                        if (addAction.ParentComponent != null && addAction.ParentComponent.CustomData != null)
                        {
                            // When the stored Id no longer resolves to a device, the root device
                            // is used instead.
                            parentDevice = Device.GetDevice(((DeviceSyncData)addAction.ParentComponent.CustomData).Id) ?? device;
                        }
                        parentDevice.ForcedAttach(addAction.ComponentToAdd.CatalogID.SolbetiaCatalogName, 0);
                    }
                    else
                    {
                        var removeAction = action as AtomicRemoveAction;
                        if (removeAction != null && removeAction.ComponentToRemove != null && removeAction.ComponentToRemove.CustomData != null)
                        {
                            // A component whose Id no longer resolves to a device is left alone.
                            var cToRemove = Device.GetDevice(((DeviceSyncData)removeAction.ComponentToRemove.CustomData).Id);
                            if (cToRemove != null)
                            {
                                cToRemove.Remove(true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns each validation message into an engine rule on the root device, naming the rule by
        /// the message's source ID and carrying over its severity, ordering and resolved fix
        /// actions.
        /// </summary>
        private static void ProcessValidationErrors(Device device, ExternalEngine engine, ValidationResult result, IList skipRules)
        {
            if (result.ValidationMessages == null) return;

            foreach (var validationMessage in result.ValidationMessages)
            {
                // A message whose source ID appears in skipRules creates no rule at all.
                if (!skipRules.Contains(validationMessage.Source.SourceID))
                {
                    var rule = engine.CreateRule(device, validationMessage.Source.SourceID);
                    // The " - [NG]" suffix is appended to every message text copied into a rule.
                    rule.Description = $"{validationMessage.Message} - [NG]";
                    rule.SetRuleFailureActionCode(MessageSeverity2RuleFailureActionCode(validationMessage.Severity));

                    // Group and message order are copied so the engine can sort rules the way the
                    // configurator ordered its messages.
                    rule.GroupOrder = validationMessage.DisplayOrder.GroupOrder;
                    rule.MessageOrder = validationMessage.DisplayOrder.MessageOrder;

                    if (validationMessage.FixActions != null)
                    {
                        foreach (var fixAction in validationMessage.FixActions)
                        {
                            var addAction = fixAction as LogicalAddAction;
                            // Only resolved logical add fixes contribute; each atomic add becomes
                            // an add-list entry on the device that mirrors its parent component.
                            if (addAction != null && addAction.AtomicActions != null && addAction.IsResolved)
                            {
                                foreach (var atomicAction in addAction.AtomicActions)
                                {
                                    var addAtomicAction = atomicAction as AtomicAddAction;
                                    if (addAtomicAction != null && addAtomicAction.ParentComponent != null && addAtomicAction.ParentComponent.CustomData != null)
                                    {
                                        // Parents whose Id no longer resolves to a device add
                                        // nothing to the rule.
                                        var dev = Device.GetDevice(((DeviceSyncData)addAtomicAction.ParentComponent.CustomData).Id);
                                        if (dev != null)
                                        {
                                            rule.AppendToAddList(dev, addAtomicAction.ComponentToAdd.CatalogID.SolbetiaCatalogName);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                var removeAction = fixAction as LogicalRemoveAction;
                                // Resolved logical remove fixes are handled the same way, with
                                // each atomic removal adding its mirrored device to the rule's
                                // remove list.
                                if (removeAction != null && removeAction.AtomicActions != null && removeAction.IsResolved)
                                {
                                    foreach (var atomicAction in removeAction.AtomicActions)
                                    {
                                        var removeAtomicAction = atomicAction as AtomicRemoveAction;
                                        if (removeAtomicAction != null && removeAtomicAction.ComponentToRemove != null && removeAtomicAction.ComponentToRemove.CustomData != null)
                                        {
                                            var cToRemove = Device.GetDevice(((DeviceSyncData)removeAtomicAction.ComponentToRemove.CustomData).Id);
                                            if (cToRemove != null)
                                            {
                                                rule.AppendToRemoveList(cToRemove);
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
        /// Any severity not listed maps to RULE_UNKNOWN_FAILURE_ACTION_CODE.
        /// </summary>
        private static RuleFailureActionCode MessageSeverity2RuleFailureActionCode(MessageSeverity messageSeverity)
        {
            // Warning maps to a warning failure, Critical to aborting the current rule, and Error
            // to an invalidity failure; Information shares the unknown code with any unlisted
            // value.
            switch (messageSeverity)
            {
                case MessageSeverity.Warning:
                    return RuleFailureActionCode.RULE_WARNING_FAILURE;
                case MessageSeverity.Critical:
                    return RuleFailureActionCode.RULE_ABORT_CURRENT_RULE;
                case MessageSeverity.Error:
                    return RuleFailureActionCode.RULE_INVALIDITY_FAILURE;
                case MessageSeverity.Information:
                    return RuleFailureActionCode.RULE_UNKNOWN_FAILURE_ACTION_CODE;
                default:
                    return RuleFailureActionCode.RULE_UNKNOWN_FAILURE_ACTION_CODE;
            }
        }

        /// <summary>
        /// Only records that initialization happened; there is no other setup.
        /// </summary>
        private void Init()
        {
            IsInitialized = true;
        }

        /// <summary>
        /// Initialize function, to be called each time the Engine is loaded.
        /// </summary>
        public static void Initialize()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var mediator = new NreMediator();
                mediator.Init();
            });

        }
    }
}
