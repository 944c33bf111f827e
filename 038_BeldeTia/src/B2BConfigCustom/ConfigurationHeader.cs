namespace BeldeTia.B2BConfigCustom {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    public partial class ConfigurationHeader {
        
        private string statusField;
        
        private string noteField;
        
        private LeadTime leadTimeField;
        
        private PriceList priceListField;
        
        private string billToIDField;
        
        private string serviceToCountryField;
        
        private InstallSiteLocation installSiteLocationField;
        
        private EndUserLocation endUserLocationField;
        
        private ShippingSiteLocation shippingSiteLocationField;
        
        private string customerTypeField;
        
        private string intendedUseField;
        
        private string allowServiceAttachField;
        
        private string priceCheckOptionField;
        
        private string validateOptionField;
        
        private string tAAFlagField;
        
        private string orderTypeField;
        
        private string selectionModeField;
        
        private string subOperationField;
        
        private string attachSecondaryField;
        
        private string alternateServiceLevelIndicatorField;
        
        private string allowSaaSConfigReferenceCopyField;
        
        private ServicePreference servicePreferenceField;
        
        private string countrySpecificUsageIndicatorField;
        
        private string countrySpecificUsageCountryField;
        
        private string ciscoONEBenefitsField;
        
        private string recommendationControlField;
        
        private double totalCartAmountField;
        
        private bool totalCartAmountFieldSpecified;
        
        private double amountContributionField;
        
        private bool amountContributionFieldSpecified;
        
        private double percentageContributionField;
        
        private bool percentageContributionFieldSpecified;
        
        private double derivedContributedAmountField;
        
        private bool derivedContributedAmountFieldSpecified;
        
        private Message[] messageField;
        
        private Extension extensionField;

        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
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
        
        public PriceList PriceList {
            get {
                return this.priceListField;
            }
            set {
                this.priceListField = value;
            }
        }
        
        public string BillToID {
            get {
                return this.billToIDField;
            }
            set {
                this.billToIDField = value;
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
        
        public string CustomerType {
            get {
                return this.customerTypeField;
            }
            set {
                this.customerTypeField = value;
            }
        }
        
        public string IntendedUse {
            get {
                return this.intendedUseField;
            }
            set {
                this.intendedUseField = value;
            }
        }
        
        public string AllowServiceAttach {
            get {
                return this.allowServiceAttachField;
            }
            set {
                this.allowServiceAttachField = value;
            }
        }
        
        public string PriceCheckOption {
            get {
                return this.priceCheckOptionField;
            }
            set {
                this.priceCheckOptionField = value;
            }
        }
        
        public string ValidateOption {
            get {
                return this.validateOptionField;
            }
            set {
                this.validateOptionField = value;
            }
        }
        
        public string TAAFlag {
            get {
                return this.tAAFlagField;
            }
            set {
                this.tAAFlagField = value;
            }
        }
        
        public string OrderType {
            get {
                return this.orderTypeField;
            }
            set {
                this.orderTypeField = value;
            }
        }
        
        public string SelectionMode {
            get {
                return this.selectionModeField;
            }
            set {
                this.selectionModeField = value;
            }
        }
        
        public string SubOperation {
            get {
                return this.subOperationField;
            }
            set {
                this.subOperationField = value;
            }
        }
        
        public string AttachSecondary {
            get {
                return this.attachSecondaryField;
            }
            set {
                this.attachSecondaryField = value;
            }
        }
        
        public string AlternateServiceLevelIndicator {
            get {
                return this.alternateServiceLevelIndicatorField;
            }
            set {
                this.alternateServiceLevelIndicatorField = value;
            }
        }
        
        public string AllowSaaSConfigReferenceCopy {
            get {
                return this.allowSaaSConfigReferenceCopyField;
            }
            set {
                this.allowSaaSConfigReferenceCopyField = value;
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
        
        public string CountrySpecificUsageIndicator {
            get {
                return this.countrySpecificUsageIndicatorField;
            }
            set {
                this.countrySpecificUsageIndicatorField = value;
            }
        }
        
        public string CountrySpecificUsageCountry {
            get {
                return this.countrySpecificUsageCountryField;
            }
            set {
                this.countrySpecificUsageCountryField = value;
            }
        }
        
        public string CiscoONEBenefits {
            get {
                return this.ciscoONEBenefitsField;
            }
            set {
                this.ciscoONEBenefitsField = value;
            }
        }
        
        public string RecommendationControl {
            get {
                return this.recommendationControlField;
            }
            set {
                this.recommendationControlField = value;
            }
        }
        
        public double TotalCartAmount {
            get {
                return this.totalCartAmountField;
            }
            set {
                this.totalCartAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalCartAmountSpecified {
            get {
                return this.totalCartAmountFieldSpecified;
            }
            set {
                this.totalCartAmountFieldSpecified = value;
            }
        }
        
        public double AmountContribution {
            get {
                return this.amountContributionField;
            }
            set {
                this.amountContributionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmountContributionSpecified {
            get {
                return this.amountContributionFieldSpecified;
            }
            set {
                this.amountContributionFieldSpecified = value;
            }
        }
        
        public double PercentageContribution {
            get {
                return this.percentageContributionField;
            }
            set {
                this.percentageContributionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PercentageContributionSpecified {
            get {
                return this.percentageContributionFieldSpecified;
            }
            set {
                this.percentageContributionFieldSpecified = value;
            }
        }
        
        public double DerivedContributedAmount {
            get {
                return this.derivedContributedAmountField;
            }
            set {
                this.derivedContributedAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DerivedContributedAmountSpecified {
            get {
                return this.derivedContributedAmountFieldSpecified;
            }
            set {
                this.derivedContributedAmountFieldSpecified = value;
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
