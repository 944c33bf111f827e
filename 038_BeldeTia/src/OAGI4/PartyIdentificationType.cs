namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PartyIdentificationType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyBaseType))]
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
    public partial class PartyIdentificationType {
        
        private OpenIDType[] _id;
        
        private string _typeCode;
        
        private string _role;
        
        private string _actionCode;

        [System.Xml.Serialization.XmlElementAttribute("ID", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenIDType[] ID {
            get {
                return this._id;
            }
            set {
                this._id = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string typeCode {
            get {
                return this._typeCode;
            }
            set {
                this._typeCode = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string role {
            get {
                return this._role;
            }
            set {
                this._role = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string actionCode {
            get {
                return this._actionCode;
            }
            set {
                this._actionCode = value;
            }
        }
    }

}
