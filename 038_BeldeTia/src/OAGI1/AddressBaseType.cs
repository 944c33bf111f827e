using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeldeTia.OAGI1 {
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(AddressType))]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class AddressBaseType : INotifyPropertyChanged {
        
        private IdentifierType1[] idField;
        
        private CodeType1 ciscoType4OAGIField;
        
        private SequencedTextType[] itemsField;
        
        private NameType1 cityNameField;
        
        private CountrySubDivisionCodeType[] countrySubDivisionCodeField;
        
        private CountryCodeType countryCodeField;
        
        private CodeType1 postalCodeField;
        
        private StatusType statusField;
        
        private string typeField;
        
        [XmlElementAttribute("ID", Order=0)]
        public IdentifierType1[] ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("ID");
            }
        }

        [XmlElementAttribute(Order=1)]
        public CodeType1 CiscoType4OAGI {
            get {
                return this.ciscoType4OAGIField;
            }
            set {
                this.ciscoType4OAGIField = value;
                this.RaisePropertyChanged("CiscoType4OAGI");
            }
        }
        
        [XmlElementAttribute("AddressLine", Order=2)]
        public SequencedTextType[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public NameType1 CityName {
            get {
                return this.cityNameField;
            }
            set {
                this.cityNameField = value;
                this.RaisePropertyChanged("CityName");
            }
        }
        
        [XmlElementAttribute("CountrySubDivisionCode", Order=4)]
        public CountrySubDivisionCodeType[] CountrySubDivisionCode {
            get {
                return this.countrySubDivisionCodeField;
            }
            set {
                this.countrySubDivisionCodeField = value;
                this.RaisePropertyChanged("CountrySubDivisionCode");
            }
        }
        
        [XmlElementAttribute(Order=5)]
        public CountryCodeType CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
                this.RaisePropertyChanged("CountryCode");
            }
        }
        
        [XmlElementAttribute(Order=6)]
        public CodeType1 PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
                this.RaisePropertyChanged("PostalCode");
            }
        }
        
        [XmlElementAttribute(Order=7)]
        public StatusType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }
        
        [XmlAttributeAttribute(DataType="normalizedString")]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("type");
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
