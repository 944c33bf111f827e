/*
 * Defines the requests for configuration operations. ConfigurationRequest adds the current
 * ConfigurationState, an error-prevention flag and a rule-skipping choice to BasicRequest. Its
 * subclasses add what a single operation needs: modify, multiple replace, get options,
 * error-prevention data, layout rendering and error correction. OptionsFilter is polymorphic
 * through KnownType. LibrarySyncRequest derives from BasicRequest directly and carries only a
 * state.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using Solbetia.Foundation.Advisor.Infra.Contracts;

    [DataContract]
    public class ConfigurationRequest : BasicRequest
    {
        /// <summary>
        /// DataContractSerializer does not run constructors when it deserializes, so these defaults
        /// apply only to requests built in code. A received request gets these two values from the
        /// payload, or the type defaults if they are absent.
        /// </summary>
        public ConfigurationRequest()
        {
            this.PerformErrorPrevention = false;
            this.RulesToSkip = SkipRules.DoNotSkip;
        }
   
        [DataMember]
        public ConfigurationState State { get; set; }

        [DataMember]
        public bool PerformErrorPrevention { get; set; }

        [DataMember]
        public SkipRules RulesToSkip { get; set; }

    }

    [DataContract]
    public class ModifyConfigurationRequest : ConfigurationRequest
    {    
        [DataMember]
        public ItemIdentifier ItemToModify { get; set; }

        [DataMember]
        public ItemIdentifier ItemToAdd { get; set; }

        [DataMember]
        public int Quantity { get; set; }
        
        /// <summary>
        /// Slots is a list of items that is sent along with the single item to modify and the
        /// single item to add.
        /// </summary>
        [DataMember]
        public List<ItemIdentifier> Slots { get; set; }
    }

    [DataContract]
    public class MultipleReplaceRequest : ConfigurationRequest
    {
        /// <summary>
        /// A public field rather than a property; it is serialized because of DataMember.
        /// </summary>
        [DataMember]
        public bool KeepSlotSource;

        [DataMember]
        public List<ItemIdentifier> ItemsToReplace { get; set; }
        
        [DataMember]
        public ItemIdentifier ItemToAdd { get; set; }
    }

    /// <summary>
    /// Empty base class. KnownType(FilterByTag) lets a FilterByTag in GetOptionsRequest.Filter be
    /// serialized through this base type. Any new filter subclass needs its own KnownType entry
    /// here.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FilterByTag))]
    public class OptionsFilter
    {
    }

    [DataContract]
    public class FilterByTag : OptionsFilter
    {
        [DataMember]
        public string TagName { get; set; }
    }

    [DataContract]
    public class GetOptionsRequest : ConfigurationRequest
    {
        [DataMember]
        public ItemIdentifier Context { get; set; }

        [DataMember]
        public OptionsRetrievalMode RetrievalMode { get; set; }

        [DataMember]
        public OptionsFilter Filter { get; set; }

        [DataMember]
        public bool RetrieveOptionalGroupsOnly { get; set; }

        [DataMember]
        public ItemIdentifier OptionalGroupContext { get; set; }

        /// <summary>
        /// Separate flag from RetrieveOptionalGroupsOnly; each asks for a different shape of result
        /// from the same request.
        /// </summary>
        [DataMember]
        public bool RetrieveAvailableSlotsForOptions { get; set; }
    }

    [DataContract]
    public class GetErrorPreventionDataRequest : ConfigurationRequest
    {
        [DataMember]
        public ItemIdentifier Context { get; set; }

        [DataMember]
        public List<Option> Options { get; set; }
    }

    /// <summary>
    /// Carries the same rendering settings as ProductLayoutRequest, but inherits the configuration
    /// state and names a product as well.
    /// </summary>
    [DataContract]
    public class LayoutRequest : ConfigurationRequest
    {
        [DataMember]
        public DeviceViewID DeviceView { get; set; }

        [DataMember]
        public Size Dimensions { get; set; }

        [DataMember]
        public RGB BackgroundColor { get; set; }

        [DataMember]
        public long ImageQuality { get; set; }

        [DataMember]
        public string ProductName { get; set; }
        
        [DataMember]
        public bool VectorGraphics { get; set; }

        [DataMember]
        public bool SolbetiaLogo { get; set; }

        [DataMember]
        public bool UseFrontViewIfMissing { get; set; }
    }

    [DataContract]
    public class ErrorCorrectionRequest : ConfigurationRequest
    {
        
        /// <summary>
        /// The constructor is skipped on deserialization. If the payload omits
        /// ErrorCorectionInfoList, a received request has null here, not an empty list.
        /// </summary>
        public ErrorCorrectionRequest()
        {
            this.ErrorCorectionInfoList = new List<ErrorCorrectionData>();
        }
        
        [DataMember]
        public List<ErrorCorrectionData> ErrorCorectionInfoList { get; set; }
        
    }

    /// <summary>
    /// Not derived from ConfigurationRequest, so it has no PerformErrorPrevention or RulesToSkip
    /// members.
    /// </summary>
    [DataContract]
    public class LibrarySyncRequest : BasicRequest
    {
        [DataMember]
        public ConfigurationState State { get; set; }
    }
}
