/*
 * Computes the actions that turn one project's configurations into another's by matching top-level
 * items on their ClientID. Configurations found only in the original become delete actions, those
 * in both are diffed by GetChanges into the same list, and those found only in the modified
 * project are expanded by CreateAddActions. Deletes and updates come first, in dictionary order,
 * then adds in the modified list's order.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System;
using System.Collections.Generic;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    public static class NProjectExtensions
    {
        public static List<PtiAction> GetConfigurationsChanges(this NProject project, NProject modifiedProject, List<string> attributesToIgnore)
        {
            var changes = new List<PtiAction>();
            // Missing projects or configuration lists yield an empty change list rather than an
            // error.
            if (project == null || project.ProjectConfigurations == null || modifiedProject == null || modifiedProject.ProjectConfigurations == null)
                return changes;

            var dic = new Dictionary<Guid, ProductTreeItem>();
            var modifiedDic = new Dictionary<Guid, ProductTreeItem>();

            foreach (ProductTreeItem pti in project.ProjectConfigurations)
            {
                // Guid.Parse throws on a null or malformed ClientID; if two items share one, the
                // later item replaces the earlier in the map.
                dic[Guid.Parse(pti.ClientID)] = pti;
            }

            foreach (ProductTreeItem pti in modifiedProject.ProjectConfigurations)
            {
                modifiedDic[Guid.Parse(pti.ClientID)] = pti;
            }

            //Delete or Update configurations
            foreach (var pair in dic)
            {
                if (modifiedDic.ContainsKey(pair.Key))
                {
                    var modifiedPti = modifiedDic[pair.Key];
                    if (modifiedPti == null || pair.Value == null)
                        throw new Exception("Not Supported");//Should not happen

                    pair.Value.GetChanges(modifiedPti, attributesToIgnore, changes);
                }
                else
                {
                    // The delete refers to the item's Id, not to the ClientID key used for
                    // matching.
                    var id = pair.Key;
                    if (id == Guid.Empty || pair.Value == null)
                        throw new Exception("Not Supported");//Should not happen

                    // A top-level configuration has no parent.
                    var delAttr = new PtiActionDelete { PtiToDelete = pair.Value.Id, ParentPtiId = Guid.Empty, ActionType = PtiActionType.ActionDelete };
                    changes.Add(delAttr);
                }
            }

            //Add configurations
            foreach (ProductTreeItem pti in modifiedProject.ProjectConfigurations)
            {
                if (!dic.ContainsKey(Guid.Parse(pti.ClientID)))
                {
                    //a new configurations can be still be a default configuration if it a child of a default configuration.
                    //We don't need to check for default configurations
                    pti.CreateAddActions(null, changes);
                }
            }

            return changes;
        }
    }
}
