// Data types of Cisco's CDS PSIRT service as the proxy generator writes them (the generated file was
// missing), the same schema types the service agent (100) uses.
namespace CDSAPI.PsirtService {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.psirt2_0.suta.sts.cisco.com")]
    public partial class PSIRT : object, System.ComponentModel.INotifyPropertyChanged {
        
        private DevicePSIRT[] devicePsirtField;
        
        private Message[] messageField;
        
        private string partyRefIdField;
        
        private string transactionIdField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public DevicePSIRT[] devicePsirt {
            get {
                return this.devicePsirtField;
            }
            set {
                this.devicePsirtField = value;
                this.RaisePropertyChanged("devicePsirt");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public Message[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("message");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string partyRefId {
            get {
                return this.partyRefIdField;
            }
            set {
                this.partyRefIdField = value;
                this.RaisePropertyChanged("partyRefId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string transactionId {
            get {
                return this.transactionIdField;
            }
            set {
                this.transactionIdField = value;
                this.RaisePropertyChanged("transactionId");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.psirt2_0.suta.sts.cisco.com")]
    public partial class DevicePSIRT : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] matchConfidenceField;
        
        private string[] matchReasonField;
        
        private string[] psirtIdField;
        
        private string softwareTypeField;
        
        private string softwareVersionField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public string[] matchConfidence {
            get {
                return this.matchConfidenceField;
            }
            set {
                this.matchConfidenceField = value;
                this.RaisePropertyChanged("matchConfidence");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public string[] matchReason {
            get {
                return this.matchReasonField;
            }
            set {
                this.matchReasonField = value;
                this.RaisePropertyChanged("matchReason");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public string[] psirtId {
            get {
                return this.psirtIdField;
            }
            set {
                this.psirtIdField = value;
                this.RaisePropertyChanged("psirtId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string softwareType {
            get {
                return this.softwareTypeField;
            }
            set {
                this.softwareTypeField = value;
                this.RaisePropertyChanged("softwareType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string softwareVersion {
            get {
                return this.softwareVersionField;
            }
            set {
                this.softwareVersionField = value;
                this.RaisePropertyChanged("softwareVersion");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.psirt2_0.suta.sts.cisco.com")]
    public partial class PSIRTDetails : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string distributionTypeField;
        
        private string documentNumberField;
        
        private string externalURLField;

        private System.Nullable<System.DateTime> firstPublishedField;

        private string headlineField;

        private System.Nullable<System.DateTime> lastUpdatedField;
        
        private Message[] messageField;
        
        private string psirtIdField;
        
        private string revisionNumberField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string distributionType {
            get {
                return this.distributionTypeField;
            }
            set {
                this.distributionTypeField = value;
                this.RaisePropertyChanged("distributionType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string documentNumber {
            get {
                return this.documentNumberField;
            }
            set {
                this.documentNumberField = value;
                this.RaisePropertyChanged("documentNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string externalURL {
            get {
                return this.externalURLField;
            }
            set {
                this.externalURLField = value;
                this.RaisePropertyChanged("externalURL");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<System.DateTime> firstPublished {
            get {
                return this.firstPublishedField;
            }
            set {
                this.firstPublishedField = value;
                this.RaisePropertyChanged("firstPublished");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string headline {
            get {
                return this.headlineField;
            }
            set {
                this.headlineField = value;
                this.RaisePropertyChanged("headline");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<System.DateTime> lastUpdated {
            get {
                return this.lastUpdatedField;
            }
            set {
                this.lastUpdatedField = value;
                this.RaisePropertyChanged("lastUpdated");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public Message[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("message");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string psirtId {
            get {
                return this.psirtIdField;
            }
            set {
                this.psirtIdField = value;
                this.RaisePropertyChanged("psirtId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string revisionNumber {
            get {
                return this.revisionNumberField;
            }
            set {
                this.revisionNumberField = value;
                this.RaisePropertyChanged("revisionNumber");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://common.suta.sts.cisco.com")]
    public partial class Message : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string messageDetailField;
        
        private string messageTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string messageDetail {
            get {
                return this.messageDetailField;
            }
            set {
                this.messageDetailField = value;
                this.RaisePropertyChanged("messageDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string messageType {
            get {
                return this.messageTypeField;
            }
            set {
                this.messageTypeField = value;
                this.RaisePropertyChanged("messageType");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    #pragma warning restore 1591
}
