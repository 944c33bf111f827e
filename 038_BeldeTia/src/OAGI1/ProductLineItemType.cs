using System.Xml.Serialization;

namespace BeldeTia.OAGI1 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProductLineItemType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string lineIDField;
        
        private string parentLineIDField;
        
        private string productIdentifierField;
        
        private ProductQuantity productQuantityField;
        
        private ProductType productTypeField;
        
        private bool productTypeFieldSpecified;
        
        private string ciscoProductReferenceField;
        
        private string ciscoProductPathField;
        
        private int selectionSequenceField;
        
        private bool selectionSequenceFieldSpecified;
        
        private SiteAddressType siteAddressField;
        
        private string serviceLevelField;
        
        private ServicePeriodType servicePeriodField;
        
        private string coveredProductField;
        
        private UnitPrice unitPriceField;
        
        private ListPrices listPriceField;
        
        private string verifiedConfigurationField;
        
        private string referralReasonField;
        
        private LeadTime leadTimeField;
        
        private ProprietaryInformationType proprietaryInformationField;
        
        private string hardwareServiceLevelField;
        
        private string softwareServiceLevelField;
        
        private string ciscoRefNumberField;
        
        private string refLineIDField;
        
        private string refParentLineIDField;
        
        private string statusField;
        
        private System.DateTime statusAsOnDateField;
        
        private bool statusAsOnDateFieldSpecified;
        
        private string descriptionField;
        
        private string serviceNameField;
        
        private string serviceDescField;
        
        private string serviceLevelDescField;
        
        private string serviceProgramNameField;
        
        private string serviceLevelCategoryField;
        
        private string mandatoryServiceField;
        
        private decimal durationListPriceField;
        
        private bool durationListPriceFieldSpecified;
        
        private ProductLineItemTypeServiceQuantity serviceQuantityField;
        
        private double serviceUnitListPriceField;
        
        private bool serviceUnitListPriceFieldSpecified;
        
        private double serviceExtendedListPriceField;
        
        private bool serviceExtendedListPriceFieldSpecified;
        
        private ServiceProductNumberType serviceProductNumberField;
        
        private bool serviceProductNumberFieldSpecified;
        
        private ServiceProductFamilyType serviceProductFamilyField;
        
        private bool serviceProductFamilyFieldSpecified;
        
        private AlternateServiceType alternateServiceField;
        
        private bool alternateServiceFieldSpecified;
        
        private IntendedUseType intendedUseField;
        
        private bool intendedUseFieldSpecified;
        
        private ServiceAvailableType serviceAvailableField;
        
        private bool serviceAvailableFieldSpecified;
        
        private string maxQtyField;
        
        private string minQtyField;
        
        private int maxDurationField;
        
        private bool maxDurationFieldSpecified;
        
        private int minDurationField;
        
        private bool minDurationFieldSpecified;
        
        private int standardDurationField;
        
        private bool standardDurationFieldSpecified;
        
        private bool mandatoryAttachField;
        
        private bool mandatoryAttachFieldSpecified;
        
        private ErrorSummaryType errorSummaryField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string LineID {
            get {
                return this.lineIDField;
            }
            set {
                this.lineIDField = value;
                this.RaisePropertyChanged("LineID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ParentLineID {
            get {
                return this.parentLineIDField;
            }
            set {
                this.parentLineIDField = value;
                this.RaisePropertyChanged("ParentLineID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ProductIdentifier {
            get {
                return this.productIdentifierField;
            }
            set {
                this.productIdentifierField = value;
                this.RaisePropertyChanged("ProductIdentifier");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ProductQuantity ProductQuantity {
            get {
                return this.productQuantityField;
            }
            set {
                this.productQuantityField = value;
                this.RaisePropertyChanged("ProductQuantity");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ProductType ProductType {
            get {
                return this.productTypeField;
            }
            set {
                this.productTypeField = value;
                this.RaisePropertyChanged("ProductType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProductTypeSpecified {
            get {
                return this.productTypeFieldSpecified;
            }
            set {
                this.productTypeFieldSpecified = value;
                this.RaisePropertyChanged("ProductTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string CiscoProductReference {
            get {
                return this.ciscoProductReferenceField;
            }
            set {
                this.ciscoProductReferenceField = value;
                this.RaisePropertyChanged("CiscoProductReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string CiscoProductPath {
            get {
                return this.ciscoProductPathField;
            }
            set {
                this.ciscoProductPathField = value;
                this.RaisePropertyChanged("CiscoProductPath");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int SelectionSequence
        {
            get {
                return this.selectionSequenceField;
            }
            set {
                this.selectionSequenceField = value;
                this.RaisePropertyChanged("SelectionSequence");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SelectionSequenceSpecified {
            get {
                return this.selectionSequenceFieldSpecified;
            }
            set {
                this.selectionSequenceFieldSpecified = value;
                this.RaisePropertyChanged("SelectionSequenceSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public SiteAddressType SiteAddress {
            get {
                return this.siteAddressField;
            }
            set {
                this.siteAddressField = value;
                this.RaisePropertyChanged("SiteAddress");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string ServiceLevel {
            get {
                return this.serviceLevelField;
            }
            set {
                this.serviceLevelField = value;
                this.RaisePropertyChanged("ServiceLevel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public ServicePeriodType ServicePeriod {
            get {
                return this.servicePeriodField;
            }
            set {
                this.servicePeriodField = value;
                this.RaisePropertyChanged("ServicePeriod");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string CoveredProduct {
            get {
                return this.coveredProductField;
            }
            set {
                this.coveredProductField = value;
                this.RaisePropertyChanged("CoveredProduct");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public UnitPrice UnitPrice {
            get {
                return this.unitPriceField;
            }
            set {
                this.unitPriceField = value;
                this.RaisePropertyChanged("UnitPrice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public ListPrices ListPrice {
            get {
                return this.listPriceField;
            }
            set {
                this.listPriceField = value;
                this.RaisePropertyChanged("ListPrice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string VerifiedConfiguration {
            get {
                return this.verifiedConfigurationField;
            }
            set {
                this.verifiedConfigurationField = value;
                this.RaisePropertyChanged("VerifiedConfiguration");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string ReferralReason {
            get {
                return this.referralReasonField;
            }
            set {
                this.referralReasonField = value;
                this.RaisePropertyChanged("ReferralReason");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public LeadTime LeadTime {
            get {
                return this.leadTimeField;
            }
            set {
                this.leadTimeField = value;
                this.RaisePropertyChanged("LeadTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public ProprietaryInformationType ProprietaryInformation {
            get {
                return this.proprietaryInformationField;
            }
            set {
                this.proprietaryInformationField = value;
                this.RaisePropertyChanged("ProprietaryInformation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string hardwareServiceLevel {
            get {
                return this.hardwareServiceLevelField;
            }
            set {
                this.hardwareServiceLevelField = value;
                this.RaisePropertyChanged("hardwareServiceLevel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string softwareServiceLevel {
            get {
                return this.softwareServiceLevelField;
            }
            set {
                this.softwareServiceLevelField = value;
                this.RaisePropertyChanged("softwareServiceLevel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string CiscoRefNumber {
            get {
                return this.ciscoRefNumberField;
            }
            set {
                this.ciscoRefNumberField = value;
                this.RaisePropertyChanged("CiscoRefNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string RefLineID {
            get {
                return this.refLineIDField;
            }
            set {
                this.refLineIDField = value;
                this.RaisePropertyChanged("RefLineID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string RefParentLineID {
            get {
                return this.refParentLineIDField;
            }
            set {
                this.refParentLineIDField = value;
                this.RaisePropertyChanged("RefParentLineID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=24)]
        public System.DateTime statusAsOnDate {
            get {
                return this.statusAsOnDateField;
            }
            set {
                this.statusAsOnDateField = value;
                this.RaisePropertyChanged("statusAsOnDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusAsOnDateSpecified {
            get {
                return this.statusAsOnDateFieldSpecified;
            }
            set {
                this.statusAsOnDateFieldSpecified = value;
                this.RaisePropertyChanged("statusAsOnDateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string ServiceName {
            get {
                return this.serviceNameField;
            }
            set {
                this.serviceNameField = value;
                this.RaisePropertyChanged("ServiceName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string ServiceDesc {
            get {
                return this.serviceDescField;
            }
            set {
                this.serviceDescField = value;
                this.RaisePropertyChanged("ServiceDesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string ServiceLevelDesc {
            get {
                return this.serviceLevelDescField;
            }
            set {
                this.serviceLevelDescField = value;
                this.RaisePropertyChanged("ServiceLevelDesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string ServiceProgramName {
            get {
                return this.serviceProgramNameField;
            }
            set {
                this.serviceProgramNameField = value;
                this.RaisePropertyChanged("ServiceProgramName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string ServiceLevelCategory {
            get {
                return this.serviceLevelCategoryField;
            }
            set {
                this.serviceLevelCategoryField = value;
                this.RaisePropertyChanged("ServiceLevelCategory");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string MandatoryService {
            get {
                return this.mandatoryServiceField;
            }
            set {
                this.mandatoryServiceField = value;
                this.RaisePropertyChanged("MandatoryService");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public decimal DurationListPrice {
            get {
                return this.durationListPriceField;
            }
            set {
                this.durationListPriceField = value;
                this.RaisePropertyChanged("DurationListPrice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DurationListPriceSpecified {
            get {
                return this.durationListPriceFieldSpecified;
            }
            set {
                this.durationListPriceFieldSpecified = value;
                this.RaisePropertyChanged("DurationListPriceSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public ProductLineItemTypeServiceQuantity ServiceQuantity {
            get {
                return this.serviceQuantityField;
            }
            set {
                this.serviceQuantityField = value;
                this.RaisePropertyChanged("ServiceQuantity");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public double ServiceUnitListPrice {
            get {
                return this.serviceUnitListPriceField;
            }
            set {
                this.serviceUnitListPriceField = value;
                this.RaisePropertyChanged("ServiceUnitListPrice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceUnitListPriceSpecified {
            get {
                return this.serviceUnitListPriceFieldSpecified;
            }
            set {
                this.serviceUnitListPriceFieldSpecified = value;
                this.RaisePropertyChanged("ServiceUnitListPriceSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public double ServiceExtendedListPrice {
            get {
                return this.serviceExtendedListPriceField;
            }
            set {
                this.serviceExtendedListPriceField = value;
                this.RaisePropertyChanged("ServiceExtendedListPrice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceExtendedListPriceSpecified {
            get {
                return this.serviceExtendedListPriceFieldSpecified;
            }
            set {
                this.serviceExtendedListPriceFieldSpecified = value;
                this.RaisePropertyChanged("ServiceExtendedListPriceSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public ServiceProductNumberType ServiceProductNumber {
            get {
                return this.serviceProductNumberField;
            }
            set {
                this.serviceProductNumberField = value;
                this.RaisePropertyChanged("ServiceProductNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceProductNumberSpecified {
            get {
                return this.serviceProductNumberFieldSpecified;
            }
            set {
                this.serviceProductNumberFieldSpecified = value;
                this.RaisePropertyChanged("ServiceProductNumberSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public ServiceProductFamilyType ServiceProductFamily {
            get {
                return this.serviceProductFamilyField;
            }
            set {
                this.serviceProductFamilyField = value;
                this.RaisePropertyChanged("ServiceProductFamily");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceProductFamilySpecified {
            get {
                return this.serviceProductFamilyFieldSpecified;
            }
            set {
                this.serviceProductFamilyFieldSpecified = value;
                this.RaisePropertyChanged("ServiceProductFamilySpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public AlternateServiceType AlternateService {
            get {
                return this.alternateServiceField;
            }
            set {
                this.alternateServiceField = value;
                this.RaisePropertyChanged("AlternateService");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlternateServiceSpecified {
            get {
                return this.alternateServiceFieldSpecified;
            }
            set {
                this.alternateServiceFieldSpecified = value;
                this.RaisePropertyChanged("AlternateServiceSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public IntendedUseType IntendedUse {
            get {
                return this.intendedUseField;
            }
            set {
                this.intendedUseField = value;
                this.RaisePropertyChanged("IntendedUse");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IntendedUseSpecified {
            get {
                return this.intendedUseFieldSpecified;
            }
            set {
                this.intendedUseFieldSpecified = value;
                this.RaisePropertyChanged("IntendedUseSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public ServiceAvailableType ServiceAvailable {
            get {
                return this.serviceAvailableField;
            }
            set {
                this.serviceAvailableField = value;
                this.RaisePropertyChanged("ServiceAvailable");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceAvailableSpecified {
            get {
                return this.serviceAvailableFieldSpecified;
            }
            set {
                this.serviceAvailableFieldSpecified = value;
                this.RaisePropertyChanged("ServiceAvailableSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public string MaxQty {
            get {
                return this.maxQtyField;
            }
            set {
                this.maxQtyField = value;
                this.RaisePropertyChanged("MaxQty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string MinQty {
            get {
                return this.minQtyField;
            }
            set {
                this.minQtyField = value;
                this.RaisePropertyChanged("MinQty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public int MaxDuration
        {
            get {
                return this.maxDurationField;
            }
            set {
                this.maxDurationField = value;
                this.RaisePropertyChanged("MaxDuration");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxDurationSpecified {
            get {
                return this.maxDurationFieldSpecified;
            }
            set {
                this.maxDurationFieldSpecified = value;
                this.RaisePropertyChanged("MaxDurationSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public int MinDuration
        {
            get {
                return this.minDurationField;
            }
            set {
                this.minDurationField = value;
                this.RaisePropertyChanged("MinDuration");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinDurationSpecified {
            get {
                return this.minDurationFieldSpecified;
            }
            set {
                this.minDurationFieldSpecified = value;
                this.RaisePropertyChanged("MinDurationSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public int StandardDuration
        {
            get {
                return this.standardDurationField;
            }
            set {
                this.standardDurationField = value;
                this.RaisePropertyChanged("StandardDuration");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StandardDurationSpecified {
            get {
                return this.standardDurationFieldSpecified;
            }
            set {
                this.standardDurationFieldSpecified = value;
                this.RaisePropertyChanged("StandardDurationSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public bool MandatoryAttach {
            get {
                return this.mandatoryAttachField;
            }
            set {
                this.mandatoryAttachField = value;
                this.RaisePropertyChanged("MandatoryAttach");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MandatoryAttachSpecified {
            get {
                return this.mandatoryAttachFieldSpecified;
            }
            set {
                this.mandatoryAttachFieldSpecified = value;
                this.RaisePropertyChanged("MandatoryAttachSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public ErrorSummaryType ErrorSummary {
            get {
                return this.errorSummaryField;
            }
            set {
                this.errorSummaryField = value;
                this.RaisePropertyChanged("ErrorSummary");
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
