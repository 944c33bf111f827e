// Data types of Cisco's CDS end-of-life service as the proxy generator writes them (the generated file was
// missing), the same schema types the service agent (100) uses.
namespace CDSAPI.EoXService {
    #pragma warning disable 1591

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.eoxreport2_0.suta.sts.cisco.com")]
    public class HardwareEoX : object, System.ComponentModel.INotifyPropertyChanged {

        private DeviceHardwareEoX[] deviceHardwareEoXField;

        private message[] messageField;

        private string partyReferenceIdField;

        private string transactionIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0, IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta")]
        public DeviceHardwareEoX[] deviceHardwareEoX {
            get {
                return this.deviceHardwareEoXField;
            }
            set {
                this.deviceHardwareEoXField = value;
                this.RaisePropertyChanged("deviceHardwareEoX");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1, IsNullable=true)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2, IsNullable=true)]
        public string partyReferenceId {
            get {
                return this.partyReferenceIdField;
            }
            set {
                this.partyReferenceIdField = value;
                this.RaisePropertyChanged("partyReferenceId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, IsNullable=true)]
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.eoxreport2_0.suta.sts.cisco.com")]
    public class DeviceHardwareEoX : object, System.ComponentModel.INotifyPropertyChanged {

        private string hardwareEoXIdField;

        private string productIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string productId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
                this.RaisePropertyChanged("productId");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.eoxreport2_0.suta.sts.cisco.com")]
    public class SoftwareEoXBulletin : object, System.ComponentModel.INotifyPropertyChanged {

        private string bulletinNumberField;

        private string bulletinURLField;

        private System.Nullable<System.DateTime> endOfEngineeringDateField;

        private System.Nullable<System.DateTime> endOfLifeDateField;

        private System.Nullable<System.DateTime> endOfSaleDateField;

        private message[] messageField;

        private string softwareEoXIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=true)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2, IsNullable=true)]
        public System.Nullable<System.DateTime> endOfEngineeringDate {
            get {
                return this.endOfEngineeringDateField;
            }
            set {
                this.endOfEngineeringDateField = value;
                this.RaisePropertyChanged("endOfEngineeringDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, IsNullable=true)]
        public System.Nullable<System.DateTime> endOfLifeDate {
            get {
                return this.endOfLifeDateField;
            }
            set {
                this.endOfLifeDateField = value;
                this.RaisePropertyChanged("endOfLifeDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4, IsNullable=true)]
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
        [System.Xml.Serialization.XmlArrayAttribute(Order=5, IsNullable=true)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=6, IsNullable=true)]
        public string softwareEoXId {
            get {
                return this.softwareEoXIdField;
            }
            set {
                this.softwareEoXIdField = value;
                this.RaisePropertyChanged("softwareEoXId");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://common.suta.sts.cisco.com")]
    public class message : object, System.ComponentModel.INotifyPropertyChanged {

        private string messageDetailField;

        private string messageTypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string messageDetail {
            get {
                return this.messageDetailField;
            }
            set {
                this.messageDetailField = value;
                this.RaisePropertyChanged("messageDetail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.eoxreport2_0.suta.sts.cisco.com")]
    public class DeviceSoftwareEoX : object, System.ComponentModel.INotifyPropertyChanged {

        private string softwareTypeField;

        private string softwareVersionField;

        private string swEOXIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string softwareType {
            get {
                return this.softwareTypeField;
            }
            set {
                this.softwareTypeField = value;
                this.RaisePropertyChanged("softwareType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string softwareVersion {
            get {
                return this.softwareVersionField;
            }
            set {
                this.softwareVersionField = value;
                this.RaisePropertyChanged("softwareVersion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string swEOXId {
            get {
                return this.swEOXIdField;
            }
            set {
                this.swEOXIdField = value;
                this.RaisePropertyChanged("swEOXId");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.eoxreport2_0.suta.sts.cisco.com")]
    public class SoftwareEoX : object, System.ComponentModel.INotifyPropertyChanged {

        private DeviceSoftwareEoX[] deviceSoftwareEoXField;

        private message[] messageField;

        private string partyReferenceIdField;

        private string transactionIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0, IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta")]
        public DeviceSoftwareEoX[] deviceSoftwareEoX {
            get {
                return this.deviceSoftwareEoXField;
            }
            set {
                this.deviceSoftwareEoXField = value;
                this.RaisePropertyChanged("deviceSoftwareEoX");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1, IsNullable=true)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2, IsNullable=true)]
        public string partyReferenceId {
            get {
                return this.partyReferenceIdField;
            }
            set {
                this.partyReferenceIdField = value;
                this.RaisePropertyChanged("partyReferenceId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, IsNullable=true)]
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.eoxreport2_0.suta.sts.cisco.com")]
    public class MigrationPIDObject : object, System.ComponentModel.INotifyPropertyChanged {

        private string migrationPAICodeField;

        private string migrationPAIDescField;

        private string migrationPAITextField;

        private string migrationPIDField;

        private string migrationProductDataUrlField;

        private string migrationProductModelField;

        private string migrationProductPageUrlField;

        private string migrationProductPaperUrlField;

        private string migrationProductSeriesField;

        private string migrationPromotionTextField;

        private string migrationPromotionUrlField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string migrationPAICode {
            get {
                return this.migrationPAICodeField;
            }
            set {
                this.migrationPAICodeField = value;
                this.RaisePropertyChanged("migrationPAICode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string migrationPAIDesc {
            get {
                return this.migrationPAIDescField;
            }
            set {
                this.migrationPAIDescField = value;
                this.RaisePropertyChanged("migrationPAIDesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string migrationPAIText {
            get {
                return this.migrationPAITextField;
            }
            set {
                this.migrationPAITextField = value;
                this.RaisePropertyChanged("migrationPAIText");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string migrationPID {
            get {
                return this.migrationPIDField;
            }
            set {
                this.migrationPIDField = value;
                this.RaisePropertyChanged("migrationPID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string migrationProductDataUrl {
            get {
                return this.migrationProductDataUrlField;
            }
            set {
                this.migrationProductDataUrlField = value;
                this.RaisePropertyChanged("migrationProductDataUrl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string migrationProductModel {
            get {
                return this.migrationProductModelField;
            }
            set {
                this.migrationProductModelField = value;
                this.RaisePropertyChanged("migrationProductModel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string migrationProductPageUrl {
            get {
                return this.migrationProductPageUrlField;
            }
            set {
                this.migrationProductPageUrlField = value;
                this.RaisePropertyChanged("migrationProductPageUrl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string migrationProductPaperUrl {
            get {
                return this.migrationProductPaperUrlField;
            }
            set {
                this.migrationProductPaperUrlField = value;
                this.RaisePropertyChanged("migrationProductPaperUrl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string migrationProductSeries {
            get {
                return this.migrationProductSeriesField;
            }
            set {
                this.migrationProductSeriesField = value;
                this.RaisePropertyChanged("migrationProductSeries");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string migrationPromotionText {
            get {
                return this.migrationPromotionTextField;
            }
            set {
                this.migrationPromotionTextField = value;
                this.RaisePropertyChanged("migrationPromotionText");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string migrationPromotionUrl {
            get {
                return this.migrationPromotionUrlField;
            }
            set {
                this.migrationPromotionUrlField = value;
                this.RaisePropertyChanged("migrationPromotionUrl");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.eoxreport2_0.suta.sts.cisco.com")]
    public partial class HardwareEoXMigPIDDetails : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string pIDField;
        
        private int hardwareEOXIdField;
        
        private message[] messageField;
        
        private MigrationPIDObject[] migrationPIDObjectsField;
        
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
        public MigrationPIDObject[] migrationPIDObjects {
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

    #pragma warning restore 1591
}
