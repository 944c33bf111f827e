namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Signature", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="SignatureType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class SignatureType {
        
        private System.Xml.XmlElement _any;
        
        private string _qualifyingAgencyId;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Xml.XmlElement Any {
            get {
                return this._any;
            }
            set {
                this._any = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string qualifyingAgencyId {
            get {
                return this._qualifyingAgencyId;
            }
            set {
                this._qualifyingAgencyId = value;
            }
        }
    }

}
