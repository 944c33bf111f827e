#pragma warning disable 1591

namespace CiscoIPToCPTranslatorProxy.ConfigService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductInfoOutType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MinorLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MajorLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceLineType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class LineType {
        
        private long lineIdField;
        
        private bool lineIdFieldSpecified;
        
        private string itemNameField;
        
        private ItemType itemTypeField;
        
        private bool itemTypeFieldSpecified;
        
        private long quantityField;
        
        private double unitListPriceField;
        
        private bool unitListPriceFieldSpecified;
        
        private double extendedListPriceField;
        
        private bool extendedListPriceFieldSpecified;
        
        private string descriptionField;
        
        private bool mandatoryServiceField;
        
        private double bundleDiscountField;
        
        private bool bundleDiscountFieldSpecified;
        
        private double discountAmountField;
        
        private bool discountAmountFieldSpecified;
        
        private double orignalUnitListPriceField;
        
        private bool orignalUnitListPriceFieldSpecified;
        
        private string uiLineNumberField;
        
        private int leadTimeField;
        
        private bool leadTimeFieldSpecified;
        
        private TnBTypeEnum tnBFlagField;
        
        private bool tnBFlagFieldSpecified;
        
        private string vipProgramField;
        
        private string vipRebateIndicatorField;
        
        private long serviceMapIdField;
        
        private bool serviceMapIdFieldSpecified;
        
        private YNEnum alreadyCoveredField;
        
        private bool alreadyCoveredFieldSpecified;
        
