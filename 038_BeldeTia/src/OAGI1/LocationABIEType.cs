using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeldeTia.OAGI1 {
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(LocationType))]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class LocationABIEType : INotifyPropertyChanged {
        
        private IdentifierType1[] idField;
        
        private CodeType1 ciscoType4OAGIField;
        
        private NameType1[] nameField;
        
        private AddressType[] addressField;
        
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
        
        [XmlElementAttribute("Name", Order=2)]
        public NameType1[] Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [XmlElementAttribute("Address", Order=3)]
        public AddressType[] Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
                this.RaisePropertyChanged("Address");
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
