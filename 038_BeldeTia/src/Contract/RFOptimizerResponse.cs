/*
 * Result of an optimisation run: source and target item lists, uncovered items, per-item attention
 * messages, a cancellation flag, a replacement map and an error text.
 */
using System.Collections.Generic;

namespace BeldeTia.Contract
{
    public class RFOptimizerResponse
    {
        public IEnumerable<ConfigItem> SourceList { get; set; }
        public IEnumerable<ConfigItem> TargetList { get; set; }
        public HashSet<ConfigItem> UncoverdItems {get; set;}
        public Dictionary<ConfigItem, string> AttentionMessages { get; set; }

        public bool IsCanceled { get; set; }
        public Dictionary<ConfigItem, ConfigItem> ReplacingMap { get; set; }
        /// <summary>
        /// Why the optimisation gave no result; null when it did.
        /// </summary>
        public string ErrorMsg { get; set; }
        /// <summary>
        /// Preset texts for ErrorMsg; as const values they are copied into calling assemblies at
        /// compile time.
        /// </summary>
        public const string NoValidDocument = "The optimizer returned no valid document.";
        public const string NoConfigItem = "No generated item matches the configuration items.";
    }
}
