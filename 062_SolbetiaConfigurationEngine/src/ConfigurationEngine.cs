/*
 * Builds view-model trees of device items from a configuration service reply. OpenConfigurator
 * generates a product tree for a device index, requests the initial envelope configuration, stores
 * the reply in response, and hands the converted tree to the device configuration bridge.
 * GetConsolidatedTreeVM reads the consolidated tree from that stored reply and copies it
 * depth-first into DeviceTreeItem nodes, so response must be set before it is called. A separate
 * method returns a fixed, hardcoded tree of the same shape.
 */
using Solbetia.DeviceConfiguration;
using Solbetia.DeviceConfiguration.Models;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Interfaces;
using NREConfigurationServiceBase;
using DeviceTreeItem = Solbetia.DeviceConfiguration.Models.DeviceTreeItem;
using System.Collections.ObjectModel;

namespace Solbetia.ConfigurationEngine
{
    public class ConfigurationEngine
    {
        /// <summary>
        /// Created once in the constructor and exposed read-only through service; every envelope
        /// request goes through this instance.
        /// </summary>
        IConfigurationEnvelopeService _configurationService;

        public ConfigurationEngine()
        {
            // response starts null, so GetConsolidatedTreeVM returns null until OpenConfigurator
            // or a caller stores a reply.
            this.response = null;

            _configurationService = new DXConfigurationEnvelopService();
        }

        public IConfigurationEnvelopeService service
        {
            get
            {
                return this._configurationService;
            }
        }


        /// <summary>
        /// The public setter lets callers replace the stored reply; GetConsolidatedTreeVM reads
        /// whatever is here at call time.
        /// </summary>
        public ConfigurationEnvelopeResponse response { get; set; }

        /// <summary>
        /// Returns false only when no product tree could be generated for the index; otherwise it
        /// returns true, even if the conversion below yields null.
        /// </summary>
        public bool OpenConfigurator(int deviceIndex)
        {
            ProductTreeItem tree = DeviceGenerator.GenerateProductTreeItem(new IDHandlerInfo(), deviceIndex);
            if (tree == null)
            {
                return false;
            }

            var productTreeItemRequest = new ProductTreeItemRequest();

            productTreeItemRequest.ProductTree = tree;

            // Must run before the next line, because GetConsolidatedTreeVM reads the reply this
            // assignment stores.
            response = service.GetInitialEnvelopeConfigurationByProductTree(productTreeItemRequest);
            // The bridge receives null when the reply has no envelope or no consolidated tree.
            DeviceConfigurationBridge.InvokeDeviceConfiguration(GetConsolidatedTreeVM());

            return true;
        }

        /// <summary>
        /// The result holds a single root item whose descendants mirror the consolidated tree; it
        /// is null when the reply, its envelope or the tree is missing.
        /// </summary>
        public ObservableCollection<DeviceTreeItem> GetConsolidatedTreeVM()
        { 
            if(response == null || response.Envelop == null)
            {
                return null;
            }

            // The explicit cast throws InvalidCastException if the envelope is of some other type.
            var envSate = (ConfigurationState)response.Envelop;

            var tree = envSate.ConsolidatedTree;

            if (tree == null)
            {
                return null;
            }

            ObservableCollection<DeviceTreeItem> coll = new ObservableCollection<DeviceTreeItem>();
            var rootItem = CreateConsolidatedTreeVMItem(tree, true);
            coll.Add(rootItem);

            CreateConsolidatedTreeVM(rootItem, tree);

            return coll;
        }

        /// <summary>
        /// For each source child, a view item is added to vmItem and then filled recursively. A
        /// source with null Children leaves vmItem's collection untouched, while an empty list
        /// yields an empty collection.
        /// </summary>
        void CreateConsolidatedTreeVM(DeviceTreeItem vmItem, ConsolidatedTreeItem tree)
        {
            if(tree == null || tree.Children == null)
            {
                return;
            }

            vmItem.ChildrenCollection = new ObservableCollection<DeviceTreeItem>();
            foreach (ConsolidatedTreeItem child in tree.Children)
            {
                var item = CreateConsolidatedTreeVMItem(child);
                vmItem.ChildrenCollection.Add(item);
                CreateConsolidatedTreeVM(item, child);
            }
        }

        /// <summary>
        /// Only the top node is built with rootItem true; every child uses the default false.
        /// </summary>
        DeviceTreeItem CreateConsolidatedTreeVMItem(ConsolidatedTreeItem tree, bool rootItem = false)
        {
            return new DeviceTreeItem(tree.Name, rootItem);
        }

        /// <summary>
        /// Returns a hardcoded tree: a root with five children, where the first holds one item
        /// containing four more, the second holds one item, and the other three are leaves.
        /// </summary>
        public ObservableCollection<DeviceTreeItem> GetDummyConsolidatedTreeVM()
        {
            DeviceTreeItem rootItem = new DeviceTreeItem("WS-C6509-E", true);

            DeviceTreeItem dt1 = new DeviceTreeItem("Cards and Modules", true);
            DeviceTreeItem dt2 = new DeviceTreeItem("VS-S2T-10G-XL", true);
            DeviceTreeItem dt3 = new DeviceTreeItem("VS-F6K-PFC4XL", true);
            DeviceTreeItem dt4 = new DeviceTreeItem("VS - SUP2T - 10G", true);
            DeviceTreeItem dt5 = new DeviceTreeItem("MWN-SUP2T-2GB", true);
            DeviceTreeItem dt6 = new DeviceTreeItem("MEM-C6K-INTFL1G", true);

            dt2.ChildrenCollection = new ObservableCollection<DeviceTreeItem>();
            dt2.ChildrenCollection.Add(dt3);
            dt2.ChildrenCollection.Add(dt4);
            dt2.ChildrenCollection.Add(dt5);
            dt2.ChildrenCollection.Add(dt6);


            dt1.ChildrenCollection = new ObservableCollection<DeviceTreeItem>();
            dt1.ChildrenCollection.Add(dt2);

            // From here on, items are built with false as the second argument, while the first
            // group above passes true.
            DeviceTreeItem dt7 = new DeviceTreeItem("Power", false);
            DeviceTreeItem dt8 = new DeviceTreeItem("PWR-4000-DC", false);

            dt7.ChildrenCollection = new ObservableCollection<DeviceTreeItem>();
            dt7.ChildrenCollection.Add(dt8);

            DeviceTreeItem dt9 = new DeviceTreeItem("Fan Tray", false);

            DeviceTreeItem dt10 = new DeviceTreeItem("Accessories", false);

            DeviceTreeItem dt11 = new DeviceTreeItem("Cisco Services", false);

            rootItem.ChildrenCollection = new ObservableCollection<DeviceTreeItem>();
            rootItem.ChildrenCollection.Add(dt1);
            rootItem.ChildrenCollection.Add(dt7);
            rootItem.ChildrenCollection.Add(dt9);
            rootItem.ChildrenCollection.Add(dt10);
            rootItem.ChildrenCollection.Add(dt11);

            return new ObservableCollection<DeviceTreeItem>() { rootItem };
        }

        
    }
}
