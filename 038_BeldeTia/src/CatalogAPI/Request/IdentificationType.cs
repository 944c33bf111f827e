namespace BeldeTia.CatalogAPI.Request {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBreakBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBreakType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemPriceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemPriceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LotBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LotType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrademarkBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrademarkType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HarmonizedTariffBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HarmonizedTariffType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExportControlBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExportControlType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DimensionsABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DimensionsBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DimensionsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MaterialBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PackagingBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PackagingType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HazardousMaterialABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HazardousMaterialBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HazardousMaterialType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageLocationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageLocationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpecificationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpecificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElectronicCommunicationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElectronicCommunicationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommunicationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommunicationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormattedAddressUseBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormattedAddressUseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsageBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsageType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CoordinateBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CoordinateType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationDetailsBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationDetailsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RangeBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RangeType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectiveValueListBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectiveValueListType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectivityBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectivityType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PropertyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PropertyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SemanticClassificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationSchemeBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationSchemeType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusABIEType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusType))]
    public partial class IdentificationType {
        
        private OpenIDType[] idField;
        
        private IDSetType[] iDSetField;
        
        private string typeCodeField;
        
        private string actionCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public OpenIDType[] ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IDSet")]
        public IDSetType[] IDSet {
            get {
                return this.iDSetField;
            }
            set {
                this.iDSetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string typeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
        
        /// <remarks/>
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
