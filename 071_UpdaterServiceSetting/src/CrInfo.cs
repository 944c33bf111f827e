/*
 * Extends the plugin description with the name of the plugin this entry belongs to, and adds
 * equality and display helpers.
 */
using System;

namespace UpdaterServiceSetting
{
    public class CrInfo : PluginsInfo
    {
        public string PluginName { get; set; }

        public CrInfo()
        {
        }

        public CrInfo(string pluginName, string name, string description, string version)
            : base(name, description, version)
        {
            PluginName = pluginName;
        }

        public bool IsEquals(CrInfo otherCr)
        {
            if (otherCr == null)
            {
                return false;
            }

            // PluginName is compared case-insensitively, then the base compares name, description
            // and version the same way.
            return (String.Equals(PluginName, otherCr.PluginName, StringComparison.InvariantCultureIgnoreCase) &&
                    base.IsEquals(otherCr));
        }

        public override string ToString()
        {
            return String.Format("<PluginName = {0}> <Name = {1}> <Description = {2}> <Version = {3}>", PluginName,
                                 Name, Description, Version);
        }

        public string GetDisplayVersion()
        {
            // The match is exact, so "n/a" or " N/A" fall through to the "Name (Version)" form,
            // e.g. "Fix (1.2)".
            if (Version == "N/A")
            {
                return "N/A";
            }

            return String.Format("{0} ({1})", Name, Version);
        }
    }
}
