namespace CiscoIPToCPTranslatorProxy.ConfigService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class MajorLineType : ProductInfoOutType {
        
        private ValidateOptionEnum validateOptionField;
        
        private bool validateOptionFieldSpecified;
        
        private SVCValidationEnum[] flexibleSvcValidationField;
        
        private ProcessControlEnum processControlField;
        
        private bool processControlFieldSpecified;
        
        private TransactionCodeEnum transactionCodeField;
        
        private bool transactionCodeFieldSpecified;
        
        private string configNameField;
        
        private bool bundleFlagField;
        
        private bool displayConfigField;
        
        private string configPathField;
        
        private SelectionType selectionFlagField;
        
        private bool selectionFlagFieldSpecified;
        
        private StatusType statusField;
        
        private bool statusFieldSpecified;
        
        private AddressInfoType installSiteField;
        
        private PartnerInfoType partnerInfoField;
        
        private YNEnum flexServiceDurationField;
        
        private bool flexServiceDurationFieldSpecified;
        
        private YNEnum flexSubscriptionDurationField;
        
        private bool flexSubscriptionDurationFieldSpecified;
        
        private System.DateTime configValidationTimeStampField;
        
        private bool configValidationTimeStampFieldSpecified;
        
        private ProductAttributesType productAttributesField;
        
        private ServiceLineType[] serviceLineField;
        
        private ServicePreferenceType servicePreferenceField;
        
        private MinorLineType[] minorLineField;
        
        private MajorLineType[] majorLineField;

        private XaaSMajorLine[] xaasMajorLineField;

        private CfgMnqAttrsType mnqAttributesField;
        
        private AttributeInfo[] extendedAttributesField;
        
        private RefSKUType[] referenceSKUField;
        
        private SerialNumberInfoType serialNumberInfoField;
        
        private ASSubscriptionInfo asSubscriptionInfoField;
        
        private SolutionInfoType solutionInfoField;
        
        private AddressInfoType endCustomerSiteField;
        
        private YNEnum flexRangeField;
        
        private bool flexRangeFieldSpecified;
        
        private string userPrefDurationField;
        
        private AssociatedHWProductType[] associatedHWProductsField;
        
        private string ciscoOneSKUField;
        
        private ReasonInfo reasonInfoField;
        
        private string solutionIdField;
        
        private long configIdField;
        
        private bool configIdFieldSpecified;
        
        private string unattachCSFlagField;
        
        private string cloneFlagField;
        
        private YNEnum tncMLBField;
        
        private bool tncMLBFieldSpecified;
        
        private YNEnum customerMandatoryField;
        
        private bool customerMandatoryFieldSpecified;

        private System.DateTime orderDateField;

        private bool orderDateFieldSpecified;
        
        private YNEnum singleShipSetField;
        
        private bool singleShipSetFieldSpecified;
        
        private YNEnum readOnlyField;
        
        private bool readOnlyFieldSpecified;
        
        private YNEnum xaasMLBField;
        
        private bool xaasMLBFieldSpecified;
        
        private RelaxValidationEnum relaxValidationFlagField;
        
        private bool relaxValidationFlagFieldSpecified;
        
