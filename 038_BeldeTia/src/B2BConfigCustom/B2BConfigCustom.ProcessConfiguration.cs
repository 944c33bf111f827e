namespace BeldeTia.B2BConfigCustom {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProductAttributes {
        
        private string bundleFlagField;
        
        private string serviceableField;
        
        private string preLaunchHoldField;
        
        private string mSAFlagField;
        
        private string distiOrderableIndicatorField;
        
        private string tAAIndicatorField;
        
        private string tEPIndicatorField;
        
        private string allowedDifferentialDurationField;
        
        private decimal bundleDiscountField;
        private bool bundleDiscountFieldSpecified;
        
        private string smartAccountRequiredField;
        
        private string smartEnabledField;
        
        private string refurbishedField;
        
        private string memoMessageField;
        
        private string tABSKUIndicatorField;
        
        private string mandatoryServiceField;
        
        private string productMandatoryField;
        
        private string ciscoONETranslatedField;
        
        private string equivalentCiscoOneSkuField;
        
        private Extension extensionField;
        
        public string BundleFlag {
            get {
                return this.bundleFlagField;
            }
            set {
                this.bundleFlagField = value;
            }
        }
        
        public string Serviceable {
            get {
                return this.serviceableField;
            }
            set {
                this.serviceableField = value;
            }
        }
        
        public string PreLaunchHold {
            get {
                return this.preLaunchHoldField;
            }
            set {
                this.preLaunchHoldField = value;
            }
        }
        
        public string MSAFlag {
            get {
                return this.mSAFlagField;
            }
            set {
                this.mSAFlagField = value;
            }
        }
        
        public string DistiOrderableIndicator {
            get {
                return this.distiOrderableIndicatorField;
            }
            set {
                this.distiOrderableIndicatorField = value;
            }
        }
        
        public string TAAIndicator {
            get {
                return this.tAAIndicatorField;
            }
            set {
                this.tAAIndicatorField = value;
            }
        }
        
        public string TEPIndicator {
            get {
                return this.tEPIndicatorField;
            }
            set {
                this.tEPIndicatorField = value;
            }
        }
        
        public string AllowedDifferentialDuration {
            get {
                return this.allowedDifferentialDurationField;
            }
            set {
                this.allowedDifferentialDurationField = value;
            }
        }
        
        public decimal BundleDiscount {
            get {
                return this.bundleDiscountField;
            }
            set {
                this.bundleDiscountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BundleDiscountSpecified {
            get {
                return this.bundleDiscountFieldSpecified;
            }
            set {
                this.bundleDiscountFieldSpecified = value;
            }
        }
        
        public string SmartAccountRequired {
            get {
                return this.smartAccountRequiredField;
            }
            set {
                this.smartAccountRequiredField = value;
            }
        }
        
        public string SmartEnabled {
            get {
                return this.smartEnabledField;
            }
            set {
                this.smartEnabledField = value;
            }
        }
        
        public string Refurbished {
            get {
                return this.refurbishedField;
            }
            set {
                this.refurbishedField = value;
            }
        }
        
        public string MemoMessage {
            get {
                return this.memoMessageField;
            }
            set {
                this.memoMessageField = value;
            }
        }
        
        public string TABSKUIndicator {
            get {
                return this.tABSKUIndicatorField;
            }
            set {
                this.tABSKUIndicatorField = value;
            }
        }
        
        public string MandatoryService {
            get {
                return this.mandatoryServiceField;
            }
            set {
                this.mandatoryServiceField = value;
            }
        }
        
        public string ProductMandatory {
            get {
                return this.productMandatoryField;
            }
            set {
                this.productMandatoryField = value;
            }
        }
        
        public string CiscoONETranslated {
            get {
                return this.ciscoONETranslatedField;
            }
            set {
                this.ciscoONETranslatedField = value;
            }
        }
        
        public string EquivalentCiscoOneSku {
            get {
                return this.equivalentCiscoOneSkuField;
            }
            set {
                this.equivalentCiscoOneSkuField = value;
            }
        }
        
        public Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ServiceAttributes {
        
        private string serviceLevelNameField;
        
        private string serviceTypeField;
        
        private string servicLevelDescriptionField;
        
        private System.DateTime startDateTimeField;
        private bool startDateTimeFieldSpecified;
        
        private System.DateTime endDateTimeField;
        private bool endDateTimeFieldSpecified;
        
        private string durationField;
        
        private string productOffsetField;
        
        private ServicePreference servicePreferenceField;
        
        private string flexServiceDurationField;
        
        private string flexSubscriptionDurationField;
        
        private string flexRangeField;
        
        private string customerMandatoryField;
        
        private string removeServiceField;
        
        private string userSpecifiedStartDateField;
        
        private string userDeliveryOptionField;
        
        private ServiceDetails[] primaryServiceField;
        
        private ServiceDetails[] secondaryServiceField;
        
        private Extension extensionField;
        
        public string ServiceLevelName {
            get {
                return this.serviceLevelNameField;
            }
            set {
                this.serviceLevelNameField = value;
            }
        }
        
        public string ServiceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        public string ServicLevelDescription {
            get {
                return this.servicLevelDescriptionField;
            }
            set {
                this.servicLevelDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime StartDateTime
        {
            get
            {
                return this.startDateTimeField;
            }
            set
            {
                this.startDateTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("StartDateTime")]
        public string StartDateTimeStr
        {
            get
            {
                return DateTimeHelper.Get(startDateTimeField, () => { return StartDateTimeSpecified; });
            }
            set
            {
                DateTimeHelper.Set(value, (cur) => { startDateTimeField = cur; }, (cur) => { StartDateTimeSpecified = cur; });
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartDateTimeSpecified {
            get {
                return this.startDateTimeFieldSpecified;
            }
            set {
                this.startDateTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime EndDateTime
        {
            get
            {
                return this.endDateTimeField;
            }
            set
            {
                this.endDateTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("EndDateTime")]
        public string EndDateTimeStr
        {
            get
            {
                return DateTimeHelper.Get(endDateTimeField, () => { return EndDateTimeSpecified; });
            }
            set
            {
                DateTimeHelper.Set(value, (cur) => { endDateTimeField = cur; }, (cur) => { EndDateTimeSpecified = cur; });
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndDateTimeSpecified {
            get {
                return this.endDateTimeFieldSpecified;
            }
            set {
                this.endDateTimeFieldSpecified = value;
            }
        }
        
        public string Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public string ProductOffset {
            get {
                return this.productOffsetField;
            }
            set {
                this.productOffsetField = value;
            }
        }
        
        public ServicePreference ServicePreference {
            get {
                return this.servicePreferenceField;
            }
            set {
                this.servicePreferenceField = value;
            }
        }
        
        public string FlexServiceDuration {
            get {
                return this.flexServiceDurationField;
            }
            set {
                this.flexServiceDurationField = value;
            }
        }
        
        public string FlexSubscriptionDuration {
            get {
                return this.flexSubscriptionDurationField;
            }
            set {
                this.flexSubscriptionDurationField = value;
            }
        }
        
        public string FlexRange {
            get {
                return this.flexRangeField;
            }
            set {
                this.flexRangeField = value;
            }
        }
        
        public string CustomerMandatory {
            get {
                return this.customerMandatoryField;
            }
            set {
                this.customerMandatoryField = value;
            }
        }
        
        public string RemoveService {
            get {
                return this.removeServiceField;
            }
            set {
                this.removeServiceField = value;
            }
        }
        
        public string UserSpecifiedStartDate {
            get {
                return this.userSpecifiedStartDateField;
            }
            set {
                this.userSpecifiedStartDateField = value;
            }
        }
        
        public string UserDeliveryOption {
            get {
                return this.userDeliveryOptionField;
            }
            set {
                this.userDeliveryOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PrimaryService")]
        public ServiceDetails[] PrimaryService {
            get {
                return this.primaryServiceField;
            }
            set {
                this.primaryServiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SecondaryService")]
        public ServiceDetails[] SecondaryService {
            get {
                return this.secondaryServiceField;
            }
            set {
                this.secondaryServiceField = value;
            }
        }
        
        public Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XaasAttributes {
        
        private string actionCodeField;
        
        private System.DateTime requestedStartDateField;
        private bool requestedStartDateFieldSpecified;
        
        private System.DateTime requestedEndDateField;
        private bool requestedEndDateFieldSpecified;
        
        private System.DateTime subscriptionStartDateField;
        private bool subscriptionStartDateFieldSpecified;
        
        private System.DateTime subscriptionEndDateField;
        private bool subscriptionEndDateFieldSpecified;
        
        private decimal initialTermField;
        private bool initialTermFieldSpecified;
        
        private decimal prepayTermField;
        private bool prepayTermFieldSpecified;
        
        private int autoRenewalTermField;
        private bool autoRenewalTermFieldSpecified;
        
        private int remainingTermField;
        private bool remainingTermFieldSpecified;
        
        private int trueUpTermField;
        private bool trueUpTermFieldSpecified;
        
        private decimal drawDownAdvanceAmtField;
        private bool drawDownAdvanceAmtFieldSpecified;
        
        private string billingModelField;
        
        private int usageQuantityField;
        private bool usageQuantityFieldSpecified;
        
        private string subscriptionRefIDField;
        
        private string transactionIDField;
        
        private string chargeTypeField;
        
        private string billingTypeField;
        
        private string unitOfMeasureField;
        
        private string rateTableNameField;
        
        private string rateTableUrlField;
        
        private Extension extensionField;
        
        public string ActionCode {
            get {
                return this.actionCodeField;
            }
            set {
                this.actionCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime RequestedStartDate
        {
            get
            {
                return this.requestedStartDateField;
            }
            set
            {
                this.requestedStartDateField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("RequestedStartDate")]
        public string RequestedStartDateStr
        {
            get
            {
                return DateTimeHelper.Get(requestedStartDateField, () => { return RequestedStartDateSpecified; });
            }
            set
            {
                DateTimeHelper.Set(value, (cur) => { requestedStartDateField = cur; }, (cur) => { RequestedStartDateSpecified = cur; });
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStartDateSpecified {
            get {
                return this.requestedStartDateFieldSpecified;
            }
            set {
                this.requestedStartDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime RequestedEndDate
        {
            get
            {
                return this.requestedEndDateField;
            }
            set
            {
                this.requestedEndDateField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("RequestedEndDate")]
        public string RequestedEndDateStr
        {
            get
            {
                return DateTimeHelper.Get(requestedEndDateField, () => { return RequestedEndDateSpecified; });
            }
            set
            {
                DateTimeHelper.Set(value, (cur) => { requestedEndDateField = cur; }, (cur) => { RequestedEndDateSpecified = cur; });
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedEndDateSpecified {
            get {
                return this.requestedEndDateFieldSpecified;
            }
            set {
                this.requestedEndDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime SubscriptionStartDate
        {
            get
            {
                return this.subscriptionStartDateField;
            }
            set
            {
                this.subscriptionStartDateField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("SubscriptionStartDate")]
        public string SubscriptionStartDateStr
        {
            get
            {
                return DateTimeHelper.Get(subscriptionStartDateField, () => { return SubscriptionStartDateSpecified; });
            }
            set
            {
                DateTimeHelper.Set(value, (cur) => { subscriptionStartDateField = cur; }, (cur) => { SubscriptionStartDateSpecified = cur; });
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubscriptionStartDateSpecified {
            get {
                return this.subscriptionStartDateFieldSpecified;
            }
            set {
                this.subscriptionStartDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime SubscriptionEndDate
        {
            get
            {
                return this.subscriptionEndDateField;
            }
            set
            {
                this.subscriptionEndDateField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("SubscriptionEndDate")]
        public string SubscriptionEndDateStr
        {
            get
            {
                return DateTimeHelper.Get(subscriptionEndDateField, () => { return SubscriptionEndDateSpecified; });
            }
            set
            {
                DateTimeHelper.Set(value, (cur) => { subscriptionEndDateField = cur; }, (cur) => { SubscriptionEndDateSpecified = cur; });
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubscriptionEndDateSpecified {
            get {
                return this.subscriptionEndDateFieldSpecified;
            }
            set {
                this.subscriptionEndDateFieldSpecified = value;
            }
        }
        
        public decimal InitialTerm {
            get {
                return this.initialTermField;
            }
            set {
                this.initialTermField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InitialTermSpecified {
            get {
                return this.initialTermFieldSpecified;
            }
            set {
                this.initialTermFieldSpecified = value;
            }
        }
        
        public decimal PrepayTerm {
            get {
                return this.prepayTermField;
            }
            set {
                this.prepayTermField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrepayTermSpecified {
            get {
                return this.prepayTermFieldSpecified;
            }
            set {
                this.prepayTermFieldSpecified = value;
            }
        }
        
        public int AutoRenewalTerm {
            get {
                return this.autoRenewalTermField;
            }
            set {
                this.autoRenewalTermField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoRenewalTermSpecified {
            get {
                return this.autoRenewalTermFieldSpecified;
            }
            set {
                this.autoRenewalTermFieldSpecified = value;
            }
        }
        
        public int RemainingTerm {
            get {
                return this.remainingTermField;
            }
            set {
                this.remainingTermField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RemainingTermSpecified {
            get {
                return this.remainingTermFieldSpecified;
            }
            set {
                this.remainingTermFieldSpecified = value;
            }
        }
        
        public int TrueUpTerm {
            get {
                return this.trueUpTermField;
            }
            set {
                this.trueUpTermField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrueUpTermSpecified {
            get {
                return this.trueUpTermFieldSpecified;
            }
            set {
                this.trueUpTermFieldSpecified = value;
            }
        }
        
        public decimal DrawDownAdvanceAmt {
            get {
                return this.drawDownAdvanceAmtField;
            }
            set {
                this.drawDownAdvanceAmtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrawDownAdvanceAmtSpecified {
            get {
                return this.drawDownAdvanceAmtFieldSpecified;
            }
            set {
                this.drawDownAdvanceAmtFieldSpecified = value;
            }
        }
        
        public string BillingModel {
            get {
                return this.billingModelField;
            }
            set {
                this.billingModelField = value;
            }
        }
        
        public int UsageQuantity {
            get {
                return this.usageQuantityField;
            }
            set {
                this.usageQuantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UsageQuantitySpecified {
            get {
                return this.usageQuantityFieldSpecified;
            }
            set {
                this.usageQuantityFieldSpecified = value;
            }
        }
        
        public string SubscriptionRefID {
            get {
                return this.subscriptionRefIDField;
            }
            set {
                this.subscriptionRefIDField = value;
            }
        }
        
        public string TransactionID {
            get {
                return this.transactionIDField;
            }
            set {
                this.transactionIDField = value;
            }
        }
        
        public string ChargeType {
            get {
                return this.chargeTypeField;
            }
            set {
                this.chargeTypeField = value;
            }
        }
        
        public string BillingType {
            get {
                return this.billingTypeField;
            }
            set {
                this.billingTypeField = value;
            }
        }
        
        public string UnitOfMeasure {
            get {
                return this.unitOfMeasureField;
            }
            set {
                this.unitOfMeasureField = value;
            }
        }
        
        public string RateTableName {
            get {
                return this.rateTableNameField;
            }
            set {
                this.rateTableNameField = value;
            }
        }
        
        public string RateTableUrl {
            get {
                return this.rateTableUrlField;
            }
            set {
                this.rateTableUrlField = value;
            }
        }
        
        public Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ConfigurationRecommendationAttributes {
        
        private string lifeCyclePhaseField;
        
        private string recommendedServiceTypeField;
        
        private string businessServiceField;
        
        private string architectureField;
        
        private string deliverablesField;
        
        private string timelinesField;
        
        private string rankField;
        
        private string assetTypeField;
        
        private AssociatedHardwareProducts[] associatedHardwareProductsField;
        
        private Extension extensionField;
        
        public string LifeCyclePhase {
            get {
                return this.lifeCyclePhaseField;
            }
            set {
                this.lifeCyclePhaseField = value;
            }
        }
        
        public string RecommendedServiceType {
            get {
                return this.recommendedServiceTypeField;
            }
            set {
                this.recommendedServiceTypeField = value;
            }
        }
        
        public string BusinessService {
            get {
                return this.businessServiceField;
            }
            set {
                this.businessServiceField = value;
            }
        }
        
        public string Architecture {
            get {
                return this.architectureField;
            }
            set {
                this.architectureField = value;
            }
        }
        
        public string Deliverables {
            get {
                return this.deliverablesField;
            }
            set {
                this.deliverablesField = value;
            }
        }
        
        public string Timelines {
            get {
                return this.timelinesField;
            }
            set {
                this.timelinesField = value;
            }
        }
        
        public string Rank {
            get {
                return this.rankField;
            }
            set {
                this.rankField = value;
            }
        }
        
        public string AssetType {
            get {
                return this.assetTypeField;
            }
            set {
                this.assetTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AssociatedHardwareProducts")]
        public AssociatedHardwareProducts[] AssociatedHardwareProducts {
            get {
                return this.associatedHardwareProductsField;
            }
            set {
                this.associatedHardwareProductsField = value;
            }
        }
        
        public Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AssociatedHardwareProducts {
        
        private string nameField;
        
        private string itemGroupField;
        
        private string descriptionField;
        
        private Extension extensionField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string ItemGroup {
            get {
                return this.itemGroupField;
            }
            set {
                this.itemGroupField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProcessConfiguration {
        
        private Sender senderField;
        
        private Receiver receiverField;
        
        private System.DateTime creationDateTimeField;
        
        private ConfigurationHeader configurationHeaderField;
        
        private ConfigurationLine[] configurationLineField;
        
        public Sender Sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
            }
        }
        
        public Receiver Receiver {
            get {
                return this.receiverField;
            }
            set {
                this.receiverField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime CreationDateTime
        {
            get
            {
                return this.creationDateTimeField;
            }
            set
            {
                this.creationDateTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("CreationDateTime")]
        public string CreationDateTimeStr
        {
            get
            {
                return DateTimeHelper.Get(creationDateTimeField, () => { return true; });
            }
            set
            {
                DateTimeHelper.Set(value, (cur) => { creationDateTimeField = cur; }, (cur) => { });
            }
        }

        public ConfigurationHeader ConfigurationHeader {
            get {
                return this.configurationHeaderField;
            }
            set {
                this.configurationHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ConfigurationLine")]
        public ConfigurationLine[] ConfigurationLine {
            get {
                return this.configurationLineField;
            }
            set {
                this.configurationLineField = value;
            }
        }
    }
}
