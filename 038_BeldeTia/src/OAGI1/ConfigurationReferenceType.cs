using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeldeTia.OAGI1 {
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public class ConfigurationReferenceType : DocumentReferenceBaseType {
        
        private TextType1 verifiedConfigurationIndicatorField;
        
        private string validationDateTimeField;
        
        [XmlElementAttribute(Order=0)]
        public TextType1 VerifiedConfigurationIndicator {
            get {
                return this.verifiedConfigurationIndicatorField;
            }
            set {
                this.verifiedConfigurationIndicatorField = value;
                this.RaisePropertyChanged("VerifiedConfigurationIndicator");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string ValidationDateTime {
            get {
                return this.validationDateTimeField;
            }
            set {
                this.validationDateTimeField = value;
                this.RaisePropertyChanged("ValidationDateTime");
            }
        }
    }
}