        public MajorLineType() {
            this.bundleFlagField = false;
            this.displayConfigField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ValidateOptionEnum validateOption {
            get {
                return this.validateOptionField;
            }
            set {
                this.validateOptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool validateOptionSpecified {
            get {
                return this.validateOptionFieldSpecified;
            }
            set {
                this.validateOptionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("flexibleSvcValidation", Order=1)]
        public SVCValidationEnum[] flexibleSvcValidation {
            get {
                return this.flexibleSvcValidationField;
            }
            set {
                this.flexibleSvcValidationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ProcessControlEnum processControl {
            get {
                return this.processControlField;
            }
            set {
                this.processControlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool processControlSpecified {
            get {
                return this.processControlFieldSpecified;
            }
            set {
                this.processControlFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public TransactionCodeEnum transactionCode {
            get {
                return this.transactionCodeField;
            }
            set {
                this.transactionCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool transactionCodeSpecified {
            get {
                return this.transactionCodeFieldSpecified;
            }
            set {
                this.transactionCodeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string configName {
            get {
                return this.configNameField;
            }
            set {
                this.configNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bundleFlag {
            get {
                return this.bundleFlagField;
            }
            set {
                this.bundleFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool displayConfig {
            get {
                return this.displayConfigField;
            }
            set {
                this.displayConfigField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string configPath {
            get {
                return this.configPathField;
            }
            set {
                this.configPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public SelectionType selectionFlag {
            get {
                return this.selectionFlagField;
            }
            set {
                this.selectionFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool selectionFlagSpecified {
            get {
                return this.selectionFlagFieldSpecified;
            }
            set {
                this.selectionFlagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public StatusType status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public AddressInfoType installSite {
            get {
                return this.installSiteField;
            }
            set {
                this.installSiteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public PartnerInfoType partnerInfo {
            get {
                return this.partnerInfoField;
            }
            set {
                this.partnerInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public YNEnum flexServiceDuration {
            get {
                return this.flexServiceDurationField;
            }
            set {
                this.flexServiceDurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool flexServiceDurationSpecified {
            get {
                return this.flexServiceDurationFieldSpecified;
            }
            set {
                this.flexServiceDurationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public YNEnum flexSubscriptionDuration {
            get {
                return this.flexSubscriptionDurationField;
            }
            set {
                this.flexSubscriptionDurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool flexSubscriptionDurationSpecified {
            get {
                return this.flexSubscriptionDurationFieldSpecified;
            }
            set {
                this.flexSubscriptionDurationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public System.DateTime configValidationTimeStamp {
            get {
                return this.configValidationTimeStampField;
            }
            set {
                this.configValidationTimeStampField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool configValidationTimeStampSpecified {
            get {
                return this.configValidationTimeStampFieldSpecified;
            }
            set {
                this.configValidationTimeStampFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public ProductAttributesType productAttributes {
            get {
                return this.productAttributesField;
            }
            set {
                this.productAttributesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("serviceLine", Order=16)]
        public ServiceLineType[] serviceLine {
            get {
                return this.serviceLineField;
            }
            set {
                this.serviceLineField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public ServicePreferenceType servicePreference {
            get {
                return this.servicePreferenceField;
            }
            set {
                this.servicePreferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("minorLine", Order=18)]
        public MinorLineType[] minorLine {
            get {
                return this.minorLineField;
            }
            set {
                this.minorLineField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("majorLine", Order=19)]
        public MajorLineType[] majorLine {
            get {
                return this.majorLineField;
            }
            set {
                this.majorLineField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("xaasMajorLine", Order=20)]
        public XaaSMajorLine[] xaasMajorLine {
            get {
                return this.xaasMajorLineField;
            }
            set {
                this.xaasMajorLineField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public CfgMnqAttrsType mnqAttributes {
            get {
                return this.mnqAttributesField;
            }
            set {
                this.mnqAttributesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=22)]
        [System.Xml.Serialization.XmlArrayItemAttribute("attribute", Namespace="urn:cisco:icw:config:common", IsNullable=false)]
        public AttributeInfo[] extendedAttributes {
            get {
                return this.extendedAttributesField;
            }
            set {
                this.extendedAttributesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("referenceSKU", Order=23)]
        public RefSKUType[] referenceSKU {
            get {
                return this.referenceSKUField;
            }
            set {
                this.referenceSKUField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public SerialNumberInfoType serialNumberInfo {
            get {
                return this.serialNumberInfoField;
            }
            set {
                this.serialNumberInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public ASSubscriptionInfo asSubscriptionInfo {
            get {
                return this.asSubscriptionInfoField;
            }
            set {
                this.asSubscriptionInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public SolutionInfoType solutionInfo {
            get {
                return this.solutionInfoField;
            }
            set {
                this.solutionInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public AddressInfoType endCustomerSite {
            get {
                return this.endCustomerSiteField;
            }
            set {
                this.endCustomerSiteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public YNEnum flexRange {
            get {
                return this.flexRangeField;
            }
            set {
                this.flexRangeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool flexRangeSpecified {
            get {
                return this.flexRangeFieldSpecified;
            }
            set {
                this.flexRangeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=29)]
        public string userPrefDuration {
            get {
                return this.userPrefDurationField;
            }
            set {
                this.userPrefDurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("associatedHWProducts", Order=30)]
        public AssociatedHWProductType[] associatedHWProducts {
            get {
                return this.associatedHWProductsField;
            }
            set {
                this.associatedHWProductsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string ciscoOneSKU {
            get {
                return this.ciscoOneSKUField;
            }
            set {
                this.ciscoOneSKUField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public ReasonInfo reasonInfo {
            get {
                return this.reasonInfoField;
            }
            set {
                this.reasonInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string solutionId {
            get {
                return this.solutionIdField;
            }
            set {
                this.solutionIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long configId {
            get {
                return this.configIdField;
            }
            set {
                this.configIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool configIdSpecified {
            get {
                return this.configIdFieldSpecified;
            }
            set {
                this.configIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string unattachCSFlag {
            get {
                return this.unattachCSFlagField;
            }
            set {
                this.unattachCSFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cloneFlag {
            get {
                return this.cloneFlagField;
            }
            set {
                this.cloneFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum tncMLB {
            get {
                return this.tncMLBField;
            }
            set {
                this.tncMLBField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tncMLBSpecified {
            get {
                return this.tncMLBFieldSpecified;
            }
            set {
                this.tncMLBFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum customerMandatory {
            get {
                return this.customerMandatoryField;
            }
            set {
                this.customerMandatoryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool customerMandatorySpecified {
            get {
                return this.customerMandatoryFieldSpecified;
            }
            set {
                this.customerMandatoryFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime orderDate {
            get {
                return this.orderDateField;
            }
            set {
                this.orderDateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool orderDateSpecified {
            get {
                return this.orderDateFieldSpecified;
            }
            set {
                this.orderDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum singleShipSet {
            get {
                return this.singleShipSetField;
            }
            set {
                this.singleShipSetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool singleShipSetSpecified {
            get {
                return this.singleShipSetFieldSpecified;
            }
            set {
                this.singleShipSetFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum readOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool readOnlySpecified {
            get {
                return this.readOnlyFieldSpecified;
            }
            set {
                this.readOnlyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum xaasMLB {
            get {
                return this.xaasMLBField;
            }
            set {
                this.xaasMLBField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xaasMLBSpecified {
            get {
                return this.xaasMLBFieldSpecified;
            }
            set {
                this.xaasMLBFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RelaxValidationEnum relaxValidationFlag {
            get {
                return this.relaxValidationFlagField;
            }
            set {
                this.relaxValidationFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool relaxValidationFlagSpecified {
            get {
                return this.relaxValidationFlagFieldSpecified;
            }
            set {
                this.relaxValidationFlagFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:common")]
    public partial class PartnerInfoType {
        
        private string userIdField;
        
        private string accessLevelField;
        
        private string firstNameField;
        
        private string lastNameField;
        
        private string userPreferredLanguageField;
        
        private ChannelType channelTypeField;
        
        private string itemField;
        
        private ItemChoiceType itemElementNameField;
        
        private AddressInfoType billingAddressField;
        
        private CSYNEnum taaEligibleField;
        
        private bool taaEligibleFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string accessLevel {
            get {
                return this.accessLevelField;
            }
            set {
                this.accessLevelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string firstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string userPreferredLanguage {
            get {
                return this.userPreferredLanguageField;
            }
            set {
                this.userPreferredLanguageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public ChannelType channelType {
            get {
                return this.channelTypeField;
            }
            set {
                this.channelTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("distiERPNumber", typeof(string), Order=6)]
        [System.Xml.Serialization.XmlElementAttribute("partnerERPNumber", typeof(string), Order=6)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public AddressInfoType billingAddress {
            get {
                return this.billingAddressField;
            }
            set {
                this.billingAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public CSYNEnum taaEligible {
            get {
                return this.taaEligibleField;
            }
            set {
                this.taaEligibleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool taaEligibleSpecified {
            get {
                return this.taaEligibleFieldSpecified;
            }
            set {
                this.taaEligibleFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class XaaSMajorLine : XaaSLine {
        
        private ActionMajorEnum actionTagField;
        
        private bool actionTagFieldSpecified;
        
        private StatusType statusField;
        
        private bool statusFieldSpecified;
        
        private System.DateTime configValidationTimeStampField;
        
        private bool configValidationTimeStampFieldSpecified;
        
        private string configNameField;
        
        private XaaSTermPayment xaasTermPaymentField;
        
        private XaaSMinorLine[] xaasMinorLineField;
        
        private string transactionIdField;
        
        private string transactionInfoField;
        
        private XaaSMajorLine referenceInfoField;
        
        private ConfigMessageType[] validationMessagesField;
        
        private AddressInfoType installSiteField;
        
        private string serviceToCountryField;
        
        private bool displayConfigField;
        
        private bool bundleFlagField;
        
        private XaaSMajorLine[] xaasMajorLineField;
        
        private long configIdField;
        
        private bool configIdFieldSpecified;
        
        private string subscriptionIdField;
        
        private RelaxValidationEnum relaxValidationFlagField;
        
        private bool relaxValidationFlagFieldSpecified;
        
        private YNEnum pLChangedField;
        
        private bool pLChangedFieldSpecified;
        
        private YNEnum serviceToCtryChangedField;
        
        private bool serviceToCtryChangedFieldSpecified;
        
        public XaaSMajorLine() {
            this.displayConfigField = false;
            this.bundleFlagField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ActionMajorEnum actionTag {
            get {
                return this.actionTagField;
            }
            set {
                this.actionTagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool actionTagSpecified {
            get {
                return this.actionTagFieldSpecified;
            }
            set {
                this.actionTagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public StatusType status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime configValidationTimeStamp {
            get {
                return this.configValidationTimeStampField;
            }
            set {
                this.configValidationTimeStampField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool configValidationTimeStampSpecified {
            get {
                return this.configValidationTimeStampFieldSpecified;
            }
            set {
                this.configValidationTimeStampFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string configName {
            get {
                return this.configNameField;
            }
            set {
                this.configNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public XaaSTermPayment xaasTermPayment {
            get {
                return this.xaasTermPaymentField;
            }
            set {
                this.xaasTermPaymentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("xaasMinorLine", Order=5)]
        public XaaSMinorLine[] xaasMinorLine {
            get {
                return this.xaasMinorLineField;
            }
            set {
                this.xaasMinorLineField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string transactionId {
            get {
                return this.transactionIdField;
            }
            set {
                this.transactionIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string transactionInfo {
            get {
                return this.transactionInfoField;
            }
            set {
                this.transactionInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public XaaSMajorLine referenceInfo {
            get {
                return this.referenceInfoField;
            }
            set {
                this.referenceInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("validationMessages", Order=9)]
        public ConfigMessageType[] validationMessages {
            get {
                return this.validationMessagesField;
            }
            set {
                this.validationMessagesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public AddressInfoType installSite {
            get {
                return this.installSiteField;
            }
            set {
                this.installSiteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string serviceToCountry {
            get {
                return this.serviceToCountryField;
            }
            set {
                this.serviceToCountryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool displayConfig {
            get {
                return this.displayConfigField;
            }
            set {
                this.displayConfigField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bundleFlag {
            get {
                return this.bundleFlagField;
            }
            set {
                this.bundleFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("xaasMajorLine", Order=14)]
        public XaaSMajorLine[] xaasMajorLine {
            get {
                return this.xaasMajorLineField;
            }
            set {
                this.xaasMajorLineField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long configId {
            get {
                return this.configIdField;
            }
            set {
                this.configIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool configIdSpecified {
            get {
                return this.configIdFieldSpecified;
            }
            set {
                this.configIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string subscriptionId {
            get {
                return this.subscriptionIdField;
            }
            set {
                this.subscriptionIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RelaxValidationEnum relaxValidationFlag {
            get {
                return this.relaxValidationFlagField;
            }
            set {
                this.relaxValidationFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool relaxValidationFlagSpecified {
            get {
                return this.relaxValidationFlagFieldSpecified;
            }
            set {
                this.relaxValidationFlagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum PLChanged {
            get {
                return this.pLChangedField;
            }
            set {
                this.pLChangedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PLChangedSpecified {
            get {
                return this.pLChangedFieldSpecified;
            }
            set {
                this.pLChangedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum serviceToCtryChanged {
            get {
                return this.serviceToCtryChangedField;
            }
            set {
                this.serviceToCtryChangedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool serviceToCtryChangedSpecified {
            get {
                return this.serviceToCtryChangedFieldSpecified;
            }
            set {
                this.serviceToCtryChangedFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class XaaSTermPayment {
        
        private System.DateTime requestedStartDateField;
        
        private bool requestedStartDateFieldSpecified;
        
        private System.DateTime requestedEndDateField;
        
        private bool requestedEndDateFieldSpecified;
        
        private System.DateTime startDateField;
        
        private bool startDateFieldSpecified;
        
        private System.DateTime endDateField;
        
        private bool endDateFieldSpecified;
        
        private string initialTermField;
        
        private string autoRenewalTermField;
        
        private string prepayTermField;
        
        private string remainingTermField;
        
        private string billingModelField;
        
        private long drawdownAdvanceAmtField;
        
        private bool drawdownAdvanceAmtFieldSpecified;
        
        private YNEnum oneTimeDiscountField;
        
        private bool oneTimeDiscountFieldSpecified;
        
        private YNEnum termChangeRequestedField;
        
        private bool termChangeRequestedFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime requestedStartDate {
            get {
                return this.requestedStartDateField;
            }
            set {
                this.requestedStartDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requestedStartDateSpecified {
            get {
                return this.requestedStartDateFieldSpecified;
            }
            set {
                this.requestedStartDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime requestedEndDate {
            get {
                return this.requestedEndDateField;
            }
            set {
                this.requestedEndDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requestedEndDateSpecified {
            get {
                return this.requestedEndDateFieldSpecified;
            }
            set {
                this.requestedEndDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime startDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startDateSpecified {
            get {
                return this.startDateFieldSpecified;
            }
            set {
                this.startDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime endDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endDateSpecified {
            get {
                return this.endDateFieldSpecified;
            }
            set {
                this.endDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string initialTerm {
            get {
                return this.initialTermField;
            }
            set {
                this.initialTermField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string autoRenewalTerm {
            get {
                return this.autoRenewalTermField;
            }
            set {
                this.autoRenewalTermField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string prepayTerm {
            get {
                return this.prepayTermField;
            }
            set {
                this.prepayTermField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string remainingTerm {
            get {
                return this.remainingTermField;
            }
            set {
                this.remainingTermField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string billingModel {
            get {
                return this.billingModelField;
            }
            set {
                this.billingModelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public long drawdownAdvanceAmt {
            get {
                return this.drawdownAdvanceAmtField;
            }
            set {
                this.drawdownAdvanceAmtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool drawdownAdvanceAmtSpecified {
            get {
                return this.drawdownAdvanceAmtFieldSpecified;
            }
            set {
                this.drawdownAdvanceAmtFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum oneTimeDiscount {
            get {
                return this.oneTimeDiscountField;
            }
            set {
                this.oneTimeDiscountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oneTimeDiscountSpecified {
            get {
                return this.oneTimeDiscountFieldSpecified;
            }
            set {
                this.oneTimeDiscountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum termChangeRequested {
            get {
                return this.termChangeRequestedField;
            }
            set {
                this.termChangeRequestedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool termChangeRequestedSpecified {
            get {
                return this.termChangeRequestedFieldSpecified;
            }
            set {
                this.termChangeRequestedFieldSpecified = value;
            }
        }
    }
}
