/*
 * Holds lookup tables that link core configuration items and service items to CCW ConfigItem
 * instances in both directions; the last table maps a ConfigItem back to its ServiceItem.
 */
using Solbetia.CiscoCORE.Translator.Contracts;
using System.Collections.Generic;
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Implementation;

namespace Solbetia.CCWCrossContractTranslator
{
    public class CrossContractMapper
    {
        public Dictionary<ConfigCoreItem, ConfigItem> CoreItemToCCWItemMap = new Dictionary<ConfigCoreItem, ConfigItem>();
        public Dictionary<ConfigItem, ConfigCoreItem> CCWItemToCoreItemMap = new Dictionary<ConfigItem, ConfigCoreItem>();

        public Dictionary<ServiceItem, ConfigItem> ServiceItemToCCWItemMap = new Dictionary<ServiceItem, ConfigItem>();
        public Dictionary<ConfigItem, ServiceItem> CoreItemToServiceItemMap = new Dictionary<ConfigItem, ServiceItem>();
    }
}
