#pragma warning disable 1591

namespace CiscoIPToCPTranslatorProxy.ConfigService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ASMajorLineType : ASLineType {
        private string configPathField;
        
        private SelectionType selectionFlagField;
        
        private bool selectionFlagFieldSpecified;
        
        private StatusType statusField;
        
        private bool statusFieldSpecified;
        
        private ServicePeriodType periodField;
        
        private AddressInfoType installSiteField;
        
        private PricingAttribute pricingInfoField;
        
        private QuestionType[] questionField;
        
        private ASServicelineType[] asServicelineField;
        
        private MilestoneType[] milestoneField;
        
        private string programIdField;
        
        private YNEnum installSiteChangedField;
        
        private bool installSiteChangedFieldSpecified;
        
        private bool travelAndExpenseExcludedField;
        
        public ASMajorLineType() {
            this.travelAndExpenseExcludedField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string configPath {
            get {
                return this.configPathField;
            }
            set {
                this.configPathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public SelectionType selectionFlag {
            get {
                return this.selectionFlagField;
            }
            set {
                this.selectionFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool selectionFlagSpecified {
            get {
                return this.selectionFlagFieldSpecified;
            }
            set {
                this.selectionFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public StatusType status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ServicePeriodType period {
            get {
                return this.periodField;
            }
            set {
                this.periodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AddressInfoType installSite {
            get {
                return this.installSiteField;
            }
            set {
                this.installSiteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public PricingAttribute pricingInfo {
            get {
                return this.pricingInfoField;
            }
            set {
                this.pricingInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("question", Order=6)]
        public QuestionType[] question {
            get {
                return this.questionField;
            }
            set {
                this.questionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("asServiceline", Order=7)]
        public ASServicelineType[] asServiceline {
            get {
                return this.asServicelineField;
            }
            set {
                this.asServicelineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("milestone", Order=8)]
        public MilestoneType[] milestone {
            get {
                return this.milestoneField;
            }
            set {
                this.milestoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string programId {
            get {
                return this.programIdField;
            }
            set {
                this.programIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YNEnum installSiteChanged {
            get {
                return this.installSiteChangedField;
            }
            set {
                this.installSiteChangedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool installSiteChangedSpecified {
            get {
                return this.installSiteChangedFieldSpecified;
            }
            set {
                this.installSiteChangedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool travelAndExpenseExcluded {
            get {
                return this.travelAndExpenseExcludedField;
            }
            set {
                this.travelAndExpenseExcludedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class QuestionType : ASPropertyType {
        
        private AnswerType answerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnswerType answer {
            get {
                return this.answerField;
            }
            set {
                this.answerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class AnswerType {
        
        private string nameField;
        
        private string descriptionField;
        
        private ErrorType[] messageField;
        
        private ConfigMessageType[] validationMessagesField;
        
        private long serviceMapIdField;
        
        private bool serviceMapIdFieldSpecified;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("message", Order=2)]
        public ErrorType[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("validationMessages", Order=3)]
        public ConfigMessageType[] validationMessages {
            get {
                return this.validationMessagesField;
            }
            set {
                this.validationMessagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long serviceMapId {
            get {
                return this.serviceMapIdField;
            }
            set {
                this.serviceMapIdField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResourceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsSelection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeliverableType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QuestionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ComponentType))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ASPropertyType {
        
        private string lineIdField;
        
        private string nameField;
        
        private string descriptionField;
        
        private string configPathField;
        
        private string sourceLineIdField;
        
        private ErrorType[] messageField;
        
        private ConfigMessageType[] validationMessagesField;
        
        private long serviceMapIdField;
        
        private bool serviceMapIdFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string lineId {
            get {
                return this.lineIdField;
            }
            set {
                this.lineIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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
        public string configPath {
            get {
                return this.configPathField;
            }
            set {
                this.configPathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=4)]
        public string sourceLineId {
            get {
                return this.sourceLineIdField;
            }
            set {
                this.sourceLineIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("message", Order=5)]
        public ErrorType[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("validationMessages", Order=6)]
        public ConfigMessageType[] validationMessages {
            get {
                return this.validationMessagesField;
            }
            set {
                this.validationMessagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long serviceMapId {
            get {
                return this.serviceMapIdField;
            }
            set {
                this.serviceMapIdField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ResourceType : ASPropertyType {
        
        private string deliveryMethodField;
        
        private string deliveryGroupIdField;
        
        private string deliveryGroupNameField;
        
        private string jobRoleIdField;
        
        private string jobRoleField;
        
        private string gradeField;
        
        private string resourceIdField;
        
        private PricingAttribute pricingInfoField;
        
        private BATSType batsField;
        
        private ResourceEstimateType resourceEstimateField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string deliveryMethod {
            get {
                return this.deliveryMethodField;
            }
            set {
                this.deliveryMethodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
        public string deliveryGroupId {
            get {
                return this.deliveryGroupIdField;
            }
            set {
                this.deliveryGroupIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string deliveryGroupName {
            get {
                return this.deliveryGroupNameField;
            }
            set {
                this.deliveryGroupNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string jobRoleId {
            get {
                return this.jobRoleIdField;
            }
            set {
                this.jobRoleIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string jobRole {
            get {
                return this.jobRoleField;
            }
            set {
                this.jobRoleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string grade {
            get {
                return this.gradeField;
            }
            set {
                this.gradeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=6)]
        public string resourceId {
            get {
                return this.resourceIdField;
            }
            set {
                this.resourceIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public PricingAttribute pricingInfo {
            get {
                return this.pricingInfoField;
            }
            set {
                this.pricingInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public BATSType bats {
            get {
                return this.batsField;
            }
            set {
                this.batsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public ResourceEstimateType resourceEstimate {
            get {
                return this.resourceEstimateField;
            }
            set {
                this.resourceEstimateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class BATSType {
        
        private string businessServiceIdField;
        
        private string businessServiceNameField;
        
        private string architectureIdField;
        
        private string architectureNameField;
        
        private string technologyIdField;
        
        private string technologyNameField;
        
        private string subTechnologyIdField;
        
        private string subTechnologyNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string businessServiceId {
            get {
                return this.businessServiceIdField;
            }
            set {
                this.businessServiceIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string businessServiceName {
            get {
                return this.businessServiceNameField;
            }
            set {
                this.businessServiceNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=2)]
        public string architectureId {
            get {
                return this.architectureIdField;
            }
            set {
                this.architectureIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string architectureName {
            get {
                return this.architectureNameField;
            }
            set {
                this.architectureNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=4)]
        public string technologyId {
            get {
                return this.technologyIdField;
            }
            set {
                this.technologyIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string technologyName {
            get {
                return this.technologyNameField;
            }
            set {
                this.technologyNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=6)]
        public string subTechnologyId {
            get {
                return this.subTechnologyIdField;
            }
            set {
                this.subTechnologyIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string subTechnologyName {
            get {
                return this.subTechnologyNameField;
            }
            set {
                this.subTechnologyNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ResourceEstimateType {
        
        private string qTYField;
        
        private string tWHField;
        
        private string oSHField;
        
        private string rMHField;
        
        private string tVHField;
        
        private string tRPField;
        
        private string nWYField;
        
        private string nLCField;
        
        private string rOUNDEDNLCField;
        
        private string lSMField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string QTY {
            get {
                return this.qTYField;
            }
            set {
                this.qTYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TWH {
            get {
                return this.tWHField;
            }
            set {
                this.tWHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OSH {
            get {
                return this.oSHField;
            }
            set {
                this.oSHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RMH {
            get {
                return this.rMHField;
            }
            set {
                this.rMHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TVH {
            get {
                return this.tVHField;
            }
            set {
                this.tVHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TRP {
            get {
                return this.tRPField;
            }
            set {
                this.tRPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NWY {
            get {
                return this.nWYField;
            }
            set {
                this.nWYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NLC {
            get {
                return this.nLCField;
            }
            set {
                this.nLCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ROUNDEDNLC {
            get {
                return this.rOUNDEDNLCField;
            }
            set {
                this.rOUNDEDNLCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LSM {
            get {
                return this.lSMField;
            }
            set {
                this.lSMField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class TaskType : ASPropertyType {
        
        private PricingAttribute pricingInfoField;
        
        private ResourceType[] resourcesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PricingAttribute pricingInfo {
            get {
                return this.pricingInfoField;
            }
            set {
                this.pricingInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("resources", Order=1)]
        public ResourceType[] resources {
            get {
                return this.resourcesField;
            }
            set {
                this.resourcesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class AsSelection : ASPropertyType {
        
        private PricingAttribute pricingInfoField;
        
        private ResourceEstimateType resourceEstimateField;
        
        private string selectionPropertyField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PricingAttribute pricingInfo {
            get {
                return this.pricingInfoField;
            }
            set {
                this.pricingInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ResourceEstimateType resourceEstimate {
            get {
                return this.resourceEstimateField;
            }
            set {
                this.resourceEstimateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string selectionProperty {
            get {
                return this.selectionPropertyField;
            }
            set {
                this.selectionPropertyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class DeliverableType : ASPropertyType {
        
        private AsSelection[] itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("item", Order=0)]
        public AsSelection[] item {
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
    public partial class ComponentType : ASPropertyType {
        
        private string resourceLocationField;
        
        private PricingAttribute pricingInfoField;
        
        private QuestionType[] questionField;
        
        private DeliverableType deliverableField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string resourceLocation {
            get {
                return this.resourceLocationField;
            }
            set {
                this.resourceLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PricingAttribute pricingInfo {
            get {
                return this.pricingInfoField;
            }
            set {
                this.pricingInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("question", Order=2)]
        public QuestionType[] question {
            get {
                return this.questionField;
            }
            set {
                this.questionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public DeliverableType deliverable {
            get {
                return this.deliverableField;
            }
            set {
                this.deliverableField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ASServicelineType : ASLineType {
        
        private string configPathField;
        
        private SelectionType selectionFlagField;
        
        private bool selectionFlagFieldSpecified;
        
        private PricingAttribute pricingInfoField;
        
        private ComponentType[] componentField;
        
        private TaskType[] taskField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string configPath {
            get {
                return this.configPathField;
            }
            set {
                this.configPathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public SelectionType selectionFlag {
            get {
                return this.selectionFlagField;
            }
            set {
                this.selectionFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool selectionFlagSpecified {
            get {
                return this.selectionFlagFieldSpecified;
            }
            set {
                this.selectionFlagFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PricingAttribute pricingInfo {
            get {
                return this.pricingInfoField;
            }
            set {
                this.pricingInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("component", Order=3)]
        public ComponentType[] component {
            get {
                return this.componentField;
            }
            set {
                this.componentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("task", Order=4)]
        public TaskType[] task {
            get {
                return this.taskField;
            }
            set {
                this.taskField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MilestoneType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ASServicelineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ASMajorLineType))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class ASLineType {
        
        private string lineIdField;
        
        private string itemNameField;
        
        private LineTypeEnum lineTypeField;
        
        private bool lineTypeFieldSpecified;
        
        private AdditionalItemInfoEnum additionalItemInfoField;
        
        private bool additionalItemInfoFieldSpecified;
        
        private long quantityField;
        
        private string descriptionField;
        
        private string sourceLineIdField;
        
        private ErrorType[] messageField;
        
        private ConfigMessageType[] validationMessagesField;
        
        private long serviceMapIdField;
        
        private bool serviceMapIdFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string lineId {
            get {
                return this.lineIdField;
            }
            set {
                this.lineIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string itemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public LineTypeEnum lineType {
            get {
                return this.lineTypeField;
            }
            set {
                this.lineTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lineTypeSpecified {
            get {
                return this.lineTypeFieldSpecified;
            }
            set {
                this.lineTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public long quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=6)]
        public string sourceLineId {
            get {
                return this.sourceLineIdField;
            }
            set {
                this.sourceLineIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("message", Order=7)]
        public ErrorType[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("validationMessages", Order=8)]
        public ConfigMessageType[] validationMessages {
            get {
                return this.validationMessagesField;
            }
            set {
                this.validationMessagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long serviceMapId {
            get {
                return this.serviceMapIdField;
            }
            set {
                this.serviceMapIdField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class MilestoneType : ASLineType {
        
        private PricingAttribute pricingInfoField;
        
        private ASServicelineType[] asServicelineField;
        
        private string assumptionField;
        
        private RiskFactorType riskField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PricingAttribute pricingInfo {
            get {
                return this.pricingInfoField;
            }
            set {
                this.pricingInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("asServiceline", Order=1)]
        public ASServicelineType[] asServiceline {
            get {
                return this.asServicelineField;
            }
            set {
                this.asServicelineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string assumption {
            get {
                return this.assumptionField;
            }
            set {
                this.assumptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public RiskFactorType risk {
            get {
                return this.riskField;
            }
            set {
                this.riskField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:icw:config:service")]
    public partial class RiskFactorType {
        
        private string primingField;
        
        private string thirdPartyField;
        
        private string technicalField;
        
        private string contractualField;
        
        private long serviceMapIdField;
        
        private bool serviceMapIdFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string priming {
            get {
                return this.primingField;
            }
            set {
                this.primingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
        public string thirdParty {
            get {
                return this.thirdPartyField;
            }
            set {
                this.thirdPartyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=2)]
        public string technical {
            get {
                return this.technicalField;
            }
            set {
                this.technicalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string contractual {
            get {
                return this.contractualField;
            }
            set {
                this.contractualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long serviceMapId {
            get {
                return this.serviceMapIdField;
            }
            set {
                this.serviceMapIdField = value;
            }
        }
        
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
}

#pragma warning restore 1591
