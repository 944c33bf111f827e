using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// Provides a list of methods that will be used by the 
    /// clients to perform operations on the ConfigurationComponent
    /// and its constituent fields.
    /// </summary>
    public static class ConfigurationHelper
    {
        #region Factory methods

        /// <summary>
        /// Creates an instance of the ConfigurationComponent to be used as the Configuration Root.
        /// </summary>
        /// <param name="catalogItemID">The catalog ID of the Component to be initiated as Root.</param>
        /// <returns>An instance of the ConfigurationComponent to be used as Configuration Root.</returns>
        public static ConfigurationComponent CreateConfigurationRoot(
            Solbetia.Foundation.Catalog.Services.Common.CatalogItemIdentifier catalogItemID)
        {
            // A null identifier is rejected at once, before a component with an empty identity can
            // be built.
            if (catalogItemID == null)
                throw new ArgumentNullException("catalogItemID");

            ContentItemID id = new ContentItemID(catalogItemID);
          
            // The component is built with a null parent and then passed to SetAsRoot, which clears
            // the parent and marks the selection path relative, so GenerateTreeInfo will rebuild
            // it.
            ConfigurationComponent component = new ConfigurationComponent(id, null);
            SetAsRoot(component);
            return component;
        }

        /// <summary>
        /// Creates an instance of the ConfigurationComponent to be used as the Configuration Root.
        /// </summary>
        /// <param name="SolbetiaName">The Solbetia Catalog Name of the Component to be initiated as Root.</param>
        /// <returns>An instance of the ConfigurationComponent to be used as Configuration Root.</returns>
        public static ConfigurationComponent CreateConfigurationRoot(
            string  SolbetiaName)
        {
            // Null and empty names are rejected alike.
            if (string.IsNullOrEmpty(SolbetiaName))
                throw new ArgumentException("SolbetiaName is null or empty");

            Solbetia.Foundation.Catalog.Services.Common.CatalogItemIdentifier catId = new Solbetia.Foundation.Catalog.Services.Common.CatalogItemIdentifier(SolbetiaName);
            ContentItemID id = new ContentItemID(catId);

            ConfigurationComponent component = new ConfigurationComponent(id, null);
            SetAsRoot(component);
            return component;
        }

        /// <summary>
        /// Creates an instance of the ConfigurationComponent to be used as the Configuration Root.
        /// </summary>
        /// <param name="VendorName">The vendor name of the Component to be initiated as Root.</param>
        /// <param name="VendorPartNumber">The vendor part number of the Component to be initiated as Root.</param>
        /// <returns>An instance of the ConfigurationComponent to be used as Configuration Root.</returns>
        public static ConfigurationComponent CreateConfigurationRoot(
            string VendorName,string VendorPartNumber)
        {
            // Both parts of the vendor identity are required; either one missing throws.
            if (string.IsNullOrEmpty(VendorName))
                throw new ArgumentException("VendorName is null or empty");

            if(string.IsNullOrEmpty(VendorPartNumber))
                throw new ArgumentException("VendorPartNumber is null or empty");

            Solbetia.Foundation.Catalog.Services.Common.CatalogItemIdentifier catId = new Solbetia.Foundation.Catalog.Services.Common.CatalogItemIdentifier(VendorName,VendorPartNumber);
            ContentItemID id = new ContentItemID(catId);

            ConfigurationComponent component = new ConfigurationComponent(id, null);
            SetAsRoot(component);
            return component;
        }

        /// <summary>
        /// Creates an instance of the ConfigurationComponent.
        /// </summary>
        /// <param name="catalogItemID">The catalog ID for the ConfigurationComponent.</param>
        /// <param name="Parent">The Parent for the ConfigurationComponent.</param>
        /// <returns>An instance of the ConfigurationComponent.</returns>
        public static ConfigurationComponent CreateConfigurationComponent(
            Solbetia.Foundation.Catalog.Services.Common.CatalogItemIdentifier catalogItemID,
            ConfigurationComponent Parent)
        {
            if (catalogItemID == null)
                throw new ArgumentNullException("catalogItemID");

            ContentItemID id = new ContentItemID(catalogItemID);

            // The component is built without a parent and linked afterwards, so SetComponentParent
            // also adds it to the parent's children.
            ConfigurationComponent component = new ConfigurationComponent(id, null);
            SetComponentParent(component, Parent);
            return component;
        }

        /// <summary>
        /// Creates an instance of the ConfigurationComponent.
        /// </summary>
        /// <param name="SolbetiaName">The Solbetia catalog name for the ConfigurationComponent.</param>
        /// <param name="Parent">The Parent for the ConfigurationComponent.</param>
        /// <returns>An instance of the ConfigurationComponent.</returns>
        public static ConfigurationComponent CreateConfigurationComponent(
            string  SolbetiaName,
            ConfigurationComponent Parent)
        {
            if (string.IsNullOrEmpty(SolbetiaName))
                throw new ArgumentException("SolbetiaName is null or empty");

            Solbetia.Foundation.Catalog.Services.Common.CatalogItemIdentifier catId = new Solbetia.Foundation.Catalog.Services.Common.CatalogItemIdentifier(SolbetiaName);
            ContentItemID id = new ContentItemID(catId);

            ConfigurationComponent component = new ConfigurationComponent(id, null);
            SetComponentParent(component, Parent);
            return component;
        }

        /// <summary>
        /// Creates an instance of the ConfigurationComponent.
        /// </summary>
        /// <param name="VendorName">The vendor name for the ConfigurationComponent.</param>
        /// <param name="VendorPartNumber">The vendor part number for the ConfigurationComponent.</param>
        /// <param name="Parent">The Parent for the ConfigurationComponent.</param>
        /// <returns>An instance of the ConfigurationComponent.</returns>
        public static ConfigurationComponent CreateConfigurationComponent(
            string VendorName, string VendorPartNumber,
            ConfigurationComponent Parent)
        {
            if (string.IsNullOrEmpty(VendorName))
                throw new ArgumentException("VendorName is null or empty");

            if (string.IsNullOrEmpty(VendorPartNumber))
                throw new ArgumentException("VendorPartNumber is null or empty");

            Solbetia.Foundation.Catalog.Services.Common.CatalogItemIdentifier catId = new Solbetia.Foundation.Catalog.Services.Common.CatalogItemIdentifier(VendorName, VendorPartNumber);
            ContentItemID id = new ContentItemID(catId);

            ConfigurationComponent component = new ConfigurationComponent(id, null);
            SetComponentParent(component, Parent);
            return component;
        }
     
        #endregion

        #region Methods to set ConfigurationComponent Properties
        /// <summary>
        /// Sets the ConfigurationComponent as the root node. This is required for regenerating physical path
        /// and selection pathys.
        /// </summary>
        /// <param name="rootConfigurationComponent">The root configuration component.</param>
        /// <exception cref="ArgumentNullException">
        /// <c>rootConfigurationComponent</c>
        /// </exception>
        public static ConfigurationComponent SetAsRoot(this ConfigurationComponent rootConfigurationComponent)
        {
            //set parent to null
            if (rootConfigurationComponent == null)
                throw new ArgumentNullException("rootConfigurationComponent");

            // Clearing Parent makes this node the top of the tree whatever it was attached to
            // before.
            rootConfigurationComponent.Parent = null;
            // A relative selection path tells GenerateTreeInfo to rebuild the absolute selection
            // paths from this root.
            rootConfigurationComponent.Path.SelectionPath.IsRelative = true;

            return rootConfigurationComponent;
        }

        /// <summary>
        /// Generates the tree path informations - both the physical and the configuration tree path.
        /// </summary>
        /// <param name="rootConfigurationComponent">The root configuration component.</param>
        /// <returns></returns>
        public static ConfigurationComponent GenerateTreeInfo(
            this ConfigurationComponent rootConfigurationComponent)
        {
            if (rootConfigurationComponent == null)
                throw new ArgumentNullException("rootConfigurationComponent");

            // The physical path is rebuilt on every call; the selection path is rebuilt only while
            // it is still relative.
            rootConfigurationComponent.GeneratePhysicalPath();

            if (rootConfigurationComponent.Path.SelectionPath.IsRelative)
                rootConfigurationComponent.GenerateSelectionPathFromRelative();

            return rootConfigurationComponent;
        }

        /// <summary>
        /// Generates TreeSelection path
        /// </summary>
        /// <param name="rootConfigurationComponent"></param>
        public static void GenerateSelectionPathFromRelative(
            this ConfigurationComponent rootConfigurationComponent)
        {
            // An empty path is the starting prefix, so the root keeps its own relative path, and
            // each child builds on its parent's result.
            GenerateSelectionPathFromRelative(rootConfigurationComponent, new SelectionTreePath(true));
        }

        /// <summary>
        /// Generates the physical path
        /// </summary>
        /// <param name="rootConfigurationComponent"></param>
        public static void GeneratePhysicalPath(
            this ConfigurationComponent rootConfigurationComponent)
        {
            // The root path is cleared first so that repeated calls do not keep adding the root
            // node again.
            rootConfigurationComponent.Path.PhysicalPath.Clear();
            GeneratePhysicalPath(rootConfigurationComponent, rootConfigurationComponent.Path.PhysicalPath);
        }

        /// <summary>
        /// Set the Relative selection path for the components. This call must be passed a proper selection path
        /// string with nodes.
        /// </summary>
        /// <param name="Component">The component.</param>
        /// <param name="SelectionPath">Entire selection path containing nodes.</param>
        /// <param name="nodeDelimiter">Node delimiter for the selection path string.</param>
        public static void SetRelativeSelectionPath(
            this ConfigurationComponent Component,
            string SelectionPath, string nodeDelimiter)
        {
            if (Component == null)
                throw new ArgumentNullException("component");
            
            // The delimiter is checked before the path is reset, so a bad delimiter leaves the
            // existing path as it was.
            if (string.IsNullOrEmpty(nodeDelimiter))
                throw new ArgumentException("nodeDelimiter is null or empty");

            // The existing selection path is always replaced by a new relative one, even when the
            // new string is empty.
            Component.Path.SelectionPath = new SelectionTreePath(true);

            if (string.IsNullOrEmpty(SelectionPath))
                return;

            // Empty entries are dropped, so "a//b" with "/" yields the two nodes a and b.
            string[] nodes = SelectionPath.Split(new string[] { nodeDelimiter }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string node in nodes)
            {
                // Every node from the string is taken as a category and carries no catalog
                // identifier.
                SelectionNodeDescription nodeDescr = new SelectionNodeDescription(node, SelectionNodeType.Category, null);
                Component.Path.AddSelectionChild(nodeDescr);
            }
        }

        /// <summary>
        /// Sets the name of the ConfigurationComponent.
        /// </summary>
        /// <remarks>Call this method after setting the CatalogID.</remarks>
        /// <param name="component">The ConfigurationComponent to set info to.</param>
        /// <param name="name">The name to set.</param>
        /// <param name="description">The description to set.</param>
        /// <param name="displayName">The display name.</param>
        public static void SetComponentInfo(
            this ConfigurationComponent component, string name, string description, string displayName)
        {
            // Per the remark above, call this after the catalog identifier is set.
            component.Resolve(name, description, displayName);         
        }

        /// <summary>
        /// Sets an object's CustomData.
        /// </summary>
        /// <param name="data">The object's CustomData.</param>
        public static void SetComponentCustomData(
            this ConfigurationComponent newComponent, ICustomData data)
        {
            newComponent.CustomData = data;
        }

        /// <summary>
        /// Sets an object's Origination.
        /// </summary>
        /// <param name="origination">The object's Origination.</param>
        public static void SetComponentOrigination(
            this ConfigurationComponent newComponent, ComponentSource origination)
        {
            newComponent.Origination = origination;
        }

        /// <summary>
        /// Sets an instance id to the InstanceID field of this ConfigurationComponent.
        /// </summary>
        /// <param name="id">Instance ID Guid.</param>
        public static void SetInstanceID(
            this ConfigurationComponent newComponent, Guid id)
        {
            newComponent.InstanceID = id;           
        }
        #endregion

        #region Methods to set ConfigurationComponent's composite properties

        /// <summary>
        /// Sets the quantity to be roled out by the configuration.
        /// All the validation of this parameter is caller responsibility.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="quantity">The quantity.</param>
        public static void SetComponentQuantity(this ConfigurationComponent component, int quantity)
        {
            // No range check is made; a zero or negative quantity is stored as given.
            component.Quantity = quantity;
        }

        /// <summary>
        /// Sets the index of the slot of the component in its parent.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="slotIndex">Index of the slot.</param>
        /// <exception cref="ArgumentNullException">
        /// Parameter <c>component</c> is <c>null</c>.
        /// Or parameter <c>component.Parent</c> is <c>null</c>.
        /// </exception>
        public static void SetComponentSlotIndex(this ConfigurationComponent component, int slotIndex)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (component.Parent == null)
                throw new ArgumentNullException("component.Parent");

            // The slot identifier is built from the parent's catalog identifier, so the parent
            // must have one; the int index is cast to short, and values outside its range wrap.
            component.AddParentSlotID(new ContentSlotID(component.Parent, (short)slotIndex));
        }

        /// <summary>
        /// Sets the tags for the component.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="tags">The tags.</param>
        /// <exception cref="ArgumentNullException">
        /// Parameter <c>component</c> is <c>null</c>.
        /// Parameter <c>tags</c> is <c>null</c>.
        /// </exception>
        public static void SetComponentTags(this ConfigurationComponent component, IEnumerable<string> tags)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (tags == null)
                throw new ArgumentNullException("tags");

            component.AddInstanceTags(tags);
        }

        /// <summary>
        /// Sets the parent slots for this component.
        /// </summary>
        /// <param name="component">The component to set the parent slots for.</param>
        /// <param name="parentSlots">The parent slots to assign to the target component.</param>
        /// <exception cref="ArgumentNullException">
        /// Parameter <c>component</c> is <c>null</c>.
        /// </exception>
        public static void SetParentSlots(this ConfigurationComponent component, IEnumerable<ContentSlotID> parentSlots)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // A null slot list is accepted and replaces any slots already set.
            component.ParentSlotIDs = parentSlots;
        }

        /// <summary>
        /// Sets whether this component needs to be bundled with other components. 
        /// If you intend for this component to be bundled with other components, you must set it to true.
        /// </summary>
        /// <param name="component">The component to set the parent slots for.</param>
        /// <param name="isBundle">If set to <c>true</c> then this component will be bundled with peer components during resolve.</param>
        /// <exception cref="ArgumentNullException">Parameter <c>component</c> is <c>null</c>.</exception>
        public static void SetIsBundle(this ConfigurationComponent component, bool isBundle)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.IsBundle = isBundle;
        }
        #endregion

        #region Misc

        /// <summary>
        /// Adds the child component.
        /// </summary>
        /// <param name="parentComponent">The parent component.</param>
        /// <param name="newComponent">The new component.</param>
        public static void AddChildComponent(this ConfigurationComponent parentComponent,
            ConfigurationComponent newComponent)
        {
            SetComponentParent(newComponent, parentComponent);
        }

        /// <summary>
        /// Constructing ConfigurationTree
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="selectionTreePath">The selection tree path.</param>
        private static void GenerateSelectionPathFromRelative(
            ConfigurationComponent root,
            SelectionTreePath selectionTreePath)
        {
            if (root == null)
                throw new ArgumentNullException("root");

            // The node's own relative path is prefixed with its parent's path; for a parent at
            // "A/B" and a child's relative "C", the child's path becomes A/B/C before its own node
            // is added.
            root.Path.SelectionPath = SelectionTreePath.Join(selectionTreePath, root.Path.SelectionPath);
            // The node's own name is added last, as a selection option tied to its catalog
            // identifier.
            root.Path.AddSelectionChild(new SelectionNodeDescription(root.Name, SelectionNodeType.SelectionOption, root.CatalogID));
            // Once marked absolute, a later GenerateTreeInfo will not rebuild this path unless it
            // is set relative again.
            root.Path.SelectionPath.IsRelative = false;

            // Leaf nodes stop the recursion; a cycle in the tree would recurse without end.
            if (root.Children == null || root.Children.Count() == 0)
                return;

            foreach (ConfigurationComponent child in root.Children)
            {
                GenerateSelectionPathFromRelative(child, root.Path.SelectionPath);
            }
        }
      
        /// <summary>
        /// Generates the physical path.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="path">The path.</param>
        /// <exception cref="ArgumentNullException">
        /// <c>root</c>
        /// </exception>
        private static void GeneratePhysicalPath(
            ConfigurationComponent root,
            PhysicalTreePath path)
        {
            if (root == null)
                throw new ArgumentNullException("root");

            // Each node clones its parent's path before adding itself, so siblings never share or
            // change one path.
            root.Path.PhysicalPath = path.Clone();
            // Each physical node records the parent slots, quantity and instance ID as they are
            // when this is called.
            root.Path.AddPhysicalChild(
                new PhysicalNodeDescription(root.Name,root.ParentSlotIDs,root.Quantity, root.InstanceID));

            if (root.Children == null || root.Children.Count() == 0)
                return;

            foreach (var item in root.Children)
            {
                GeneratePhysicalPath(item, root.Path.PhysicalPath);
            }
        }

        /// <summary>
        /// Common method to set parent
        /// </summary>
        /// <param name="component"></param>
        /// <param name="parent"></param>
        private static void SetComponentParent(ConfigurationComponent component,
            ConfigurationComponent parent)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.Parent = parent;
            // The ContainsChild check keeps repeated linking from adding the same child twice; the
            // old parent's child list is not touched.
            if (parent != null && !parent.ContainsChild(component))
            {
                parent.AddChild(component);
            }
        }
        #endregion
    }
}
