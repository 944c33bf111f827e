namespace BeldeTia.OAGI4
{
    using System.Xml.Serialization;
    


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EMailAddressCommunicationBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class EMailAddressCommunicationBaseType : IdentificationType
    {
        
        private CodeType useCodeField;
        
        private IDType eMailAddressIDField;
        
        private System.Nullable<bool> hTMLPreferredIndicatorField;
        
        private PreferenceType[] preferenceField;
        
        private TimePeriodType[] effectiveTimePeriodField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType UseCode
        {
            get
            {
                return this.useCodeField;
            }
            set
            {
                this.useCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType EMailAddressID
        {
            get
            {
                return this.eMailAddressIDField;
            }
            set
            {
                this.eMailAddressIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> HTMLPreferredIndicator
        {
            get
            {
                return this.hTMLPreferredIndicatorField;
            }
            set
            {
                this.hTMLPreferredIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Preference")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PreferenceType[] Preference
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
        [System.Xml.Serialization.XmlElementAttribute("EffectiveTimePeriod")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TimePeriodType[] EffectiveTimePeriod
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
    }
}
