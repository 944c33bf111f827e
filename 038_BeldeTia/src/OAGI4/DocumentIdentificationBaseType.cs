namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentIdentificationBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HeaderBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusHeaderBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConfigurationHeaderBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConfigurationHeaderType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentReferenceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentReferenceType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class DocumentIdentificationBaseType {
        
        private OpenIDType _id;
        
        private IDType _revisionID;
        
        private IDType _variationID;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenIDType ID {
            get {
                return this._id;
            }
            set {
                this._id = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType RevisionID {
            get {
                return this._revisionID;
            }
            set {
                this._revisionID = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType VariationID {
            get {
                return this._variationID;
            }
            set {
                this._variationID = value;
            }
        }
    }

}
