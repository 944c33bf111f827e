namespace BeldeTia.CatalogAPI.Request {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyType))]
    public partial class CustomerPartyBaseType : PayerPartyBaseType {
        
        private ContactType requesterContactField;
        
        private ContactType plannerContactField;
        
        private ContactType buyerContactField;
        
        private ContactType receivingContactField;
        
        /// <remarks/>
        public ContactType RequesterContact {
            get {
                return this.requesterContactField;
            }
            set {
                this.requesterContactField = value;
            }
        }
        
        /// <remarks/>
        public ContactType PlannerContact {
            get {
                return this.plannerContactField;
            }
            set {
                this.plannerContactField = value;
            }
        }
        
        /// <remarks/>
        public ContactType BuyerContact {
            get {
                return this.buyerContactField;
            }
            set {
                this.buyerContactField = value;
            }
        }
        
        /// <remarks/>
        public ContactType ReceivingContact {
            get {
                return this.receivingContactField;
            }
            set {
                this.receivingContactField = value;
            }
        }
    }
}
