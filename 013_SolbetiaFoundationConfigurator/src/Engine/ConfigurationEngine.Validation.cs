/*
 * Validates the loaded configuration tree by visiting every component, the root included, and
 * collecting ValidationMessages from the quantity check, the slot check and an unknown-catalog
 * warning. The full message list is cached on the payload together with the StateID it was made
 * for, so a later call with ValidateFromCache can reuse it while the state is unchanged. A run
 * without errors sets LastValidStateID, which ReturnToLastValidConfiguration uses as its target.
 * Messages are numbered within each group through one counter array shared by all checks of a run.
 */
using System.Collections.Generic;
using System.Linq;
using Solbetia.Foundation.Configurator.Contract;
using Solbetia.Foundation.Configurator.InternalContract;

namespace Solbetia.Foundation.Configurator.Engine
{
    /// <summary>
    /// Validation of the loaded configuration. Group 1: quantities (at least 1, and within the
    /// minimum, maximum or exact quantities of the option a component was attached from); group 2:
    /// slots (one component per parent slot, and only slots the parent has); group 3: components
    /// unknown to the catalog (warnings).
    /// </summary>
    public partial class ConfigurationEngine
    {
        public EngineResponse Validate(SessionPayload payload, IgnoreMessagesDelegate ignoreMessages, ValidaitonOptions options)
        {
            // An unloaded payload gets a Failed result, and the cache and LastValidStateID are not
            // touched.
            string error = CheckLoaded(payload);
            if (error != null)
            {
                var failed = new ValidationResult(OperationStatus.Failed, false, new List<AtomicAction>(),
                    new List<OperationMessage> { new OperationMessage(error, MessageSeverity.Error) }, new List<ValidationMessage>());
                return new EngineResponse(failed, payload);
            }
            options = options ?? new ValidaitonOptions();

            List<ValidationMessage> all;
            // The cache is reused only when no state change has happened since the cached run.
            // Otherwise the whole tree is checked again and the cache is replaced.
            if (options.ValidateFromCache && payload.LastValidation != null && payload.ValidatedStateID == payload.StateID)
            {
                all = payload.LastValidation.ValidationMessages.ToList();
            }
            else
            {
                all = new List<ValidationMessage>();
                // Groups 1 to 3 index this array directly, and slot 0 is not used. Each counter
                // starts at 0 and NewMessage pre-increments it, so the first message of a group
                // gets order 1.
                var orders = new int[4];
                foreach (var component in Descendants(payload.Configuration))
                {
                    CheckQuantities(payload, component, all, orders);
                    CheckSlots(component, all, orders);
                    if (component.IsUnknown)
                        all.Add(NewMessage(component, component.Name + " is not in the catalog.", MessageSeverity.Warning,
                            "NG.Catalog.Unknown", 3, orders));
                }
                // The cached result and its valid flag cover every message, before any messages
                // are ignored.
                payload.LastValidation = new ValidationResult(OperationStatus.Completed, !all.Any(IsError),
                    new List<AtomicAction>(), new List<OperationMessage>(), all);
                payload.ValidatedStateID = payload.StateID;
            }
            // Only a validation with no error at all, ignored or not, marks the state as valid.
            if (!all.Any(IsError))
                payload.LastValidStateID = payload.StateID;

            // The ignore delegate filters only the returned list; the cache and LastValidStateID
            // still see the ignored errors.
            var kept = ignoreMessages == null ? all : all.Where(m => !ignoreMessages(m)).ToList();
            // Validity is computed over the kept messages, so a result can report valid while
            // LastValidStateID stays unset.
            var result = new ValidationResult(OperationStatus.Completed, !kept.Any(IsError),
                new List<AtomicAction>(), new List<OperationMessage>(), kept);
            return new EngineResponse(result, payload);
        }

        static bool IsError(ValidationMessage message)
        {
            return message.Severity == MessageSeverity.Error;
        }

