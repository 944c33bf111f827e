namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PayerPartyBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class PayerPartyBaseType : PartyBaseType {
        
        private IDType _customerAccountID;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType CustomerAccountID {
            get {
                return this._customerAccountID;
            }
            set {
                this._customerAccountID = value;
            }
        }
    }

}
