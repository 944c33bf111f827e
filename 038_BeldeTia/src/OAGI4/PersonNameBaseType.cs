namespace BeldeTia.OAGI4
{
    using System.Xml.Serialization;
    


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PersonNameBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PersonNameBaseType : IdentificationType
    {
        
        private NameType formattedNameField;
        
        private NameType[] preferredNameField;
        
        private NameType givenNameField;
        
        private NameType[] middleNameField;
        
        private NameType[] familyNameField;
        
        private CodeType[] titleAffixCodeField;
        
        private CodeType preferredSalutationCodeField;
        
        private CodeType generationAffixCodeField;
        
        private CodeType[] qualificationAffixCodeField;
        
        private TextType initialsField;
        
        private TimePeriodType effectiveTimePeriodField;
        
        private string scriptCodeField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType FormattedName
        {
            get
            {
                return this.formattedNameField;
            }
            set
            {
                this.formattedNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PreferredName")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType[] PreferredName
        {
            get
            {
                return this.preferredNameField;
            }
            set
            {
                this.preferredNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType GivenName
        {
            get
            {
                return this.givenNameField;
            }
            set
            {
                this.givenNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MiddleName", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType[] MiddleName
        {
            get
            {
                return this.middleNameField;
            }
            set
            {
                this.middleNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FamilyName", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType[] FamilyName
        {
            get
            {
                return this.familyNameField;
            }
            set
            {
                this.familyNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TitleAffixCode")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType[] TitleAffixCode
        {
            get
            {
                return this.titleAffixCodeField;
            }
            set
            {
                this.titleAffixCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType PreferredSalutationCode
        {
            get
            {
                return this.preferredSalutationCodeField;
            }
            set
            {
                this.preferredSalutationCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType GenerationAffixCode
        {
            get
            {
                return this.generationAffixCodeField;
            }
            set
            {
                this.generationAffixCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("QualificationAffixCode")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType[] QualificationAffixCode
        {
            get
            {
                return this.qualificationAffixCodeField;
            }
            set
            {
                this.qualificationAffixCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextType Initials
        {
            get
            {
                return this.initialsField;
            }
            set
            {
                this.initialsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TimePeriodType EffectiveTimePeriod
        {
            get
            {
                return this.effectiveTimePeriodField;
            }
            set
            {
                this.effectiveTimePeriodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string scriptCode
        {
            get
            {
                return this.scriptCodeField;
            }
            set
            {
                this.scriptCodeField = value;
            }
        }
    }
}
