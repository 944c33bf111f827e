using DxAPI;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System.Collections.Generic;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    /// <summary>
    /// Brings a project advisor's devices in line with the items the Hub holds for it.
    /// </summary>
    public static class AdvisorHelper
    {
        /// <summary>
        /// With removeExisting, the advisor's current devices are removed first; then a device is made for each item
        /// (none when items is null, which clears the advisor) and marked as the advisor's.
        /// </summary>
        public static void UpdateAdvisorChildren(ProjectAdvisor advisor, bool removeExisting, IEnumerable<ProductTreeItem> items, IDHandlerInfo idHandlerInfo)
        {
            if (removeExisting)
            {
                foreach (NreAPI.Device child in advisor.Children)
                {
                    child.Remove(true);
                }
            }
            if (items == null)
            {
                return;
            }
            foreach (ProductTreeItem item in items)
            {
                int index = DeviceGenerator.GenerateFromProductTreeItem(idHandlerInfo, item);
                NreAPI.Device device = index > 0 ? NreAPI.Device.GetDevice(index) : null;
                device?.SetAttributeValue("General", ProjectAdvisor.RelatedAttributeName, advisor.Name);
            }
        }
    }
}
