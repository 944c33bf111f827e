namespace CiscoIPToCPTranslatorProxy.ConfigService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class XaaSMinorLine : XaaSLine {
        
        private ActionMinorEnum actionTagField;
        
        private bool actionTagFieldSpecified;
        
        private long usageQuantityField;
        
        private YNEnum defaultField;
        
        private bool defaultFieldSpecified;
        
        private string uomField;
        
        private string billingTypeField;
        
        private string chargeTypeField;
        
        private string licenseModelField;
        
        private string termField;
        
        private System.DateTime provisionedDateField;
        
        private bool provisionedDateFieldSpecified;
        
        private decimal remainingTermField;
        
        private bool remainingTermFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ActionMinorEnum actionTag {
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
        public long usageQuantity {
            get {
                return this.usageQuantityField;
            }
            set {
                this.usageQuantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public YNEnum @default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defaultSpecified {
            get {
                return this.defaultFieldSpecified;
            }
            set {
                this.defaultFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string uom {
            get {
                return this.uomField;
            }
            set {
                this.uomField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string billingType {
            get {
                return this.billingTypeField;
            }
            set {
                this.billingTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string chargeType {
            get {
                return this.chargeTypeField;
            }
            set {
                this.chargeTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string licenseModel {
            get {
                return this.licenseModelField;
            }
            set {
                this.licenseModelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=7)]
        public string term {
            get {
                return this.termField;
            }
            set {
                this.termField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=8)]
        public System.DateTime provisionedDate {
            get {
                return this.provisionedDateField;
            }
            set {
                this.provisionedDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool provisionedDateSpecified {
            get {
                return this.provisionedDateFieldSpecified;
            }
            set {
                this.provisionedDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal remainingTerm {
            get {
                return this.remainingTermField;
            }
            set {
                this.remainingTermField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool remainingTermSpecified {
            get {
                return this.remainingTermFieldSpecified;
            }
            set {
                this.remainingTermFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XaaSMinorLine))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XaaSMajorLine))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class XaaSLine {
        
        private long lineIdField;
        
        private bool lineIdFieldSpecified;
        
        private long refLineIdField;
        
        private bool refLineIdFieldSpecified;
        
        private string itemNameField;
        
        private LineTypeEnum lineTypeField;
        
        private bool lineTypeFieldSpecified;
        
        private long quantityField;
        
        private string configPathField;
        
        private string itemPathField;
        
        private SelectionType selectionFlagField;
        
        private string descriptionField;
        
        private string uiLineNumberField;
        
        private string leadTimeField;
        
        private PricingAttribute pricingInfoField;
        
        private long[] sourceLineIdField;
        
        private ErrorType[] messageField;
        
        private bool uiHideField;
        
        private AdditionalItemInfoEnum additionalItemInfoField;
        
        private bool additionalItemInfoFieldSpecified;
        
        private DeliveryOptionType deliveryOptionField;
        
        private bool deliveryOptionFieldSpecified;
        
        private AttributeInfo[] billingAttributesField;
        
        private AttributeInfo[] extendedAttributesField;
        
        private SolutionInfoType solutionInfoField;
        
        private long serviceMapIdField;
        
        private bool serviceMapIdFieldSpecified;
        
        public XaaSLine() {
            this.uiHideField = false;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long lineId {
            get {
                return this.lineIdField;
            }
            set {
                this.lineIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lineIdSpecified {
            get {
                return this.lineIdFieldSpecified;
            }
            set {
                this.lineIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public long refLineId {
            get {
                return this.refLineIdField;
            }
            set {
                this.refLineIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool refLineIdSpecified {
            get {
                return this.refLineIdFieldSpecified;
            }
            set {
                this.refLineIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string itemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public LineTypeEnum lineType {
            get {
                return this.lineTypeField;
            }
            set {
                this.lineTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lineTypeSpecified {
            get {
                return this.lineTypeFieldSpecified;
            }
            set {
                this.lineTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public long quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string configPath {
            get {
                return this.configPathField;
            }
            set {
                this.configPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string itemPath {
            get {
                return this.itemPathField;
            }
            set {
                this.itemPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public SelectionType selectionFlag {
            get {
                return this.selectionFlagField;
            }
            set {
                this.selectionFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string uiLineNumber {
            get {
                return this.uiLineNumberField;
            }
            set {
                this.uiLineNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=10)]
        public string leadTime {
            get {
                return this.leadTimeField;
            }
            set {
                this.leadTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public PricingAttribute pricingInfo {
            get {
                return this.pricingInfoField;
            }
            set {
                this.pricingInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sourceLineId", Order=12)]
        public long[] sourceLineId {
            get {
                return this.sourceLineIdField;
            }
            set {
                this.sourceLineIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("message", Order=13)]
        public ErrorType[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool uiHide {
            get {
                return this.uiHideField;
            }
            set {
                this.uiHideField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public AdditionalItemInfoEnum additionalItemInfo {
            get {
                return this.additionalItemInfoField;
            }
            set {
                this.additionalItemInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool additionalItemInfoSpecified {
            get {
                return this.additionalItemInfoFieldSpecified;
            }
            set {
                this.additionalItemInfoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public DeliveryOptionType deliveryOption {
            get {
                return this.deliveryOptionField;
            }
            set {
                this.deliveryOptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deliveryOptionSpecified {
            get {
                return this.deliveryOptionFieldSpecified;
            }
            set {
                this.deliveryOptionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=17)]
        [System.Xml.Serialization.XmlArrayItemAttribute("attribute", Namespace="urn:cisco:icw:config:common", IsNullable=false)]
        public AttributeInfo[] billingAttributes {
            get {
                return this.billingAttributesField;
            }
            set {
                this.billingAttributesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=18)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public SolutionInfoType solutionInfo {
            get {
                return this.solutionInfoField;
            }
            set {
                this.solutionInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long serviceMapId {
            get {
                return this.serviceMapIdField;
            }
            set {
                this.serviceMapIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool serviceMapIdSpecified {
            get {
                return this.serviceMapIdFieldSpecified;
            }
            set {
                this.serviceMapIdFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class PricingAttribute {
        
        private decimal unitListPriceField;
        
        private bool unitListPriceFieldSpecified;
        
        private decimal unitListPriceQtyField;
        
        private bool unitListPriceQtyFieldSpecified;
        
        private decimal durationListPriceField;
        
        private bool durationListPriceFieldSpecified;
        
        private decimal extendedListPriceField;
        
        private bool extendedListPriceFieldSpecified;
        
        private decimal bundleDiscountField;
        
        private bool bundleDiscountFieldSpecified;
        
        private decimal discountAmountField;
        
        private bool discountAmountFieldSpecified;
        
        private decimal orignalUnitListPriceField;
        
        private bool orignalUnitListPriceFieldSpecified;
        
        private string rateTableURLField;
        
        private string rateTableNameField;
        
        private YNEnum rateTableProtectionField;
        
        private bool rateTableProtectionFieldSpecified;
        
        private string decimalExpField;
        
        private string listPriceVersionField;
        
        private decimal costField;
        
        private bool costFieldSpecified;
        
        private decimal listMarginField;
        
        private bool listMarginFieldSpecified;
        
        private decimal costInclTEField;
        
        private bool costInclTEFieldSpecified;
        
        private decimal costExclTEField;
        
        private bool costExclTEFieldSpecified;
        
        private decimal teAmountField;
        
        private bool teAmountFieldSpecified;
        
        private decimal unroundedCostInclTEField;
        
        private bool unroundedCostInclTEFieldSpecified;
        
        private decimal unroundedCostExclTEField;
        
        private bool unroundedCostExclTEFieldSpecified;
        
        private decimal unroundedTravelExpenseAmtField;
        
        private bool unroundedTravelExpenseAmtFieldSpecified;
        
        private decimal unroundedUnitPriceField;
        
        private bool unroundedUnitPriceFieldSpecified;
        
        private decimal unitPriceRollupField;
        
        private bool unitPriceRollupFieldSpecified;
        
        private decimal listMarginRollupField;
        
        private bool listMarginRollupFieldSpecified;
        
        private decimal costInclTERollupField;
        
        private bool costInclTERollupFieldSpecified;
        
        private decimal costExclTERollupField;
        
        private bool costExclTERollupFieldSpecified;
        
        private decimal travelExpenseAmtRollupField;
        
        private bool travelExpenseAmtRollupFieldSpecified;
        
        private decimal unroundedCostInclTERollupField;
        
        private bool unroundedCostInclTERollupFieldSpecified;
        
        private decimal unroundedCostExclTERollupField;
        
        private bool unroundedCostExclTERollupFieldSpecified;
        
        private decimal unroundedTravelExpenseAmtRollupField;
        
        private bool unroundedTravelExpenseAmtRollupFieldSpecified;
        
        private decimal unroundedUnitPriceRollupField;
        
        private bool unroundedUnitPriceRollupFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal unitListPrice {
            get {
                return this.unitListPriceField;
            }
            set {
                this.unitListPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitListPriceSpecified {
            get {
                return this.unitListPriceFieldSpecified;
            }
            set {
                this.unitListPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal unitListPriceQty {
            get {
                return this.unitListPriceQtyField;
            }
            set {
                this.unitListPriceQtyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitListPriceQtySpecified {
            get {
                return this.unitListPriceQtyFieldSpecified;
            }
            set {
                this.unitListPriceQtyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal durationListPrice {
            get {
                return this.durationListPriceField;
            }
            set {
                this.durationListPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool durationListPriceSpecified {
            get {
                return this.durationListPriceFieldSpecified;
            }
            set {
                this.durationListPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal extendedListPrice {
            get {
                return this.extendedListPriceField;
            }
            set {
                this.extendedListPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool extendedListPriceSpecified {
            get {
                return this.extendedListPriceFieldSpecified;
            }
            set {
                this.extendedListPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal bundleDiscount {
            get {
                return this.bundleDiscountField;
            }
            set {
                this.bundleDiscountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bundleDiscountSpecified {
            get {
                return this.bundleDiscountFieldSpecified;
            }
            set {
                this.bundleDiscountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal discountAmount {
            get {
                return this.discountAmountField;
            }
            set {
                this.discountAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountAmountSpecified {
            get {
                return this.discountAmountFieldSpecified;
            }
            set {
                this.discountAmountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal orignalUnitListPrice {
            get {
                return this.orignalUnitListPriceField;
            }
            set {
                this.orignalUnitListPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool orignalUnitListPriceSpecified {
            get {
                return this.orignalUnitListPriceFieldSpecified;
            }
            set {
                this.orignalUnitListPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string rateTableURL {
            get {
                return this.rateTableURLField;
            }
            set {
                this.rateTableURLField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string rateTableName {
            get {
                return this.rateTableNameField;
            }
            set {
                this.rateTableNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public YNEnum rateTableProtection {
            get {
                return this.rateTableProtectionField;
            }
            set {
                this.rateTableProtectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rateTableProtectionSpecified {
            get {
                return this.rateTableProtectionFieldSpecified;
            }
            set {
                this.rateTableProtectionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=10)]
        public string decimalExp {
            get {
                return this.decimalExpField;
            }
            set {
                this.decimalExpField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string listPriceVersion {
            get {
                return this.listPriceVersionField;
            }
            set {
                this.listPriceVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal cost {
            get {
                return this.costField;
            }
            set {
                this.costField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool costSpecified {
            get {
                return this.costFieldSpecified;
            }
            set {
                this.costFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public decimal listMargin {
            get {
                return this.listMarginField;
            }
            set {
                this.listMarginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool listMarginSpecified {
            get {
                return this.listMarginFieldSpecified;
            }
            set {
                this.listMarginFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal costInclTE {
            get {
                return this.costInclTEField;
            }
            set {
                this.costInclTEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool costInclTESpecified {
            get {
                return this.costInclTEFieldSpecified;
            }
            set {
                this.costInclTEFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public decimal costExclTE {
            get {
                return this.costExclTEField;
            }
            set {
                this.costExclTEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool costExclTESpecified {
            get {
                return this.costExclTEFieldSpecified;
            }
            set {
                this.costExclTEFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public decimal teAmount {
            get {
                return this.teAmountField;
            }
            set {
                this.teAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool teAmountSpecified {
            get {
                return this.teAmountFieldSpecified;
            }
            set {
                this.teAmountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public decimal unroundedCostInclTE {
            get {
                return this.unroundedCostInclTEField;
            }
            set {
                this.unroundedCostInclTEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unroundedCostInclTESpecified {
            get {
                return this.unroundedCostInclTEFieldSpecified;
            }
            set {
                this.unroundedCostInclTEFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public decimal unroundedCostExclTE {
            get {
                return this.unroundedCostExclTEField;
            }
            set {
                this.unroundedCostExclTEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unroundedCostExclTESpecified {
            get {
                return this.unroundedCostExclTEFieldSpecified;
            }
            set {
                this.unroundedCostExclTEFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public decimal unroundedTravelExpenseAmt {
            get {
                return this.unroundedTravelExpenseAmtField;
            }
            set {
                this.unroundedTravelExpenseAmtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unroundedTravelExpenseAmtSpecified {
            get {
                return this.unroundedTravelExpenseAmtFieldSpecified;
            }
            set {
                this.unroundedTravelExpenseAmtFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public decimal unroundedUnitPrice {
            get {
                return this.unroundedUnitPriceField;
            }
            set {
                this.unroundedUnitPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unroundedUnitPriceSpecified {
            get {
                return this.unroundedUnitPriceFieldSpecified;
            }
            set {
                this.unroundedUnitPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public decimal unitPriceRollup {
            get {
                return this.unitPriceRollupField;
            }
            set {
                this.unitPriceRollupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitPriceRollupSpecified {
            get {
                return this.unitPriceRollupFieldSpecified;
            }
            set {
                this.unitPriceRollupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public decimal listMarginRollup {
            get {
                return this.listMarginRollupField;
            }
            set {
                this.listMarginRollupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool listMarginRollupSpecified {
            get {
                return this.listMarginRollupFieldSpecified;
            }
            set {
                this.listMarginRollupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public decimal costInclTERollup {
            get {
                return this.costInclTERollupField;
            }
            set {
                this.costInclTERollupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool costInclTERollupSpecified {
            get {
                return this.costInclTERollupFieldSpecified;
            }
            set {
                this.costInclTERollupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public decimal costExclTERollup {
            get {
                return this.costExclTERollupField;
            }
            set {
                this.costExclTERollupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool costExclTERollupSpecified {
            get {
                return this.costExclTERollupFieldSpecified;
            }
            set {
                this.costExclTERollupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public decimal travelExpenseAmtRollup {
            get {
                return this.travelExpenseAmtRollupField;
            }
            set {
                this.travelExpenseAmtRollupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool travelExpenseAmtRollupSpecified {
            get {
                return this.travelExpenseAmtRollupFieldSpecified;
            }
            set {
                this.travelExpenseAmtRollupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public decimal unroundedCostInclTERollup {
            get {
                return this.unroundedCostInclTERollupField;
            }
            set {
                this.unroundedCostInclTERollupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unroundedCostInclTERollupSpecified {
            get {
                return this.unroundedCostInclTERollupFieldSpecified;
            }
            set {
                this.unroundedCostInclTERollupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public decimal unroundedCostExclTERollup {
            get {
                return this.unroundedCostExclTERollupField;
            }
            set {
                this.unroundedCostExclTERollupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unroundedCostExclTERollupSpecified {
            get {
                return this.unroundedCostExclTERollupFieldSpecified;
            }
            set {
                this.unroundedCostExclTERollupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public decimal unroundedTravelExpenseAmtRollup {
            get {
                return this.unroundedTravelExpenseAmtRollupField;
            }
            set {
                this.unroundedTravelExpenseAmtRollupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unroundedTravelExpenseAmtRollupSpecified {
            get {
                return this.unroundedTravelExpenseAmtRollupFieldSpecified;
            }
            set {
                this.unroundedTravelExpenseAmtRollupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public decimal unroundedUnitPriceRollup {
            get {
                return this.unroundedUnitPriceRollupField;
            }
            set {
                this.unroundedUnitPriceRollupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unroundedUnitPriceRollupSpecified {
            get {
                return this.unroundedUnitPriceRollupFieldSpecified;
            }
            set {
                this.unroundedUnitPriceRollupFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:common")]
    public partial class CfgMnqAttrsType {
        
        private string euFlagField;
        
        private string destCustNoField;
        
        private string installTheaterField;
        
        private string installGeoField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string euFlag {
            get {
                return this.euFlagField;
            }
            set {
                this.euFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string destCustNo {
            get {
                return this.destCustNoField;
            }
            set {
                this.destCustNoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string installTheater {
            get {
                return this.installTheaterField;
            }
            set {
                this.installTheaterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string installGeo {
            get {
                return this.installGeoField;
            }
            set {
                this.installGeoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class RefSKUType {
        
        private string skuNameField;
        
        private decimal unitListPriceField;
        
        private bool unitListPriceFieldSpecified;
        
        private ErrorType pricingErrorField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string skuName {
            get {
                return this.skuNameField;
            }
            set {
                this.skuNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal unitListPrice {
            get {
                return this.unitListPriceField;
            }
            set {
                this.unitListPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitListPriceSpecified {
            get {
                return this.unitListPriceFieldSpecified;
            }
            set {
                this.unitListPriceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ErrorType pricingError {
            get {
                return this.pricingErrorField;
            }
            set {
                this.pricingErrorField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ASSubscriptionInfo {
        
        private string coveredProductField;
        
        private string serviceLevelNameField;
        
        private ServicePeriodType servicePeriodField;
        
        private YNEnum disableDurationField;
        
        private bool disableDurationFieldSpecified;
        
        private string minDurationField;
        
        private string maxDurationField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string coveredProduct {
            get {
                return this.coveredProductField;
            }
            set {
                this.coveredProductField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string serviceLevelName {
            get {
                return this.serviceLevelNameField;
            }
            set {
                this.serviceLevelNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ServicePeriodType servicePeriod {
            get {
                return this.servicePeriodField;
            }
            set {
                this.servicePeriodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public YNEnum disableDuration {
            get {
                return this.disableDurationField;
            }
            set {
                this.disableDurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool disableDurationSpecified {
            get {
                return this.disableDurationFieldSpecified;
            }
            set {
                this.disableDurationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string minDuration {
            get {
                return this.minDurationField;
            }
            set {
                this.minDurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string maxDuration {
            get {
                return this.maxDurationField;
            }
            set {
                this.maxDurationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:common")]
    public partial class AssociatedHWProductType {
        
        private string itemNameField;
        
        private string itemGroupField;
        
        private string descriptionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string itemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string itemGroup {
            get {
                return this.itemGroupField;
            }
            set {
                this.itemGroupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
}