        public LineType() {
            this.mandatoryServiceField = false;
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
        public string itemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ItemType itemType {
            get {
                return this.itemTypeField;
            }
            set {
                this.itemTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool itemTypeSpecified {
            get {
                return this.itemTypeFieldSpecified;
            }
            set {
                this.itemTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public double unitListPrice {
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
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public double extendedListPrice {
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
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool mandatoryService {
            get {
                return this.mandatoryServiceField;
            }
            set {
                this.mandatoryServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public double bundleDiscount {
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
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public double discountAmount {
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
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public double orignalUnitListPrice {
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
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string uiLineNumber {
            get {
                return this.uiLineNumberField;
            }
            set {
                this.uiLineNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int leadTime {
            get {
                return this.leadTimeField;
            }
            set {
                this.leadTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool leadTimeSpecified {
            get {
                return this.leadTimeFieldSpecified;
            }
            set {
                this.leadTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public TnBTypeEnum TnBFlag {
            get {
                return this.tnBFlagField;
            }
            set {
                this.tnBFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TnBFlagSpecified {
            get {
                return this.tnBFlagFieldSpecified;
            }
            set {
                this.tnBFlagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string vipProgram {
            get {
                return this.vipProgramField;
            }
            set {
                this.vipProgramField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string vipRebateIndicator {
            get {
                return this.vipRebateIndicatorField;
            }
            set {
                this.vipRebateIndicatorField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum alreadyCovered {
            get {
                return this.alreadyCoveredField;
            }
            set {
                this.alreadyCoveredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alreadyCoveredSpecified {
            get {
                return this.alreadyCoveredFieldSpecified;
            }
            set {
                this.alreadyCoveredFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MinorLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MajorLineType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ProductInfoOutType : LineType {
        
        private bool serviceableField;
        
        private bool nPHFlagField;
        
        private System.DateTime nPHDateField;

        private bool nPHDateFieldSpecified;

        private YNEnum plhFlagField;

        private bool plhFlagFieldSpecified;

        private DeliveryOptionType deliveryOptionField;

        private bool deliveryOptionFieldSpecified;

        private bool uiHideField;

        private bool distiOnlyField;

        private bool allowedDifferentialDurationField;

        private AdditionalItemInfoEnum additionalItemInfoField;

        private bool additionalItemInfoFieldSpecified;

        private UIProductType uiElementsField;

        private long[] sourceLineIdField;

        private ErrorType[] messageField;

        private ConfigMessageType[] validationMessagesField;

        public ProductInfoOutType() {
            this.serviceableField = false;
            this.nPHFlagField = false;
            this.uiHideField = false;
            this.distiOnlyField = false;
            this.allowedDifferentialDurationField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool serviceable {
            get {
                return this.serviceableField;
            }
            set {
                this.serviceableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool NPHFlag {
            get {
                return this.nPHFlagField;
            }
            set {
                this.nPHFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime NPHDate {
            get {
                return this.nPHDateField;
            }
            set {
                this.nPHDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NPHDateSpecified {
            get {
                return this.nPHDateFieldSpecified;
            }
            set {
                this.nPHDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public YNEnum plhFlag {
            get {
                return this.plhFlagField;
            }
            set {
                this.plhFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool plhFlagSpecified {
            get {
                return this.plhFlagFieldSpecified;
            }
            set {
                this.plhFlagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool distiOnly {
            get {
                return this.distiOnlyField;
            }
            set {
                this.distiOnlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool allowedDifferentialDuration {
            get {
                return this.allowedDifferentialDurationField;
            }
            set {
                this.allowedDifferentialDurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public UIProductType uiElements {
            get {
                return this.uiElementsField;
            }
            set {
                this.uiElementsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sourceLineId", Order=10)]
        public long[] sourceLineId {
            get {
                return this.sourceLineIdField;
            }
            set {
                this.sourceLineIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("message", Order=11)]
        public ErrorType[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("validationMessages", Order=12)]
        public ConfigMessageType[] validationMessages {
            get {
                return this.validationMessagesField;
            }
            set {
                this.validationMessagesField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class UIProductType {
        
        private bool orderableField;
        
        private bool webOrderableField;
        
        private bool endOfSaleField;
        
        private bool endOfSupportField;
        
        private bool productRequireServiceField;
        
        private bool productSubscribableField;
        
        private bool productServiceableField;
        
        private System.DateTime eOSDateField;

        private bool eOSDateFieldSpecified;

        private string replacementPidField;

        private NewServices newServicesField;

        private ResolveCauseEnum resolveCauseField;

        private bool resolveCauseFieldSpecified;

        private string sourceParentLineIdField;

        private YNEnum enableRemoveServiceField;

        private bool enableRemoveServiceFieldSpecified;

        private YNEnum removeServiceField;

        private bool removeServiceFieldSpecified;

        private YNEnum editServiceField;

        private bool editServiceFieldSpecified;

        public UIProductType() {
            this.orderableField = false;
            this.webOrderableField = false;
            this.endOfSaleField = false;
            this.endOfSupportField = false;
            this.productRequireServiceField = false;
            this.productSubscribableField = false;
            this.productServiceableField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool orderable {
            get {
                return this.orderableField;
            }
            set {
                this.orderableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool webOrderable {
            get {
                return this.webOrderableField;
            }
            set {
                this.webOrderableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool endOfSale {
            get {
                return this.endOfSaleField;
            }
            set {
                this.endOfSaleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool endOfSupport {
            get {
                return this.endOfSupportField;
            }
            set {
                this.endOfSupportField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool productRequireService {
            get {
                return this.productRequireServiceField;
            }
            set {
                this.productRequireServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool productSubscribable {
            get {
                return this.productSubscribableField;
            }
            set {
                this.productSubscribableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool productServiceable {
            get {
                return this.productServiceableField;
            }
            set {
                this.productServiceableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=7)]
        public System.DateTime EOSDate {
            get {
                return this.eOSDateField;
            }
            set {
                this.eOSDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EOSDateSpecified {
            get {
                return this.eOSDateFieldSpecified;
            }
            set {
                this.eOSDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string replacementPid {
            get {
                return this.replacementPidField;
            }
            set {
                this.replacementPidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public NewServices newServices {
            get {
                return this.newServicesField;
            }
            set {
                this.newServicesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public ResolveCauseEnum resolveCause {
            get {
                return this.resolveCauseField;
            }
            set {
                this.resolveCauseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resolveCauseSpecified {
            get {
                return this.resolveCauseFieldSpecified;
            }
            set {
                this.resolveCauseFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string sourceParentLineId {
            get {
                return this.sourceParentLineIdField;
            }
            set {
                this.sourceParentLineIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public YNEnum enableRemoveService {
            get {
                return this.enableRemoveServiceField;
            }
            set {
                this.enableRemoveServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableRemoveServiceSpecified {
            get {
                return this.enableRemoveServiceFieldSpecified;
            }
            set {
                this.enableRemoveServiceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public YNEnum removeService {
            get {
                return this.removeServiceField;
            }
            set {
                this.removeServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool removeServiceSpecified {
            get {
                return this.removeServiceFieldSpecified;
            }
            set {
                this.removeServiceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public YNEnum editService {
            get {
                return this.editServiceField;
            }
            set {
                this.editServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool editServiceSpecified {
            get {
                return this.editServiceFieldSpecified;
            }
            set {
                this.editServiceFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class NewServices {
        private NewServiceType primaryServiceField;

        private NewServiceType[] secondaryServiceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public NewServiceType primaryService {
            get {
                return this.primaryServiceField;
            }
            set {
                this.primaryServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("secondaryService", Order=1)]
        public NewServiceType[] secondaryService {
            get {
                return this.secondaryServiceField;
            }
            set {
                this.secondaryServiceField = value;
            }
        }
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class NewServiceType {
        private string serviceLevelNameField;

        private string durationField;

        private System.DateTime startDateField;

        private bool startDateFieldSpecified;

        private System.DateTime endDateField;

        private bool endDateFieldSpecified;

        private YNEnum sAMOverrideField;

        private bool sAMOverrideFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string serviceLevelName {
            get {
                return this.serviceLevelNameField;
            }
            set {
                this.serviceLevelNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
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
        public YNEnum SAMOverride {
            get {
                return this.sAMOverrideField;
            }
            set {
                this.sAMOverrideField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SAMOverrideSpecified {
            get {
                return this.sAMOverrideFieldSpecified;
            }
            set {
                this.sAMOverrideFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:common")]
    public partial class ConfigMessageType {
        
        private BridgeSeverityEnum severityField;
        
        private string messageField;
        
        private string codeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BridgeSeverityEnum severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class MinorLineType : ProductInfoOutType {
        
        private string configNameField;
        
        private string configPathField;
        
        private string itemPathField;
        
        private SelectionType selectionFlagField;
        
        private bool selectionFlagFieldSpecified;
        
        private RedundancyType redundancyField;
        
        private bool redundancyFieldSpecified;
        
        private bool defaultField;
        
        private string optionNameField;
        
        private ProductAttributesType productAttributesField;
        
        private ServiceLineType[] serviceLineField;
        
        private AttributeInfo[] extendedAttributesField;
        
        private SerialNumberInfoType serialNumberInfoField;

        private SolutionInfoType solutionInfoField;

        private string dotxTrainField;

        private bool resolveDotxField;

        private bool resolveDotxFieldSpecified;

        public MinorLineType() {
            this.defaultField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string configName {
            get {
                return this.configNameField;
            }
            set {
                this.configNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string configPath {
            get {
                return this.configPathField;
            }
            set {
                this.configPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string itemPath {
            get {
                return this.itemPathField;
            }
            set {
                this.itemPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public RedundancyType redundancy {
            get {
                return this.redundancyField;
            }
            set {
                this.redundancyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool redundancySpecified {
            get {
                return this.redundancyFieldSpecified;
            }
            set {
                this.redundancyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool @default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string optionName {
            get {
                return this.optionNameField;
            }
            set {
                this.optionNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ProductAttributesType productAttributes {
            get {
                return this.productAttributesField;
            }
            set {
                this.productAttributesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("serviceLine", Order=8)]
        public ServiceLineType[] serviceLine {
            get {
                return this.serviceLineField;
            }
            set {
                this.serviceLineField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public SerialNumberInfoType serialNumberInfo {
            get {
                return this.serialNumberInfoField;
            }
            set {
                this.serialNumberInfoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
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
        public string dotxTrain {
            get {
                return this.dotxTrainField;
            }
            set {
                this.dotxTrainField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool resolveDotx {
            get {
                return this.resolveDotxField;
            }
            set {
                this.resolveDotxField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resolveDotxSpecified {
            get {
                return this.resolveDotxFieldSpecified;
            }
            set {
                this.resolveDotxFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ProductAttributesType {
        
        private YNEnum tAAFlagField;
        
        private bool tAAFlagFieldSpecified;
        
        private YNEnum tEPFlagField;
        
        private bool tEPFlagFieldSpecified;
        
        private string memoMessageField;
        
        private YNEnum cryptoFlagField;
        
        private bool cryptoFlagFieldSpecified;
        
        private YNEnum refurbishedField;
        
        private bool refurbishedFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public YNEnum TAAFlag {
            get {
                return this.tAAFlagField;
            }
            set {
                this.tAAFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TAAFlagSpecified {
            get {
                return this.tAAFlagFieldSpecified;
            }
            set {
                this.tAAFlagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public YNEnum TEPFlag {
            get {
                return this.tEPFlagField;
            }
            set {
                this.tEPFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TEPFlagSpecified {
            get {
                return this.tEPFlagFieldSpecified;
            }
            set {
                this.tEPFlagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string memoMessage {
            get {
                return this.memoMessageField;
            }
            set {
                this.memoMessageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public YNEnum cryptoFlag {
            get {
                return this.cryptoFlagField;
            }
            set {
                this.cryptoFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cryptoFlagSpecified {
            get {
                return this.cryptoFlagFieldSpecified;
            }
            set {
                this.cryptoFlagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public YNEnum refurbished {
            get {
                return this.refurbishedField;
            }
            set {
                this.refurbishedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool refurbishedSpecified {
            get {
                return this.refurbishedFieldSpecified;
            }
            set {
                this.refurbishedFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class SerialNumberInfoType {
        private string serialNumberField;

        private string instanceIdField;

        private string cplIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string serialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string instanceId {
            get {
                return this.instanceIdField;
            }
            set {
                this.instanceIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string cplId {
            get {
                return this.cplIdField;
            }
            set {
                this.cplIdField = value;
            }
        }
    }
}
#pragma warning restore 1591
