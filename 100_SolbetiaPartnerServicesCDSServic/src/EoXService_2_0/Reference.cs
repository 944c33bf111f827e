namespace Solbetia.PartnerServices.CDS.ServiceAgent.EoXService_2_0 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.ComponentModel;
    using System.ServiceModel.Channels;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.eoxreport2_0.suta.sts.cisco.com")]
    public partial class HardwareEoXMigPIDDetails : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string pIDField;
        
        private int hardwareEOXIdField;
        
        private message[] messageField;
        
        private migrationPIDObject[] migrationPIDObjectsField;
        
        private string transactionIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string PID {
            get {
                return this.pIDField;
            }
            set {
                this.pIDField = value;
                this.RaisePropertyChanged("PID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int hardwareEOXId {
            get {
                return this.hardwareEOXIdField;
            }
            set {
                this.hardwareEOXIdField = value;
                this.RaisePropertyChanged("hardwareEOXId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta")]
        public message[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("message");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta")]
        public migrationPIDObject[] migrationPIDObjects {
            get {
                return this.migrationPIDObjectsField;
            }
            set {
                this.migrationPIDObjectsField = value;
                this.RaisePropertyChanged("migrationPIDObjects");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string transactionId {
            get {
                return this.transactionIdField;
            }
            set {
                this.transactionIdField = value;
                this.RaisePropertyChanged("transactionId");
            }
        }
        
        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.eoxreport2_0.suta.sts.cisco.com")]
    public partial class HardwareEoXBulletin : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string bulletinNameField;
        
        private string bulletinNumberField;
        
        private string bulletinPIDField;
        
        private string bulletinURLField;
        
        private System.Nullable<System.DateTime> endOfHardwareRoutineFailureAnalysisDateField;
        
        private System.Nullable<System.DateTime> endOfHardwareServiceContractRenewalDateField;
        
        private System.Nullable<System.DateTime> endOfLastDateOfSupportField;
        
        private System.Nullable<System.DateTime> endOfLifeExternalAnnouncementDateField;
        
        private System.Nullable<System.DateTime> endOfSaleDateField;
        
        private System.Nullable<System.DateTime> endOfSoftwareMaintenanceReleasesDateField;
        
        private string hardwareEoXIdField;
        
        private message[] messageField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string bulletinName {
            get {
                return this.bulletinNameField;
            }
            set {
                this.bulletinNameField = value;
                this.RaisePropertyChanged("bulletinName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string bulletinNumber {
            get {
                return this.bulletinNumberField;
            }
            set {
                this.bulletinNumberField = value;
                this.RaisePropertyChanged("bulletinNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string bulletinPID {
            get {
                return this.bulletinPIDField;
            }
            set {
                this.bulletinPIDField = value;
                this.RaisePropertyChanged("bulletinPID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string bulletinURL {
            get {
                return this.bulletinURLField;
            }
            set {
                this.bulletinURLField = value;
                this.RaisePropertyChanged("bulletinURL");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<System.DateTime> endOfHardwareRoutineFailureAnalysisDate {
            get {
                return this.endOfHardwareRoutineFailureAnalysisDateField;
            }
            set {
                this.endOfHardwareRoutineFailureAnalysisDateField = value;
                this.RaisePropertyChanged("endOfHardwareRoutineFailureAnalysisDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<System.DateTime> endOfHardwareServiceContractRenewalDate {
            get {
                return this.endOfHardwareServiceContractRenewalDateField;
            }
            set {
                this.endOfHardwareServiceContractRenewalDateField = value;
                this.RaisePropertyChanged("endOfHardwareServiceContractRenewalDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<System.DateTime> endOfLastDateOfSupport {
            get {
                return this.endOfLastDateOfSupportField;
            }
            set {
                this.endOfLastDateOfSupportField = value;
                this.RaisePropertyChanged("endOfLastDateOfSupport");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public System.Nullable<System.DateTime> endOfLifeExternalAnnouncementDate {
            get {
                return this.endOfLifeExternalAnnouncementDateField;
            }
            set {
                this.endOfLifeExternalAnnouncementDateField = value;
                this.RaisePropertyChanged("endOfLifeExternalAnnouncementDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public System.Nullable<System.DateTime> endOfSaleDate {
            get {
                return this.endOfSaleDateField;
            }
            set {
                this.endOfSaleDateField = value;
                this.RaisePropertyChanged("endOfSaleDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public System.Nullable<System.DateTime> endOfSoftwareMaintenanceReleasesDate {
            get {
                return this.endOfSoftwareMaintenanceReleasesDateField;
            }
            set {
                this.endOfSoftwareMaintenanceReleasesDateField = value;
                this.RaisePropertyChanged("endOfSoftwareMaintenanceReleasesDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public string hardwareEoXId {
            get {
                return this.hardwareEoXIdField;
            }
            set {
                this.hardwareEoXIdField = value;
                this.RaisePropertyChanged("hardwareEoXId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=11)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta")]
        public message[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("message");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getHardwareEoX", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getHardwareEoX_2_0Request {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string transactionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("partyReferenceId")]
        public string[] partyReferenceId;
        
        /// <remarks/>
        public getHardwareEoX_2_0Request() {
        }
        
        /// <remarks/>
        public getHardwareEoX_2_0Request(string transactionId, string[] partyReferenceId) {
            this.transactionId = transactionId;
            this.partyReferenceId = partyReferenceId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getHardwareEoXBulletin", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getHardwareEoXBulletin_2_0Request {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("hardwareEoXId")]
        public string[] hardwareEoXId;
        
        /// <remarks/>
        public getHardwareEoXBulletin_2_0Request() {
        }
        
        /// <remarks/>
        public getHardwareEoXBulletin_2_0Request(string[] hardwareEoXId) {
            this.hardwareEoXId = hardwareEoXId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getHardwareEoXBulletinResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getHardwareEoXBulletin_2_0Response {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getHardwareEoXBulletinReturn")]
        public HardwareEoXBulletin[] getHardwareEoXBulletinReturn;
        
        /// <remarks/>
        public getHardwareEoXBulletin_2_0Response() {
        }
        
        /// <remarks/>
        public getHardwareEoXBulletin_2_0Response(HardwareEoXBulletin[] getHardwareEoXBulletinReturn) {
            this.getHardwareEoXBulletinReturn = getHardwareEoXBulletinReturn;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getHWEoxMigrationPIDs", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getHWEoxMigrationPIDs_2_0Request {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationID;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string trxnId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("hardwareEoXID")]
        public string[] hardwareEoXID;
        
        /// <remarks/>
        public getHWEoxMigrationPIDs_2_0Request() {
        }
        
        /// <remarks/>
        public getHWEoxMigrationPIDs_2_0Request(string applicationID, string trxnId, string[] hardwareEoXID) {
            this.applicationID = applicationID;
            this.trxnId = trxnId;
            this.hardwareEoXID = hardwareEoXID;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSoftwareEoX", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getSoftwareEoX_2_0Request {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string transactionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("partyReferenceId")]
        public string[] partyReferenceId;
        
        /// <remarks/>
        public getSoftwareEoX_2_0Request() {
        }
        
        /// <remarks/>
        public getSoftwareEoX_2_0Request(string transactionId, string[] partyReferenceId) {
            this.transactionId = transactionId;
            this.partyReferenceId = partyReferenceId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSoftwareEoXResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getSoftwareEoX_2_0Response {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getSoftwareEoXReturn")]
        public SoftwareEoX[] getSoftwareEoXReturn;
        
        /// <remarks/>
        public getSoftwareEoX_2_0Response() {
        }
        
        /// <remarks/>
        public getSoftwareEoX_2_0Response(SoftwareEoX[] getSoftwareEoXReturn) {
            this.getSoftwareEoXReturn = getSoftwareEoXReturn;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSoftwareEoXBulletin", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getSoftwareEoXBulletin_2_0Request {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("swEOXId")]
        public string[] swEOXId;
        
        /// <remarks/>
        public getSoftwareEoXBulletin_2_0Request() {
        }
        
        /// <remarks/>
        public getSoftwareEoXBulletin_2_0Request(string[] swEOXId) {
            this.swEOXId = swEOXId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSoftwareEoXBulletinResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getSoftwareEoXBulletin_2_0Response {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getSoftwareEoXBulletinReturn")]
        public SoftwareEoXBulletin[] getSoftwareEoXBulletinReturn;
        
        /// <remarks/>
        public getSoftwareEoXBulletin_2_0Response() {
        }
        
        /// <remarks/>
        public getSoftwareEoXBulletin_2_0Response(SoftwareEoXBulletin[] getSoftwareEoXBulletinReturn) {
            this.getSoftwareEoXBulletinReturn = getSoftwareEoXBulletinReturn;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class EoXService_2_0Client : System.ServiceModel.ClientBase<EoXService_2_0>, EoXService_2_0 {
        
        /// <remarks/>
        public EoXService_2_0Client() {
        }
        
        /// <remarks/>
        public EoXService_2_0Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public EoXService_2_0Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public EoXService_2_0Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public EoXService_2_0Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getHardwareEoX_2_0Response EoXService_2_0.getHardwareEoX_2_0(getHardwareEoX_2_0Request request) {
            return base.Channel.getHardwareEoX_2_0(request);
        }
        
        /// <remarks/>
        public HardwareEoX[] getHardwareEoX_2_0(string transactionId, string[] partyReferenceId) {
            getHardwareEoX_2_0Request inValue = new getHardwareEoX_2_0Request();
            inValue.transactionId = transactionId;
            inValue.partyReferenceId = partyReferenceId;
            getHardwareEoX_2_0Response retVal = ((EoXService_2_0)(this)).getHardwareEoX_2_0(inValue);
            return retVal.getHardwareEoXReturn;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getHardwareEoXBulletin_2_0Response EoXService_2_0.getHardwareEoXBulletin_2_0(getHardwareEoXBulletin_2_0Request request) {
            return base.Channel.getHardwareEoXBulletin_2_0(request);
        }
        
        /// <remarks/>
        public HardwareEoXBulletin[] getHardwareEoXBulletin_2_0(string[] hardwareEoXId) {
            getHardwareEoXBulletin_2_0Request inValue = new getHardwareEoXBulletin_2_0Request();
            inValue.hardwareEoXId = hardwareEoXId;
            getHardwareEoXBulletin_2_0Response retVal = ((EoXService_2_0)(this)).getHardwareEoXBulletin_2_0(inValue);
            return retVal.getHardwareEoXBulletinReturn;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getHWEoxMigrationPIDs_2_0Response EoXService_2_0.getHWEoxMigrationPIDs_2_0(getHWEoxMigrationPIDs_2_0Request request) {
            return base.Channel.getHWEoxMigrationPIDs_2_0(request);
        }
        
        /// <remarks/>
        public HardwareEoXMigPIDDetails[] getHWEoxMigrationPIDs_2_0(string applicationID, string trxnId, string[] hardwareEoXID) {
            getHWEoxMigrationPIDs_2_0Request inValue = new getHWEoxMigrationPIDs_2_0Request();
            inValue.applicationID = applicationID;
            inValue.trxnId = trxnId;
            inValue.hardwareEoXID = hardwareEoXID;
            getHWEoxMigrationPIDs_2_0Response retVal = ((EoXService_2_0)(this)).getHWEoxMigrationPIDs_2_0(inValue);
            return retVal.getHWEoxMigrationPIDsReturn;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getSoftwareEoX_2_0Response EoXService_2_0.getSoftwareEoX_2_0(getSoftwareEoX_2_0Request request) {
            return base.Channel.getSoftwareEoX_2_0(request);
        }
        
        /// <remarks/>
        public SoftwareEoX[] getSoftwareEoX_2_0(string transactionId, string[] partyReferenceId) {
            getSoftwareEoX_2_0Request inValue = new getSoftwareEoX_2_0Request();
            inValue.transactionId = transactionId;
            inValue.partyReferenceId = partyReferenceId;
            getSoftwareEoX_2_0Response retVal = ((EoXService_2_0)(this)).getSoftwareEoX_2_0(inValue);
            return retVal.getSoftwareEoXReturn;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getSoftwareEoXBulletin_2_0Response EoXService_2_0.getSoftwareEoXBulletin_2_0(getSoftwareEoXBulletin_2_0Request request) {
            return base.Channel.getSoftwareEoXBulletin_2_0(request);
        }
        
        /// <remarks/>
        public SoftwareEoXBulletin[] getSoftwareEoXBulletin_2_0(string[] swEOXId) {
            getSoftwareEoXBulletin_2_0Request inValue = new getSoftwareEoXBulletin_2_0Request();
            inValue.swEOXId = swEOXId;
            getSoftwareEoXBulletin_2_0Response retVal = ((EoXService_2_0)(this)).getSoftwareEoXBulletin_2_0(inValue);
            return retVal.getSoftwareEoXBulletinReturn;
        }
    }
}
