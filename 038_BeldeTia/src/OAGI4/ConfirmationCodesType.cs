namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ConfirmationCodes", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfirmationCodesType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class ConfirmationCodesType {
        
        private CodeType[] _processingConfirmationCode;
        
        private ConfirmationCodeType _confirmationCode;
        
        [System.Xml.Serialization.XmlElementAttribute("ProcessingConfirmationCode")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType[] ProcessingConfirmationCode {
            get {
                return this._processingConfirmationCode;
            }
            set {
                this._processingConfirmationCode = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ConfirmationCodeType ConfirmationCode {
            get {
                return this._confirmationCode;
            }
            set {
                this._confirmationCode = value;
            }
        }
    }

}
