namespace BeldeTia.B2BConfigCustom {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cisco:b2b:bod:services:1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", IsNullable=false)]
    public partial class PriceList {
        
        private string priceListIdField;
        
        private string priceShortNameField;
        
        private string priceListDescriptionField;
        
        private Extension extensionField;

        public string PriceListId {
            get {
                return this.priceListIdField;
            }
            set {
                this.priceListIdField = value;
            }
        }
        
        public string PriceShortName {
            get {
                return this.priceShortNameField;
            }
            set {
                this.priceShortNameField = value;
            }
        }
        
        public string PriceListDescription {
            get {
                return this.priceListDescriptionField;
            }
            set {
                this.priceListDescriptionField = value;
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