        /// <summary>
        /// A quantity below 1 produces one error and ends the check, so no range rule is applied to
        /// it. The error suggests removal as a fix only when the component has a parent, so the
        /// root gets no fix.
        /// </summary>
        static void CheckQuantities(SessionPayload payload, ConfigurationComponent component, List<ValidationMessage> messages, int[] orders)
        {
            if (component.Quantity < 1)
            {
                var message = NewMessage(component, component.Name + ": quantity " + component.Quantity + " is not valid, it must be at least 1.",
                    MessageSeverity.Error, "NG.Quantity.NotPositive", 1, orders);
                if (component.Parent != null)
                    message.FixActions = new List<LogicalAction> { new LogicalRemoveAction(component.Parent,
                        new AtomicAction[] { new AtomicRemoveAction(component, ActionStatus.SuggestedAction) },
                        component.CatalogID, component.Quantity, ApplyMode.UserApply) };
                messages.Add(message);
                return;
            }
            SelectionOption option;
            // Only components whose source option was recorded, as Attach does, are range-checked.
            // Components loaded through InitConfiguration or made by Replace have no entry here.
            if (!payload.SourceOptions.TryGetValue(component.InstanceID, out option))
                return;
            // Only the first rule that fails is reported. Example: with min 2 and max 8, quantity
            // 1 is reported as below the minimum. With an exact list {2, 4}, quantity 3 passes min
            // and max but fails the list.
            string problem = null;
            // A minimum or maximum of 0 or -1 sets no limit.
            if (option.MinQuantity > 0 && component.Quantity < option.MinQuantity)
                problem = "is below the minimum of " + option.MinQuantity;
            else if (option.MaxQuantity > 0 && component.Quantity > option.MaxQuantity)
                problem = "is above the maximum of " + option.MaxQuantity;
            else if (option.ExactQuantityList != null && option.ExactQuantityList.Count > 0 && !option.ExactQuantityList.Contains(component.Quantity))
                problem = "is not one of the allowed quantities " + string.Join(", ", option.ExactQuantityList);
            if (problem != null)
                messages.Add(NewMessage(component, component.Name + ": quantity " + component.Quantity + " " + problem + ".",
                    MessageSeverity.Error, "NG.Quantity.Range", 1, orders));
        }

        /// <summary>
        /// Runs once for each component as a parent. The first child that claims a slot number
        /// keeps it, and each later child that claims the same number gets an error naming both
        /// children. A child with several parent slots is checked slot by slot, and slots without a
        /// number are skipped.
        /// </summary>
        static void CheckSlots(ConfigurationComponent parent, List<ValidationMessage> messages, int[] orders)
        {
            if (parent.Children == null) return;
            var taken = new Dictionary<short, ConfigurationComponent>();
            foreach (var child in parent.Children)
            {
                if (child.ParentSlotIDs == null) continue;
                foreach (var slotID in child.ParentSlotIDs)
                {
                    if (slotID == null || slotID.OriginalSlotID == null || slotID.OriginalSlotID.SlotNumber == null) continue;
                    short slot = slotID.OriginalSlotID.SlotNumber.Value;
                    ConfigurationComponent other;
                    if (taken.TryGetValue(slot, out other))
                        messages.Add(NewMessage(child, parent.Name + ": slot " + slot + " holds both " + other.Name + " and " + child.Name + ".",
                            MessageSeverity.Error, "NG.Slot.Occupied", 2, orders));
                    else
                        taken[slot] = child;
                    // A slot number is reported as missing only when the parent declares slots; a
                    // parent with no slots accepts any number.
                    if (parent.Slots != null && parent.Slots.Any() && !parent.Slots.Any(s => s.SlotIndex == slot))
                        messages.Add(NewMessage(child, parent.Name + " has no slot " + slot + " for " + child.Name + ".",
                            MessageSeverity.Error, "NG.Slot.Missing", 2, orders));
                }
            }
        }

        /// <summary>
        /// Each call creates a new Guid, so a fresh validation run gives its messages new IDs while
        /// a cached run returns the same ones.
        /// </summary>
        static ValidationMessage NewMessage(ConfigurationComponent component, string text, MessageSeverity severity,
            string sourceID, int group, int[] orders)
        {
            var message = new ValidationMessage(text, severity)
            {
                ID = System.Guid.NewGuid(),
                BaseComponent = component,
                DisplayOrder = new MessageDisplayOrder(group, ++orders[group]),
            };
            message.SetSourceID(sourceID);
            return message;
        }
    }
}
