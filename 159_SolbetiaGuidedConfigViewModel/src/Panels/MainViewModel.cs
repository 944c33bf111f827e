/*
 * Connects the configuration service to the bound panels: a user action raised by a panel is
 * routed to a handler here, which sends the current ConfigurationEnvelop to the service, stores
 * the envelope it returns and calls Update. Update then brings the device tree, option groups,
 * option items and messages in line with the new envelope through EntitySyncronizer, passing
 * delegates that add, update or remove view-model parts keyed by OriginalItem. The model field is
 * the shared state that every handler reads and replaces. While Update runs, isUpdateModeFlag is
 * set so the selection handlers ignore events raised during synchronization.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Guided.Config.ViewModel.Base;
using Solbetia.Guided.Config.ViewModel.Parts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.Guided.Config.ViewModel.Panels
{
    public class MainViewModel : EntityBase
    {
        /// <summary>
        /// Current envelope; each service call takes it and the returned envelope replaces it, so a
        /// handler must read it only after the previous call has finished.
        /// </summary>
        protected ConfigurationEnvelop model;


        /// <summary>
        /// Wires each panel callback to a handler here. The panel properties are usable because
        /// field initializers create the panels before the constructor body runs. No Update is
        /// made, so the panels stay empty until Update, Validate or ResetConfiguration is called.
        /// </summary>
        public MainViewModel(ConfigurationEnvelop model1, IConfigurationService service)
        {
            model = model1;
            this.service = service;
            DeviceTreePanel.SelectionChangedEvent = UpdateActiveConsoledatedTree;
            DeviceTreePanel.OnDeleteKeyEvent = DropItem;
            DeviceTreePanel.OnQuantityChangeEvent = UpdateQtyForTree;
            OptinalGroupPanel.SelectionGroupChangedEvent = UpdateActiveOption;
            OptinalGroupPanel.QtyChangedEvent = UpdateQty;
            OptinalGroupPanel.IsUpdateModeEvent = IsUpdateMode;
            OptinalGroupPanel.SetRedundencyEvent = SetRedundency;
            UnresolvedTreePanel.OnDeleteKeyEvent = DropItem;
            MessagesPanel.NavigateToSourceEvent = Navigate;
        }


        public ConfigurationEnvelop Envelop { get { return model; } }

        /// <summary>
        /// Like ResetConfiguration below, sends the envelope to the service, keeps the returned one
        /// and rebuilds the panels from it.
        /// </summary>
        public void Validate()
        {
            model = service.Validate(model);
            Update();
        }

        public void ResetConfiguration()
        {
            model = service.ResetConfiguration(model);
            Update();
        }

        /// <summary>
        /// Swaps envelope and service without touching the panels; call Update or another action
        /// afterwards so the panels reflect the new envelope.
        /// </summary>
        public void UpdateParams(ConfigurationEnvelop model1, IConfigurationService service)
        {
            model = model1;
            this.service = service;
        }


        protected IConfigurationService service;
        DeviceTreePanel deviceTreePanel = new DeviceTreePanel();
        OptinalGroupPanel optinalGroupPanel = new OptinalGroupPanel();

        UnresolvedTreePanel unresolvedTreePanel = new UnresolvedTreePanel();
        MessagesPanel messagesPanel = new MessagesPanel();
        /// <summary>
        /// True only while Update synchronizes; IsUpdateMode hands it to OptinalGroupPanel, and the
        /// selection handlers return early while it is set.
        /// </summary>
        private bool isUpdateModeFlag;
        string globalError = String.Empty;

        public DeviceTreePanel DeviceTreePanel { get { return deviceTreePanel; } }
        public OptinalGroupPanel OptinalGroupPanel { get { return optinalGroupPanel; } }


        public UnresolvedTreePanel UnresolvedTreePanel { get { return unresolvedTreePanel; } }

        public MessagesPanel MessagesPanel { get { return messagesPanel; } }
        /// <summary>
        /// Raises the change notification only when the text actually differs.
        /// </summary>
        public string GlobalError { get { return globalError; } set
            {
                if (value != globalError)
                {
                    this.globalError = value;
                    NotifyPropertyChanged("GlobalError");
                } } }

        public string RootName { get { return DeviceTreePanel.Name; } }

        #region Synchronization



        /// <summary>
        /// Refreshes one tree node, then lets EntitySyncronizer reconcile its Children with
        /// elem.Children, keyed by OriginalItem; nodes that are kept are passed back to this
        /// method, so the whole subtree is walked recursively, new nodes come from AddNewItem and
        /// dropped ones go through RemoveTreeItem.
        /// </summary>
        public void UpdatePhysicalTreeItem(PhysicalTreeItem item, ConsolidatedTreeItem elem)
        {

            UpdatePhysicalTreeItemSingle(item, elem, true);
            EntitySyncronizer<ConsolidatedTreeItem,PhysicalTreeItem,ConsolidatedTreeItem>.Update(item.Children, new EntitySyncronizer<ConsolidatedTreeItem,PhysicalTreeItem,ConsolidatedTreeItem>.GetModelCollection(cur => cur.Children), new EntitySyncronizer<ConsolidatedTreeItem, PhysicalTreeItem, ConsolidatedTreeItem>.RemoveVMPart(RemoveTreeItem), new EntitySyncronizer<ConsolidatedTreeItem, PhysicalTreeItem, ConsolidatedTreeItem>.AddVMPart(AddNewItem), new EntitySyncronizer<ConsolidatedTreeItem, PhysicalTreeItem, ConsolidatedTreeItem>.UpdateVMPart(UpdatePhysicalTreeItem), new EntitySyncronizer<ConsolidatedTreeItem, PhysicalTreeItem, ConsolidatedTreeItem>.GetItemIdentifier(m => m.OriginalItem), item, elem);

        }

        /// <summary>
        /// Copies display text, quantity, editability and selection from the model item. fromUpdate
        /// is false for nodes not yet in the tree, so their fields are set without raising
        /// PropertyChanged.
        /// </summary>
        private void UpdatePhysicalTreeItemSingle(PhysicalTreeItem item, ConsolidatedTreeItem coreElem, bool fromUpdate)
        {
            var desc = coreElem.Description;
            // Physical items show name and quantities, e.g. Name "Rack", UserQty 2, SystemQty 3,
            // ExtendedPrice 150 gives "Rack [2] [3] Extended Price=150"; other items show the
            // description, or the name when the description is null or empty.
            string name = coreElem.IsPhysical ? String.Format("{0} [{1}] [{2}] Extended Price={3}", coreElem.Name, coreElem.UserQty, coreElem.SystemQty, coreElem.ExtendedPrice) : (!String.IsNullOrEmpty(desc)) ? desc : coreElem.Name;
            // The display text is copied only when it changed; editability and quantity are always
            // copied.
            if (item.NameValue != name)
            { 
                item.NameValue = name;
                if (fromUpdate)
                {
                    item.NotifyPropertyChanged("Name");
                }
            }
                item._isQtyEditable = coreElem.IsUserQuantityEditable;
                if (fromUpdate)
                {
                    item.NotifyPropertyChanged("IsQtyEditable");
                }
                item._Qty = coreElem.UserQty;
                if (fromUpdate)
                {
                    item.NotifyPropertyChanged("Qty");
                }

            // A node with no OriginalItem is never selected; the node matching the envelope's
            // active tree item becomes OptinalGroupPanel.SelectedItem, with a notification only
            // when that changes.
            var isSelected = (item.OriginalItem != null && item.OriginalItem.EqualsTo(model.ActiveConsolidatedTreeItem));
            item.SetSelected(isSelected, fromUpdate);
            if (isSelected)
            {
                if (item != OptinalGroupPanel.SelectedItem)
                {
                    OptinalGroupPanel.SelectedItem = item;
                    OptinalGroupPanel.NotifyPropertyChanged("SelectedItem");
                }
            }
        }

        private PhysicalTreeItem AddNewItem(PhysicalTreeItem parent, int index, ConsolidatedTreeItem coreElem)
        {

            // New nodes start expanded and are filled in before being attached to the parent at
            // the requested index.
            var tmp = new PhysicalTreeItem { OriginalItem = coreElem.OriginalItem, IsExpanded=true};
            UpdatePhysicalTreeItemSingle(tmp, coreElem, false);
         
            parent.AddChild(index, tmp);
            return tmp;

        }

        private void RemoveTreeItem(PhysicalTreeItem item)
        {
            item.RemoveMe();
        }
        /// <summary>
        /// The collection delegate ignores its argument and returns model.OptionalGroups, so the
        /// groups list is flat; the active consolidated tree item is passed only as the model root.
        /// </summary>
        protected void UpdateOptionGroups()
        {
            var group = model.GetConsolidatedTreeItem(model.ActiveConsolidatedTreeItem);

            EntitySyncronizer<OptionalGroup,OptinalGroupItem,ConsolidatedTreeItem>.Update(OptinalGroupPanel.Groups, new EntitySyncronizer<OptionalGroup, OptinalGroupItem, ConsolidatedTreeItem>.GetModelCollection(m1 => model.OptionalGroups), new EntitySyncronizer<OptionalGroup, OptinalGroupItem, ConsolidatedTreeItem>.RemoveVMPart(vm => OptinalGroupPanel.RemoveSelectedGroup(vm)), new EntitySyncronizer<OptionalGroup, OptinalGroupItem, ConsolidatedTreeItem>.AddVMPart(AddGroupToPanel), new EntitySyncronizer<OptionalGroup, OptinalGroupItem, ConsolidatedTreeItem>.UpdateVMPart(UpdateGroup), new EntitySyncronizer<OptionalGroup, OptinalGroupItem, ConsolidatedTreeItem>.GetItemIdentifier(m => m.OriginalItem), null, group);

        

        }

        /// <summary>
        /// Existing groups get no text refresh here; only the group whose OriginalItem equals the
        /// envelope's ActiveOptionalGroup is selected in the panel.
        /// </summary>
        private void UpdateGroup(OptinalGroupItem tmp, OptionalGroup cur)
        {
            if (cur.OriginalItem != null && model.ActiveOptionalGroup != null && cur.OriginalItem.EqualsTo(model.ActiveOptionalGroup))
            {
                OptinalGroupPanel.SetSelection(tmp);
            }
        }



        private OptinalGroupItem AddGroupToPanel(OptinalGroupItem tmp, int index, OptionalGroup cur)
        {
            // Description and selection mode are copied only when the group is created.
            var newItem = new OptinalGroupItem { NameValue = cur.Description, OriginalItem = cur.OriginalItem, IsSingleSelection = cur.IsSingleSelection };
            OptinalGroupPanel.AddGroup(index, newItem);
            return newItem;
        }

        /// <summary>
        /// Flattens options two levels deep: options A (children A1, A2) and B give [A, A1, A2, B];
        /// grandchildren are not included, null Children are skipped and null Options give an empty
        /// list.
        /// </summary>
        ICollection<Option> GetOptionReq(ConfigurationEnvelop env)
        {

            var result = new List<Option>();
            if (env.Options !=null)
            {
                foreach (var tmp in env.Options)
                {
                    result.Add(tmp);
                    if (tmp.Children != null)
                    {
                        result.AddRange(tmp.Children);
                    }
                }
            }
            return result;
        }
        protected void UpdateOptinalItems()
        {
            // Options are reconciled against the flattened list with no root parts, using
            // AddOptionalItem and UpdateOptionalItem.
            EntitySyncronizer<Option,OptionalItem,Option>.Update(OptinalGroupPanel.OptionalItems, new EntitySyncronizer<Option, OptionalItem, Option>.GetModelCollection(m =>  GetOptionReq(model)), new EntitySyncronizer<Option, OptionalItem, Option>.RemoveVMPart(vm => OptinalGroupPanel.OptionalItems.Remove(vm)), new EntitySyncronizer<Option, OptionalItem, Option>.AddVMPart(AddOptionalItem), new EntitySyncronizer<Option, OptionalItem, Option>.UpdateVMPart(UpdateOptionalItem), new EntitySyncronizer<Option, OptionalItem, Option>.GetItemIdentifier(m => m.OriginalItem), null, null);

        

        }

        private void UpdateOptionalItem(OptionalItem vmpart, Option item)
        {
            UpdateOptinalItemSingle(vmpart, item);
        }

        /// <summary>
        /// Copies the state that can change between updates: quantity, redundancy with its
        /// availability and editability, and ReadOnlyQuantity into ROQ.
        /// </summary>
        private static void UpdateOptinalItemSingle(OptionalItem vmpart, Option item)
        {
            vmpart.UpdateQty(item.Qty);
            vmpart.UpdateRedundency(item.IsRedundent);
            vmpart.IsRedundencyAvailable = item.RedundancyAvailable;
            vmpart.IsRedundencyEditable = item.IsRedundancyEnabled();
            vmpart.ROQ = item.ReadOnlyQuantity;
        }

        private OptionalItem AddOptionalItem(OptionalItem tmp, int index, Option item)
        {
            // Name, description and identity are set only at creation; the redundancy flags and
            // ROQ are written only by UpdateOptinalItemSingle.
            var newItem = new OptionalItem(OptinalGroupPanel) { DescriptionValue = item.Description, NameValue = item.ProductName, OriginalItem = item.OriginalItem, qtyToWrite = item.Qty };


            // Without a parent part the item goes into the panel's top-level list, otherwise into
            // the parent's children at index.
            if (tmp == null)
            {
                OptinalGroupPanel.OptionalItems.Insert(index, newItem);
            }
            else
            {
                tmp.children.Insert(index, newItem);
            }
            return newItem;

        }





        private bool IsUpdateMode()
        {
            return isUpdateModeFlag;
        }

        private void UpdateMessages()
        {

            // Message parts are added or removed, but the update delegate does nothing, so a kept
            // message keeps the text it was created with.
            EntitySyncronizer<ConfigurationMessage,MessageItem,ConfigurationMessage>.Update(MessagesPanel.Messages, new EntitySyncronizer<ConfigurationMessage, MessageItem, ConfigurationMessage>.GetModelCollection(m => model.ValidationMessages), new EntitySyncronizer<ConfigurationMessage, MessageItem, ConfigurationMessage>.RemoveVMPart(m => MessagesPanel.Messages.Remove(m)), new EntitySyncronizer<ConfigurationMessage, MessageItem, ConfigurationMessage>.AddVMPart(AddMessage), new EntitySyncronizer<ConfigurationMessage, MessageItem, ConfigurationMessage>.UpdateVMPart((m1, m2) => { }), new EntitySyncronizer<ConfigurationMessage, MessageItem, ConfigurationMessage>.GetItemIdentifier(m => m.OriginalItem), null, null);


        

        }

        private MessageItem AddMessage(MessageItem tmp, int index, ConfigurationMessage toAdd)
        {
            // A null message yields no part and nothing is inserted.
            if (toAdd == null) return null;

            // Links and sources are copied into new lists; when the envelope's list is null, the
            // field is left unset.
            var result = new MessageItem { OriginalItem = toAdd.OriginalItem, text = toAdd.Message };
            if (toAdd.Hyperlinks != null)
            {
                result.links = new List<string>();
                foreach (var link in toAdd.Hyperlinks) { 
                    result.links.Add(link);
                }
            }
            if (toAdd.MessageSources != null)
            {
                result.sources = new List<ItemIdentifier>();
                foreach (var source in toAdd.MessageSources)
                {
                    result.sources.Add(source);
                }
            }

            MessagesPanel.Messages.Insert(index, result);
            return result;
        }

        #endregion

        /// <summary>
        /// Rebuilds all panels from the current envelope. On the first call the device tree has no
        /// root, so a placeholder is created, selected and expanded; its OriginalItem is refreshed
        /// from the consolidated tree on every call.
        /// </summary>
        public void Update()
        {
            //Create consolidated tree if missing
            if (DeviceTreePanel.Children.Count == 0)
            {
                var t = new PhysicalTreeItem();
                DeviceTreePanel.AddChild(0, t);
                DeviceTreePanel.Children.First().SetSelected(true, true);
                DeviceTreePanel.Children.First().IsExpanded = true;
            }
            //Consolidate tree object id
            var qq = DeviceTreePanel.Children.First();
            // The root takes the consolidated tree's identity each time so the selection check and
            // the child synchronization can match it.
            qq.OriginalItem = model.ConsolidatedTree.OriginalItem;
            UpdatePhysicalTreeItemSingle(qq, model.ConsolidatedTree, true);
            // Set only after the root itself is refreshed; from here to the final notifications,
            // selection events raised by the panels do not reach the service.
            isUpdateModeFlag = true;
            UpdatePhysicalTreeItem(qq, model.ConsolidatedTree);
            UpdateOptionGroups();
             UpdateOptinalItems();
            UpdateMessages();
            // These panel properties depend on state changed above, so bindings are told to
            // re-read them.
            OptinalGroupPanel.NotifyPropertyChanged("IsMultySelection");
            OptinalGroupPanel.NotifyPropertyChanged("IsSingleSelection");
            OptinalGroupPanel.NotifyPropertyChanged("HiddenColumns");
            // Selects the first message only when nothing is selected, keeping the user's choice
            // across updates.
            if (MessagesPanel.SelectedMessage==null && MessagesPanel.Messages != null && MessagesPanel.Messages.Count>0)
            {
                MessagesPanel.SelectedMessage = MessagesPanel.Messages.First();
            }
            MessagesPanel.NotifyPropertyChanged("HasMessages");
            NotifyPropertyChanged("RootName");
            DeviceTreePanel.NotifyPropertyChanged("IsQtyForSelectedEditable");
            DeviceTreePanel.NotifyPropertyChanged("QtyForSelected");
            isUpdateModeFlag = false;
            // Runs after the flag is cleared so the violation messages reach GlobalError.
            UpdateGlobalErrors();
        }

        /// <summary>
        /// Shows the first violation message; when the list is null or empty, GlobalError keeps its
        /// previous value.
        /// </summary>
        private void UpdateGlobalErrors()
        {
            if (isUpdateModeFlag) return;
            var cur = model.ViolationMessages;
            if (cur != null)
            {
                foreach (var tmp in cur) {
                    GlobalError = tmp.Message;
                    break;
                }
                
            }
        }

        /// <summary>
        /// If a panel raises a selection change while Update runs, this returns without calling the
        /// service, so the synchronization does not start another Update.
        /// </summary>
        public void UpdateActiveOption(OptinalGroupItem optionGroup)
        {
            if (isUpdateModeFlag) return;
            model = service.ChangeActiveOptionalGroup(model, optionGroup.OriginalItem);
            Update();
        }

        public void UpdateActiveConsoledatedTree(PhysicalTreeItem item)
        {
            if (isUpdateModeFlag) return;
            model = service.ChangeActiveConsolidatedTreeItem(model, item.OriginalItem);
            Update();
        }

        /// <summary>
        /// Unlike the selection handlers, this one has no update-mode guard.
        /// </summary>
        public void Navigate(ItemIdentifier item)
        {
            model = service.NavigateToMessageSource(model, item);
            Update();
        }



        /// <summary>
        /// Runs after a quantity, redundancy or removal change: if the panel's selection candidate
        /// for the new envelope differs from the selected node and maps to a consolidated tree
        /// item, that item becomes active through the service before Update rebuilds the panels.
        /// </summary>
        private void UpdateForAction()
        {
            //Store hard link        

            var hardlink = DeviceTreePanel.FindSelected();


            var closest = DeviceTreePanel.GetClosedSelectionCandidate(model);
            if (closest != null && closest != hardlink)
            {
                var cit = model.GetConsolidatedTreeItem( closest.OriginalItem);
                if (cit != null)
                {
                    model = service.ChangeActiveConsolidatedTreeItem(model, cit.OriginalItem);
                }
            }
            Update();
        }


        /// <summary>
        /// Quantity and redundancy changes go through the service and then UpdateForAction, so the
        /// active tree item can be adjusted before the panels are rebuilt.
        /// </summary>
        public void UpdateQty(OptionalItem item, int qty)
        {
            model = service.SetQuantityForOption(model, item.OriginalItem, qty);
            UpdateForAction();

        }
        public void UpdateQtyForTree(PhysicalTreeItem item, int qty)
        {

            model = service.SetQuantityForTreeItem(model, item.OriginalItem, qty);
            UpdateForAction();

        }

        private void SetRedundency(OptionalItem item, bool redundency)
        {
            model = service.SetRedundancy(model, item.OriginalItem, redundency);
            UpdateForAction();
        }

        /// <summary>
        /// Nodes without OriginalItem are ignored and leave the envelope unchanged.
        /// </summary>
        public void DropItem(PhysicalTreeItem item)
        {
            //Remove item
            if (item.OriginalItem != null)
            {
                model = service.RemoveConsolidatedTreeItem(model, item.OriginalItem);
                UpdateForAction();
            }
        }

    }
}
