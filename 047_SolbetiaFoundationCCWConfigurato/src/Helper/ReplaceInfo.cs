/*
 * Maps an item in a rebuilt configuration tree back to its identifier in the previous tree,
 * through the new-to-old map or by rewriting its config path from the new prefix to the old one.
 * GetSourceID reads the map and all four path fields.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System;
using System.Collections.Generic;

namespace Solbetia.Foundation.CCWConfigurator.Helper
{
    internal class ReplaceInfo
    {
        public Dictionary<ItemIdentifier, ItemIdentifier> oldToNewIDMap;
        public Dictionary<ItemIdentifier, ItemIdentifier> newToOldIDMap;
        public string oldPath;
        public string newPath;
        public string oldCompoundPath;
        public string newCompoundPath;

        /// <summary>
        /// Returns the text after the last colon, so "a:b:Fan" gives "Fan"; it returns null when
        /// there is no colon or the colon comes first, and empty when the colon comes last.
        /// </summary>
        private string GetPrefix(string path)
        {
            int index = path.LastIndexOf(':');
            if (index <= 0)
            {
                return null;
            }
            return path.Substring(index + 1);
        }

        public ItemIdentifier GetSourceID(ConsolidatedTreeItem newTree)
        {
            ItemIdentifier oldID = null;
            if (newToOldIDMap.TryGetValue(newTree.OriginalItem, out oldID))
            {
                return oldID;
            }
            // Only items with no user quantity but some system quantity are matched by path
            // rewriting.
            if (newTree.UserQty > 0 || newTree.SystemQty == 0)
            {
                return null;
            }
            if (newTree.OriginalItem.GetValue("compoundPath") != newCompoundPath)
            {
                return null;
            }

            string newPrefix = GetPrefix(newPath);
            if (string.IsNullOrEmpty(newPrefix))
            {
                return null;
            }

            // A result of zero means the last occurrence of the new prefix begins the config path.
            if (newTree.OriginalItem.GetValue("configPath").LastIndexOf(newPrefix) != 0)
            {
                return null;
            }

            string oldPrefix = GetPrefix(oldPath);
            if (string.IsNullOrEmpty(oldPrefix))
            {
                return null;
            }
            
            // Replace swaps every occurrence of the prefix in the item's config path, not just
            // the leading segment.
            string newConfigPath = newTree.OriginalItem.GetValue("configPath").Replace(newPrefix, oldPrefix);

            // The identifier is built, not looked up: with newPath "x:Fan", oldPath "y:Pump" and
            // configPath "Fan/1", the result is "Pump/1" under oldCompoundPath.
            ItemIdentifier newItem = new ItemIdentifier();
            newItem.SetValue("configPath", newConfigPath, true);
            newItem.SetValue("compoundPath", oldCompoundPath, true);

            return newItem;
        }
    }
}
