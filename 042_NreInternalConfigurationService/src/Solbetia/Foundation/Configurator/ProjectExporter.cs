/*
 * Provides a static way to collect the top-level product tree items of one project into a fresh
 * list.
 */
using System.Collections.Generic;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

namespace Solbetia.Foundation.Configurator
{
    public partial class ProjectExporter
    {
        public ProjectExporter()
        {
        }

        public static IEnumerable<ProductTreeItem> GetToplevelProductTreeItems(IDHandlerInfo idHandlerInfo, int projectID, Dictionary<int, int> vendorIds)
        {
            var items = new List<ProductTreeItem>();
            // Passes null for the last argument and returns the list that the call fills.
            GetTopLevelProductTreeItemsAndLinks(idHandlerInfo, projectID, vendorIds, items, null);
            return items;
        }
    }
}
