namespace BeldeTia.OAGI4
{
    using System.Xml.Serialization;
    


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContactABIEType", Namespace="http://www.openapplications.org/oagis/10")]
    public abstract partial class ContactABIEType : IdentificationType
    {
        
        private PersonNameType[] personNameField;
        
        private CodeType[] roleCodeField;
        
        private TextType jobTitleField;
        
        private TextType[] responsibilityField;
        
        private IDType organizationUnitIDField;
        
        private TelephoneCommunicationType[] telephoneCommunicationField;
        
        private EMailAddressCommunicationType[] eMailAddressCommunicationField;
        
        private ElectronicCommunicationType[] internetAddressCommunicationField;
        
        private PreferenceType preferenceField;
        
        private string languageCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PersonName")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PersonNameType[] PersonName
        {
            get
            {
                return this.personNameField;
            }
            set
            {
                this.personNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RoleCode")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType[] RoleCode
        {
            get
            {
                return this.roleCodeField;
            }
            set
            {
                this.roleCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextType JobTitle
        {
            get
            {
                return this.jobTitleField;
            }
            set
            {
                this.jobTitleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Responsibility", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextType[] Responsibility
        {
            get
            {
                return this.responsibilityField;
            }
            set
            {
                this.responsibilityField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType OrganizationUnitID
        {
            get
            {
                return this.organizationUnitIDField;
            }
            set
            {
                this.organizationUnitIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TelephoneCommunication")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TelephoneCommunicationType[] TelephoneCommunication
        {
            get
            {
                return this.telephoneCommunicationField;
            }
            set
            {
                this.telephoneCommunicationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EMailAddressCommunication")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EMailAddressCommunicationType[] EMailAddressCommunication
        {
            get
            {
                return this.eMailAddressCommunicationField;
            }
            set
            {
                this.eMailAddressCommunicationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InternetAddressCommunication")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ElectronicCommunicationType[] InternetAddressCommunication
        {
            get
            {
                return this.internetAddressCommunicationField;
            }
            set
            {
                this.internetAddressCommunicationField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PreferenceType Preference
        {
            get
            {
                return this.preferenceField;
            }
            set
            {
                this.preferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string languageCode
        {
            get
            {
                return this.languageCodeField;
            }
            set
            {
                this.languageCodeField = value;
            }
        }
    }
}
