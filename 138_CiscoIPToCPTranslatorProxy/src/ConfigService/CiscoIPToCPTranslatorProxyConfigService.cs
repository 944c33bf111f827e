namespace CiscoIPToCPTranslatorProxy.ConfigService {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:common")]
    public class ServicePeriodType {
        
        private System.DateTime startDateField;
        
        private bool startDateFieldSpecified;
        
        private System.DateTime endDateField;
        
        private bool endDateFieldSpecified;
        
        private string durationField;
        
        private System.DateTime quoteLineStartDateField;
        
        private bool quoteLineStartDateFieldSpecified;
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime startDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startDateSpecified {
            get {
                return this.startDateFieldSpecified;
            }
            set {
                this.startDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime endDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endDateSpecified {
            get {
                return this.endDateFieldSpecified;
            }
            set {
                this.endDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime quoteLineStartDate {
            get {
                return this.quoteLineStartDateField;
            }
            set {
                this.quoteLineStartDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quoteLineStartDateSpecified {
            get {
                return this.quoteLineStartDateFieldSpecified;
            }
            set {
                this.quoteLineStartDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("quoteLineDuration", typeof(string), Order=4)]
        [System.Xml.Serialization.XmlElementAttribute("quoteLineEndDate", typeof(System.DateTime), DataType="date", Order=4)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public class SubscriptionSKUType {
        
        private string minQtyField;
        
        private string maxQtyField;
        
        private int defaultDurationField;
        
        private bool defaultDurationFieldSpecified;
        
        private DurationSkuType[] durationSKUListField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string minQty {
            get {
                return this.minQtyField;
            }
            set {
                this.minQtyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string maxQty {
            get {
                return this.maxQtyField;
            }
            set {
                this.maxQtyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int defaultDuration {
            get {
                return this.defaultDurationField;
            }
            set {
                this.defaultDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defaultDurationSpecified {
            get {
                return this.defaultDurationFieldSpecified;
            }
            set {
                this.defaultDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("durationSKUList", Order=3)]
        public DurationSkuType[] durationSKUList {
            get {
                return this.durationSKUListField;
            }
            set {
                this.durationSKUListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public class DurationSkuType {
        
        private string itemNameField;
        
        private string subscriptionDescField;
        
        private int durationField;
        
        private bool durationFieldSpecified;
        
        private int minFlexDurationField;
        
        private bool minFlexDurationFieldSpecified;
        
        private int maxFlexDurationField;
        
        private bool maxFlexDurationFieldSpecified;
        
        private YNEnum defaultField;
        
        private bool defaultFieldSpecified;
        
        private HierarchyEnum hierarchyField;
        
        private bool hierarchyFieldSpecified;
        
        private double unitListPriceField;
        
        private bool unitListPriceFieldSpecified;
        
        private double durationListPriceField;
        
        private bool durationListPriceFieldSpecified;
        
        private double extendedListPriceField;
        
        private bool extendedListPriceFieldSpecified;
        
        private double bundleDiscountField;
        
        private bool bundleDiscountFieldSpecified;
        
        private double discountAmountField;
        
        private bool discountAmountFieldSpecified;
        
        private double orignalUnitListPriceField;
        
        private bool orignalUnitListPriceFieldSpecified;
        
        private string memoMessageField;
        
        private AttributeInfo[] extendedAttributesField;
        
        private SolutionInfoType solutionInfoField;
        
        private string vipProgramField;
        
        private string vipRebateIndicatorField;
        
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
        public string subscriptionDesc {
            get {
                return this.subscriptionDescField;
            }
            set {
                this.subscriptionDescField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool durationSpecified {
            get {
                return this.durationFieldSpecified;
            }
            set {
                this.durationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int minFlexDuration {
            get {
                return this.minFlexDurationField;
            }
            set {
                this.minFlexDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool minFlexDurationSpecified {
            get {
                return this.minFlexDurationFieldSpecified;
            }
            set {
                this.minFlexDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int maxFlexDuration {
            get {
                return this.maxFlexDurationField;
            }
            set {
                this.maxFlexDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxFlexDurationSpecified {
            get {
                return this.maxFlexDurationFieldSpecified;
            }
            set {
                this.maxFlexDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public YNEnum @default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defaultSpecified {
            get {
                return this.defaultFieldSpecified;
            }
            set {
                this.defaultFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public HierarchyEnum hierarchy {
            get {
                return this.hierarchyField;
            }
            set {
                this.hierarchyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hierarchySpecified {
            get {
                return this.hierarchyFieldSpecified;
            }
            set {
                this.hierarchyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public double unitListPrice {
            get {
                return this.unitListPriceField;
            }
            set {
                this.unitListPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitListPriceSpecified {
            get {
                return this.unitListPriceFieldSpecified;
            }
            set {
                this.unitListPriceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public double durationListPrice {
            get {
                return this.durationListPriceField;
            }
            set {
                this.durationListPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool durationListPriceSpecified {
            get {
                return this.durationListPriceFieldSpecified;
            }
            set {
                this.durationListPriceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public double extendedListPrice {
            get {
                return this.extendedListPriceField;
            }
            set {
                this.extendedListPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool extendedListPriceSpecified {
            get {
                return this.extendedListPriceFieldSpecified;
            }
            set {
                this.extendedListPriceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public double bundleDiscount {
            get {
                return this.bundleDiscountField;
            }
            set {
                this.bundleDiscountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bundleDiscountSpecified {
            get {
                return this.bundleDiscountFieldSpecified;
            }
            set {
                this.bundleDiscountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public double discountAmount {
            get {
                return this.discountAmountField;
            }
            set {
                this.discountAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountAmountSpecified {
            get {
                return this.discountAmountFieldSpecified;
            }
            set {
                this.discountAmountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public double orignalUnitListPrice {
            get {
                return this.orignalUnitListPriceField;
            }
            set {
                this.orignalUnitListPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool orignalUnitListPriceSpecified {
            get {
                return this.orignalUnitListPriceFieldSpecified;
            }
            set {
                this.orignalUnitListPriceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string memoMessage {
            get {
                return this.memoMessageField;
            }
            set {
                this.memoMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=14)]
        [System.Xml.Serialization.XmlArrayItemAttribute("attribute", Namespace="urn:cisco:icw:config:common", IsNullable=false)]
        public AttributeInfo[] extendedAttributes {
            get {
                return this.extendedAttributesField;
            }
            set {
                this.extendedAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public SolutionInfoType solutionInfo {
            get {
                return this.solutionInfoField;
            }
            set {
                this.solutionInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string vipProgram {
            get {
                return this.vipProgramField;
            }
            set {
                this.vipProgramField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string vipRebateIndicator {
            get {
                return this.vipRebateIndicatorField;
            }
            set {
                this.vipRebateIndicatorField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:common")]
    public class AttributeInfo {
        
        private string nameField;
        
        private DataTypeEnum typeField;
        
        private FormatEnum fmtField;
        
        private bool fmtFieldSpecified;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DataTypeEnum type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FormatEnum fmt {
            get {
                return this.fmtField;
            }
            set {
                this.fmtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fmtSpecified {
            get {
                return this.fmtFieldSpecified;
            }
            set {
                this.fmtFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:common")]
    public class SolutionInfoType {
        
        private string solutionDescriptionField;
        
        private string categoryField;
        
        private string subCategoryField;
        
        private string solutionIdentifierField;
        
        private string componentIdField;
        
        private CSYNEnum isLockedField;
        
        private bool isLockedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string solutionDescription {
            get {
                return this.solutionDescriptionField;
            }
            set {
                this.solutionDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string subCategory {
            get {
                return this.subCategoryField;
            }
            set {
                this.subCategoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string solutionIdentifier {
            get {
                return this.solutionIdentifierField;
            }
            set {
                this.solutionIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string componentId {
            get {
                return this.componentIdField;
            }
            set {
                this.componentIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CSYNEnum isLocked {
            get {
                return this.isLockedField;
            }
            set {
                this.isLockedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isLockedSpecified {
            get {
                return this.isLockedFieldSpecified;
            }
            set {
                this.isLockedFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public class UIServiceType {
        
        private bool requiredProductBaseServiceField;
        
        private string brandField;
        
        private string serviceLevelDescField;
        
        private string serviceProgramNameField;
        
        private string serviceProgramDescField;
        
        private string serviceLevelGroupField;
        
        private YNEnum gspCotermField;
        
        private bool gspCotermFieldSpecified;
        
        private int minDurationField;
        
        private bool minDurationFieldSpecified;
        
        private int maxDurationField;
        
        private bool maxDurationFieldSpecified;
        
        private int minFlexDurationField;
        
        private bool minFlexDurationFieldSpecified;
        
        private int maxFlexDurationField;
        
        private bool maxFlexDurationFieldSpecified;
        
        public UIServiceType() {
            this.requiredProductBaseServiceField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool requiredProductBaseService {
            get {
                return this.requiredProductBaseServiceField;
            }
            set {
                this.requiredProductBaseServiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string brand {
            get {
                return this.brandField;
            }
            set {
                this.brandField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string serviceLevelDesc {
            get {
                return this.serviceLevelDescField;
            }
            set {
                this.serviceLevelDescField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string serviceProgramName {
            get {
                return this.serviceProgramNameField;
            }
            set {
                this.serviceProgramNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string serviceProgramDesc {
            get {
                return this.serviceProgramDescField;
            }
            set {
                this.serviceProgramDescField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string serviceLevelGroup {
            get {
                return this.serviceLevelGroupField;
            }
            set {
                this.serviceLevelGroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public YNEnum gspCoterm {
            get {
                return this.gspCotermField;
            }
            set {
                this.gspCotermField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gspCotermSpecified {
            get {
                return this.gspCotermFieldSpecified;
            }
            set {
                this.gspCotermFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int minDuration {
            get {
                return this.minDurationField;
            }
            set {
                this.minDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool minDurationSpecified {
            get {
                return this.minDurationFieldSpecified;
            }
            set {
                this.minDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int maxDuration {
            get {
                return this.maxDurationField;
            }
            set {
                this.maxDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxDurationSpecified {
            get {
                return this.maxDurationFieldSpecified;
            }
            set {
                this.maxDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int minFlexDuration {
            get {
                return this.minFlexDurationField;
            }
            set {
                this.minFlexDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool minFlexDurationSpecified {
            get {
                return this.minFlexDurationFieldSpecified;
            }
            set {
                this.minFlexDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int maxFlexDuration {
            get {
                return this.maxFlexDurationField;
            }
            set {
                this.maxFlexDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool maxFlexDurationSpecified {
            get {
                return this.maxFlexDurationFieldSpecified;
            }
            set {
                this.maxFlexDurationFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public class ServiceLineType : LineType {
        
        private string serviceLevelNameField;
        
        private double durationListPriceField;
        
        private bool durationListPriceFieldSpecified;
        
        private ServicePeriodType servicePeriodField;
        
        private YNEnum lessThanMinDurField;
        
        private bool lessThanMinDurFieldSpecified;
        
        private HierarchyEnum hierarchyField;
        
        private bool hierarchyFieldSpecified;
        
        private bool userSelectedField;
        
        private bool taxMandatoryAttachField;
        
        private int defaultDurationField;
        
        private bool defaultDurationFieldSpecified;
        
        private object[] itemsField;
        
        private AddressInfoType installSiteField;
        
        private UIServiceType uiElementsField;
        
        private long[] sourceLineIdField;
        
        private ErrorType[] messageField;
        
        private ServiceLineType[] serviceLineField;
        
        private SvcMnqAttrsType mnqAttributesField;
        
        private ServiceAttributesType serviceAttributesField;
        
        private ContractInfoType contractInfoField;
        
        private AttributeInfo[] extendedAttributesField;
        
        private SolutionInfoType solutionInfoField;
        
        private YNEnum subscriptionCoTermField;
        
        private bool subscriptionCoTermFieldSpecified;
        
        public ServiceLineType() {
            this.userSelectedField = false;
            this.taxMandatoryAttachField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string serviceLevelName {
            get {
                return this.serviceLevelNameField;
            }
            set {
                this.serviceLevelNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public double durationListPrice {
            get {
                return this.durationListPriceField;
            }
            set {
                this.durationListPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool durationListPriceSpecified {
            get {
                return this.durationListPriceFieldSpecified;
            }
            set {
                this.durationListPriceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ServicePeriodType servicePeriod {
            get {
                return this.servicePeriodField;
            }
            set {
                this.servicePeriodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public YNEnum lessThanMinDur {
            get {
                return this.lessThanMinDurField;
            }
            set {
                this.lessThanMinDurField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lessThanMinDurSpecified {
            get {
                return this.lessThanMinDurFieldSpecified;
            }
            set {
                this.lessThanMinDurFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public HierarchyEnum hierarchy {
            get {
                return this.hierarchyField;
            }
            set {
                this.hierarchyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hierarchySpecified {
            get {
                return this.hierarchyFieldSpecified;
            }
            set {
                this.hierarchyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool userSelected {
            get {
                return this.userSelectedField;
            }
            set {
                this.userSelectedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool taxMandatoryAttach {
            get {
                return this.taxMandatoryAttachField;
            }
            set {
                this.taxMandatoryAttachField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int defaultDuration {
            get {
                return this.defaultDurationField;
            }
            set {
                this.defaultDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defaultDurationSpecified {
            get {
                return this.defaultDurationFieldSpecified;
            }
            set {
                this.defaultDurationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("durationList", typeof(int), Order=8)]
        [System.Xml.Serialization.XmlElementAttribute("subscriptionSKU", typeof(SubscriptionSKUType), Order=8)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public AddressInfoType installSite {
            get {
                return this.installSiteField;
            }
            set {
                this.installSiteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public UIServiceType uiElements {
            get {
                return this.uiElementsField;
            }
            set {
                this.uiElementsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sourceLineId", Order=11)]
        public long[] sourceLineId {
            get {
                return this.sourceLineIdField;
            }
            set {
                this.sourceLineIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("message", Order=12)]
        public ErrorType[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("serviceLine", Order=13)]
        public ServiceLineType[] serviceLine {
            get {
                return this.serviceLineField;
            }
            set {
                this.serviceLineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public SvcMnqAttrsType mnqAttributes {
            get {
                return this.mnqAttributesField;
            }
            set {
                this.mnqAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public ServiceAttributesType serviceAttributes {
            get {
                return this.serviceAttributesField;
            }
            set {
                this.serviceAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public ContractInfoType contractInfo {
            get {
                return this.contractInfoField;
            }
            set {
                this.contractInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=17)]
        [System.Xml.Serialization.XmlArrayItemAttribute("attribute", Namespace="urn:cisco:icw:config:common", IsNullable=false)]
        public AttributeInfo[] extendedAttributes {
            get {
                return this.extendedAttributesField;
            }
            set {
                this.extendedAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public SolutionInfoType solutionInfo {
            get {
                return this.solutionInfoField;
            }
            set {
                this.solutionInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum subscriptionCoTerm {
            get {
                return this.subscriptionCoTermField;
            }
            set {
                this.subscriptionCoTermField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool subscriptionCoTermSpecified {
            get {
                return this.subscriptionCoTermFieldSpecified;
            }
            set {
                this.subscriptionCoTermFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:common")]
    public class SvcMnqAttrsType {
        
        private string channelProgramField;
        
        private string mnqDestEligFlagField;
        
        private string mnqWarnFlagField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string channelProgram {
            get {
                return this.channelProgramField;
            }
            set {
                this.channelProgramField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string mnqDestEligFlag {
            get {
                return this.mnqDestEligFlagField;
            }
            set {
                this.mnqDestEligFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mnqWarnFlag {
            get {
                return this.mnqWarnFlagField;
            }
            set {
                this.mnqWarnFlagField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public class ServiceAttributesType {
        
        private string memoMessageField;
        
        private ServiceTypeEnum serviceTypeField;
        
        private bool serviceTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string memoMessage {
            get {
                return this.memoMessageField;
            }
            set {
                this.memoMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ServiceTypeEnum serviceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool serviceTypeSpecified {
            get {
                return this.serviceTypeFieldSpecified;
            }
            set {
                this.serviceTypeFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public class ContractInfoType {
        
        private string sourceContractNumberField;
        
        private string targetContractNumberField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string sourceContractNumber {
            get {
                return this.sourceContractNumberField;
            }
            set {
                this.sourceContractNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string targetContractNumber {
            get {
                return this.targetContractNumberField;
            }
            set {
                this.targetContractNumberField = value;
            }
        }
    }
}
