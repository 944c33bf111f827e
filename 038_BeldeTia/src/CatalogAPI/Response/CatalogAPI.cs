namespace BeldeTia.CatalogAPI.Response
{
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("IDSet", Namespace=@"http://www.openapplications.org/oagis/10", IsNullable=false)]
    public class IDSetType
    {
        
        private OpenIDType[] idField;
        
        private string schemeIDField;
        
        private string schemeVersionIDField;

        private string schemeAgencyIDField;
        
        private string typeCodeField;

        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public OpenIDType[] ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        public string schemeID {
            get {
                return this.schemeIDField;
            }
            set {
                this.schemeIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        public string schemeVersionID {
            get {
                return this.schemeVersionIDField;
            }
            set {
                this.schemeVersionIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemeAgencyID {
            get {
                return this.schemeAgencyIDField;
            }
            set {
                this.schemeAgencyIDField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemType))]
    public abstract class ItemBaseType : ItemIdentificationBaseType
    {
        
        private ItemIdentificationType customerItemIdentificationField;
        
        private ItemIdentificationType manufacturerItemIdentificationField;
        
        private ItemIdentificationType supplierItemIdentificationField;
        
        private IDType uPCIDField;
        
        private IDType ePCIDField;
        
        private IDType gTINIDField;
        
        private DescriptionType[] descriptionField;
        
        private NoteType[] noteField;
        
        private ClassificationType[] classificationField;
        
        private SpecificationType[] specificationField;
        
        private HazardousMaterialType[] hazardousMaterialField;
        
        private PackagingType[] packagingField;
        
        private DimensionsType[] dimensionsField;
        
        private ExportControlType[] exportControlField;
        
        private HarmonizedTariffType[] harmonizedTariffField;
        
        private TrademarkType[] trademarkField;
        
        private CountryCodeType countryOfOriginCodeField;
        
        private IDType rFIDField;
        
        private IDType[] serialNumberIDField;
        
        private LotType[] lotField;
        
        private PartyType manufacturingPartyField;
        
        private PartyType[] partyField;
        
        private bool serviceIndicatorField;
        
        private bool serviceIndicatorFieldSpecified;
        
        public ItemIdentificationType CustomerItemIdentification {
            get {
                return this.customerItemIdentificationField;
            }
            set {
                this.customerItemIdentificationField = value;
            }
        }
        
        public ItemIdentificationType ManufacturerItemIdentification {
            get {
                return this.manufacturerItemIdentificationField;
            }
            set {
                this.manufacturerItemIdentificationField = value;
            }
        }
        
        public ItemIdentificationType SupplierItemIdentification {
            get {
                return this.supplierItemIdentificationField;
            }
            set {
                this.supplierItemIdentificationField = value;
            }
        }
        
        public IDType UPCID {
            get {
                return this.uPCIDField;
            }
            set {
                this.uPCIDField = value;
            }
        }
        
        public IDType EPCID {
            get {
                return this.ePCIDField;
            }
            set {
                this.ePCIDField = value;
            }
        }
        
        public IDType GTINID {
            get {
                return this.gTINIDField;
            }
            set {
                this.gTINIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public DescriptionType[] Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Note")]
        public NoteType[] Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Classification")]
        public ClassificationType[] Classification {
            get {
                return this.classificationField;
            }
            set {
                this.classificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Specification")]
        public SpecificationType[] Specification {
            get {
                return this.specificationField;
            }
            set {
                this.specificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("HazardousMaterial")]
        public HazardousMaterialType[] HazardousMaterial {
            get {
                return this.hazardousMaterialField;
            }
            set {
                this.hazardousMaterialField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Packaging")]
        public PackagingType[] Packaging {
            get {
                return this.packagingField;
            }
            set {
                this.packagingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Dimensions")]
        public DimensionsType[] Dimensions {
            get {
                return this.dimensionsField;
            }
            set {
                this.dimensionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ExportControl")]
        public ExportControlType[] ExportControl {
            get {
                return this.exportControlField;
            }
            set {
                this.exportControlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("HarmonizedTariff")]
        public HarmonizedTariffType[] HarmonizedTariff {
            get {
                return this.harmonizedTariffField;
            }
            set {
                this.harmonizedTariffField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Trademark")]
        public TrademarkType[] Trademark {
            get {
                return this.trademarkField;
            }
            set {
                this.trademarkField = value;
            }
        }
        
        public CountryCodeType CountryOfOriginCode {
            get {
                return this.countryOfOriginCodeField;
            }
            set {
                this.countryOfOriginCodeField = value;
            }
        }
        
        public IDType RFID {
            get {
                return this.rFIDField;
            }
            set {
                this.rFIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SerialNumberID")]
        public IDType[] SerialNumberID {
            get {
                return this.serialNumberIDField;
            }
            set {
                this.serialNumberIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Lot")]
        public LotType[] Lot {
            get {
                return this.lotField;
            }
            set {
                this.lotField = value;
            }
        }
        
        public PartyType ManufacturingParty {
            get {
                return this.manufacturingPartyField;
            }
            set {
                this.manufacturingPartyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Party")]
        public PartyType[] Party {
            get {
                return this.partyField;
            }
            set {
                this.partyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool serviceIndicator {
            get {
                return this.serviceIndicatorField;
            }
            set {
                this.serviceIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool serviceIndicatorSpecified {
            get {
                return this.serviceIndicatorFieldSpecified;
            }
            set {
                this.serviceIndicatorFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Description", Namespace=@"http://www.openapplications.org/oagis/10", IsNullable=true)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoteType))]
    public class DescriptionType : TextType
    {
        
        private string typeCodeField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        public string typeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Title", Namespace=@"http://www.openapplications.org/oagis/10", IsNullable=true)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DescriptionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoteType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpenTextType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SequencedTextType))]
    public class TextType : TextType_62S0B4
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBreakType))]
    public class PriceBreakBaseType : IdentificationType
    {
        
        private OpenAmountType discountAmountField;
        
        private decimal discountPercentField;
        
        private bool discountPercentFieldSpecified;
        
        private AmountType overridePriceField;
        
        private QuantityType priceBreakQuantityField;
        
        private AmountType priceBreakAmountField;
        
        private TimePeriodType effectiveTimePeriodField;
        
        private DescriptionType[] descriptionField;
        
        private NoteType[] noteField;

        public OpenAmountType DiscountAmount {
            get {
                return this.discountAmountField;
            }
            set {
                this.discountAmountField = value;
            }
        }
        
        public decimal DiscountPercent {
            get {
                return this.discountPercentField;
            }
            set {
                this.discountPercentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DiscountPercentSpecified {
            get {
                return this.discountPercentFieldSpecified;
            }
            set {
                this.discountPercentFieldSpecified = value;
            }
        }
        
        public AmountType OverridePrice {
            get {
                return this.overridePriceField;
            }
            set {
                this.overridePriceField = value;
            }
        }
        
        public QuantityType PriceBreakQuantity {
            get {
                return this.priceBreakQuantityField;
            }
            set {
                this.priceBreakQuantityField = value;
            }
        }
        
        public AmountType PriceBreakAmount {
            get {
                return this.priceBreakAmountField;
            }
            set {
                this.priceBreakAmountField = value;
            }
        }
        
        public TimePeriodType EffectiveTimePeriod {
            get {
                return this.effectiveTimePeriodField;
            }
            set {
                this.effectiveTimePeriodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public DescriptionType[] Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Note")]
        public NoteType[] Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemPriceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemPriceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBreakBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBreakType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LotType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LotBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrademarkType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrademarkBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HarmonizedTariffType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HarmonizedTariffBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExportControlType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExportControlBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DimensionsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DimensionsABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DimensionsBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MaterialBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PackagingType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PackagingBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HazardousMaterialType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HazardousMaterialABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HazardousMaterialBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageLocationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageLocationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpecificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpecificationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElectronicCommunicationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElectronicCommunicationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommunicationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommunicationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormattedAddressUseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormattedAddressUseBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsageType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsageBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CoordinateType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CoordinateBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationDetailsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationDetailsBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RangeType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RangeBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectiveValueListType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectiveValueListBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectivityType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectivityBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PropertyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PropertyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SemanticClassificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationSchemeType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationSchemeBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StateChangeType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StateChangeBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangeStatusType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangeStatusBaseType))]
    public class IdentificationType
    {
        
        private OpenIDType[] idField;
        
        private IDSetType[] iDSetField;
        
        private string typeCodeField;
        
        private string actionCodeField;

        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public OpenIDType[] ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IDSet")]
        public IDSetType[] IDSet {
            get {
                return this.iDSetField;
            }
            set {
                this.iDSetField = value;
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
