namespace Solbetia.PartnerServices.CDS.ServiceAgent.TransactionService_2_0 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public class Chassis : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string caveatTextField;
        
        private string contractNumField;
        
        private string contractStatusDescField;
        
        private System.Nullable<System.DateTime> covEndDateField;
        
        private System.Nullable<System.DateTime> covStartDateField;
        
        private string freeFlashAmtField;
        
        private string freeMemoryAmtField;
        
        private string freePortCntField;
        
        private string freeSlotCntField;
        
        private string fruIndField;
        
        private string hardwareVersionNumField;
        
        private string installedFlashAmtField;
        
        private string installedMemoryAmtField;
        
        private string installedNvramAmtField;
        
        private ManagedChassis[] managedChassisField;
        
        private System.Nullable<System.DateTime> mfgDateField;
        
        private string mfgNameField;
        
        private Module[] moduleField;
        
        private string parentPhysicalElementIdField;
        
        private string partNumField;
        
        private string partPcbNumField;
        
        private string partPcbRevisionNumField;
        
        private string partTanNumField;
        
        private string partTanRevisionNumField;
        
        private string physicalElementNameField;
        
        private string physicalElementStatusCdField;
        
        private string physicalElementTypeCdField;
        
        private string processorBoardIdField;
        
        private string productFamilyNameField;
        
        private Product[] productIDField;
        
        private string productTypeNameField;
        
        private string redundantModeCdField;
        
        private string serialNoConfidenceLevelField;
        
        private string serialNumField;
        
        private string serviceLevelDescField;
        
        private string shelfNumField;
        
        private System.Nullable<System.DateTime> shipDateField;
        
        private string slotNumField;
        
        private string snmpNameField;
        
        private string snmpObjectIdField;
        
        private Software[] softwareField;
        
        private string totalPortCntField;
        
        private string totalSlotCntField;
        
        private string usedFlashAmtField;
        
        private string usedMemoryAmtField;
        
        private string usedNvramAmtField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string caveatText {
            get {
                return this.caveatTextField;
            }
            set {
                this.caveatTextField = value;
                this.RaisePropertyChanged("caveatText");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string contractNum {
            get {
                return this.contractNumField;
            }
            set {
                this.contractNumField = value;
                this.RaisePropertyChanged("contractNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string contractStatusDesc {
            get {
                return this.contractStatusDescField;
            }
            set {
                this.contractStatusDescField = value;
                this.RaisePropertyChanged("contractStatusDesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<System.DateTime> covEndDate {
            get {
                return this.covEndDateField;
            }
            set {
                this.covEndDateField = value;
                this.RaisePropertyChanged("covEndDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<System.DateTime> covStartDate {
            get {
                return this.covStartDateField;
            }
            set {
                this.covStartDateField = value;
                this.RaisePropertyChanged("covStartDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string freeFlashAmt {
            get {
                return this.freeFlashAmtField;
            }
            set {
                this.freeFlashAmtField = value;
                this.RaisePropertyChanged("freeFlashAmt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string freeMemoryAmt {
            get {
                return this.freeMemoryAmtField;
            }
            set {
                this.freeMemoryAmtField = value;
                this.RaisePropertyChanged("freeMemoryAmt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string freePortCnt {
            get {
                return this.freePortCntField;
            }
            set {
                this.freePortCntField = value;
                this.RaisePropertyChanged("freePortCnt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string freeSlotCnt {
            get {
                return this.freeSlotCntField;
            }
            set {
                this.freeSlotCntField = value;
                this.RaisePropertyChanged("freeSlotCnt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public string fruInd {
            get {
                return this.fruIndField;
            }
            set {
                this.fruIndField = value;
                this.RaisePropertyChanged("fruInd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public string hardwareVersionNum {
            get {
                return this.hardwareVersionNumField;
            }
            set {
                this.hardwareVersionNumField = value;
                this.RaisePropertyChanged("hardwareVersionNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public string installedFlashAmt {
            get {
                return this.installedFlashAmtField;
            }
            set {
                this.installedFlashAmtField = value;
                this.RaisePropertyChanged("installedFlashAmt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public string installedMemoryAmt {
            get {
                return this.installedMemoryAmtField;
            }
            set {
                this.installedMemoryAmtField = value;
                this.RaisePropertyChanged("installedMemoryAmt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public string installedNvramAmt {
            get {
                return this.installedNvramAmtField;
            }
            set {
                this.installedNvramAmtField = value;
                this.RaisePropertyChanged("installedNvramAmt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=14)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public ManagedChassis[] managedChassis {
            get {
                return this.managedChassisField;
            }
            set {
                this.managedChassisField = value;
                this.RaisePropertyChanged("managedChassis");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=15)]
        public System.Nullable<System.DateTime> mfgDate {
            get {
                return this.mfgDateField;
            }
            set {
                this.mfgDateField = value;
                this.RaisePropertyChanged("mfgDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=16)]
        public string mfgName {
            get {
                return this.mfgNameField;
            }
            set {
                this.mfgNameField = value;
                this.RaisePropertyChanged("mfgName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=17)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public Module[] module {
            get {
                return this.moduleField;
            }
            set {
                this.moduleField = value;
                this.RaisePropertyChanged("module");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=18)]
        public string parentPhysicalElementId {
            get {
                return this.parentPhysicalElementIdField;
            }
            set {
                this.parentPhysicalElementIdField = value;
                this.RaisePropertyChanged("parentPhysicalElementId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=19)]
        public string partNum {
            get {
                return this.partNumField;
            }
            set {
                this.partNumField = value;
                this.RaisePropertyChanged("partNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=20)]
        public string partPcbNum {
            get {
                return this.partPcbNumField;
            }
            set {
                this.partPcbNumField = value;
                this.RaisePropertyChanged("partPcbNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=21)]
        public string partPcbRevisionNum {
            get {
                return this.partPcbRevisionNumField;
            }
            set {
                this.partPcbRevisionNumField = value;
                this.RaisePropertyChanged("partPcbRevisionNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=22)]
        public string partTanNum {
            get {
                return this.partTanNumField;
            }
            set {
                this.partTanNumField = value;
                this.RaisePropertyChanged("partTanNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=23)]
        public string partTanRevisionNum {
            get {
                return this.partTanRevisionNumField;
            }
            set {
                this.partTanRevisionNumField = value;
                this.RaisePropertyChanged("partTanRevisionNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=24)]
        public string physicalElementName {
            get {
                return this.physicalElementNameField;
            }
            set {
                this.physicalElementNameField = value;
                this.RaisePropertyChanged("physicalElementName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=25)]
        public string physicalElementStatusCd {
            get {
                return this.physicalElementStatusCdField;
            }
            set {
                this.physicalElementStatusCdField = value;
                this.RaisePropertyChanged("physicalElementStatusCd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=26)]
        public string physicalElementTypeCd {
            get {
                return this.physicalElementTypeCdField;
            }
            set {
                this.physicalElementTypeCdField = value;
                this.RaisePropertyChanged("physicalElementTypeCd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=27)]
        public string processorBoardId {
            get {
                return this.processorBoardIdField;
            }
            set {
                this.processorBoardIdField = value;
                this.RaisePropertyChanged("processorBoardId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=28)]
        public string productFamilyName {
            get {
                return this.productFamilyNameField;
            }
            set {
                this.productFamilyNameField = value;
                this.RaisePropertyChanged("productFamilyName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=29)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public Product[] productID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
                this.RaisePropertyChanged("productID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=30)]
        public string productTypeName {
            get {
                return this.productTypeNameField;
            }
            set {
                this.productTypeNameField = value;
                this.RaisePropertyChanged("productTypeName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=31)]
        public string redundantModeCd {
            get {
                return this.redundantModeCdField;
            }
            set {
                this.redundantModeCdField = value;
                this.RaisePropertyChanged("redundantModeCd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=32)]
        public string serialNoConfidenceLevel {
            get {
                return this.serialNoConfidenceLevelField;
            }
            set {
                this.serialNoConfidenceLevelField = value;
                this.RaisePropertyChanged("serialNoConfidenceLevel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=33)]
        public string serialNum {
            get {
                return this.serialNumField;
            }
            set {
                this.serialNumField = value;
                this.RaisePropertyChanged("serialNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=34)]
        public string serviceLevelDesc {
            get {
                return this.serviceLevelDescField;
            }
            set {
                this.serviceLevelDescField = value;
                this.RaisePropertyChanged("serviceLevelDesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=35)]
        public string shelfNum {
            get {
                return this.shelfNumField;
            }
            set {
                this.shelfNumField = value;
                this.RaisePropertyChanged("shelfNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=36)]
        public System.Nullable<System.DateTime> shipDate {
            get {
                return this.shipDateField;
            }
            set {
                this.shipDateField = value;
                this.RaisePropertyChanged("shipDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=37)]
        public string slotNum {
            get {
                return this.slotNumField;
            }
            set {
                this.slotNumField = value;
                this.RaisePropertyChanged("slotNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=38)]
        public string snmpName {
            get {
                return this.snmpNameField;
            }
            set {
                this.snmpNameField = value;
                this.RaisePropertyChanged("snmpName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=39)]
        public string snmpObjectId {
            get {
                return this.snmpObjectIdField;
            }
            set {
                this.snmpObjectIdField = value;
                this.RaisePropertyChanged("snmpObjectId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=40)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="urn:suta", IsNullable=false)]
        public Software[] software {
            get {
                return this.softwareField;
            }
            set {
                this.softwareField = value;
                this.RaisePropertyChanged("software");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=41)]
        public string totalPortCnt {
            get {
                return this.totalPortCntField;
            }
            set {
                this.totalPortCntField = value;
                this.RaisePropertyChanged("totalPortCnt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=42)]
        public string totalSlotCnt {
            get {
                return this.totalSlotCntField;
            }
            set {
                this.totalSlotCntField = value;
                this.RaisePropertyChanged("totalSlotCnt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=43)]
        public string usedFlashAmt {
            get {
                return this.usedFlashAmtField;
            }
            set {
                this.usedFlashAmtField = value;
                this.RaisePropertyChanged("usedFlashAmt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=44)]
        public string usedMemoryAmt {
            get {
                return this.usedMemoryAmtField;
            }
            set {
                this.usedMemoryAmtField = value;
                this.RaisePropertyChanged("usedMemoryAmt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=45)]
        public string usedNvramAmt {
            get {
                return this.usedNvramAmtField;
            }
            set {
                this.usedNvramAmtField = value;
                this.RaisePropertyChanged("usedNvramAmt");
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
}
