namespace BeldeTia.CatalogAPI.Request {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameType))]
    public partial class PersonNameBaseType : IdentificationType {
        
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
        
        private UsageType[] usageField;
        
        private TimePeriodType effectiveTimePeriodField;
        
        private string scriptCodeField;
        
        /// <remarks/>
        public NameType FormattedName {
            get {
                return this.formattedNameField;
            }
            set {
                this.formattedNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PreferredName")]
        public NameType[] PreferredName {
            get {
                return this.preferredNameField;
            }
            set {
                this.preferredNameField = value;
            }
        }
        
        /// <remarks/>
        public NameType GivenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MiddleName")]
        public NameType[] MiddleName {
            get {
                return this.middleNameField;
            }
            set {
                this.middleNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FamilyName")]
        public NameType[] FamilyName {
            get {
                return this.familyNameField;
            }
            set {
                this.familyNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TitleAffixCode")]
        public CodeType[] TitleAffixCode {
            get {
                return this.titleAffixCodeField;
            }
            set {
                this.titleAffixCodeField = value;
            }
        }
        
        /// <remarks/>
        public CodeType PreferredSalutationCode {
            get {
                return this.preferredSalutationCodeField;
            }
            set {
                this.preferredSalutationCodeField = value;
            }
        }
        
        /// <remarks/>
        public CodeType GenerationAffixCode {
            get {
                return this.generationAffixCodeField;
            }
            set {
                this.generationAffixCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("QualificationAffixCode")]
        public CodeType[] QualificationAffixCode {
            get {
                return this.qualificationAffixCodeField;
            }
            set {
                this.qualificationAffixCodeField = value;
            }
        }
        
        /// <remarks/>
        public TextType Initials {
            get {
                return this.initialsField;
            }
            set {
                this.initialsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Usage")]
        public UsageType[] Usage {
            get {
                return this.usageField;
            }
            set {
                this.usageField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string scriptCode {
            get {
                return this.scriptCodeField;
            }
            set {
                this.scriptCodeField = value;
            }
        }
    }
}
