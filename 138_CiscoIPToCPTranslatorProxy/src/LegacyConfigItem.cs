using BeldeTia;
using BeldeTia.Contract;

namespace CiscoIPToCPTranslatorProxy
{
    /// <summary>
    /// Extends the normal config item with extra properties
    /// conversions of those extra properties can be implemented
    /// where needed for example in the mapping
    /// </summary>
    public class LegacyConfigItem : ConfigItem
    {
        /// <summary>
        /// These extra properties are not used by the mapping code in Extensions; any conversion of
        /// them must be added where they are needed.
        /// </summary>
        public string ItemPath { get; set; }

        public string LineNumber { get; set; }

        public bool IsService { get; set; }

        public string ServicedLineNumber { get; set; }

        public bool Factor { get; set; }
    }
}
