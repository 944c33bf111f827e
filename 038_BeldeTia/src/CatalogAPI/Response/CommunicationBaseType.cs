namespace BeldeTia.CatalogAPI.Response
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlInclude(typeof(CommunicationType))]
    public partial class CommunicationBaseType : IdentificationType {
        
        private OpenNameType[] nameField;
        
        private CodeType channelCodeField;
        
        private CodeType useCodeField;
        
        private CodeType countryDialingCodeField;
        
        private CodeType areaDialingCodeField;
        
        private TextType dialNumberField;
        
        private TextType phoneExtensionField;
        
        private TextType accessField;
        
        private AddressType addressField;
        
        private string uRIField;
        
        private bool hTMLPreferredIndicatorField;
        
        private bool hTMLPreferredIndicatorFieldSpecified;
        
        private OpenTextType[] textField;
        
        private TimePeriodType[] effectiveTimePeriodField;
        
        private PreferenceType[] preferenceField;
        
        private string sequenceNumberField;
        
        private bool preferredIndicatorField;
        
        private bool preferredIndicatorFieldSpecified;
        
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
        public CodeType ChannelCode {
            get {
                return this.channelCodeField;
            }
            set {
                this.channelCodeField = value;
            }
        }
        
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
        public AddressType Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string URI {
            get {
                return this.uRIField;
            }
            set {
                this.uRIField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("Text")]
        public OpenTextType[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string sequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool preferredIndicator {
            get {
                return this.preferredIndicatorField;
            }
            set {
                this.preferredIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool preferredIndicatorSpecified {
            get {
                return this.preferredIndicatorFieldSpecified;
            }
            set {
                this.preferredIndicatorFieldSpecified = value;
            }
        }
    }
}
