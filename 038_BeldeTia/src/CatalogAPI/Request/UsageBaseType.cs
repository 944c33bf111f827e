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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsageType))]
    public class UsageBaseType : IdentificationType
    {

        private CodeType geographicalRegionCodeField;

        private bool legalIndicatorField;

        private bool legalIndicatorFieldSpecified;

        private NameType[] formattedNameField;

        private FormattedAddressUseType[] formattedAddressUseField;

        private TimePeriodType effectiveTimePeriodField;

        /// <remarks/>
        public CodeType GeographicalRegionCode
        {
            get
            {
                return this.geographicalRegionCodeField;
            }
            set
            {
                this.geographicalRegionCodeField = value;
            }
        }

        /// <remarks/>
        public bool LegalIndicator
        {
            get
            {
                return this.legalIndicatorField;
            }
            set
            {
                this.legalIndicatorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LegalIndicatorSpecified
        {
            get
            {
                return this.legalIndicatorFieldSpecified;
            }
            set
            {
                this.legalIndicatorFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FormattedName")]
        public NameType[] FormattedName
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
        [System.Xml.Serialization.XmlElementAttribute("FormattedAddressUse")]
        public FormattedAddressUseType[] FormattedAddressUse
        {
            get
            {
                return this.formattedAddressUseField;
            }
            set
            {
                this.formattedAddressUseField = value;
            }
        }

        /// <remarks/>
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
    }
}
