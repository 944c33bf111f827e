namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentReferenceBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentReferenceType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public abstract partial class DocumentReferenceBaseType : DocumentIdentificationBaseType {
        
        private string _documentDateTime;
        
        private DescriptionType[] _description;
        
        private NoteType[] _note;
        
        private StatusType[] _status;
        
        private OpenIDType _lineNumberID;
        
        private string _typeCode;
        
        private string _actionCode;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocumentDateTime {
            get {
                return this._documentDateTime;
            }
            set {
                this._documentDateTime = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Description", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DescriptionType[] Description {
            get {
                return this._description;
            }
            set {
                this._description = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Note", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NoteType[] Note {
            get {
                return this._note;
            }
            set {
                this._note = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Status")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusType[] Status {
            get {
                return this._status;
            }
            set {
                this._status = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenIDType LineNumberID {
            get {
                return this._lineNumberID;
            }
            set {
                this._lineNumberID = value;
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
