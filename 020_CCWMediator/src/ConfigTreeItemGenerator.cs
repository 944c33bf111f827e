/*
 * Converts a ConfigCoreItemHierarchical tree into a tree of ConfigTreeItem nodes. Generatate makes
 * a fresh generator for each call and turns the root into a node. It then walks the source
 * children depth first, and each source child becomes one node per sync key. Each copy is attached
 * to the current parent and then expanded with that source child's own children. A child-to-parent
 * map is filled as nodes are attached and lives only as long as that one generator.
 */
namespace CCWMediator
{
    using System.Collections.Generic;

    using Solbetia.CiscoCORE.Translator.Contracts;

    using NreAPI;

    public class ConfigTreeItemGenerator
    {
        /// <summary>
        /// Holds the parent of every node attached through AddSon, keyed by the node. If the same
        /// node is attached again, its entry is overwritten.
        /// </summary>
        private readonly Dictionary<ConfigTreeItem, ConfigTreeItem> childtoParentMap = new Dictionary<ConfigTreeItem, ConfigTreeItem>();

        private void AddChilren(ConfigTreeItem parent, IEnumerable<ConfigTreeItem> list)
        {
            foreach (var child in list)
            {
                this.AddSon(parent, child);
            }
        }

        private void AddSon(ConfigTreeItem parent, ConfigTreeItem child)
        {
            // The Children list is created only when the first child is added, so a node that gets
            // no children keeps a null Children.
            if (parent.Children == null)
            {
                parent.Children = new ConfigTreeItemLinkedList();
            }

            parent.Children.Add(child);
            this.childtoParentMap[child] = parent;
        }

        /// <summary>
        /// Returns null for a node that was never attached, such as the root.
        /// </summary>
        private ConfigTreeItem GetParent(ConfigTreeItem child)
        {
            ConfigTreeItem output = null;
            if (this.childtoParentMap.TryGetValue(child, out output))
            {
                return output;
            }

            return null;
        }

        public static ConfigTreeItem Generatate(ConfigCoreItemHierarchical input)
        {
            ConfigTreeItemGenerator generator = new ConfigTreeItemGenerator();
            return generator.GeneratateIntrenal(input);
        }

        private ConfigTreeItem GeneratateIntrenal(ConfigCoreItemHierarchical input)
        {
            var output = GenerateSingle(input);
            this.GeneratateRecursive(output, input);
            return output;
        }

        private void GeneratateRecursive(ConfigTreeItem parent, ConfigCoreItemHierarchical currentHirearchicalItem)
        {
            if (currentHirearchicalItem.ChildrenList == null)
            {
                return;
            }

            foreach (ConfigCoreItemHierarchical child in currentHirearchicalItem.ChildrenList)
            {
                bool bPhysical = Device.IsPhysicalChild(parent.ProductName, child.PartNumber);
                bool hasChildren = child.ChildrenList != null && child.ChildrenList.Count > 0;

                // A source child with null or empty SyncKeys produces no node, and its whole
                // subtree is skipped. With keys A and B it yields two sibling nodes that differ
                // only in SyncKey, and each gets its own copy of the grandchildren. All copies are
                // added to the parent before recursion into any of them.
                List<ConfigTreeItem> listOfChildren = new List<ConfigTreeItem>();
                if (child.SyncKeys != null && child.SyncKeys.Count > 0)
                {
                    foreach (var syncKey in child.SyncKeys)
                    {
                        var childCTI = GenerateSingle(child);
                        childCTI.SyncKey = syncKey;
                        listOfChildren.Add(childCTI);
                    }
                }

                this.AddChilren(parent, listOfChildren);
                foreach (var childItem in listOfChildren)
                {
                    this.GeneratateRecursive(childItem, child);
                }
            }
        }

        private static ConfigTreeItem GenerateSingle(ConfigCoreItemHierarchical input)
        {
            // Only the part number, upgrade flag and discount are copied. IsIncluded is true only
            // when the product type is Upgrade.
            return new ConfigTreeItem()
                       {
                           ProductName = input.PartNumber,
                           IsIncluded = input.ProductType == ProductType.Upgrade,
                           DiscountPercent = input.DiscountPercent
                       };
        }
    }
}
