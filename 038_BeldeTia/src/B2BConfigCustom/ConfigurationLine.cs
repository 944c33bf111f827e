namespace BeldeTia.B2BConfigCustom {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    public partial class ConfigurationLine {
        
        private int lineNumberField;
        
        private bool lineNumberFieldSpecified;
        
        private int parentIDField;
        
        private bool parentIDFieldSpecified;
        
        private int subscriptionRefCopyLineIDField;
        
        private bool subscriptionRefCopyLineIDFieldSpecified;
        
        private int sourceLineIDField;
        
        private bool sourceLineIDFieldSpecified;
        
        private string descriptionField;
        
        private int quantityField;
        
        private string itemNameField;
        
        private string configNameField;
        
        private PricingInformation pricingInformationField;
        
        private string itemTypeField;
        
        private string configReferenceField;
        
        private string configPathField;
        
        private string itemPathField;
        
        private string selectionCodeField;
        
        private string redundancyField;
        
        private string defaultField;
        
        private string statusField;
        
        private string serviceToCountryField;
        
        private InstallSiteLocation installSiteLocationField;
        
        private EndUserLocation endUserLocationField;
        
        private ShippingSiteLocation shippingSiteLocationField;
        
        private LeadTime leadTimeField;
        
        private ProductAttributes productAttributesField;
        
        private ServiceAttributes serviceAttributesField;
        
        private XaasAttributes xaasAttributesField;
        
        private ConfigurationRecommendationAttributes configurationRecommendationAttributesField;
        
        private Message[] messageField;
        
        private Extension extensionField;

        public int LineNumber {
            get {
                return this.lineNumberField;
            }
            set {
                this.lineNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineNumberSpecified {
            get {
                return this.lineNumberFieldSpecified;
            }
            set {
                this.lineNumberFieldSpecified = value;
            }
        }
        
        public int ParentID {
            get {
                return this.parentIDField;
            }
            set {
                this.parentIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ParentIDSpecified {
            get {
                return this.parentIDFieldSpecified;
            }
            set {
                this.parentIDFieldSpecified = value;
            }
        }
        
        public int SubscriptionRefCopyLineID {
            get {
                return this.subscriptionRefCopyLineIDField;
            }
            set {
                this.subscriptionRefCopyLineIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubscriptionRefCopyLineIDSpecified {
            get {
                return this.subscriptionRefCopyLineIDFieldSpecified;
            }
            set {
                this.subscriptionRefCopyLineIDFieldSpecified = value;
            }
        }
        
        public int SourceLineID {
            get {
                return this.sourceLineIDField;
            }
            set {
                this.sourceLineIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SourceLineIDSpecified {
            get {
                return this.sourceLineIDFieldSpecified;
            }
            set {
                this.sourceLineIDFieldSpecified = value;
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
        
        public int Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        public string ItemName {
            get {
                return this.itemNameField;
            }
            set {
                this.itemNameField = value;
            }
        }
        
        public string ConfigName {
            get {
                return this.configNameField;
            }
            set {
                this.configNameField = value;
            }
        }
        
        public PricingInformation PricingInformation {
            get {
                return this.pricingInformationField;
            }
            set {
                this.pricingInformationField = value;
            }
        }
        
        public string ItemType {
            get {
                return this.itemTypeField;
            }
            set {
                this.itemTypeField = value;
            }
        }
        
        public string ConfigReference {
            get {
                return this.configReferenceField;
            }
            set {
                this.configReferenceField = value;
            }
        }
        
        public string ConfigPath {
            get {
                return this.configPathField;
            }
            set {
                this.configPathField = value;
            }
        }
        
        public string ItemPath {
            get {
                return this.itemPathField;
            }
            set {
                this.itemPathField = value;
            }
        }
        
        public string SelectionCode {
            get {
                return this.selectionCodeField;
            }
            set {
                this.selectionCodeField = value;
            }
        }
        
        public string Redundancy {
            get {
                return this.redundancyField;
            }
            set {
                this.redundancyField = value;
            }
        }
        
        public string Default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }
        
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string ServiceToCountry {
            get {
                return this.serviceToCountryField;
            }
            set {
                this.serviceToCountryField = value;
            }
        }
        
        public InstallSiteLocation InstallSiteLocation {
            get {
                return this.installSiteLocationField;
            }
            set {
                this.installSiteLocationField = value;
            }
        }
        
        public EndUserLocation EndUserLocation {
            get {
                return this.endUserLocationField;
            }
            set {
                this.endUserLocationField = value;
            }
        }
        
        public ShippingSiteLocation ShippingSiteLocation {
            get {
                return this.shippingSiteLocationField;
            }
            set {
                this.shippingSiteLocationField = value;
            }
        }
        
        public LeadTime LeadTime {
            get {
                return this.leadTimeField;
            }
            set {
                this.leadTimeField = value;
            }
        }
        
        public ProductAttributes ProductAttributes {
            get {
                return this.productAttributesField;
            }
            set {
                this.productAttributesField = value;
            }
        }
        
        public ServiceAttributes ServiceAttributes {
            get {
                return this.serviceAttributesField;
            }
            set {
                this.serviceAttributesField = value;
            }
        }
        
        public XaasAttributes XaasAttributes {
            get {
                return this.xaasAttributesField;
            }
            set {
                this.xaasAttributesField = value;
            }
        }
        
        public ConfigurationRecommendationAttributes ConfigurationRecommendationAttributes {
            get {
                return this.configurationRecommendationAttributesField;
            }
            set {
                this.configurationRecommendationAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Message")]
        public Message[] Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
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
}
