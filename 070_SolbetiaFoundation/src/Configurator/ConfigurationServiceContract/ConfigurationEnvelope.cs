/*
 * Defines the WCF data contracts for configuration-envelope results, serialized by
 * DataContractSerializer. The response types add their payloads to BasicResponse.
 * ConfigurationState holds the token, the consolidated tree and a device flag.
 * ConfigurationEnvelop extends that state with groups, options, messages, totals and display
 * settings, so a single object carries the full view of a configuration.
 * ConfigurationEnvelopeResponse returns that envelope together with a separate
 * ConfigurationEnvelopState value.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Solbetia.Foundation.Advisor.Infra.Contracts;

    [DataContract]
    public class ConfigurationEnvelopeResponse : BasicResponse
    {
        [DataMember]
        public ConfigurationEnvelopState State { get; set; }

        [DataMember]
        public ConfigurationEnvelop Envelop { get; set; }
    }

    [DataContract]
    public class OptionListResponse : BasicResponse
    {
        [DataMember]
        public List<Option> Options { get; set; }

        [DataMember]
        public int NumOfSlots { get; set; }

        /// <summary>
        /// Typed as float, unlike the int NumOfSlots, so a fractional occupied count can be sent.
        /// </summary>
        [DataMember]
        public float NumOfOccupiedSlots { get; set; }        
    }

    [DataContract]
    public class GetAttributesResponse : BasicResponse
    {
        [DataMember]
        public List<StringKeyValuePair> Attributes { get; set; }
    }

    [DataContract]
    public class TreeNodeResponse : BasicResponse
    {
        [DataMember]
        public ConsolidatedTreeItem TreeNode { get; set; }
    }

    /// <summary>
    /// Minimal state passed back and forth by ConfigurationRequest, ConfigurationResponse and the
    /// library sync contracts, and the base of ConfigurationEnvelop.
    /// </summary>
    [DataContract]
    public class ConfigurationState
    {
        [DataMember]
        public ConfigurationToken Token { get; set; }

        [DataMember]
        public ConsolidatedTreeItem ConsolidatedTree { get; set; }

        [DataMember]
        public bool UseNreLightDevice { get; set; }
    }

    /// <summary>
    /// Buisness entity of configuration service.
    /// </summary>
    [DataContract]
    public class ConfigurationEnvelop : ConfigurationState
    {
        [DataMember]
        public ItemIdentifier ActiveConsolidatedTreeItem { get; set; }

        [DataMember]
        public List<OptionalGroup> OptionalGroups { get; set; }

        [DataMember]
        public List<ExtendedOptionalGroup> ExtendedOptionalGroups { get; set; }

        [DataMember]
        public ItemIdentifier ActiveOptionalGroup { get; set; }

        /// <summary>
        /// A single group held apart from the ExtendedOptionalGroups list; nothing here requires it
        /// to also appear in that list.
        /// </summary>
        [DataMember]
        public ExtendedOptionalGroup MainExtededOptionGroup { get; set; }

        [DataMember]
        public List<Option> Options { get; set; }

        /// <summary>
        /// Validation, violation and operation messages are kept in three separate lists of the
        /// same ConfigurationMessage type.
        /// </summary>
        [DataMember]
        public List<ConfigurationMessage> ValidationMessages { get; set; }

        [DataMember]
        public List<ConfigurationMessage> ViolationMessages { get; set; }

        [DataMember]
        public List<ConfigurationMessage> OperationMessages { get; set; }

        [DataMember]
        public int TotalLeadTime { get; set; }

        [DataMember]
        public decimal TotalPrice { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public string Disclaimer { get; set; }

        [DataMember]
        public bool RootModifyQuantityEnabled { get; set; }
                
        [DataMember]
        public string LibraryVersion { get; set; }

        [DataMember]
        public ConfigurationMessage DisclaimerMessage { get; set; }
                
        [DataMember]
        public int RootModifyQuantityMin { get; set; }

        [DataMember]
        public int RootModifyQuantityMax { get; set; }

        /// <summary>
        /// Kept as a string, so the serializer does no date parsing and the format is whatever the
        /// sender writes.
        /// </summary>
        [DataMember]
        public string ValidationDate { get; set; }

        [DataMember]
        public bool IsAutoApplyServicesInValidation { get; set; }

        [DataMember]
        public bool IsNreMode { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so DataContractSerializer leaves it out; on the receiving
        /// side it keeps its default of null.
        /// </summary>
        public ConfigurationFilterInfo ConfigurationFilter { get; set; }

        [DataMember]
        public List<LibrarySyncAction> LibrarySyncActions { get; set; }

        [DataMember]
        public bool ShowFixedStatus { get; set; }

        [DataMember]
        public Bom Bom { get; set; }

        [DataMember]
        public AdditionalInfo AdditionalData { get; set; }

        /// <summary>
        /// Written with its full namespace, which is also imported by a using directive at the top
        /// of this file.
        /// </summary>
        [DataMember]
        public List<Solbetia.Foundation.Advisor.Infra.Contracts.MasterDetailsNode> MasterDetailsNodes { get; set; }

        [DataMember]
        public ConfigurationMessage ConnectivityDisclaimer { get; set; }

        [DataMember]
        public bool IsServiceStandAlone { get; set; }
    }
}
