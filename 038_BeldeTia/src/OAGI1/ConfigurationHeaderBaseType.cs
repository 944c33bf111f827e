using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BeldeTia.OAGI1
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConfigurationHeaderType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public class ConfigurationHeaderBaseType : StatusEnabledHeaderType {
        
        private ConfiguredItemType[] configuredItemField;
        
        private EffectivityType[] effectivityField;
        
        private EffectivityType productLeadTimeField;
        
        private PropertyType[] propertiesField;
        
        private AttachedServicesType[] attachedServicesField;
        
        private PricingInformation[] pricingInformationField;
        
        private PayerPartyBaseType endUserPartyField;
        
        private CustomerPartyType billToPartyField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ConfiguredItem", Order=0)]
        public ConfiguredItemType[] ConfiguredItem
        {
            get
            {
                return this.configuredItemField;
            }
            set
            {
                this.configuredItemField = value;
                this.RaisePropertyChanged("ConfiguredItem");
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Effectivity", Namespace="http://www.openapplications.org/oagis/9", Order=1)]
        public EffectivityType[] Effectivity
        {
            get
            {
                return this.effectivityField;
            }
            set
            {
                this.effectivityField = value;
                this.RaisePropertyChanged("Effectivity");
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order= 2)]
        public EffectivityType ProductLeadTime
        {
            get
            {
                return this.productLeadTimeField;
            }
            set
            {
                this.productLeadTimeField = value;
                this.RaisePropertyChanged("ProductLeadTime");
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Properties", Order = 3)]
        public PropertyType[] Properties
        {
            get
            {
                return this.propertiesField;
            }
            set
            {
                this.propertiesField = value;
                this.RaisePropertyChanged("Properties");
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AttachedServices", Order = 4)]
        public AttachedServicesType[] AttachedServices
        {
            get
            {
                return this.attachedServicesField;
            }
            set
            {
                this.attachedServicesField = value;
                this.RaisePropertyChanged("AttachedServices");
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PricingInformation", Order = 5)]
        public PricingInformation[] PricingInformation
        {
            get
            {
                return this.pricingInformationField;
            }
            set
            {
                this.pricingInformationField = value;
                this.RaisePropertyChanged("PricingInformation");
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order= 6)]
        public PayerPartyBaseType EndUserParty
        {
            get
            {
                return this.endUserPartyField;
            }
            set
            {
                this.endUserPartyField = value;
                this.RaisePropertyChanged("EndUserParty");
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order= 7)]
        public CustomerPartyType BillToParty
        {
            get
            {
                return this.billToPartyField;
            }
            set
            {
                this.billToPartyField = value;
                this.RaisePropertyChanged("BillToParty");
            }
        }
    }
}
