namespace BeldeTia.CatalogAPI.Request {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElectronicCommunicationType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PayerPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectivityType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RangeType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class RangeBaseType : IdentificationType {
        
        private bool inclusiveIndicatorField;
        
        private bool inclusiveIndicatorFieldSpecified;
        
        private IDType startIDField;
        
        private string rangeCountNumberField;
        
        private IDType endIDField;
        
        /// <remarks/>
        public bool InclusiveIndicator {
            get {
                return this.inclusiveIndicatorField;
            }
            set {
                this.inclusiveIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InclusiveIndicatorSpecified {
            get {
                return this.inclusiveIndicatorFieldSpecified;
            }
            set {
                this.inclusiveIndicatorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public IDType StartID {
            get {
                return this.startIDField;
            }
            set {
                this.startIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string RangeCountNumber {
            get {
                return this.rangeCountNumberField;
            }
            set {
                this.rangeCountNumberField = value;
            }
        }
        
        /// <remarks/>
        public IDType EndID {
            get {
                return this.endIDField;
            }
            set {
                this.endIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageLocationType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StorageLocationBaseType : IdentificationType {
        
        private IDType majorDivisionIDField;
        
        private IDType minorDivisionIDField;
        
        private IDType aisleIDField;
        
        private IDType rackIDField;
        
        private IDType rackLevelIDField;
        
        private IDType[] subStorageLocationIDField;
        
        private IDType[] containerIDField;
        
        private IDType rFIDField;
        
        private IDType sealIDField;
        
        private CodeType inventoryPolicyCodeField;
        
        private UOMCodeType uOMCodeField;
        
        /// <remarks/>
        public IDType MajorDivisionID {
            get {
                return this.majorDivisionIDField;
            }
            set {
                this.majorDivisionIDField = value;
            }
        }
        
        /// <remarks/>
        public IDType MinorDivisionID {
            get {
                return this.minorDivisionIDField;
            }
            set {
                this.minorDivisionIDField = value;
            }
        }
        
        /// <remarks/>
        public IDType AisleID {
            get {
                return this.aisleIDField;
            }
            set {
                this.aisleIDField = value;
            }
        }
        
        /// <remarks/>
        public IDType RackID {
            get {
                return this.rackIDField;
            }
            set {
                this.rackIDField = value;
            }
        }
        
        /// <remarks/>
        public IDType RackLevelID {
            get {
                return this.rackLevelIDField;
            }
            set {
                this.rackLevelIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SubStorageLocationID")]
        public IDType[] SubStorageLocationID {
            get {
                return this.subStorageLocationIDField;
            }
            set {
                this.subStorageLocationIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ContainerID")]
        public IDType[] ContainerID {
            get {
                return this.containerIDField;
            }
            set {
                this.containerIDField = value;
            }
        }
        
        /// <remarks/>
        public IDType RFID {
            get {
                return this.rFIDField;
            }
            set {
                this.rFIDField = value;
            }
        }
        
        /// <remarks/>
        public IDType SealID {
            get {
                return this.sealIDField;
            }
            set {
                this.sealIDField = value;
            }
        }
        
        /// <remarks/>
        public CodeType InventoryPolicyCode {
            get {
                return this.inventoryPolicyCodeField;
            }
            set {
                this.inventoryPolicyCodeField = value;
            }
        }
        
        /// <remarks/>
        public UOMCodeType UOMCode {
            get {
                return this.uOMCodeField;
            }
            set {
                this.uOMCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LocationABIEType : IdentificationType {
        
        private IDType cAGEIDField;
        
        private OpenNameType[] nameField;
        
        private TextType[] directionsField;
        
        private CoordinateType[] coordinateField;
        
        private AddressType[] addressField;
        
        private ContactType[] contactField;
        
        private CommunicationType[] communicationField;
        
        /// <remarks/>
        public IDType CAGEID {
            get {
                return this.cAGEIDField;
            }
            set {
                this.cAGEIDField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("Directions")]
        public TextType[] Directions {
            get {
                return this.directionsField;
            }
            set {
                this.directionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Coordinate")]
        public CoordinateType[] Coordinate {
            get {
                return this.coordinateField;
            }
            set {
                this.coordinateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Address")]
        public AddressType[] Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Communication")]
        public CommunicationType[] Communication {
            get {
                return this.communicationField;
            }
            set {
                this.communicationField = value;
            }
        }
    }
}
