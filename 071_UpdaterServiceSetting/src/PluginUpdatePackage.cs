/*
 * An update package that also carries a plugin name and description.
 */
using System.Collections.Generic;

namespace UpdaterServiceSetting
{
    public class PluginUpdatePackage : UpdatePackage
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public PluginUpdatePackage()
        {
        }

        /// <summary>
        /// Always passes UpdateType.Full to the base; the parameterless constructor leaves
        /// PackageType at the enum's default instead.
        /// </summary>
        public PluginUpdatePackage(string name, string description, string toVersion, List<UrlData> urlDataList)
            : base(UpdateType.Full, toVersion, urlDataList)
        {
            Name = name;
            Description = description;
        }

        public override string ToString()
        {
            // PackageType is not printed; a null UrlDataList prints as empty, and URLs are joined
            // with " , ".
            return string.Format("<Name = {0}> <ToVersion = {1}> <Description = {2}>  <UrlsList = {3}>", Name, ToVersion,
                                 Description, UrlDataList == null ? "" : string.Join(" , ", UrlDataList));
        }
    }
}
