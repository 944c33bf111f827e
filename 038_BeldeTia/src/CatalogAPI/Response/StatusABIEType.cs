namespace BeldeTia.CatalogAPI.Response
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlInclude(typeof(StatusBaseType))]
    [System.Xml.Serialization.XmlInclude(typeof(StatusType))]
    [System.Xml.Serialization.XmlInclude(typeof(ChangeStatusBaseType))]
    [System.Xml.Serialization.XmlInclude(typeof(ChangeStatusType))]
    public partial class StatusABIEType : IdentificationType {
        
        private OpenCodeType codeField;
        
        private DescriptionType descriptionField;
        
        private CodeType reasonCodeField;
        
        private SequencedTextType[] reasonField;
        
        private TimePeriodType effectiveTimePeriodField;
        
        /// <remarks/>
        public OpenCodeType Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public DescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public CodeType ReasonCode {
            get {
                return this.reasonCodeField;
            }
            set {
                this.reasonCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Reason")]
        public SequencedTextType[] Reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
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
    }
}
