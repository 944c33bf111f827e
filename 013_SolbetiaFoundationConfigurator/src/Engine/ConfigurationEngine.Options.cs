/*
 * Builds category trees and option lists for a session from the KnownOptions list in the
 * SessionPayload. AddKnownOption records each option under its parent component, together with a
 * category path string that GetCategoryPath derives from the option's selection path.
 * GetCategoriesTree splits those strings into a tree of SelectionCategory nodes and registers each
 * node in payload.Categories. GetOptions(SelectionCategory) reads that registry, so a category's
 * options can only be listed after GetCategoriesTree has built the category on the same payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solbetia.Foundation.Catalog.Services.Common;
using Solbetia.Foundation.Configurator.Contract;
using Solbetia.Foundation.Configurator.InternalContract;

namespace Solbetia.Foundation.Configurator.Engine
{
    /// <summary>
    /// Categories and options. The session knows, under each component, the options its children
    /// were loaded or attached from; an option's categories are the category nodes of its selection
    /// path between the component and the option.
    /// </summary>
    public partial class ConfigurationEngine
    {
        /// <summary>
        /// The same separator joins names in GetCategoryPath and splits them in GetCategoriesTree,
        /// so a category name that contains it becomes two levels.
        /// </summary>
        const string CategorySeparator = " > ";

        /// <summary>
        /// Paths that share a prefix are merged by name at each level: "Memory &gt; DIMM" and
        /// "Memory &gt; SODIMM" give one root Memory with two children. Every call creates new
        /// category objects and adds their entries to payload.Categories without removing entries
        /// from earlier calls.
        /// </summary>
        public IEnumerable<SelectionCategory> GetCategoriesTree(ConfigurationComponent component, SessionPayload payload)
        {
            if (component == null) throw new ArgumentNullException("component");
            var roots = new List<SelectionItem>();
            if (payload == null) return new List<SelectionCategory>();
            foreach (var path in payload.KnownOptions.Where(k => k.Parent == component && k.CategoryPath != "")
                                                    .Select(k => k.CategoryPath).Distinct())
            {
                SelectionItem parent = null;
                var level = roots;
                string key = null;
                foreach (var name in path.Split(new[] { CategorySeparator }, StringSplitOptions.None))
                {
                    // The key is the running path, for example "Memory" and then "Memory > DIMM".
                    // GetOptions(category) later compares this key with KnownOption.CategoryPath.
                    key = key == null ? name : key + CategorySeparator + name;
                    var category = level.OfType<SelectionCategory>().FirstOrDefault(c => c.Name == name);
                    if (category == null)
                    {
                        // The ID is built from the category's own name, not from its full key.
                        var id = new ContentCategoryID(new CatalogItemIdentifier(name));
                        category = new SelectionCategory(id, name, new List<SelectionItem>()) { Parent = parent };
                        // A top-level category's path extends the component's path, and a nested
                        // one extends its parent category's path.
                        var basePath = parent == null ? component.Path : parent.Path;
                        category.Path = basePath.CreateChildSelectionPath(new SelectionNodeDescription(name, SelectionNodeType.Category, id));
                        level.Add(category);
                        payload.Categories[category.InstanceID] = new KeyValuePair<ConfigurationComponent, string>(component, key);
                    }
                    parent = category;
                    // The walk descends into the child list of the category it just found or
                    // created, and this cast needs that list to be a List<SelectionItem>.
                    level = (List<SelectionItem>)category.Children;
                }
            }
            return roots.Cast<SelectionCategory>().ToList();
        }

        /// <summary>
        /// The options listed directly in the category (not in its sub-categories).
        /// </summary>
        public SelectionOptionList GetOptions(SelectionCategory category, SessionPayload payload)
        {
            // A category that GetCategoriesTree never registered on this payload gets an empty
            // list. Matching needs an exact path, so the category "Memory" does not list options
            // that sit under "Memory > DIMM".
            if (category == null) throw new ArgumentNullException("category");
            KeyValuePair<ConfigurationComponent, string> owner;
            if (payload == null || !payload.Categories.TryGetValue(category.InstanceID, out owner))
                return new SelectionOptionList(new List<SelectionOption>());
            return new SelectionOptionList(payload.KnownOptions
                .Where(k => k.Parent == owner.Key && k.CategoryPath == owner.Value).Select(k => k.Option).ToList());
        }

        /// <summary>
        /// Lists every option recorded under the component, whatever its category, including
        /// options with an empty category path.
        /// </summary>
        public SelectionOptionList GetOptions(ConfigurationComponent component, SessionPayload payload)
        {
            if (component == null) throw new ArgumentNullException("component");
            var options = payload == null ? new List<SelectionOption>()
                : payload.KnownOptions.Where(k => k.Parent == component).Select(k => k.Option).ToList();
            return new SelectionOptionList(options);
        }

        /// <summary>
        /// Every known option carrying the tag. The requirements are handed on with the list.
        /// </summary>
        public SelectionOptionList GetOptions(string tag, IEnumerable<Requirement> requirements, SessionPayload payload)
        {
            // Searches across all parent components. Distinct depends on SelectionOption's
            // equality to merge an option that is recorded under several parents.
            var options = payload == null ? new List<SelectionOption>()
                : payload.KnownOptions.Where(k => k.Option.Tags != null && k.Option.Tags.Contains(tag))
                                      .Select(k => k.Option).Distinct().ToList();
            return new SelectionOptionList(options, false, requirements);
        }

        /// <summary>
        /// Remembers the option under the parent, once per catalog item and category.
        /// </summary>
        static void AddKnownOption(SessionPayload payload, ConfigurationComponent parent, SelectionOption option)
        {
            // The duplicate check uses parent, category path and catalog key, so attaching the
            // same catalog item again in the same place keeps the first recorded option object.
            string categoryPath = GetCategoryPath(parent, option.Path);
            string key = OptionKey(option);
            if (!payload.KnownOptions.Any(k => k.Parent == parent && k.CategoryPath == categoryPath && OptionKey(k.Option) == key))
                payload.KnownOptions.Add(new KnownOption(parent, categoryPath, option));
        }

        static string OptionKey(SelectionOption option)
        {
            // When the catalog ID is missing or prints as empty, the name is used instead, so two
            // such options with the same name count as one.
            return option.CatalogID != null && option.CatalogID.ToString() != "" ? option.CatalogID.ToString() : option.Name;
        }

        /// <summary>
        /// The category names of the path after the parent's own selection path, leaving out the
        /// option's own node.
        /// </summary>
        static string GetCategoryPath(ConfigurationComponent parent, ConfigurationPath path)
        {
            // An option without a selection path gets the empty category path, which
            // GetCategoriesTree skips and GetOptions(component) still lists.
            if (path == null || path.SelectionPath == null) return "";
            var nodes = path.SelectionPath.ToList();
            // Example: the parent path is [Root, Server], giving start 2, and the option path is
            // [Root, Server, Memory(category), DIMM(category), Option], which has 5 nodes.
            // Take(5-2-1 = 2) yields "Memory > DIMM". Math.Max keeps the count at 0 when the
            // option path is not longer than the parent's.
            int start = parent.Path.SelectionPath == null ? 0 : parent.Path.SelectionPath.Count();
            // Nodes between the parent and the option that are not categories are dropped from the
            // joined path.
            var names = nodes.Skip(start).Take(Math.Max(0, nodes.Count - start - 1))
                             .Where(n => n.NodeType == SelectionNodeType.Category).Select(n => n.Name);
            return string.Join(CategorySeparator, names);
        }

        static SelectionOption OptionFromComponent(ConfigurationComponent component)
        {
            var option = new SelectionOption(component.Name, component.Description, component.CatalogID)
            {
                Path = component.Path.Clone(),
                Price = (int)component.Price,
            };
            // The HashSet constructor copies the tags, so later changes to the component's tag
            // collection do not reach the option.
            if (component.Tags != null) option.Tags = new HashSet<string>(component.Tags);
            return option;
        }
    }
}
