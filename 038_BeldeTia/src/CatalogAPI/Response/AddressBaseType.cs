namespace BeldeTia.CatalogAPI.Response
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlInclude(typeof(AddressType))]
    public abstract partial class AddressBaseType : IdentificationType {
        
        private OpenNameType[] nameField;
        
        private NameType[] attentionOfNameField;
        
        private NameType[] careOfNameField;
        
        private SequencedTextType[] addressLineField;
        
        private TextType buildingNumberField;
        
        private NameType buildingNameField;
        
        private NameType blockNameField;
        
        private NameType streetNameField;
        
        private CodeType streetTypeCodeField;
        
        private TextType floorField;
        
        private TextType unitField;
        
        private TextType stairCaseField;
        
        private TextType doorField;
        
        private TextType postOfficeBoxField;
        
        private IDType[] deliveryPointIDField;
        
        private IDType plotIDField;
        
        private NameType cityNameField;
        
        private OpenNameType[] citySubDivisionNameField;
        
        private CountrySubDivisionCodeType[] countrySubDivisionCodeField;
        
        private CountryCodeType countryCodeField;
        
        private CodeType postalCodeField;
        
        private StatusType statusField;
        
        private PreferenceType[] preferenceField;
        
        private CoordinateType[] geographicalCoordinateField;
        
        private UsageType[] usageField;
        
        private string languageCodeField;
        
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
        [System.Xml.Serialization.XmlElementAttribute("AttentionOfName")]
        public NameType[] AttentionOfName {
            get {
                return this.attentionOfNameField;
            }
            set {
                this.attentionOfNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CareOfName")]
        public NameType[] CareOfName {
            get {
                return this.careOfNameField;
            }
            set {
                this.careOfNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AddressLine")]
        public SequencedTextType[] AddressLine {
            get {
                return this.addressLineField;
            }
            set {
                this.addressLineField = value;
            }
        }
        
        /// <remarks/>
        public TextType BuildingNumber {
            get {
                return this.buildingNumberField;
            }
            set {
                this.buildingNumberField = value;
            }
        }
        
        /// <remarks/>
        public NameType BuildingName {
            get {
                return this.buildingNameField;
            }
            set {
                this.buildingNameField = value;
            }
        }
        
        /// <remarks/>
        public NameType BlockName {
            get {
                return this.blockNameField;
            }
            set {
                this.blockNameField = value;
            }
        }
        
        /// <remarks/>
        public NameType StreetName {
            get {
                return this.streetNameField;
            }
            set {
                this.streetNameField = value;
            }
        }
        
        /// <remarks/>
        public CodeType StreetTypeCode {
            get {
                return this.streetTypeCodeField;
            }
            set {
                this.streetTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public TextType Floor {
            get {
                return this.floorField;
            }
            set {
                this.floorField = value;
            }
        }
        
        /// <remarks/>
        public TextType Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        /// <remarks/>
        public TextType StairCase {
            get {
                return this.stairCaseField;
            }
            set {
                this.stairCaseField = value;
            }
        }
        
        /// <remarks/>
        public TextType Door {
            get {
                return this.doorField;
            }
            set {
                this.doorField = value;
            }
        }
        
        /// <remarks/>
        public TextType PostOfficeBox {
            get {
                return this.postOfficeBoxField;
            }
            set {
                this.postOfficeBoxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeliveryPointID")]
        public IDType[] DeliveryPointID {
            get {
                return this.deliveryPointIDField;
            }
            set {
                this.deliveryPointIDField = value;
            }
        }
        
        /// <remarks/>
        public IDType PlotID {
            get {
                return this.plotIDField;
            }
            set {
                this.plotIDField = value;
            }
        }
        
        /// <remarks/>
        public NameType CityName {
            get {
                return this.cityNameField;
            }
            set {
                this.cityNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CitySubDivisionName")]
        public OpenNameType[] CitySubDivisionName {
            get {
                return this.citySubDivisionNameField;
            }
            set {
                this.citySubDivisionNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CountrySubDivisionCode")]
        public CountrySubDivisionCodeType[] CountrySubDivisionCode {
            get {
                return this.countrySubDivisionCodeField;
            }
            set {
                this.countrySubDivisionCodeField = value;
            }
        }
        
        /// <remarks/>
        public CountryCodeType CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }
        
        /// <remarks/>
        public CodeType PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
        
        /// <remarks/>
        public StatusType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("GeographicalCoordinate")]
        public CoordinateType[] GeographicalCoordinate {
            get {
                return this.geographicalCoordinateField;
            }
            set {
                this.geographicalCoordinateField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string languageCode {
            get {
                return this.languageCodeField;
            }
            set {
                this.languageCodeField = value;
            }
        }
    }
}
