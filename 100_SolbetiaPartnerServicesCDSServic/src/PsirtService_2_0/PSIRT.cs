namespace Solbetia.PartnerServices.CDS.ServiceAgent.PsirtService_2_0 {
    using System.Xml.Serialization;
    
    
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
}
