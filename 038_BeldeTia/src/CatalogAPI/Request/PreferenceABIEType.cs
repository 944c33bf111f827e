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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceType))]
    public class PreferenceABIEType : IdentificationType
    {

        private string prioritySequenceValueField;

        private TimePeriodType effectiveTimePeriodField;

        private bool preferredIndicatorField;

        private bool preferredIndicatorFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string PrioritySequenceValue
        {
            get
            {
                return this.prioritySequenceValueField;
            }
            set
            {
                this.prioritySequenceValueField = value;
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

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool preferredIndicator
        {
            get
            {
                return this.preferredIndicatorField;
            }
            set
            {
                this.preferredIndicatorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool preferredIndicatorSpecified
        {
            get
            {
                return this.preferredIndicatorFieldSpecified;
            }
            set
            {
                this.preferredIndicatorFieldSpecified = value;
            }
        }
    }
}
