/*
 * Defines the flat result item the translator returns for each configured part, plus
 * VersionInfoType, which records the source and version of an override. A ConfigCoreItem ties a
 * part number and config path to a product type and a quantity. It also carries prices, decimal
 * ordering numbers, sync keys, attached service and subscription items, validity, error messages,
 * flags, and XAAS request and response text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    public class VersionInfoType
    {
        /// <summary>
        /// Sets InfoSource to UNKNOWN, which is value 0. An instance built in code therefore starts
        /// the same as one deserialized without this constructor running.
        /// </summary>
        public VersionInfoType() { InfoSource = InfoSourceEnum.UNKNOWN; }

        [DataMember]
        public InfoSourceEnum InfoSource { get; set; }

        [DataMember]
        public string Version { get; set; }
    }

    [DataContract]
    public class ConfigCoreItem
    {
        [DataMember]
        public string PartNumber { get; set; }

        [DataMember]
        public string ConfigPath { get; set; }
        /// <summary>
        /// An unset ProductType reads as BUNDLE, because BUNDLE is the enum's 0 member.
        /// </summary>
        [DataMember]
        public ProductType ProductType { get; set; }
        [DataMember]
        public string COREProductType { get; set; }
        [DataMember]
        public decimal Qty { get; set; }
        [DataMember]
        public decimal ParentID { get; set; }
        [DataMember]
        public decimal Price { get; set; }
        [DataMember]
        public decimal ExtendedPrice { get; set; }
        /// <summary>
        /// SelectionSequense and SequencePerIndex, with the container pair below, are decimal
        /// ordering numbers; this class does not tie them to each other.
        /// </summary>
        [DataMember]
        public decimal SelectionSequense { get; set; }
        [DataMember]
        public decimal SequencePerIndex { get; set; }

        /// <summary>
        /// SyncKeys and ExtSyncKeys are ordered string lists that stay null until set, since no
        /// constructor fills them.
        /// </summary>
        [DataMember]
        public LinkedList<string> SyncKeys { get; set; }
        [DataMember]
        public LinkedList<string> ExtSyncKeys { get; set; }
        [DataMember]
        public decimal ContainerSequence { get; set; }
        [DataMember]
        public decimal ContainerSequencePerIndex { get; set; }

        /// <summary>
        /// ServiceItem and SubscriptionItem share one type; a StandAloneServiceItem can also be
        /// sent here because ServiceItem declares it as a known type.
        /// </summary>
        [DataMember]
        public ServiceItem ServiceItem { get; set; }
        [DataMember]
        public ServiceItem SubscriptionItem { get; set; }

        [DataMember]
        public bool IsValid{ get; set; }
        [DataMember]
        public bool IsIncluded { get; set; }
        [DataMember]
        public string RefCode { get; set; }

        [DataMember]
        public string[] ConfigErrorMessages { get; set; }

        [DataMember]
        public VersionInfoType OverrideSourceInfo { get; set; }

        [DataMember]
        public CCWSpecialFlags CCWFlags { get; set; }

        [DataMember]
        public bool IsBundleRoot { get; set; }
        [DataMember]
        public string PathMapping { get; set; }
        [DataMember]
        public bool IsServicable { get; set; }
        [DataMember]
        public decimal DiscountPercent { get; set; }

        [DataMember]
        public string XAASRequest { get; set; }

        [DataMember]
        public string XAASResponse { get; set; }

        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string UnitOfMeasure { get; set; }

        [DataMember]
        public string ChargeType { get; set; }
    }
}
