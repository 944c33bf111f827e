using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeldeTia.OAGI1 {
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public class ConfiguredItemType : INotifyPropertyChanged {
        
        private ItemType itemField;
        
        private QuantityType1 configuredQuantityField;
        
        private EffectivityType[] productLeadTimeField;

        private PricingInformation[] pricingInformationField;

        private LocationABIEType installUseLocationField;
        
        private ItemType[] associatedItemsField;
        
        private AttachedServicesType[] attachedServicesField;

        private UserAreaType userAreaField;
        
        [XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=0)]
        public ItemType Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public QuantityType1 ConfiguredQuantity {
            get {
                return this.configuredQuantityField;
            }
            set {
                this.configuredQuantityField = value;
                this.RaisePropertyChanged("ConfiguredQuantity");
            }
        }
        
        [XmlElementAttribute("ProductLeadTime", Order=2)]
        public EffectivityType[] ProductLeadTime {
            get {
                return this.productLeadTimeField;
            }
            set {
                this.productLeadTimeField = value;
                this.RaisePropertyChanged("ProductLeadTime");
            }
        }

        [XmlElementAttribute("PricingInformation", Order=3)]
        public PricingInformation[] PricingInformation {
            get {
                return this.pricingInformationField;
            }
            set {
                this.pricingInformationField = value;
                this.RaisePropertyChanged("PricingInformation");
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public LocationABIEType InstallUseLocation {
            get {
                return this.installUseLocationField;
            }
            set {
                this.installUseLocationField = value;
                this.RaisePropertyChanged("InstallUseLocation");
            }
        }
        
        [XmlElementAttribute("AssociatedItems", Order=5)]
        public ItemType[] AssociatedItems {
            get {
                return this.associatedItemsField;
            }
            set {
                this.associatedItemsField = value;
                this.RaisePropertyChanged("AssociatedItems");
            }
        }
        
        [XmlElementAttribute("AttachedServices", Order=6)]
        public AttachedServicesType[] AttachedServices {
            get {
                return this.attachedServicesField;
            }
            set {
                this.attachedServicesField = value;
                this.RaisePropertyChanged("AttachedServices");
            }
        }
        
        [XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=7)]
        public UserAreaType UserArea {
            get {
                return this.userAreaField;
            }
            set {
                this.userAreaField = value;
                this.RaisePropertyChanged("UserArea");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
