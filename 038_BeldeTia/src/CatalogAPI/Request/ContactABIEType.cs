namespace BeldeTia.CatalogAPI.Request {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactType))]
    public abstract partial class ContactABIEType : IdentificationType {
        
        private PersonNameType[] personNameField;
        
        private CodeType[] roleCodeField;
        
        private TextType jobTitleField;
        
        private TextType[] responsibilityField;
        
        private IDType organizationUnitIDField;
        
        private CommunicationType[] communicationField;
        
        private TelephoneCommunicationType[] telephoneCommunicationField;
        
        private EMailAddressCommunicationType[] eMailAddressCommunicationField;
        
        private ElectronicCommunicationType[] internetAddressCommunicationField;
        
        private PreferenceType preferenceField;
        
        private string languageCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PersonName")]
        public PersonNameType[] PersonName {
            get {
                return this.personNameField;
            }
            set {
                this.personNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RoleCode")]
        public CodeType[] RoleCode {
            get {
                return this.roleCodeField;
            }
            set {
                this.roleCodeField = value;
            }
        }
        
        /// <remarks/>
        public TextType JobTitle {
            get {
                return this.jobTitleField;
            }
            set {
                this.jobTitleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Responsibility")]
        public TextType[] Responsibility {
            get {
                return this.responsibilityField;
            }
            set {
                this.responsibilityField = value;
            }
        }
        
        /// <remarks/>
        public IDType OrganizationUnitID {
            get {
                return this.organizationUnitIDField;
            }
            set {
                this.organizationUnitIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Communication")]
        public CommunicationType[] Communication {
            get {
                return this.communicationField;
            }
            set {
                this.communicationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TelephoneCommunication")]
        public TelephoneCommunicationType[] TelephoneCommunication {
            get {
                return this.telephoneCommunicationField;
            }
            set {
                this.telephoneCommunicationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EMailAddressCommunication")]
        public EMailAddressCommunicationType[] EMailAddressCommunication {
            get {
                return this.eMailAddressCommunicationField;
            }
            set {
                this.eMailAddressCommunicationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InternetAddressCommunication")]
        public ElectronicCommunicationType[] InternetAddressCommunication {
            get {
                return this.internetAddressCommunicationField;
            }
            set {
                this.internetAddressCommunicationField = value;
            }
        }
        
        /// <remarks/>
        public PreferenceType Preference {
            get {
                return this.preferenceField;
            }
            set {
                this.preferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string languageCode {
            get {
                return this.languageCodeField;
            }
            set {
                this.languageCodeField = value;
            }
        }
    }
}
