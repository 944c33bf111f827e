namespace BeldeTia.OAGI4
{
    using System.Xml.Serialization;
    


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TelephoneCommunicationBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class TelephoneCommunicationBaseType : IdentificationType
    {
        
        private OpenTextType formattedNumberField;
        
        private PreferenceType[] preferenceField;
        
        private TimePeriodType[] effectiveTimePeriodField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenTextType FormattedNumber
        {
            get
            {
                return this.formattedNumberField;
            }
            set
            {
                this.formattedNumberField = value;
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
