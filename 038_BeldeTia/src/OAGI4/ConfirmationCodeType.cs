namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ConfirmationCode", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfirmationCodeType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class ConfirmationCodeType {
        
        private string _value;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
            }
        }
    }

}
