/*
 * Carries out the edits on the configuration tree held in a SessionPayload. Each edit first chains
 * Check* helpers with ??; each helper returns an error text or null, so the first problem found is
 * returned through Failed and the tree stays as it was. A valid edit opens a HistoryEntry numbered
 * from NextStateID, runs TreeSteps through Apply, which executes and records each one, and hands
 * the entry to Commit. Undo and Redo move whole entries between the two stacks and rebuild the
 * physical paths after each move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solbetia.Foundation.Configurator.Contract;
using Solbetia.Foundation.Configurator.InternalContract;

namespace Solbetia.Foundation.Configurator.Engine
{
    /// <summary>
    /// The desktop configuration engine. It edits the configuration tree held in a SessionPayload;
    /// every edit is one entry on the payload's undo stack, so Undo, Redo and
    /// ReturnToLastValidConfiguration step through the same history.
    /// </summary>
    public partial class ConfigurationEngine : IConfigurationEngine
    {
        /// <summary>
        /// The new payload has no configuration yet, so every edit fails in CheckLoaded until
        /// InitConfiguration has run.
        /// </summary>
        public SessionPayload Initialize(ConfiguratorSettings settings, string clientID)
        {
            if (settings == null) throw new ArgumentNullException("settings");
            return new SessionPayload(settings, clientID);
        }

        /// <summary>
        /// Returns a new payload instead of changing the one passed in, so callers must keep using
        /// the returned payload. The clientID argument wins over the old payload's client ID.
        /// </summary>
        public SessionPayload InitConfiguration(ConfigurationComponent configurationTree, SessionPayload payload,
            PreloadSettings preloadSettings, string clientID)
        {
            if (configurationTree == null) throw new ArgumentNullException("configurationTree");
            // A new payload keeps the settings but starts with an empty history.
            var session = new SessionPayload(payload == null ? null : payload.Settings,
                clientID ?? (payload == null ? null : payload.ClientID));
            session.PreloadSettings = preloadSettings ?? new PreloadSettings();
            session.Configuration = configurationTree;
            // Selection paths are generated only when the preload settings ask for them; otherwise
            // only physical paths are built.
            if (session.PreloadSettings.ShouldLoadSelectionPath)
                configurationTree.GenerateTreeInfo();
            else
                configurationTree.GeneratePhysicalPath();
            // Each non-root component is recorded as a known option under its parent, so the
            // category tree reflects the loaded tree. SourceOptions stays empty, so these
            // components get no range check in validation.
            foreach (var component in Descendants(configurationTree).Where(c => c.Parent != null))
                AddKnownOption(session, component.Parent, OptionFromComponent(component));
            return session;
        }

        public ConfigurationComponent GetConfiguration(SessionPayload payload)
        {
            return payload == null ? null : payload.Configuration;
        }

        public EngineResponse Attach(ConfigurationComponent parentComponent, SelectionOption option, int quantity,
            ContentSlotID slotID, IEnumerable<string> instanceTags, SessionPayload payload)
        {
            // A null option throws, while the other input problems come back as a Failed response.
            if (option == null) throw new ArgumentNullException("option");
            // The checks run in this order: a configuration is loaded, the parent is in the tree,
            // and the quantity is at least 1.
            string error = CheckLoaded(payload) ?? CheckInTree(payload, parentComponent) ?? CheckQuantity(quantity);
            if (error != null) return Failed(payload, error);

            var slots = slotID == null ? null : new[] { slotID };
            ConfigurationComponent component;
            if (option.Path != null)
            {
                component = new ConfigurationComponent(option, quantity, slots, ComponentSource.User, parentComponent.Path.PhysicalPath);
            }
            else
            {
                // An option without a path is placed directly under the parent's selection path.
                component = new ConfigurationComponent(option.CatalogID);
                component.SetComponentInfo(option.Name, option.Description, null);
                component.SetComponentQuantity(quantity);
                if (slots != null) component.SetParentSlots(slots);
                component.Path.SelectionPath = parentComponent.Path.CreateChildSelectionPath(
                    new SelectionNodeDescription(option.Name, SelectionNodeType.SelectionOption, option.CatalogID)).SelectionPath;
            }
            if (instanceTags != null) component.SetComponentTags(instanceTags);

            // The add step runs first and the action is recorded after it, so the entry only lists
            // what was actually done.
            var entry = NewEntry(payload);
            Apply(entry, new AddStep(parentComponent, component, -1));
            entry.Actions.Add(new AtomicAddAction(component, parentComponent, ActionStatus.AppliedAction, quantity));
            // Keyed by instance ID; CheckQuantities reads this entry to apply the option's
            // minimum, maximum and exact quantities.
            payload.SourceOptions[component.InstanceID] = option;
            // Records the option so it appears in GetOptions and in the category tree for this
            // parent.
            AddKnownOption(payload, parentComponent, option);
            return Commit(payload, entry);
        }

        public EngineResponse Detach(ConfigurationComponent component, SessionPayload payload)
        {
            // Rejects the root as well as components outside the tree; a detached component leaves
            // with its whole subtree.
            string error = CheckLoaded(payload) ?? CheckInTree(payload, component) ?? CheckNotRoot(payload, component);
            if (error != null) return Failed(payload, error);

            var entry = NewEntry(payload);
            Apply(entry, new RemoveStep(component.Parent, component));
            entry.Actions.Add(new AtomicRemoveAction(component, ActionStatus.AppliedAction));
            return Commit(payload, entry);
        }

        public EngineResponse ChangeQuantity(ConfigurationComponent component, int newQuantity, SessionPayload payload)
        {
            string error = CheckLoaded(payload) ?? CheckInTree(payload, component) ?? CheckQuantity(newQuantity);
            if (error != null) return Failed(payload, error);
            // An unchanged quantity returns success without a history entry, so Undo never has to
            // step over a no-op.
            if (component.Quantity == newQuantity)
                return new EngineResponse(new OperationResult(), payload);

            var entry = NewEntry(payload);
            // The action is built before the step runs because it reads component.Quantity as the
            // old value.
            entry.Actions.Add(new AtomicChangeQuantityAction(component, ActionStatus.AppliedAction, component.Quantity, newQuantity));
            Apply(entry, new QuantityStep(component, newQuantity));
            return Commit(payload, entry);
        }

        /// <summary>
        /// Puts a new component made from the item in the place of the old one (same parent,
        /// position and slots). The old component leaves with its children.
        /// </summary>
        public EngineResponse Replace(ConfigurationComponent component, ContentItemInfo newComponent, int quantity, SessionPayload payload)
        {
            if (newComponent == null) throw new ArgumentNullException("newComponent");
            string error = CheckLoaded(payload) ?? CheckInTree(payload, component) ?? CheckNotRoot(payload, component) ?? CheckQuantity(quantity);
            if (error != null) return Failed(payload, error);

            // The catalog ID is built from the item's name, and the parent slots are copied from
            // the old component.
            var replacement = new ConfigurationComponent(new ContentItemID(newComponent.Name), newComponent);
            replacement.SetComponentQuantity(quantity);
            replacement.SetParentSlots(component.ParentSlotIDs);
            // The old component's selection path without its last node, plus a node for the new
            // item, places the replacement where the old one sat in the selection tree.
            replacement.Path.SelectionPath = component.Path.GetPathWithoutLastNode().CreateChildSelectionPath(
                new SelectionNodeDescription(newComponent.Name, SelectionNodeType.SelectionOption, replacement.CatalogID)).SelectionPath;

            var parent = component.Parent;
            var entry = NewEntry(payload);
            var remove = new RemoveStep(parent, component);
            // The index is taken before the removal, because afterwards IndexOf would return -1.
            // Example: with children [A, B, C], replacing B captures index 1, removal gives [A,
            // C], and adding at index 1 gives [A, B', C]. The cast needs Children to be a List.
            int index = ((List<ConfigurationComponent>)parent.Children).IndexOf(component);
            Apply(entry, remove);
            Apply(entry, new AddStep(parent, replacement, index));
            entry.Actions.Add(new AtomicRemoveAction(component, ActionStatus.AppliedAction));
            entry.Actions.Add(new AtomicAddAction(replacement, parent, ActionStatus.AppliedAction, quantity));
            return Commit(payload, entry);
        }

        /// <summary>
        /// The component is the last node of oldPath's physical path. Its new parent is the last
        /// node of newPath's physical path, or the node before it when that last node is the
        /// component itself.
        /// </summary>
        public EngineResponse Move(ConfigurationPath oldPath, ConfigurationPath newPath, SessionPayload payload)
        {
            if (oldPath == null) throw new ArgumentNullException("oldPath");
            if (newPath == null) throw new ArgumentNullException("newPath");
            string error = CheckLoaded(payload);
            if (error != null) return Failed(payload, error);

            var component = FindByPath(payload, oldPath.PhysicalPath, 0);
            if (component == null) return Failed(payload, "No component is at " + oldPath.PhysicalPath);
            var newNodes = newPath.PhysicalPath.ToList();
            // Example: for a component Card, a new path [Root, Chassis] makes Chassis the parent.
            // A new path [Root, Chassis, Card], which ends with Card's own ID, skips one node and
            // also gives Chassis.
            bool endsAtComponent = newNodes.Count > 0 && newNodes[newNodes.Count - 1].ID == component.InstanceID;
            var newParent = FindByPath(payload, newPath.PhysicalPath, endsAtComponent ? 1 : 0);
            if (newParent == null) return Failed(payload, "No component is at " + newPath.PhysicalPath);
            error = CheckNotRoot(payload, component);
            if (error != null) return Failed(payload, error);
            // Descendants yields the component itself first, so moving a component under itself or
            // under any of its children is rejected, which would otherwise make a cycle.
            if (Descendants(component).Contains(newParent))
                return Failed(payload, component.Name + " cannot be moved under itself.");

            var oldParent = component.Parent;
            var entry = NewEntry(payload);
            Apply(entry, new RemoveStep(oldParent, component));
            // The moved component keeps its subtree and is appended at the end of the new parent's
            // children.
            Apply(entry, new AddStep(newParent, component, -1));
            entry.Actions.Add(new AtomicRemoveAction(component, ActionStatus.AppliedAction));
            entry.Actions.Add(new AtomicAddAction(component, newParent, ActionStatus.AppliedAction, component.Quantity));
            return Commit(payload, entry);
        }

        /// <summary>
        /// Applies adds, removes and quantity changes as one undoable operation. An action that
        /// cannot be applied is skipped with a message and the result is PartiallyCompleted.
        /// </summary>
        public EngineResponse ApplyActions(IEnumerable<AtomicAction> actions, SessionPayload payload)
        {
            if (actions == null) throw new ArgumentNullException("actions");
            string error = CheckLoaded(payload);
            if (error != null) return Failed(payload, error);

            var entry = NewEntry(payload);
            var messages = new List<OperationMessage>();
            // Steps are applied as each action is checked, so a later action is judged against the
            // tree as earlier actions in the same call left it.
            foreach (var action in actions)
            {
                var add = action as AtomicAddAction;
                var remove = action as AtomicRemoveAction;
                var change = action as AtomicChangeQuantityAction;
                string problem;
                if (add != null)
                {
                    // An add action without a parent adds under the root.
                    var parent = add.ParentComponent ?? payload.Configuration;
                    problem = add.ComponentToAdd == null ? "An add action has no component." : CheckInTree(payload, parent);
                    if (problem == null)
                    {
                        // A quantity of 0 or less is not applied, and the component keeps the
                        // quantity it already had.
                        if ((int)add.Quantity > 0) add.ComponentToAdd.SetComponentQuantity((int)add.Quantity);
                        Apply(entry, new AddStep(parent, add.ComponentToAdd, -1));
                    }
                }
                else if (remove != null)
                {
                    problem = CheckInTree(payload, remove.ComponentToRemove) ?? CheckNotRoot(payload, remove.ComponentToRemove);
                    if (problem == null) Apply(entry, new RemoveStep(remove.ComponentToRemove.Parent, remove.ComponentToRemove));
                }
                else if (change != null)
                {
                    problem = CheckInTree(payload, change.ComponentToUpdate) ?? CheckQuantity((int)change.NewQuantity);
                    if (problem == null) Apply(entry, new QuantityStep(change.ComponentToUpdate, (int)change.NewQuantity));
                }
                else
                {
                    problem = "Actions of type " + (action == null ? "null" : action.GetType().Name) + " cannot be applied.";
                }
                // Only actions that were applied go into the entry and into the response's applied
                // actions.
                if (problem == null)
                    entry.Actions.Add(action);
                else
                    messages.Add(new OperationMessage(problem, MessageSeverity.Error));
            }
            // When no action applied, nothing is committed, so the undo and redo stacks stay as
            // they were.
            var response = entry.Steps.Count > 0 ? Commit(payload, entry) : new EngineResponse(new OperationResult(), payload);
            response.Result.AddOperationMessages(messages);
            // If some actions applied and some failed, the status is PartiallyCompleted; if none
            // applied, it is Failed. If all applied, the status is whatever the new
            // OperationResult carries.
            if (messages.Count > 0)
                response.Result.Status = entry.Steps.Count > 0 ? OperationStatus.PartiallyCompleted : OperationStatus.Failed;
            return response;
        }

        public EngineResponse Undo(SessionPayload payload)
        {
            string error = CheckLoaded(payload) ?? (payload.UndoStack.Count == 0 ? "There is nothing to undo." : null);
            if (error != null) return Failed(payload, error);
            StepBack(payload);
            return new EngineResponse(new OperationResult(), payload);
        }

        public EngineResponse Redo(SessionPayload payload)
        {
            string error = CheckLoaded(payload) ?? (payload.RedoStack.Count == 0 ? "There is nothing to redo." : null);
            if (error != null) return Failed(payload, error);
            StepForward(payload);
            return new EngineResponse(new OperationResult(), payload);
        }

        /// <summary>
        /// Undoes (or redoes) the history back to the state of the last validation that found the
        /// configuration valid.
        /// </summary>
        public EngineResponse ReturnToLastValidConfiguration(SessionPayload payload)
        {
            // Fails until some Validate run has found no errors at all.
            string error = CheckLoaded(payload) ?? (payload.LastValidStateID == null ? "No validation has found the configuration valid yet." : null);
            if (error != null) return Failed(payload, error);
            int target = payload.LastValidStateID.Value;
            // A target of 0 is not looked up on the stacks; it is reached by stepping back.
            // Otherwise the stack that holds the target decides the direction.
            if (target == 0 || payload.UndoStack.Any(e => e.StateID == target))
            {
                while (payload.StateID != target) StepBack(payload);
            }
            else if (payload.RedoStack.Any(e => e.StateID == target))
            {
                while (payload.StateID != target) StepForward(payload);
            }
            else
            {
                return Failed(payload, "The last valid configuration is no longer in the history.");
            }
            return new EngineResponse(new OperationResult(), payload);
        }

        #region helpers
        /// <summary>
        /// Yields components in pre-order, root first. ToList copies each child list before
        /// descending, so the enumeration is not tied to lists that change while it runs.
        /// </summary>
        internal static IEnumerable<ConfigurationComponent> Descendants(ConfigurationComponent root)
        {
            yield return root;
            if (root.Children == null) yield break;
            foreach (var child in root.Children.ToList())
                foreach (var item in Descendants(child))
                    yield return item;
        }

        /// <summary>
        /// Callers must make sure the undo stack is not empty. The top entry is reversed and moved
        /// to the redo stack.
        /// </summary>
        static void StepBack(SessionPayload payload)
        {
            var entry = payload.UndoStack[payload.UndoStack.Count - 1];
            payload.UndoStack.RemoveAt(payload.UndoStack.Count - 1);
            entry.Undo();
            payload.RedoStack.Add(entry);
            payload.Configuration.GeneratePhysicalPath();
        }

        /// <summary>
        /// Mirrors StepBack: callers must make sure the redo stack is not empty, and the top redo
        /// entry is redone and moved back to the undo stack.
        /// </summary>
        static void StepForward(SessionPayload payload)
        {
            var entry = payload.RedoStack[payload.RedoStack.Count - 1];
            payload.RedoStack.RemoveAt(payload.RedoStack.Count - 1);
            entry.Redo();
            payload.UndoStack.Add(entry);
            payload.Configuration.GeneratePhysicalPath();
        }

        static HistoryEntry NewEntry(SessionPayload payload)
        {
            // The number is used up even when the entry is never committed, as in an ApplyActions
            // call where nothing applied, so state IDs can have gaps.
            return new HistoryEntry(payload.NextStateID++);
        }

        static void Apply(HistoryEntry entry, TreeStep step)
        {
            // A step is added to the entry only after Do returns without throwing.
            step.Do();
            entry.Steps.Add(step);
        }

        /// <summary>
        /// Pushes the entry on the undo stack; a new edit drops whatever could have been redone.
        /// </summary>
        static EngineResponse Commit(SessionPayload payload, HistoryEntry entry)
        {
            // Committing clears the redo stack, so after an edit Redo fails and
            // ReturnToLastValidConfiguration can no longer find states that were undone.
            payload.UndoStack.Add(entry);
            payload.RedoStack.Clear();
            payload.Configuration.GeneratePhysicalPath();
            var result = new OperationResult();
            result.AddAppliedActions(entry.Actions);
            return new EngineResponse(result, payload);
        }

        static EngineResponse Failed(SessionPayload payload, string message)
        {
            // The payload is returned unchanged, so callers can keep using it after a failure.
            var result = new OperationResult { Status = OperationStatus.Failed };
            result.AddOperationMessages(new[] { new OperationMessage(message, MessageSeverity.Error) });
            return new EngineResponse(result, payload);
        }

        static string CheckLoaded(SessionPayload payload)
        {
            return payload == null || payload.Configuration == null ? "No configuration is loaded." : null;
        }

        static string CheckInTree(SessionPayload payload, ConfigurationComponent component)
        {
            if (component == null) return "No component was given.";
            // Membership is found by walking the whole tree, so the cost grows with the number of
            // components.
            return Descendants(payload.Configuration).Contains(component) ? null
                : component.Name + " is not part of the loaded configuration.";
        }

        static string CheckNotRoot(SessionPayload payload, ConfigurationComponent component)
        {
            return component == payload.Configuration ? "The configuration root cannot be removed or replaced." : null;
        }

        static string CheckQuantity(int quantity)
        {
            // Both 0 and negative quantities are rejected.
            return quantity < 1 ? "Quantity " + quantity + " is not valid: it must be at least 1." : null;
        }

        /// <summary>
        /// Follows the physical path's node IDs from the root; skipLast leaves that many nodes off
        /// the end.
        /// </summary>
        static ConfigurationComponent FindByPath(SessionPayload payload, PhysicalTreePath path, int skipLast)
        {
            // Only the chosen node's ID is looked up; the nodes before it are not checked against
            // the tree. Example: for [R, A, B], skipLast 0 finds B, skipLast 1 finds A, and
            // skipLast 3 gives 3-3 < 1, so the result is null. A null path also gives null.
            var nodes = path == null ? new List<PhysicalNodeDescription>() : path.ToList();
            if (nodes.Count - skipLast < 1) return null;
            var id = nodes[nodes.Count - 1 - skipLast].ID;
            return Descendants(payload.Configuration).FirstOrDefault(c => c.InstanceID == id);
        }
        #endregion
    }
}
