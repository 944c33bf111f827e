namespace BeldeTia.Contract
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Xml;

    /// <summary>
    /// Represents a FindServiceResponseItem value
    /// </summary>
    public class FindServiceResponseItem
    {

        /// <summary>
        /// Reference ID
        /// </summary>
        public decimal RefID { get; set; }

        /// <summary>
        /// SQDC ID
        /// </summary>
        public string ServicePartNumber { get; set; }

        /// <summary>
        /// Service level Description
        /// </summary>
        public string ServiceLevel { get; set; }

        /// <summary>
        /// Service Description
        /// </summary>
        public string ServiceDescription { get; set; }

        /// <summary>
        /// Duration In Months。
        /// </summary>
        public int DurationInMonths { get; set; }

        /// <summary>
        /// Whether this service item is Subscription or not.Optional data, default false。
        /// </summary>
        public bool IsSubscription { get; set; }

        /// <summary>
        /// Whether this service item is a secondary service item
        /// </summary>
        public bool IsSecondaryService { get; set; }

        /// <summary>
        /// Brand
        /// </summary>
        public string Brand { get; set; }

        /// <summary>
        /// Minimum duration in months
        /// </summary>
        public int MinDurationInMonths { get; set; }

        /// <summary>
        /// Maximum duration in months
        /// </summary>
        public int MaxDurationInMonths { get; set; }

        /// <summary>
        /// SQDC Service Program Name,Service plan description
        /// </summary>
        public string ServiceProgramDescription { get; set; }

        /// <summary>
        /// Secondary service items
        /// </summary>
        public List<FindServiceResponseItem> SecondaryItems { get; set; }

        /// <summary>
        /// SQDC Price
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// SQDC Date range offset
        /// </summary>
        public int DateRangeOffset { get; set; }

        /// <summary>
        /// Whether SQDC support the Date range or not
        /// </summary>
        public bool DateRangeSupported { get; set; }

        /// <summary>
        /// SQDC Date range
        /// </summary>
        public DateRangeInfo DateRange { get; set; }

        /// <summary>
        /// Service detail warning message
        /// </summary>
        public string Warning { get; set; }
    }

    public class FindServiceResponse
    {
        public FindServiceResponseItem[] Items { get; set; }

        public CommunicationError Error { get; set; }

        /// <summary>
        /// The error messages in the complex quote failure
        /// </summary>
        public string[] ErrorMessages { get; set; }
    }

    public class GetServiceDetailsResult
    {
        public GetServiceDetailsItem[] ItemList { get; set; }

        public CommunicationError Error { get; set; }
    }

    /// <summary>
    /// Service Preferences
    /// </summary>
    [DataContract]
    public class ServicePreferences
    {
        [DataMember]
        public string ServiceProgramName { get; set; }

        /// <summary>
        /// Service Plan Description
        /// </summary>
        [DataMember]
        public string ServiceProgramDescription { get; set; }

        /// <summary>
        /// Additional Hardware Repalcement
        /// </summary>
        [DataMember]
        public string AdvHardwareReplacement { get; set; }

        /// <summary>
        /// Onsite Field Engineer
        /// </summary>
        [DataMember]
        public string OnsiteFieldEngineer { get; set; }

        /// <summary>
        /// Software Update
        /// </summary>
        [DataMember]
        public string SoftwareUpdate { get; set; }

        /// <summary>
        /// Duration In Month
        /// </summary>
        [DataMember]
        public int DurationInMonth { get; set; }
    }

    /// <summary>
    /// Service update
    /// </summary>
    public class UpdateServiceInfo
    {
        /// <summary>
        /// ID of the item to update
        /// </summary>
        public decimal ItemToUpdateID { get; set; }

        /// <summary>
        /// Primary service level
        /// </summary>
        public string PrimaryServiceLevel { get; set; }

        /// <summary>
        /// Secondary service level
        /// </summary>
        public string SecondaryServiceLevel { get; set; }

        /// <summary>
        /// Primary duration in months
        /// </summary>
        public int PrimaryDurationInMonth { get; set; }

        /// <summary>
        /// Secondary duration in months
        /// </summary>
        public int SecondaryDurationInMonth { get; set; }

        /// <summary>
        /// SQDC Date range
        /// </summary>
        public DateRangeInfo DateRange { get; set; }
    }

    /// <summary>
    /// ServicePreferences properties choices
    /// </summary>
    public class ServicePreferencesSelection
    {
        public IEnumerable<string> ServiceProgramDescriptionValues { get; set; }

        public IEnumerable<string> AdvHardwareReplacementValues { get; set; }

        public IEnumerable<string> OnsiteFieldEngineerValues { get; set; }

        public IEnumerable<string> SoftwareUpdateValues { get; set; }

        /// <summary>
        /// The current selected ServicePreferences value
        /// </summary>
        public ServicePreferences preferences { get; set; }
    }

    /// <summary>
    /// Service Preferences with all defined Services
    /// </summary>
    [DataContract]
    public class GetServiceDetailsItem
    {
        [DataMember]
        public ServicePreferences BaseParams { get; set; }

        /// <summary>
        /// Service level Description
        /// </summary>
        [DataMember]
        public string ServiceLevel { get; set; }

        /// <summary>
        /// Min Dulation
        /// </summary>
        [DataMember]
        public int FlexMinDuration { get; set; }

        /// <summary>
        /// Max Dulation
        /// </summary>
        [DataMember]
        public int FlexMaxDuration { get; set; }

        /// <summary>
        /// Is Date Aligned
        /// </summary>
        [DataMember]
        public bool IsDateAligment { get; set; }

        /// <summary>
        /// The offset of Date Range
        /// </summary>
        [DataMember]
        public int DateRangeOffset { get; set; }
    }

    public class ValidateGlobalParams
    {
        private bool toSync = true;

        /// <summary>
        /// VCS request parameters
        /// </summary>
        public ConfigSetRequestParam VcsParams { get; set; }

        /// <summary>
        /// Put Or Not Set BOM No For unResolved Part
        /// </summary>
        public bool IsSetBOMNoForUnresolved { get; set; }

        /// <summary>
        /// Put Or Not Update Price
        /// </summary>
        public bool UpdatePrice { get; set; }

        /// <summary>
        /// Put Or Not Update Price, Transient
        /// </summary>
        public bool UpdatePriceTransient { get; set; }

        public bool IsCCWCheckInfraMode { get; set; }

        /// <summary>
        /// Put quote to async queue or not, true is to Put to sync queue
        /// </summary>
        public bool ToSync
        {
            get { return this.toSync; }
            set { this.toSync = value; }
        }

        public bool UseExternalVCS { get; set; }

        public int StepsToRefreshProgressInLoad { get; set; }

        public bool IsSetBOMNoUnderBonNoInSync { get; set; }

    }

    public class ValidateResultBase
    {
        public ValidateResultStatus Status { get; set; }

        public List<string> Errors { get; set; }

        public ConfigItem[] ConfigItems { get; set; }

        public CommunicationError VCSCommunicationError { get; set; }
    }

    public class ListPriceListResponse
    {
        public PriceListInfo[] ListOfPriceList { get; set; }

        public CommunicationError Error { get; set; }
    }

    public class SearchItem
    {
        public string PartNumber { get; set; }

        public decimal Price { get; set; }
    }

    public class SearchItemResponse
    {
        public LinkedList<SearchItem> ResponseList { get; set; }

        public CommunicationError Error { get; set; }
    }

    public class ValidateConfigResponse
    {
        public ConfigItem[] ResponseList { get; set; }

        public CommunicationError Error { get; set; }
    }

}
namespace BeldeTia.CatalogAPI.Response
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Show", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class ShowType : ResponseVerbType {
        
        private string recordSetStartNumberField;
        
        private string recordSetCountField;
        
        private string recordSetTotalField;
        
        private bool recordSetCompleteIndicatorField;
        
        private bool recordSetCompleteIndicatorFieldSpecified;
        
        private string recordSetReferenceIdField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string recordSetStartNumber {
            get {
                return this.recordSetStartNumberField;
            }
            set {
                this.recordSetStartNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string recordSetCount {
            get {
                return this.recordSetCountField;
            }
            set {
                this.recordSetCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string recordSetTotal {
            get {
                return this.recordSetTotalField;
            }
            set {
                this.recordSetTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool recordSetCompleteIndicator {
            get {
                return this.recordSetCompleteIndicatorField;
            }
            set {
                this.recordSetCompleteIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recordSetCompleteIndicatorSpecified {
            get {
                return this.recordSetCompleteIndicatorFieldSpecified;
            }
            set {
                this.recordSetCompleteIndicatorFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        public string recordSetReferenceId {
            get {
                return this.recordSetReferenceIdField;
            }
            set {
                this.recordSetReferenceIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogLineExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemPriceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBreakExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderReferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SemanticClassificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LotExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrademarkExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HarmonizedTariffExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExportControlExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PackagingExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DimensionExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HazardousMaterialExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemIdentificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogHeaderExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageLocationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpecificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElectronicCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsageExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormattedAddressUseExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CoordinateExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationSchemeExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationDetailsExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PropertyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectivityExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RangeExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectiveValueListExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentReferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangeStatusExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StateChangeExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApplicationAreaExtensionType))]
    public partial class AllExtensionType : OpenUserAreaType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AllExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogLineExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemPriceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBreakExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderReferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SemanticClassificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LotExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrademarkExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HarmonizedTariffExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExportControlExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PackagingExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DimensionExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HazardousMaterialExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemIdentificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogHeaderExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageLocationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpecificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElectronicCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsageExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormattedAddressUseExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CoordinateExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationSchemeExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationDetailsExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PropertyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectivityExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RangeExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectiveValueListExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentReferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangeStatusExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StateChangeExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApplicationAreaExtensionType))]
    public partial class OpenUserAreaType {
        
        private AnyUserAreaType anyExtensionField;
        
        private OpenAmountType[] amountField;
        
        private OpenCodeType[] codeField;
        
        private OpenDateTimeType[] dateTimeField;
        
        private OpenIDType[] idField;
        
        private OpenIndicatorType[] indicatorField;
        
        private OpenMeasureType[] measureField;
        
        private OpenNameType[] nameField;
        
        private OpenNumberType[] numberField;
        
        private OpenQuantityType[] quantityField;
        
        private OpenTextType[] textField;
        
        private OpenTimeType[] timeField;
        
        private OpenFieldValueType[] valueTextField;
        
        private string typeCodeField;
        
        private string actionCodeField;
        
        private string sequenceNumberField;
        
        public AnyUserAreaType AnyExtension {
            get {
                return this.anyExtensionField;
            }
            set {
                this.anyExtensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public OpenAmountType[] Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Code")]
        public OpenCodeType[] Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DateTime")]
        public OpenDateTimeType[] DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public OpenIDType[] ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Indicator")]
        public OpenIndicatorType[] Indicator {
            get {
                return this.indicatorField;
            }
            set {
                this.indicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Measure")]
        public OpenMeasureType[] Measure {
            get {
                return this.measureField;
            }
            set {
                this.measureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public OpenNameType[] Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Number")]
        public OpenNumberType[] Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public OpenQuantityType[] Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Text")]
        public OpenTextType[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Time")]
        public OpenTimeType[] Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ValueText")]
        public OpenFieldValueType[] ValueText {
            get {
                return this.valueTextField;
            }
            set {
                this.valueTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string typeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string actionCode {
            get {
                return this.actionCodeField;
            }
            set {
                this.actionCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string sequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemType))]
    public partial class ItemIdentificationBaseType {
        
        private OpenIDType idField;
        
        private IDType revisionIDField;
        
        private IDType variationIDField;
        
        private IDSetType[] itemIDSetField;
        
        private string typeCodeField;
        
        private string actionCodeField;
        
        public OpenIDType ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public IDType RevisionID {
            get {
                return this.revisionIDField;
            }
            set {
                this.revisionIDField = value;
            }
        }
        
        public IDType VariationID {
            get {
                return this.variationIDField;
            }
            set {
                this.variationIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemIDSet")]
        public IDSetType[] ItemIDSet {
            get {
                return this.itemIDSetField;
            }
            set {
                this.itemIDSetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string typeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string actionCode {
            get {
                return this.actionCodeField;
            }
            set {
                this.actionCodeField = value;
            }
        }
    }
}
