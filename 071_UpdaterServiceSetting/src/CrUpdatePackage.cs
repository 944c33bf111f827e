/*
 * A plugin update package tagged with the plugin it targets; built through the argument
 * constructor, its package type is Full via PluginUpdatePackage.
 */
using System;
using System.Collections.Generic;

namespace UpdaterServiceSetting
{
    public class CrUpdatePackage : PluginUpdatePackage
    {
        public string PluginName { get; set; }

        public CrUpdatePackage()
        {
        }

        public CrUpdatePackage(string pluginName, string name, string description, string toVersion,
                               List<UrlData> urlDataList)
            : base(name, description, toVersion, urlDataList)
        {
            PluginName = pluginName;
        }

        public override string ToString()
        {
            // Prefixes the plugin name to the base text.
            return String.Format("<PluginName = {0}> {1}", PluginName, base.ToString());
        }
    }
}
