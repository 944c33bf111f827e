namespace BeldeTia.CatalogAPI.Response {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationType))]
    public partial class TelephoneCommunicationBaseType : IdentificationType {
        
        private CodeType channelCodeField;
        
        private CodeType countryDialingCodeField;
        
        private CodeType areaDialingCodeField;
        
        private TextType dialNumberField;
        
        private TextType phoneExtensionField;
        
        private TextType accessField;
        
        private OpenTextType formattedNumberField;
        
        private PreferenceType[] preferenceField;
        
        private TimePeriodType[] effectiveTimePeriodField;
        
        private UsageType[] usageField;
        
        /// <remarks/>
        public CodeType ChannelCode {
            get {
                return this.channelCodeField;
            }
            set {
                this.channelCodeField = value;
            }
        }
        
        /// <remarks/>
        public CodeType CountryDialingCode {
            get {
                return this.countryDialingCodeField;
            }
            set {
                this.countryDialingCodeField = value;
            }
        }
        
        /// <remarks/>
        public CodeType AreaDialingCode {
            get {
                return this.areaDialingCodeField;
            }
            set {
                this.areaDialingCodeField = value;
            }
        }
        
        /// <remarks/>
        public TextType DialNumber {
            get {
                return this.dialNumberField;
            }
            set {
                this.dialNumberField = value;
            }
        }
        
        /// <remarks/>
        public TextType PhoneExtension {
            get {
                return this.phoneExtensionField;
            }
            set {
                this.phoneExtensionField = value;
            }
        }
        
        /// <remarks/>
        public TextType Access {
            get {
                return this.accessField;
            }
            set {
                this.accessField = value;
            }
        }
        
        /// <remarks/>
        public OpenTextType FormattedNumber {
            get {
                return this.formattedNumberField;
            }
            set {
                this.formattedNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Preference")]
        public PreferenceType[] Preference {
            get {
                return this.preferenceField;
            }
            set {
                this.preferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EffectiveTimePeriod")]
        public TimePeriodType[] EffectiveTimePeriod {
            get {
                return this.effectiveTimePeriodField;
            }
            set {
                this.effectiveTimePeriodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Usage")]
        public UsageType[] Usage {
            get {
                return this.usageField;
            }
            set {
                this.usageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationType))]
    public partial class EMailAddressCommunicationBaseType : IdentificationType {
        
        private CodeType useCodeField;
        
        private IDType eMailAddressIDField;
        
        private bool hTMLPreferredIndicatorField;
        private bool hTMLPreferredIndicatorFieldSpecified;
        
        private PreferenceType[] preferenceField;
        
        private TimePeriodType[] effectiveTimePeriodField;
        
        /// <remarks/>
        public CodeType UseCode {
            get {
                return this.useCodeField;
            }
            set {
                this.useCodeField = value;
            }
        }
        
        /// <remarks/>
        public IDType EMailAddressID {
            get {
                return this.eMailAddressIDField;
            }
            set {
                this.eMailAddressIDField = value;
            }
        }
        
        /// <remarks/>
        public bool HTMLPreferredIndicator {
            get {
                return this.hTMLPreferredIndicatorField;
            }
            set {
                this.hTMLPreferredIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HTMLPreferredIndicatorSpecified {
            get {
                return this.hTMLPreferredIndicatorFieldSpecified;
            }
            set {
                this.hTMLPreferredIndicatorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Preference")]
        public PreferenceType[] Preference {
            get {
                return this.preferenceField;
            }
            set {
                this.preferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EffectiveTimePeriod")]
        public TimePeriodType[] EffectiveTimePeriod {
            get {
                return this.effectiveTimePeriodField;
            }
            set {
                this.effectiveTimePeriodField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElectronicCommunicationType))]
    public partial class ElectronicCommunicationBaseType : IdentificationType {
        
        private CodeType useCodeField;
        
        private PreferenceType[] preferenceField;
        
        private TimePeriodType[] effectiveTimePeriodField;
        
        /// <remarks/>
        public CodeType UseCode {
            get {
                return this.useCodeField;
            }
            set {
                this.useCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Preference")]
        public PreferenceType[] Preference {
            get {
                return this.preferenceField;
            }
            set {
                this.preferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EffectiveTimePeriod")]
        public TimePeriodType[] EffectiveTimePeriod {
            get {
                return this.effectiveTimePeriodField;
            }
            set {
                this.effectiveTimePeriodField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PayerPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyType))]
    public abstract partial class PartyBaseType : PartyIdentificationType {
        
        private IDType[] accountIDField;
        
        private OpenNameType[] nameField;
        
        private LocationType[] locationField;
        
        private ContactType[] contactField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AccountID")]
        public IDType[] AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public OpenNameType[] Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Location")]
        public LocationType[] Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Contact")]
        public ContactType[] Contact {
            get {
                return this.contactField;
            }
            set {
                this.contactField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationType))]
    public partial class LocationBaseType : LocationABIEType {
        
        private AddressType[] postalAddressField;
        
        private AddressType[] physicalAddressField;
        
        private DescriptionType[] descriptionField;
        
        private NoteType[] noteField;
        
        private clm6TimeZoneCode1_TimeZoneCodeContentType timeZoneCodeField;
        
        private bool timeZoneCodeFieldSpecified;
        
        private TimePeriodType[] availableTimePeriodField;
        
        private SpecificationType[] locationEquipmentSpecificationField;
        
        private TimePeriodType effectiveTimePeriodField;
        
        private StorageLocationType[] storageLocationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PostalAddress")]
        public AddressType[] PostalAddress {
            get {
                return this.postalAddressField;
            }
            set {
                this.postalAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PhysicalAddress")]
        public AddressType[] PhysicalAddress {
            get {
                return this.physicalAddressField;
            }
            set {
                this.physicalAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public DescriptionType[] Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Note")]
        public NoteType[] Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        public clm6TimeZoneCode1_TimeZoneCodeContentType TimeZoneCode {
            get {
                return this.timeZoneCodeField;
            }
            set {
                this.timeZoneCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeZoneCodeSpecified {
            get {
                return this.timeZoneCodeFieldSpecified;
            }
            set {
                this.timeZoneCodeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AvailableTimePeriod")]
        public TimePeriodType[] AvailableTimePeriod {
            get {
                return this.availableTimePeriodField;
            }
            set {
                this.availableTimePeriodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LocationEquipmentSpecification")]
        public SpecificationType[] LocationEquipmentSpecification {
            get {
                return this.locationEquipmentSpecificationField;
            }
            set {
                this.locationEquipmentSpecificationField = value;
            }
        }
        
        /// <remarks/>
        public TimePeriodType EffectiveTimePeriod {
            get {
                return this.effectiveTimePeriodField;
            }
            set {
                this.effectiveTimePeriodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("StorageLocation")]
        public StorageLocationType[] StorageLocation {
            get {
                return this.storageLocationField;
            }
            set {
                this.storageLocationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectivityType))]
    public partial class EffectivityBaseType : IdentificationType {
        
        private OpenNameType[] nameField;
        
        private PreferenceType preferenceField;
        
        private EffectiveValueListType[] effectiveValueListField;
        
        private RangeType[] effectiveRangeField;
        
        private TimePeriodType[] effectiveTimePeriodField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public OpenNameType[] Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public PreferenceType Preference {
            get {
                return this.preferenceField;
            }
            set {
                this.preferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EffectiveValueList")]
        public EffectiveValueListType[] EffectiveValueList {
            get {
                return this.effectiveValueListField;
            }
            set {
                this.effectiveValueListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EffectiveRange")]
        public RangeType[] EffectiveRange {
            get {
                return this.effectiveRangeField;
            }
            set {
                this.effectiveRangeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EffectiveTimePeriod")]
        public TimePeriodType[] EffectiveTimePeriod {
            get {
                return this.effectiveTimePeriodField;
            }
            set {
                this.effectiveTimePeriodField = value;
            }
        }
    }
}
