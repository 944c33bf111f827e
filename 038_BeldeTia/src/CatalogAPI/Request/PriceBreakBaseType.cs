namespace BeldeTia.CatalogAPI.Request {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBreakType))]
    public partial class PriceBreakBaseType : IdentificationType {
        
        private OpenAmountType discountAmountField;
        
        private decimal discountPercentField;
        
        private bool discountPercentFieldSpecified;
        
        private AmountType overridePriceField;
        
        private QuantityType priceBreakQuantityField;
        
        private AmountType priceBreakAmountField;
        
        private TimePeriodType effectiveTimePeriodField;
        
        private DescriptionType[] descriptionField;
        
        private NoteType[] noteField;
        
        /// <remarks/>
        public OpenAmountType DiscountAmount {
            get {
                return this.discountAmountField;
            }
            set {
                this.discountAmountField = value;
            }
        }
        
        /// <remarks/>
        public decimal DiscountPercent {
            get {
                return this.discountPercentField;
            }
            set {
                this.discountPercentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DiscountPercentSpecified {
            get {
                return this.discountPercentFieldSpecified;
            }
            set {
                this.discountPercentFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public AmountType OverridePrice {
            get {
                return this.overridePriceField;
            }
            set {
                this.overridePriceField = value;
            }
        }
        
        /// <remarks/>
        public QuantityType PriceBreakQuantity {
            get {
                return this.priceBreakQuantityField;
            }
            set {
                this.priceBreakQuantityField = value;
            }
        }
        
        /// <remarks/>
        public AmountType PriceBreakAmount {
            get {
                return this.priceBreakAmountField;
            }
            set {
                this.priceBreakAmountField = value;
            }
        }
        
        /// <remarks/>
        public TimePeriodType EffectiveTimePeriod {
            get {
                return this.effectiveTimePeriodField;
            }
            set {
                this.effectiveTimePeriodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public DescriptionType[] Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Note")]
        public NoteType[] Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
    }
}
