namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PartyBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShipToPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShipToPartyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PayerPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public abstract partial class PartyBaseType : PartyIdentificationType {
        
        private IDType[] _accountID;
        
        private OpenNameType[] _name;
        
        private LocationType[] _location;
        
        private ContactType[] _contact;

        [System.Xml.Serialization.XmlElementAttribute("AccountID", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType[] AccountID {
            get {
                return this._accountID;
            }
            set {
                this._accountID = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Name", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenNameType[] Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Location")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LocationType[] Location {
            get {
                return this._location;
            }
            set {
                this._location = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Contact")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ContactType[] Contact {
            get {
                return this._contact;
            }
            set {
                this._contact = value;
            }
        }
    }

}
