namespace BeldeTia.B2BConfigCustom {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    public partial class PricingInformation {
        
        private decimal unitListPriceField;
        
        private bool unitListPriceFieldSpecified;
        
        private string currencyCodeField;
        
        private decimal perQuantityField;
        
        private bool perQuantityFieldSpecified;
        
        private decimal extendedListPriceField;
        
        private bool extendedListPriceFieldSpecified;
        
        private decimal durationListPriceField;
        
        private bool durationListPriceFieldSpecified;
        
        private decimal unroundedUnitNetPriceField;
        
        private bool unroundedUnitNetPriceFieldSpecified;
        
        private decimal unroundedUnitNetDiscountField;
        
        private bool unroundedUnitNetDiscountFieldSpecified;
        
        private Extension extensionField;

        public decimal UnitListPrice {
            get {
                return this.unitListPriceField;
            }
            set {
                this.unitListPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitListPriceSpecified {
            get {
                return this.unitListPriceFieldSpecified;
            }
            set {
                this.unitListPriceFieldSpecified = value;
            }
        }
        
        public string CurrencyCode {
            get {
                return this.currencyCodeField;
            }
            set {
                this.currencyCodeField = value;
            }
        }
        
        public decimal PerQuantity {
            get {
                return this.perQuantityField;
            }
            set {
                this.perQuantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PerQuantitySpecified {
            get {
                return this.perQuantityFieldSpecified;
            }
            set {
                this.perQuantityFieldSpecified = value;
            }
        }
        
        public decimal ExtendedListPrice {
            get {
                return this.extendedListPriceField;
            }
            set {
                this.extendedListPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExtendedListPriceSpecified {
            get {
                return this.extendedListPriceFieldSpecified;
            }
            set {
                this.extendedListPriceFieldSpecified = value;
            }
        }
        
        public decimal DurationListPrice {
            get {
                return this.durationListPriceField;
            }
            set {
                this.durationListPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DurationListPriceSpecified {
            get {
                return this.durationListPriceFieldSpecified;
            }
            set {
                this.durationListPriceFieldSpecified = value;
            }
        }
        
        public decimal UnroundedUnitNetPrice {
            get {
                return this.unroundedUnitNetPriceField;
            }
            set {
                this.unroundedUnitNetPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnroundedUnitNetPriceSpecified {
            get {
                return this.unroundedUnitNetPriceFieldSpecified;
            }
            set {
                this.unroundedUnitNetPriceFieldSpecified = value;
            }
        }
        
        public decimal UnroundedUnitNetDiscount {
            get {
                return this.unroundedUnitNetDiscountField;
            }
            set {
                this.unroundedUnitNetDiscountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnroundedUnitNetDiscountSpecified {
            get {
                return this.unroundedUnitNetDiscountFieldSpecified;
            }
            set {
                this.unroundedUnitNetDiscountFieldSpecified = value;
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
