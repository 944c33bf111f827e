namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Receiver", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiverType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class ReceiverType {
        
        private IDType _logicalID;
        
        private IDType _componentID;
        
        private OpenIDType[] _id;
        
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
