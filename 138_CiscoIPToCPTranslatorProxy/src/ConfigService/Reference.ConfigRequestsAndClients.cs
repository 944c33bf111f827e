namespace CiscoIPToCPTranslatorProxy.ConfigService {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public class ConfigRequestType : ServiceRequestType {
        
        private UiActionEnum uiActionField;
        
        private bool uiActionFieldSpecified;
        
        private ConfigOperationEnum operationField;
        
        private ValidateOptionEnum validateOptionField;
        
        private bool validateOptionFieldSpecified;
        
        private System.DateTime runDateField;
        
        private bool runDateFieldSpecified;
        
        private PriceCheckOptionEnum priceCheckOptionField;
        
        private bool priceCheckOptionFieldSpecified;
        
        private bool repriceconfigsField;
        
        private ValidationErrorLevelEnum validationErrorLevelField;
        
        private bool validationErrorLevelFieldSpecified;
        
        private ResponsePathFormatEnum responsePathFormatField;
        
        private bool responsePathFormatFieldSpecified;
        
        private YNEnum overrideTimeStampField;
        
        private bool overrideTimeStampFieldSpecified;
        
        private DataControlEnum[] dataControlField;
        
        private ProcessControlEnum processControlField;
        
        private bool processControlFieldSpecified;
        
        private YNEnum attachSecondaryField;
        
        private bool attachSecondaryFieldSpecified;
        
        private HeaderType headerField;
        
        private MajorLineType[] majorLineField;
        
        private XaaSMajorLine[] xaasMajorLineField;
        
        private ASMajorLineType[] asMajorLineField;
        
        private ServiceLineType[] unlinkedServiceLineField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UiActionEnum uiAction {
            get {
                return this.uiActionField;
            }
            set {
                this.uiActionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool uiActionSpecified {
            get {
                return this.uiActionFieldSpecified;
            }
            set {
                this.uiActionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ConfigOperationEnum operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime runDate {
            get {
                return this.runDateField;
            }
            set {
                this.runDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool runDateSpecified {
            get {
                return this.runDateFieldSpecified;
            }
            set {
                this.runDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool repriceconfigs {
            get {
                return this.repriceconfigsField;
            }
            set {
                this.repriceconfigsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public YNEnum overrideTimeStamp {
            get {
                return this.overrideTimeStampField;
            }
            set {
                this.overrideTimeStampField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool overrideTimeStampSpecified {
            get {
                return this.overrideTimeStampFieldSpecified;
            }
            set {
                this.overrideTimeStampFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dataControl", Order=9)]
        public DataControlEnum[] dataControl {
            get {
                return this.dataControlField;
            }
            set {
                this.dataControlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public HeaderType header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("majorLine", Order=13)]
        public MajorLineType[] majorLine {
            get {
                return this.majorLineField;
            }
            set {
                this.majorLineField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("asMajorLine", Order=15)]
        public ASMajorLineType[] asMajorLine {
            get {
                return this.asMajorLineField;
            }
            set {
                this.asMajorLineField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("unlinkedServiceLine", Order=16)]
        public ServiceLineType[] unlinkedServiceLine {
            get {
                return this.unlinkedServiceLineField;
            }
            set {
                this.unlinkedServiceLineField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public class GetPricingProductFamilyRequestType : ServiceRequestType {
        
        private HeaderType headerField;
        
        private SearchCriteriaType searchCriteriaField;
        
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
        public SearchCriteriaType searchCriteria {
            get {
                return this.searchCriteriaField;
            }
            set {
                this.searchCriteriaField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public class GetItemListRequestType : ServiceRequestType {
        
        private HeaderType headerField;
        
        private HWItemTypeEnum itemTypeField;
        
        private PricingProductFamilyType pricingProductFamilyField;
        
        private SearchCriteriaType searchCriteriaField;
        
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
        public HWItemTypeEnum itemType {
            get {
                return this.itemTypeField;
            }
            set {
                this.itemTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PricingProductFamilyType pricingProductFamily {
            get {
                return this.pricingProductFamilyField;
            }
            set {
                this.pricingProductFamilyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public SearchCriteriaType searchCriteria {
            get {
                return this.searchCriteriaField;
            }
            set {
                this.searchCriteriaField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Config_Services_UserProfileClient : System.ServiceModel.ClientBase<Config_Services_UserProfile>, Config_Services_UserProfile {

        public Config_Services_UserProfileClient() {
        }

        public Config_Services_UserProfileClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public Config_Services_UserProfileClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public Config_Services_UserProfileClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public Config_Services_UserProfileClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UserProfileHandlerResponse Config_Services_UserProfile.UserProfileHandler(UserProfileHandlerRequest request) {
            return base.Channel.UserProfileHandler(request);
        }
        
        public UserProfileType UserProfileHandler(UserType UserProfileRequest) {
            UserProfileHandlerRequest inValue = new UserProfileHandlerRequest();
            inValue.UserProfileRequest = UserProfileRequest;
            UserProfileHandlerResponse retVal = ((Config_Services_UserProfile)(this)).UserProfileHandler(inValue);
            return retVal.UserProfileResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UserProfileHandlerResponse> Config_Services_UserProfile.UserProfileHandlerAsync(UserProfileHandlerRequest request) {
            return base.Channel.UserProfileHandlerAsync(request);
        }
        
        public System.Threading.Tasks.Task<UserProfileHandlerResponse> UserProfileHandlerAsync(UserType UserProfileRequest) {
            UserProfileHandlerRequest inValue = new UserProfileHandlerRequest();
            inValue.UserProfileRequest = UserProfileRequest;
            return ((Config_Services_UserProfile)(this)).UserProfileHandlerAsync(inValue);
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Config_Services_ValidateConfigsClient : System.ServiceModel.ClientBase<Config_Services_ValidateConfigs>, Config_Services_ValidateConfigs {

        public Config_Services_ValidateConfigsClient() {
        }

        public Config_Services_ValidateConfigsClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public Config_Services_ValidateConfigsClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public Config_Services_ValidateConfigsClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public Config_Services_ValidateConfigsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ValidateConfigsResponse Config_Services_ValidateConfigs.ValidateConfigs(ValidateConfigsRequest request) {
            return base.Channel.ValidateConfigs(request);
        }
        
        public ConfigResponseType ValidateConfigs(ConfigRequestType ConfigRequest) {
            ValidateConfigsRequest inValue = new ValidateConfigsRequest();
            inValue.ConfigRequest = ConfigRequest;
            ValidateConfigsResponse retVal = ((Config_Services_ValidateConfigs)(this)).ValidateConfigs(inValue);
            return retVal.ConfigResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ValidateConfigsResponse> Config_Services_ValidateConfigs.ValidateConfigsAsync(ValidateConfigsRequest request) {
            return base.Channel.ValidateConfigsAsync(request);
        }
        
        public System.Threading.Tasks.Task<ValidateConfigsResponse> ValidateConfigsAsync(ConfigRequestType ConfigRequest) {
            ValidateConfigsRequest inValue = new ValidateConfigsRequest();
            inValue.ConfigRequest = ConfigRequest;
            return ((Config_Services_ValidateConfigs)(this)).ValidateConfigsAsync(inValue);
        }
    }
}
