/*
 * Describes an installed plugin by name, description and version, and serves as the base for CR
 * descriptions.
 */
using System;

namespace UpdaterServiceSetting
{
    public class PluginsInfo
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Version { get; set; }

        public PluginsInfo()
        {
        }

        public PluginsInfo(string name, string description, string version)
        {
            Name = name;
            Description = description;
            Version = version;
        }

        /// <summary>
        /// All three fields compare case-insensitively with the invariant culture, so "1.0A" equals
        /// "1.0a"; two nulls in a field count as equal, one null does not, and a null argument
        /// gives false.
        /// </summary>
        public bool IsEquals(PluginsInfo otherPlugin)
        {
            if (otherPlugin == null)
            {
                return false;
            }

            return (String.Equals(Name, otherPlugin.Name, StringComparison.InvariantCultureIgnoreCase) &&
                    String.Equals(Description, otherPlugin.Description, StringComparison.InvariantCultureIgnoreCase) &&
                    String.Equals(Version, otherPlugin.Version, StringComparison.InvariantCultureIgnoreCase));
        }

        public override string ToString()
        {
            return string.Format("<Name = {0}> <Version = {1}> <Description = {2}>",
                                 Name, Version, Description);
        }
    }
}
