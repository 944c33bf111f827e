using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Request
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationType))]
    public class TelephoneCommunicationBaseType : IdentificationType
    {

        private CodeType channelCodeField;

        private CodeType countryDialingCodeField;

        private CodeType areaDialingCodeField;

        private TextType dialNumberField;

        private TextType phoneExtensionField;

        private TextType accessField;

        private OpenTextType formattedNumberField;

        private PreferenceType[] preferenceField;

        private TimePeriodType[] effectiveTimePeriodField;

        private UsageType[] usageField;

        /// <remarks/>
        public CodeType ChannelCode
        {
            get
            {
                return this.channelCodeField;
            }
            set
            {
                this.channelCodeField = value;
            }
        }

        /// <remarks/>
        public CodeType CountryDialingCode
        {
            get
            {
                return this.countryDialingCodeField;
            }
            set
            {
                this.countryDialingCodeField = value;
            }
        }

        /// <remarks/>
        public CodeType AreaDialingCode
        {
            get
            {
                return this.areaDialingCodeField;
            }
            set
            {
                this.areaDialingCodeField = value;
            }
        }

        /// <remarks/>
        public TextType DialNumber
        {
            get
            {
                return this.dialNumberField;
            }
            set
            {
                this.dialNumberField = value;
            }
        }

        /// <remarks/>
        public TextType PhoneExtension
        {
            get
            {
                return this.phoneExtensionField;
            }
            set
            {
                this.phoneExtensionField = value;
            }
        }

        /// <remarks/>
        public TextType Access
        {
            get
            {
                return this.accessField;
            }
            set
            {
                this.accessField = value;
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Usage")]
        public UsageType[] Usage
        {
            get
            {
                return this.usageField;
            }
            set
            {
                this.usageField = value;
            }
        }
    }
}
