// Data types of Cisco's CDS transaction service as the proxy generator writes them (the generated file was
// missing), the same schema types the service agent (100) uses.
namespace CDSAPI.TransactionService {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class DeviceData {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string partyReferenceId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public Physical physical { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string urlInfo { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public class Physical : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Chassis[] physicalElementsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public Chassis[] physicalElements {
            get {
                return this.physicalElementsField;
            }
            set {
                this.physicalElementsField = value;
                this.RaisePropertyChanged("physicalElements");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public class ManagedChassis : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string configRegisterNameField;
        
        private string managedDeviceNameField;
        
        private string managedDeviceStatusCdField;
        
        private string managedDeviceStatusDateField;
        
        private string managedDeviceTypeCdField;
        
        private string mgmtIpAddrField;
        
        private string partyCollectDateField;
        
        private string partyDeviceIdField;
        
        private string primaryDeviceIndField;
        
        private Chassis[] chassisField;
        
        private ManagedElement[] managedsModulesField;
        
        private Module[] modulesField;
        
        private SoftwareSummary[] softwareSummaryField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string configRegisterName {
            get {
                return this.configRegisterNameField;
            }
            set {
                this.configRegisterNameField = value;
                this.RaisePropertyChanged("configRegisterName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string managedDeviceName {
            get {
                return this.managedDeviceNameField;
            }
            set {
                this.managedDeviceNameField = value;
                this.RaisePropertyChanged("managedDeviceName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string managedDeviceStatusCd {
            get {
                return this.managedDeviceStatusCdField;
            }
            set {
                this.managedDeviceStatusCdField = value;
                this.RaisePropertyChanged("managedDeviceStatusCd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string managedDeviceStatusDate {
            get {
                return this.managedDeviceStatusDateField;
            }
            set {
                this.managedDeviceStatusDateField = value;
                this.RaisePropertyChanged("managedDeviceStatusDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string managedDeviceTypeCd {
            get {
                return this.managedDeviceTypeCdField;
            }
            set {
                this.managedDeviceTypeCdField = value;
                this.RaisePropertyChanged("managedDeviceTypeCd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string mgmtIpAddr {
            get {
                return this.mgmtIpAddrField;
            }
            set {
                this.mgmtIpAddrField = value;
                this.RaisePropertyChanged("mgmtIpAddr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string partyCollectDate {
            get {
                return this.partyCollectDateField;
            }
            set {
                this.partyCollectDateField = value;
                this.RaisePropertyChanged("partyCollectDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string partyDeviceId {
            get {
                return this.partyDeviceIdField;
            }
            set {
                this.partyDeviceIdField = value;
                this.RaisePropertyChanged("partyDeviceId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string primaryDeviceInd {
            get {
                return this.primaryDeviceIndField;
            }
            set {
                this.primaryDeviceIndField = value;
                this.RaisePropertyChanged("primaryDeviceInd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public Chassis[] chassis {
            get {
                return this.chassisField;
            }
            set {
                this.chassisField = value;
                this.RaisePropertyChanged("chassis");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=10)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public ManagedElement[] managedsModules {
            get {
                return this.managedsModulesField;
            }
            set {
                this.managedsModulesField = value;
                this.RaisePropertyChanged("managedsModules");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=11)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public Module[] modules {
            get {
                return this.modulesField;
            }
            set {
                this.modulesField = value;
                this.RaisePropertyChanged("modules");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=12)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public SoftwareSummary[] softwareSummary {
            get {
                return this.softwareSummaryField;
            }
            set {
                this.softwareSummaryField = value;
                this.RaisePropertyChanged("softwareSummary");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public class ManagedElement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string configRegisterNameField;
        
        private string managedDeviceNameField;
        
        private string managedDeviceStatusCdField;
        
        private string managedDeviceStatusDateField;
        
        private string managedDeviceTypeCdField;
        
        private string mgmtIpAddrField;
        
        private string partyCollectDateField;
        
        private string partyDeviceIdField;
        
        private string primaryDeviceIndField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string configRegisterName {
            get {
                return this.configRegisterNameField;
            }
            set {
                this.configRegisterNameField = value;
                this.RaisePropertyChanged("configRegisterName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string managedDeviceName {
            get {
                return this.managedDeviceNameField;
            }
            set {
                this.managedDeviceNameField = value;
                this.RaisePropertyChanged("managedDeviceName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string managedDeviceStatusCd {
            get {
                return this.managedDeviceStatusCdField;
            }
            set {
                this.managedDeviceStatusCdField = value;
                this.RaisePropertyChanged("managedDeviceStatusCd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string managedDeviceStatusDate {
            get {
                return this.managedDeviceStatusDateField;
            }
            set {
                this.managedDeviceStatusDateField = value;
                this.RaisePropertyChanged("managedDeviceStatusDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string managedDeviceTypeCd {
            get {
                return this.managedDeviceTypeCdField;
            }
            set {
                this.managedDeviceTypeCdField = value;
                this.RaisePropertyChanged("managedDeviceTypeCd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string mgmtIpAddr {
            get {
                return this.mgmtIpAddrField;
            }
            set {
                this.mgmtIpAddrField = value;
                this.RaisePropertyChanged("mgmtIpAddr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string partyCollectDate {
            get {
                return this.partyCollectDateField;
            }
            set {
                this.partyCollectDateField = value;
                this.RaisePropertyChanged("partyCollectDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string partyDeviceId {
            get {
                return this.partyDeviceIdField;
            }
            set {
                this.partyDeviceIdField = value;
                this.RaisePropertyChanged("partyDeviceId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string primaryDeviceInd {
            get {
                return this.primaryDeviceIndField;
            }
            set {
                this.primaryDeviceIndField = value;
                this.RaisePropertyChanged("primaryDeviceInd");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class TransactionStatusResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string transactionId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string transactionStatus { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class TransactionSummary {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string transactionId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string transactionName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string transactionStatus { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class PendingDevice {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string pendingDeviceCount { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string processingTime { get; set; }
    }

    #pragma warning restore 1591
}
