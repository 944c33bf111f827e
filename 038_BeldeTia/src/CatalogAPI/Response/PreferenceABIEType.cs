namespace BeldeTia.CatalogAPI.Response
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlInclude(typeof(PreferenceBaseType))]
    [System.Xml.Serialization.XmlInclude(typeof(PreferenceType))]
    public partial class PreferenceABIEType : IdentificationType {
        
        private string prioritySequenceValueField;
        
        private TimePeriodType effectiveTimePeriodField;
        
        private bool preferredIndicatorField;
        
        private bool preferredIndicatorFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string PrioritySequenceValue {
            get {
                return this.prioritySequenceValueField;
            }
            set {
                this.prioritySequenceValueField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool preferredIndicator {
            get {
                return this.preferredIndicatorField;
            }
            set {
                this.preferredIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool preferredIndicatorSpecified {
            get {
                return this.preferredIndicatorFieldSpecified;
            }
            set {
                this.preferredIndicatorFieldSpecified = value;
            }
        }
    }
}
