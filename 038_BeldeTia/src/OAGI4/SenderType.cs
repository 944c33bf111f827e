namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Sender", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="SenderType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class SenderType {
        
        private IDType _logicalID;
        
        private IDType _componentID;
        
        private IDType _taskID;
        
        private IDType _referenceID;
        
        private ConfirmationCodesType _confirmationCodes;
        
        private IDType _authorizationID;
        
        private string _typeCode;
        
        private string _partyRoleCode;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType LogicalID {
            get {
                return this._logicalID;
            }
            set {
                this._logicalID = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType ComponentID {
            get {
                return this._componentID;
            }
            set {
                this._componentID = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType TaskID {
            get {
                return this._taskID;
            }
            set {
                this._taskID = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType ReferenceID {
            get {
                return this._referenceID;
            }
            set {
                this._referenceID = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ConfirmationCodesType ConfirmationCodes {
            get {
                return this._confirmationCodes;
            }
            set {
                this._confirmationCodes = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType AuthorizationID {
            get {
                return this._authorizationID;
            }
            set {
                this._authorizationID = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string partyRoleCode {
            get {
                return this._partyRoleCode;
            }
            set {
                this._partyRoleCode = value;
            }
        }
    }

}
