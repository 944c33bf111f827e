namespace BeldeTia.CatalogAPI.Request {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceType))]
    public partial class PriceABIEType : IdentificationType {
        
        private OpenAmountType chargeAmountField;
        
        private QuantityType basisQuantityField;
        
        private bool netPriceIndicatorField;
        
        private bool netPriceIndicatorFieldSpecified;
        
        private AmountRangeType chargeAmountRangeField;
        
        private QuantityRangeType quantityRangeField;
        
        private AmountType unitAmountField;
        
        private TimePeriodType timePeriodField;
        
        private DescriptionType[] descriptionField;
        
        private NoteType[] noteField;
        
        /// <remarks/>
        public OpenAmountType ChargeAmount {
            get {
                return this.chargeAmountField;
            }
            set {
                this.chargeAmountField = value;
            }
        }
        
        /// <remarks/>
        public QuantityType BasisQuantity {
            get {
                return this.basisQuantityField;
            }
            set {
                this.basisQuantityField = value;
            }
        }
        
        /// <remarks/>
        public bool NetPriceIndicator {
            get {
                return this.netPriceIndicatorField;
            }
            set {
                this.netPriceIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NetPriceIndicatorSpecified {
            get {
                return this.netPriceIndicatorFieldSpecified;
            }
            set {
                this.netPriceIndicatorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public AmountRangeType ChargeAmountRange {
            get {
                return this.chargeAmountRangeField;
            }
            set {
                this.chargeAmountRangeField = value;
            }
        }
        
        /// <remarks/>
        public QuantityRangeType QuantityRange {
            get {
                return this.quantityRangeField;
            }
            set {
                this.quantityRangeField = value;
            }
        }
        
        /// <remarks/>
        public AmountType UnitAmount {
            get {
                return this.unitAmountField;
            }
            set {
                this.unitAmountField = value;
            }
        }
        
        /// <remarks/>
        public TimePeriodType TimePeriod {
            get {
                return this.timePeriodField;
            }
            set {
                this.timePeriodField = value;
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
