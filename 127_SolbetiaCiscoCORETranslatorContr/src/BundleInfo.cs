/*
 * Describes bundle configuration data exchanged as data contracts. A BundleInfoConfig holds a part
 * number and an ordered list of categories. Each category holds minimum and maximum counts, a
 * config path and an ordered list of items. Each item carries its own path, part number, min/max
 * counts, discount, model and term. The types hold no logic; they only fix the shape that
 * DataContractSerializer reads and writes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    public class BundleInfoConfig
    {
        /// <summary>
        /// Bundle Container Available Characteristics
        /// </summary> 
        [DataMember]
        public string PartNumber { get; set; }

        /// <summary>
        /// LinkedList keeps the category order through serialization. A null list and an empty list
        /// serialize differently.
        /// </summary>
        [DataMember]
        public LinkedList<BundleCategoryInfo> Categories { get; set; }

    }

    [DataContract]
    public class BundleCategoryInfo
    {
        [DataMember]
        public int MinInBundle { get; set; }
        [DataMember]
        public int MaxInBundle { get; set; }
        [DataMember]
        public string ConfigPath { get; set; }
        [DataMember]
        public LinkedList<BundleInfoConfigCoreItem> Items { get; set; }
    }

    [DataContract]
    public class BundleInfoConfigCoreItem
    {
        /// <summary>
        /// Bundle Container Components and its Information
        /// </summary>
        [DataMember]
        public string ConfigPath { get; set; }
        [DataMember]
        public string PartNumber { get; set; }
        [DataMember]
        public int MinInBundle { get; set; }
        [DataMember]
        public int MaxInBundle { get; set; }
        /// <summary>
        /// BundleDiscount is a decimal with no range check here.
        /// </summary>
        [DataMember]
        public decimal BundleDiscount { get; set; }

        [DataMember]
        public string ProductModel { get; set; }

        [DataMember]
        public string XAASTerm { get; set; }
    }
}
