namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("DocumentReference", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentReferenceType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class DocumentReferenceType : DocumentReferenceBaseType {
        
        private DocumentReferenceExtensionType[] _extension;
        
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DocumentReferenceExtensionType[] Extension {
            get {
                return this._extension;
            }
            set {
                this._extension = value;
            }
        }
    }

}
