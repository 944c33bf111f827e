#pragma warning disable 1591

namespace CiscoIPToCPTranslatorProxy.ConfigService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class AssembleConfigRequestType : ServiceRequestType {
        
        private businessProcessEnum businessProcessField;
        
        private ValidateOptionEnum validateOptionField;
        
        private bool validateOptionFieldSpecified;
        
        private PriceCheckOptionEnum priceCheckOptionField;
        
        private bool priceCheckOptionFieldSpecified;
        
        private YNEnum repriceconfigsField;
        
        private ValidationErrorLevelEnum validationErrorLevelField;
        
        private bool validationErrorLevelFieldSpecified;
        
        private ResponsePathFormatEnum responsePathFormatField;
        
        private bool responsePathFormatFieldSpecified;
        
        private DataControlEnum[] dataControlField;
        
        private ProcessControlEnum processControlField;
        
        private bool processControlFieldSpecified;
        
        private string solutionIdentifierField;
        
        private HeaderType headerField;
        
        private YNEnum flexServiceDurationField;
        
        private bool flexServiceDurationFieldSpecified;
        
        private YNEnum flexSubscriptionDurationField;
        
        private bool flexSubscriptionDurationFieldSpecified;
        
        private LineItemType[] lineItemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public businessProcessEnum businessProcess {
            get {
                return this.businessProcessField;
            }
            set {
                this.businessProcessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PriceCheckOptionEnum priceCheckOption {
            get {
                return this.priceCheckOptionField;
            }
            set {
                this.priceCheckOptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool priceCheckOptionSpecified {
            get {
                return this.priceCheckOptionFieldSpecified;
            }
            set {
                this.priceCheckOptionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public YNEnum repriceconfigs {
            get {
                return this.repriceconfigsField;
            }
            set {
                this.repriceconfigsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ValidationErrorLevelEnum validationErrorLevel {
            get {
                return this.validationErrorLevelField;
            }
            set {
                this.validationErrorLevelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool validationErrorLevelSpecified {
            get {
                return this.validationErrorLevelFieldSpecified;
            }
            set {
                this.validationErrorLevelFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public ResponsePathFormatEnum responsePathFormat {
            get {
                return this.responsePathFormatField;
            }
            set {
                this.responsePathFormatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool responsePathFormatSpecified {
            get {
                return this.responsePathFormatFieldSpecified;
            }
            set {
                this.responsePathFormatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dataControl", Order=6)]
        public DataControlEnum[] dataControl {
            get {
                return this.dataControlField;
            }
            set {
                this.dataControlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string solutionIdentifier {
            get {
                return this.solutionIdentifierField;
            }
            set {
                this.solutionIdentifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public HeaderType header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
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
        [System.Xml.Serialization.XmlElementAttribute("lineItem", Order=12)]
        public LineItemType[] lineItem {
            get {
                return this.lineItemField;
            }
            set {
                this.lineItemField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ManageSolutionRequestType : ServiceRequestType {
        
        private MSOperationEnum operationField;
        
        private long[] solutionIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public MSOperationEnum operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("solutionId", Order=1)]
        public long[] solutionId {
            get {
                return this.solutionIdField;
            }
            set {
                this.solutionIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class FindSubscriptionRequestType : ServiceRequestType {
        
        private HeaderType headerField;
        
        private FindSubOperationEnum operationField;
        
        private bool pricingRequiredField;
        
        private ProcessControlEnum processControlField;
        
        private bool processControlFieldSpecified;
        
        private TransactionCodeEnum transactionCodeField;
        
        private bool transactionCodeFieldSpecified;
        
        private string bundleNameField;
        
        private string atoNameField;
        
        private ProductLineType[] productLinesField;
        
        private bool autoSelectRequiredField;
        
        private YNEnum flexSubscriptionDurationField;
        
        private bool flexSubscriptionDurationFieldSpecified;
        
        private YNEnum allQtyBandsRequiredField;
        
        private bool allQtyBandsRequiredFieldSpecified;
        
        private string userPrefDurationField;
        
        private YNEnum flexRangeField;
        
        private bool flexRangeFieldSpecified;
        
        public FindSubscriptionRequestType() {
            this.pricingRequiredField = false;
            this.autoSelectRequiredField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public HeaderType Header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FindSubOperationEnum operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool pricingRequired {
            get {
                return this.pricingRequiredField;
            }
            set {
                this.pricingRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string bundleName {
            get {
                return this.bundleNameField;
            }
            set {
                this.bundleNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string atoName {
            get {
                return this.atoNameField;
            }
            set {
                this.atoNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("productLines", Order=7)]
        public ProductLineType[] productLines {
            get {
                return this.productLinesField;
            }
            set {
                this.productLinesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool autoSelectRequired {
            get {
                return this.autoSelectRequiredField;
            }
            set {
                this.autoSelectRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public YNEnum allQtyBandsRequired {
            get {
                return this.allQtyBandsRequiredField;
            }
            set {
                this.allQtyBandsRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allQtyBandsRequiredSpecified {
            get {
                return this.allQtyBandsRequiredFieldSpecified;
            }
            set {
                this.allQtyBandsRequiredFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=11)]
        public string userPrefDuration {
            get {
                return this.userPrefDurationField;
            }
            set {
                this.userPrefDurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class FindSecondaryServicesRequestType : ServiceRequestType {
        
        private HeaderType headerField;
        
        private MajorLineType majorLineField;
        
        private ServiceLineType[] unionSecondaryServiceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public HeaderType header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MajorLineType majorLine {
            get {
                return this.majorLineField;
            }
            set {
                this.majorLineField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("unionSecondaryService", Order=2)]
        public ServiceLineType[] unionSecondaryService {
            get {
                return this.unionSecondaryServiceField;
            }
            set {
                this.unionSecondaryServiceField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class FindServicesRequestType : ServiceRequestType {
        
        private FindSrvOperationEnum operationField;
        
        private ProcessControlEnum processControlField;
        
        private bool processControlFieldSpecified;
        
        private HeaderType headerField;
        
        private MajorLineType[] majorLineField;
        
        private bool findSubscriptionField;
        
        private bool findProdBasedServiceField;
        
        private bool validateServiceField;
        
        private bool aSLRequiredField;
        
        private bool pricingRequiredField;
        
        private string bundleNameField;
        
        private bool autoSelectRequiredField;
        
        private YNEnum excludeProgramLOVField;
        
        private bool excludeProgramLOVFieldSpecified;
        
        private YNEnum allQtyBandsRequiredField;
        
        private bool allQtyBandsRequiredFieldSpecified;
        
        private YNEnum attachSecondaryField;
        
        private bool attachSecondaryFieldSpecified;
        
        private string userPrefDurationField;
        
        public FindServicesRequestType() {
            this.findSubscriptionField = false;
            this.findProdBasedServiceField = false;
            this.validateServiceField = false;
            this.aSLRequiredField = false;
            this.pricingRequiredField = false;
            this.autoSelectRequiredField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FindSrvOperationEnum operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public HeaderType header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("majorLine", Order=3)]
        public MajorLineType[] majorLine {
            get {
                return this.majorLineField;
            }
            set {
                this.majorLineField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool findSubscription {
            get {
                return this.findSubscriptionField;
            }
            set {
                this.findSubscriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool findProdBasedService {
            get {
                return this.findProdBasedServiceField;
            }
            set {
                this.findProdBasedServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool validateService {
            get {
                return this.validateServiceField;
            }
            set {
                this.validateServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ASLRequired {
            get {
                return this.aSLRequiredField;
            }
            set {
                this.aSLRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool pricingRequired {
            get {
                return this.pricingRequiredField;
            }
            set {
                this.pricingRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string bundleName {
            get {
                return this.bundleNameField;
            }
            set {
                this.bundleNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool autoSelectRequired {
            get {
                return this.autoSelectRequiredField;
            }
            set {
                this.autoSelectRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public YNEnum excludeProgramLOV {
            get {
                return this.excludeProgramLOVField;
            }
            set {
                this.excludeProgramLOVField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool excludeProgramLOVSpecified {
            get {
                return this.excludeProgramLOVFieldSpecified;
            }
            set {
                this.excludeProgramLOVFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public YNEnum allQtyBandsRequired {
            get {
                return this.allQtyBandsRequiredField;
            }
            set {
                this.allQtyBandsRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allQtyBandsRequiredSpecified {
            get {
                return this.allQtyBandsRequiredFieldSpecified;
            }
            set {
                this.allQtyBandsRequiredFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public YNEnum attachSecondary {
            get {
                return this.attachSecondaryField;
            }
            set {
                this.attachSecondaryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool attachSecondarySpecified {
            get {
                return this.attachSecondaryFieldSpecified;
            }
            set {
                this.attachSecondaryFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=14)]
        public string userPrefDuration {
            get {
                return this.userPrefDurationField;
            }
            set {
                this.userPrefDurationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ServiceLevelDetailsRequestType : ServiceRequestType {
        
        private HeaderType headerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public HeaderType Header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ImportSavedConfigsRequestType : ServiceRequestType {
        
        private string customerNumberField;
        
        private string billToIdField;
        
        private UserInfoType userInfoField;
        
        private PriceListType priceListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string customerNumber {
            get {
                return this.customerNumberField;
            }
            set {
                this.customerNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string billToId {
            get {
                return this.billToIdField;
            }
            set {
                this.billToIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public UserInfoType userInfo {
            get {
                return this.userInfoField;
            }
            set {
                this.userInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public PriceListType priceList {
            get {
                return this.priceListField;
            }
            set {
                this.priceListField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class RetrieveAttributesRequestType : ServiceRequestType {
        
        private string[] itemNameField;
        
        private YNEnum includeSkuCategoryField;
        
        private bool includeSkuCategoryFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("itemName", Order=0)]
        public string[] itemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public YNEnum includeSkuCategory {
            get {
                return this.includeSkuCategoryField;
            }
            set {
                this.includeSkuCategoryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeSkuCategorySpecified {
            get {
                return this.includeSkuCategoryFieldSpecified;
            }
            set {
                this.includeSkuCategoryFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ConfigSearchRequestType : ServiceRequestType {
        
        private DataControlEnum[] dataControlField;
        
        private ProcessControlEnum processControlField;
        
        private bool processControlFieldSpecified;
        
        private SearchControlEnum searchControlField;
        
        private bool searchControlFieldSpecified;
        
        private HeaderType headerField;
        
        private string searchValueField;
        
        private long quantityField;
        
        private bool quantityFieldSpecified;
        
        private bool exactSearchField;
        
        private YNEnum attachSecondaryField;
        
        private bool attachSecondaryFieldSpecified;
        
        private SolutionInfoType solutionInfoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dataControl", Order=0)]
        public DataControlEnum[] dataControl {
            get {
                return this.dataControlField;
            }
            set {
                this.dataControlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SearchControlEnum searchControl {
            get {
                return this.searchControlField;
            }
            set {
                this.searchControlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool searchControlSpecified {
            get {
                return this.searchControlFieldSpecified;
            }
            set {
                this.searchControlFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public HeaderType Header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string searchValue {
            get {
                return this.searchValueField;
            }
            set {
                this.searchValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public long quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantitySpecified {
            get {
                return this.quantityFieldSpecified;
            }
            set {
                this.quantityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool exactSearch {
            get {
                return this.exactSearchField;
            }
            set {
                this.exactSearchField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public YNEnum attachSecondary {
            get {
                return this.attachSecondaryField;
            }
            set {
                this.attachSecondaryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool attachSecondarySpecified {
            get {
                return this.attachSecondaryFieldSpecified;
            }
            set {
                this.attachSecondaryFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public SolutionInfoType solutionInfo {
            get {
                return this.solutionInfoField;
            }
            set {
                this.solutionInfoField = value;
            }
        }
    }
}

#pragma warning restore 1591
