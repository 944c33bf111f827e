/*
 * Keeps a product tree item's custom attributes in step between two forms: the flat NAttribute
 * list in Attributes and a tree of Attribute nodes held as JSON text in AttributeTree. In the
 * tree, one group node, found by its "groupName" value, has children whose "ValueName" is a prefix
 * plus the attribute key and whose "Value" holds the value. UpdateAttributeTree pushes the flat
 * list into that group, and UpdateNAttributeList pulls missing keys back out; both recurse through
 * child items. The remaining methods read and write NObject attributes by key and turn spec items
 * into strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    public static class AttributeExtensions
    {
        public static string GetGroupName(this Attribute attr)
        {
            if (attr == null)
                return null;

            return attr.GetValue("groupName");
        }

        /// <summary>
        /// Rebuilds this item's tree from its own Attributes and then repeats for every descendant,
        /// so each item is rewritten independently from its own data.
        /// </summary>
        public static void UpdateAttributeTree(this ProductTreeItem pti, string groupName, string prefix, IEnumerable<string> ignoreList)
        {
            // A missing or empty AttributeTree starts from a fresh root, so the group node can
            // always be added under Children.
            var oldTree = pti.AttributeTree != null ? pti.AttributeTree.Deserialise<Attribute>() : null;
            if (oldTree == null)
                oldTree = new Attribute();

            if (oldTree.Children == null)
                oldTree.Children = new List<Attribute>();

            oldTree.Children.UpdateAttributeTree(groupName, prefix, ignoreList, pti.Attributes);

            // A root left with no group nodes is stored as null rather than as JSON for an empty
            // tree.
            if (oldTree.Children.Count > 0)
                pti.AttributeTree = oldTree.ToJson();
            else pti.AttributeTree = null;

            if(pti.Children != null)
            {
                foreach(var cur in pti.Children)
                {
                    cur.UpdateAttributeTree(groupName, prefix, ignoreList);
                }
            }
        }

        /// <summary>
        /// Merges srcList into the group node of rootlist. Where a tree entry and the source share
        /// a key, the tree's value is copied into the source NAttribute and kept in the tree.
        /// Source keys the tree lacks are appended, and tree entries with no source key stay. A
        /// null rootlist or srcList leaves everything unchanged.
        /// </summary>
        public static void UpdateAttributeTree(this List<Attribute> rootlist, string groupName, string prefix, IEnumerable<string> ignoreList, IEnumerable<NAttribute> srcList)
        {
            if (rootlist == null || srcList == null)
                return;

            var targetItem = rootlist.FirstOrDefault(cur => cur.GetGroupName() == groupName);
            // Keys left out by ignoreList never reach the tree. Two source attributes with the
            // same key make ToDictionary throw.
            var srcDictionary = GetCustomerAddedNAttributes(ignoreList, srcList).ToDictionary(cur => cur.Key, cur => cur);

            if (targetItem != null && targetItem.Children != null)
            {
                List<Attribute> toBeRemoved = new List<Attribute>();
                foreach (var cur in targetItem.Children)
                {
                    string keyWithPrefix = cur.GetValue("ValueName");
                    string value = cur.GetValue("Value");

                    // With prefix "cust_", an entry named "cust_color" maps to key "color".
                    // Entries named "other", exactly "cust_", or with no ValueName are dropped
                    // from the group.
                    if(keyWithPrefix == null)
                        toBeRemoved.Add(cur);
                    else if(keyWithPrefix.IndexOf(prefix) != 0 || keyWithPrefix.Length == prefix.Length)
                        toBeRemoved.Add(cur);
                    else
                    {
                        string key = keyWithPrefix.Substring(prefix.Length);
                        NAttribute attr = null;
                        if(srcDictionary != null && srcDictionary.TryGetValue(key, out attr))
                        {
                            attr.Value = value;
                            // Removing the matched key leaves srcDictionary holding only keys that
                            // need new tree entries.
                            srcDictionary.Remove(key);
                        }
                    }
                }

                // Removal happens after the loop because changing Children while enumerating it
                // would throw.
                foreach (var cur in toBeRemoved)
                    targetItem.Children.Remove(cur);
            }

            if (srcDictionary == null)
                return;

            foreach (var cur in srcDictionary)
            {
                // The group node is created only when there is at least one entry to add, so an
                // empty source never adds an empty group.
                if(targetItem == null)
                {
                    targetItem = new Attribute();
                    targetItem.SetValue("groupName", groupName);
                    rootlist.Add(targetItem);
                }

                if (targetItem.Children == null)
                    targetItem.Children = new List<Attribute>();

                var newAttr = new Attribute();
                newAttr.SetValue("ValueName", prefix + cur.Key);
                // A null source value is stored as an empty string.
                newAttr.SetValue("Value", cur.Value.Value != null ? cur.Value.Value : string.Empty);
                newAttr.SetValue("ValueType", "1");
                targetItem.Children.Add(newAttr);
            }
        }

        /// <summary>
        /// Returns srcList unchanged when either argument is null; otherwise it returns only the
        /// entries whose key is not in ignoreList.
        /// </summary>
        public static IEnumerable<NAttribute> GetCustomerAddedNAttributes(IEnumerable<string> ignoreList, IEnumerable<NAttribute> srcList)
        {
            if (ignoreList == null || srcList == null)
                return srcList;

            return srcList.Where(cur => !ignoreList.Contains(cur.Key));
        }

        /// <summary>
        /// Adds a copy of each item whose key pti does not already have. Existing attributes keep
        /// their values.
        /// </summary>
        public static void UpdateNAttributeCollection(ProductTreeItem pti, IEnumerable<NAttribute> list)
        {
            if (list == null)
                return;

            foreach(var item in list)
            {
                if (pti.Attributes == null || pti.Attributes.FirstOrDefault(cur => cur.Key == item.Key) == null)
                {
                    if (pti.Attributes == null)
                        pti.Attributes = new List<NAttribute>();

                    NAttribute added = new NAttribute() { Key = item.Key, Value = item.Value };
                    pti.Attributes.Add(added);
                }
            }
        }

        /// <summary>
        /// Items without a tree gain nothing, but their children are still visited.
        /// </summary>
        public static void UpdateNAttributeList(this ProductTreeItem pti, string groupName, string prefix)
        {
            var tree = pti.AttributeTree != null ? pti.AttributeTree.Deserialise<Attribute>() : null;
            if (tree != null)
                pti.UpdateNAttributeList(groupName, prefix, tree.Children);

            if(pti.Children != null)
            {
                foreach(var cur in pti.Children)
                    cur.UpdateNAttributeList(groupName, prefix);
            }
        }

        /// <summary>
        /// Adds tree entries under the group whose prefixed name maps to a key that pti lacks.
        /// Unlike the tree update, it never overwrites an existing value.
        /// </summary>
        public static void UpdateNAttributeList(this ProductTreeItem pti, string groupName, string prefix, List<Attribute> rootlist)
        {
            if (rootlist == null || pti == null)
                return;

            var targetItem = rootlist.FirstOrDefault(cur => cur.GetGroupName() == groupName);
            if (targetItem == null || targetItem.Children == null)
                return;

            foreach (var cur in targetItem.Children)
            {
                string keyWithPrefix = cur.GetValue("ValueName");
                if (keyWithPrefix == null)
                    continue;

                string value = cur.GetValue("Value");

                // Uses the same prefix rule as the tree update, so a name equal to the prefix
                // alone is skipped.
                if (keyWithPrefix.IndexOf(prefix) == 0 && keyWithPrefix.Length != prefix.Length)
                {
                    string key = keyWithPrefix.Substring(prefix.Length);

                    if (pti.Attributes == null || pti.Attributes.FirstOrDefault(item => item.Key == key) == null)
                    {
                        if (pti.Attributes == null)
                            pti.Attributes = new List<NAttribute>();

                        NAttribute added = new NAttribute() { Key = key, Value = value };
                        pti.Attributes.Add(added);
                    }
                }
            }
        }

        /// <summary>
        /// Skips null or empty keys. For duplicate keys the first attribute's value wins. A null
        /// Attributes list gives null rather than an empty map.
        /// </summary>
        public static Dictionary<string, string> GetAttrValMap(this NObject nobj)
        {
            return nobj.Attributes == null ? null : nobj.Attributes.Where(cur => !string.IsNullOrEmpty(cur.Key)).GroupBy(cur => cur.Key).ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault()?.Value);
        }

        /// <summary>
        /// Sets the first attribute with this key, or appends a new one. A new Guid is assigned
        /// only to newly created attributes, and only when bCreateGuid is true.
        /// </summary>
        public static void UpdateAttribute(this NObject nobj, string key, string value, bool bCreateGuid)
        {
            if (nobj.Attributes == null)
                nobj.Attributes = new List<NAttribute>();

            var attr = nobj.Attributes.FirstOrDefault(cur => cur.Key == key);
            if (attr == null)
            {
                attr = new NAttribute() { Key = key };
                nobj.Attributes.Add(attr);
                if(bCreateGuid)
                    attr.Id = Guid.NewGuid();
            }

            attr.Value = value;
        }

        /// <summary>
        /// Subtypes other than string and double give null. A double is formatted with the current
        /// culture.
        /// </summary>
        public static string GetStringValue(this SpecInfoItem spec)
        {
            if (spec is StringSpecInfoItem)
                return ((StringSpecInfoItem)spec).Value;
            else if (spec is DoubleSpecInfoItem)
                return ((DoubleSpecInfoItem)spec).Value.ToString();
            else
                return null;
        }


        /// <summary>
        /// The lookup is built once before the loop. Because keyValueMap keys are unique, an
        /// attribute appended in one step is never searched for again. With duplicate keys, only
        /// the first attribute is updated.
        /// </summary>
        public static void UpdateAttributes(this NObject nobj, Dictionary<string, string> keyValueMap, bool bCreateGuid)
        {
            if(nobj.Attributes == null)
                nobj.Attributes = new List<NAttribute>();

            var curAttrMap = nobj.Attributes.GroupBy(cur => cur.Key).ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault());
            foreach (var kv in keyValueMap)
            {
                NAttribute curAttr = null;
                if(!curAttrMap.TryGetValue(kv.Key, out curAttr))
                    curAttr = null;

                if (curAttr == null)
                {
                    curAttr = new NAttribute() { Key = kv.Key };
                    if (bCreateGuid)
                        curAttr.Id = Guid.NewGuid();
                    nobj.Attributes.Add(curAttr);
                }

                curAttr.Value = kv.Value;
            }
        }

    }
}
