namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationAreaBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApplicationAreaType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class ApplicationAreaBaseType {
        
        private SenderType _sender;
        
        private ReceiverType[] _receiver;
        
        private string _creationDateTime;
        
        private SignatureType _signature;
        
        private IDType _scenarioID;
        
        private IDType _correlationID;
        
        private IDType _bODID;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SenderType Sender {
            get {
                return this._sender;
            }
            set {
                this._sender = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Receiver")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReceiverType[] Receiver {
            get {
                return this._receiver;
            }
            set {
                this._receiver = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreationDateTime {
            get {
                return this._creationDateTime;
            }
            set {
                this._creationDateTime = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SignatureType Signature {
            get {
                return this._signature;
            }
            set {
                this._signature = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType ScenarioID {
            get {
                return this._scenarioID;
            }
            set {
                this._scenarioID = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType CorrelationID {
            get {
                return this._correlationID;
            }
            set {
                this._correlationID = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType BODID {
            get {
                return this._bODID;
            }
            set {
                this._bODID = value;
            }
        }
    }

}
