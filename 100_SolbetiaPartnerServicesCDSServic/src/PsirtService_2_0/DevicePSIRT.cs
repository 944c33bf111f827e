namespace Solbetia.PartnerServices.CDS.ServiceAgent.PsirtService_2_0 {
    using System.Xml.Serialization;
    
    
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
}
