namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Codes", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="CodesType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class CodesType {
        
        private OpenCodeType[] _code;
        
        [System.Xml.Serialization.XmlElementAttribute("Code", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenCodeType[] Code {
            get {
                return this._code;
            }
            set {
                this._code = value;
            }
        }
    }

}
