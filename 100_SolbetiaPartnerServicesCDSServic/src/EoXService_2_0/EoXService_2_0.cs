#pragma warning disable 1591

namespace Solbetia.PartnerServices.CDS.ServiceAgent.EoXService_2_0 {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.eoxreport2_0.suta.sts.cisco.com")]
    public class HardwareEoX : object, System.ComponentModel.INotifyPropertyChanged {

        private deviceHardwareEoX[] deviceHardwareEoXField;

        private message[] messageField;

        private string partyReferenceIdField;

        private string transactionIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0, IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta")]
        public deviceHardwareEoX[] deviceHardwareEoX {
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
    public class deviceHardwareEoX : object, System.ComponentModel.INotifyPropertyChanged {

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
    public class deviceSoftwareEoX : object, System.ComponentModel.INotifyPropertyChanged {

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

        private deviceSoftwareEoX[] deviceSoftwareEoXField;

        private message[] messageField;

        private string partyReferenceIdField;

        private string transactionIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0, IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta")]
        public deviceSoftwareEoX[] deviceSoftwareEoX {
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
    public class migrationPIDObject : object, System.ComponentModel.INotifyPropertyChanged {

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
}
#pragma warning restore 1591
