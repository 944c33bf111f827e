namespace CiscoIPToCPTranslatorProxy.ConfigService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ReasonInfo {
        
        private string codeField;
        
        private string reasonField;
        
        private string commentField;
        
        private YNEnum casacadeField;
        
        private bool casacadeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public YNEnum casacade {
            get {
                return this.casacadeField;
            }
            set {
                this.casacadeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool casacadeSpecified {
            get {
                return this.casacadeFieldSpecified;
            }
            set {
                this.casacadeFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ServiceLevelType {
        
        private string nameField;
        
        private string descriptionField;
        
        private string programNameField;
        
        private string programDescriptionField;
        
        private string advHardwareReplacementField;
        
        private string onsiteFieldEngineerField;
        
        private string softwareUpdateField;
        
        private string gspRankField;
        
        private string gspAttachmentLevelField;
        
        private string durationListField;
        
        private int flexMinDurationField;
        
        private bool flexMinDurationFieldSpecified;
        
        private int flexMaxDurationField;
        
        private bool flexMaxDurationFieldSpecified;
        
        private string configCompatibleListField;
        
        private AttributeInfo[] extendedAttributesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string programName {
            get {
                return this.programNameField;
            }
            set {
                this.programNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string programDescription {
            get {
                return this.programDescriptionField;
            }
            set {
                this.programDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string advHardwareReplacement {
            get {
                return this.advHardwareReplacementField;
            }
            set {
                this.advHardwareReplacementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string onsiteFieldEngineer {
            get {
                return this.onsiteFieldEngineerField;
            }
            set {
                this.onsiteFieldEngineerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string softwareUpdate {
            get {
                return this.softwareUpdateField;
            }
            set {
                this.softwareUpdateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string gspRank {
            get {
                return this.gspRankField;
            }
            set {
                this.gspRankField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string gspAttachmentLevel {
            get {
                return this.gspAttachmentLevelField;
            }
            set {
                this.gspAttachmentLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string durationList {
            get {
                return this.durationListField;
            }
            set {
                this.durationListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int flexMinDuration {
            get {
                return this.flexMinDurationField;
            }
            set {
                this.flexMinDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool flexMinDurationSpecified {
            get {
                return this.flexMinDurationFieldSpecified;
            }
            set {
                this.flexMinDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int flexMaxDuration {
            get {
                return this.flexMaxDurationField;
            }
            set {
                this.flexMaxDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool flexMaxDurationSpecified {
            get {
                return this.flexMaxDurationFieldSpecified;
            }
            set {
                this.flexMaxDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string configCompatibleList {
            get {
                return this.configCompatibleListField;
            }
            set {
                this.configCompatibleListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=13)]
        [System.Xml.Serialization.XmlArrayItemAttribute("attribute", Namespace="urn:cisco:icw:config:common", IsNullable=false)]
        public AttributeInfo[] extendedAttributes {
            get {
                return this.extendedAttributesField;
            }
            set {
                this.extendedAttributesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ServiceProgramType {
        
        private string nameField;
        
        private string descriptionField;
        
        private string programRankField;
        
        private ServiceLevelType[] serviceLevelsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string programRank {
            get {
                return this.programRankField;
            }
            set {
                this.programRankField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("serviceLevels", Order=3)]
        public ServiceLevelType[] serviceLevels {
            get {
                return this.serviceLevelsField;
            }
            set {
                this.serviceLevelsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ItemListType {
        
        private string itemNameField;
        
        private string leadTimeField;
        
        private YNEnum nphFlagField;
        
        private bool nphFlagFieldSpecified;
        
        private System.DateTime nphDateField;
        
        private bool nphDateFieldSpecified;
        
        private YNEnum plhFlagField;
        
        private bool plhFlagFieldSpecified;
        
        private string eRPItemTypeField;
        
        private YNEnum serviceableField;
        
        private bool serviceableFieldSpecified;
        
        private YNEnum configurableField;
        
        private bool configurableFieldSpecified;
        
        private YNEnum orderableField;
        
        private bool orderableFieldSpecified;
        
        private YNEnum webOrderableField;
        
        private bool webOrderableFieldSpecified;
        
        private YNEnum endOfSaleField;
        
        private bool endOfSaleFieldSpecified;
        
        private string deliveryOptionField;
        
        private YNEnum mandatorySubscriptionField;
        
        private bool mandatorySubscriptionFieldSpecified;
        
        private YNEnum productSubscribableField;
        
        private bool productSubscribableFieldSpecified;
        
        private YNEnum productRequireServiceField;
        
        private bool productRequireServiceFieldSpecified;
        
        private YNEnum uiExcludeField;
        
        private bool uiExcludeFieldSpecified;
        
        private YNEnum majorLineField;
        
        private bool majorLineFieldSpecified;
        
        private YNEnum bundleField;
        
        private bool bundleFieldSpecified;
        
        private ICWAvailabilityEnum icwAvailabilityField;
        
        private bool icwAvailabilityFieldSpecified;
        
        private AdditionalItemInfoEnum additionalItemInfoField;
        
        private bool additionalItemInfoFieldSpecified;
        
        private string skuCategoryField;
        
        private YNEnum tncMLBField;
        
        private bool tncMLBFieldSpecified;
        
        private YNEnum tAAFlagField;
        
        private bool tAAFlagFieldSpecified;
        
        private YNEnum tEPFlagField;
        
        private bool tEPFlagFieldSpecified;
        
        private YNEnum restrictedToTAAField;
        
        private bool restrictedToTAAFieldSpecified;
        
        private string tAAMappingSkuField;
        
        private TnBTypeEnum tnBFlagField;
        
        private bool tnBFlagFieldSpecified;
        
        private YNEnum cryptoFlagField;
        
        private bool cryptoFlagFieldSpecified;
        
        private string standardDurationField;
        
        private string erpFamilyNameField;
        
        private string productIdentifierField;
        
        private YNEnum iosFlagField;
        
        private bool iosFlagFieldSpecified;
        
        private string smartAccountRequiredField;
        
        private YNEnum userSpecifiedStartDateField;
        
        private bool userSpecifiedStartDateFieldSpecified;
        
        private string productOffsetField;
        
        private ErrorType[] messageField;
        
        private YNEnum xaasMLBField;
        
        private bool xaasMLBFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string itemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string leadTime {
            get {
                return this.leadTimeField;
            }
            set {
                this.leadTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public YNEnum nphFlag {
            get {
                return this.nphFlagField;
            }
            set {
                this.nphFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nphFlagSpecified {
            get {
                return this.nphFlagFieldSpecified;
            }
            set {
                this.nphFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime nphDate {
            get {
                return this.nphDateField;
            }
            set {
                this.nphDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nphDateSpecified {
            get {
                return this.nphDateFieldSpecified;
            }
            set {
                this.nphDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public YNEnum plhFlag {
            get {
                return this.plhFlagField;
            }
            set {
                this.plhFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool plhFlagSpecified {
            get {
                return this.plhFlagFieldSpecified;
            }
            set {
                this.plhFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ERPItemType {
            get {
                return this.eRPItemTypeField;
            }
            set {
                this.eRPItemTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public YNEnum serviceable {
            get {
                return this.serviceableField;
            }
            set {
                this.serviceableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool serviceableSpecified {
            get {
                return this.serviceableFieldSpecified;
            }
            set {
                this.serviceableFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public YNEnum configurable {
            get {
                return this.configurableField;
            }
            set {
                this.configurableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool configurableSpecified {
            get {
                return this.configurableFieldSpecified;
            }
            set {
                this.configurableFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public YNEnum orderable {
            get {
                return this.orderableField;
            }
            set {
                this.orderableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool orderableSpecified {
            get {
                return this.orderableFieldSpecified;
            }
            set {
                this.orderableFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public YNEnum webOrderable {
            get {
                return this.webOrderableField;
            }
            set {
                this.webOrderableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool webOrderableSpecified {
            get {
                return this.webOrderableFieldSpecified;
            }
            set {
                this.webOrderableFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public YNEnum endOfSale {
            get {
                return this.endOfSaleField;
            }
            set {
                this.endOfSaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endOfSaleSpecified {
            get {
                return this.endOfSaleFieldSpecified;
            }
            set {
                this.endOfSaleFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string deliveryOption {
            get {
                return this.deliveryOptionField;
            }
            set {
                this.deliveryOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public YNEnum mandatorySubscription {
            get {
                return this.mandatorySubscriptionField;
            }
            set {
                this.mandatorySubscriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mandatorySubscriptionSpecified {
            get {
                return this.mandatorySubscriptionFieldSpecified;
            }
            set {
                this.mandatorySubscriptionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public YNEnum productSubscribable {
            get {
                return this.productSubscribableField;
            }
            set {
                this.productSubscribableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool productSubscribableSpecified {
            get {
                return this.productSubscribableFieldSpecified;
            }
            set {
                this.productSubscribableFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public YNEnum productRequireService {
            get {
                return this.productRequireServiceField;
            }
            set {
                this.productRequireServiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool productRequireServiceSpecified {
            get {
                return this.productRequireServiceFieldSpecified;
            }
            set {
                this.productRequireServiceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public YNEnum uiExclude {
            get {
                return this.uiExcludeField;
            }
            set {
                this.uiExcludeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool uiExcludeSpecified {
            get {
                return this.uiExcludeFieldSpecified;
            }
            set {
                this.uiExcludeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public YNEnum majorLine {
            get {
                return this.majorLineField;
            }
            set {
                this.majorLineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool majorLineSpecified {
            get {
                return this.majorLineFieldSpecified;
            }
            set {
                this.majorLineFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public YNEnum bundle {
            get {
                return this.bundleField;
            }
            set {
                this.bundleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bundleSpecified {
            get {
                return this.bundleFieldSpecified;
            }
            set {
                this.bundleFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public ICWAvailabilityEnum icwAvailability {
            get {
                return this.icwAvailabilityField;
            }
            set {
                this.icwAvailabilityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool icwAvailabilitySpecified {
            get {
                return this.icwAvailabilityFieldSpecified;
            }
            set {
                this.icwAvailabilityFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public AdditionalItemInfoEnum additionalItemInfo {
            get {
                return this.additionalItemInfoField;
            }
            set {
                this.additionalItemInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool additionalItemInfoSpecified {
            get {
                return this.additionalItemInfoFieldSpecified;
            }
            set {
                this.additionalItemInfoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string skuCategory {
            get {
                return this.skuCategoryField;
            }
            set {
                this.skuCategoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public YNEnum tncMLB {
            get {
                return this.tncMLBField;
            }
            set {
                this.tncMLBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tncMLBSpecified {
            get {
                return this.tncMLBFieldSpecified;
            }
            set {
                this.tncMLBFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public YNEnum TAAFlag {
            get {
                return this.tAAFlagField;
            }
            set {
                this.tAAFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TAAFlagSpecified {
            get {
                return this.tAAFlagFieldSpecified;
            }
            set {
                this.tAAFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public YNEnum TEPFlag {
            get {
                return this.tEPFlagField;
            }
            set {
                this.tEPFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TEPFlagSpecified {
            get {
                return this.tEPFlagFieldSpecified;
            }
            set {
                this.tEPFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public YNEnum RestrictedToTAA {
            get {
                return this.restrictedToTAAField;
            }
            set {
                this.restrictedToTAAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RestrictedToTAASpecified {
            get {
                return this.restrictedToTAAFieldSpecified;
            }
            set {
                this.restrictedToTAAFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string TAAMappingSku {
            get {
                return this.tAAMappingSkuField;
            }
            set {
                this.tAAMappingSkuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public TnBTypeEnum TnBFlag {
            get {
                return this.tnBFlagField;
            }
            set {
                this.tnBFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TnBFlagSpecified {
            get {
                return this.tnBFlagFieldSpecified;
            }
            set {
                this.tnBFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public YNEnum cryptoFlag {
            get {
                return this.cryptoFlagField;
            }
            set {
                this.cryptoFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cryptoFlagSpecified {
            get {
                return this.cryptoFlagFieldSpecified;
            }
            set {
                this.cryptoFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string standardDuration {
            get {
                return this.standardDurationField;
            }
            set {
                this.standardDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string erpFamilyName {
            get {
                return this.erpFamilyNameField;
            }
            set {
                this.erpFamilyNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string productIdentifier {
            get {
                return this.productIdentifierField;
            }
            set {
                this.productIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public YNEnum iosFlag {
            get {
                return this.iosFlagField;
            }
            set {
                this.iosFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool iosFlagSpecified {
            get {
                return this.iosFlagFieldSpecified;
            }
            set {
                this.iosFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string smartAccountRequired {
            get {
                return this.smartAccountRequiredField;
            }
            set {
                this.smartAccountRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public YNEnum userSpecifiedStartDate {
            get {
                return this.userSpecifiedStartDateField;
            }
            set {
                this.userSpecifiedStartDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool userSpecifiedStartDateSpecified {
            get {
                return this.userSpecifiedStartDateFieldSpecified;
            }
            set {
                this.userSpecifiedStartDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=34)]
        public string productOffset {
            get {
                return this.productOffsetField;
            }
            set {
                this.productOffsetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("message", Order=35)]
        public ErrorType[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public YNEnum xaasMLB {
            get {
                return this.xaasMLBField;
            }
            set {
                this.xaasMLBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xaasMLBSpecified {
            get {
                return this.xaasMLBFieldSpecified;
            }
            set {
                this.xaasMLBFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:common")]
    public partial class HeaderMnqAttrsType {
        
        private string billToTheaterField;
        
        private string billToGeoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string billToTheater {
            get {
                return this.billToTheaterField;
            }
            set {
                this.billToTheaterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string billToGeo {
            get {
                return this.billToGeoField;
            }
            set {
                this.billToGeoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class SKUDetailsType {
        
        private string itemNameField;
        
        private string itemTypeField;
        
        private string descriptionField;
        
        private PriceListType priceListInfoField;
        
        private string itemPriceField;
        
        private string leadTimeInDaysField;
        
        private AdditionalItemInfoEnum additionalItemInfoField;
        
        private bool additionalItemInfoFieldSpecified;
        
        private YNEnum tAAFlagField;
        
        private bool tAAFlagFieldSpecified;
        
        private YNEnum tEPFlagField;
        
        private bool tEPFlagFieldSpecified;
        
        private string memoMessageField;
        
        private TnBTypeEnum tnBFlagField;
        
        private bool tnBFlagFieldSpecified;
        
        private YNEnum cryptoFlagField;
        
        private bool cryptoFlagFieldSpecified;
        
        private AttributeInfo[] extendedAttributesField;
        
        private ErrorType[] messageField;
        
        private YNEnum distiOnlyField;
        
        private bool distiOnlyFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string itemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string itemType {
            get {
                return this.itemTypeField;
            }
            set {
                this.itemTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public PriceListType priceListInfo {
            get {
                return this.priceListInfoField;
            }
            set {
                this.priceListInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string itemPrice {
            get {
                return this.itemPriceField;
            }
            set {
                this.itemPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string leadTimeInDays {
            get {
                return this.leadTimeInDaysField;
            }
            set {
                this.leadTimeInDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public AdditionalItemInfoEnum additionalItemInfo {
            get {
                return this.additionalItemInfoField;
            }
            set {
                this.additionalItemInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool additionalItemInfoSpecified {
            get {
                return this.additionalItemInfoFieldSpecified;
            }
            set {
                this.additionalItemInfoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public YNEnum TAAFlag {
            get {
                return this.tAAFlagField;
            }
            set {
                this.tAAFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TAAFlagSpecified {
            get {
                return this.tAAFlagFieldSpecified;
            }
            set {
                this.tAAFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public YNEnum TEPFlag {
            get {
                return this.tEPFlagField;
            }
            set {
                this.tEPFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TEPFlagSpecified {
            get {
                return this.tEPFlagFieldSpecified;
            }
            set {
                this.tEPFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string memoMessage {
            get {
                return this.memoMessageField;
            }
            set {
                this.memoMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public TnBTypeEnum TnBFlag {
            get {
                return this.tnBFlagField;
            }
            set {
                this.tnBFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TnBFlagSpecified {
            get {
                return this.tnBFlagFieldSpecified;
            }
            set {
                this.tnBFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public YNEnum cryptoFlag {
            get {
                return this.cryptoFlagField;
            }
            set {
                this.cryptoFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cryptoFlagSpecified {
            get {
                return this.cryptoFlagFieldSpecified;
            }
            set {
                this.cryptoFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=12)]
        [System.Xml.Serialization.XmlArrayItemAttribute("attribute", Namespace="urn:cisco:icw:config:common", IsNullable=false)]
        public AttributeInfo[] extendedAttributes {
            get {
                return this.extendedAttributesField;
            }
            set {
                this.extendedAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("message", Order=13)]
        public ErrorType[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum distiOnly {
            get {
                return this.distiOnlyField;
            }
            set {
                this.distiOnlyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distiOnlySpecified {
            get {
                return this.distiOnlyFieldSpecified;
            }
            set {
                this.distiOnlyFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:common")]
    public partial class StatsType {
        
        private string keyField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
