namespace BeldeTia.CatalogAPI.Request {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemPriceType))]
    public partial class ItemPriceBaseType : IdentificationType {
        
        private PriceType unitPriceField;
        
        private DescriptionType[] descriptionField;
        
        private NoteType[] noteField;
        
        private CustomerPartyType[] customerPartyField;
        
        private OrderReferenceType[] buyerContractReferenceField;
        
        private OrderReferenceType[] supplierContractReferenceField;
        
        private PriceBreakType[] priceBreakField;
        
        /// <remarks/>
        public PriceType UnitPrice {
            get {
                return this.unitPriceField;
            }
            set {
                this.unitPriceField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CustomerParty")]
        public CustomerPartyType[] CustomerParty {
            get {
                return this.customerPartyField;
            }
            set {
                this.customerPartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BuyerContractReference")]
        public OrderReferenceType[] BuyerContractReference {
            get {
                return this.buyerContractReferenceField;
            }
            set {
                this.buyerContractReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SupplierContractReference")]
        public OrderReferenceType[] SupplierContractReference {
            get {
                return this.supplierContractReferenceField;
            }
            set {
                this.supplierContractReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PriceBreak")]
        public PriceBreakType[] PriceBreak {
            get {
                return this.priceBreakField;
            }
            set {
                this.priceBreakField = value;
            }
        }
    }
}
