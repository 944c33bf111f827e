using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BeldeTia.OAGI1
{
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(ShowType))]
    [XmlIncludeAttribute(typeof(AcknowledgeType))]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class ResponseVerbType : VerbType {
        
        private ResponseActionCriteriaType[] responseCriteriaField;
        
        /// <remarks/>
        [XmlElementAttribute("ResponseCriteria", Order=0)]
        public ResponseActionCriteriaType[] ResponseCriteria {
            get {
                return this.responseCriteriaField;
            }
            set {
                this.responseCriteriaField = value;
                this.RaisePropertyChanged("ResponseCriteria");
            }
        }
    }
}
