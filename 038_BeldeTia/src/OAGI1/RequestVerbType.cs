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
    [XmlIncludeAttribute(typeof(GetType))]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class RequestVerbType : VerbType {
        
        private ExpressionType[] expressionField;
        
        /// <remarks/>
        [XmlElementAttribute("Expression", Order=0)]
        public ExpressionType[] Expression {
            get {
                return this.expressionField;
            }
            set {
                this.expressionField = value;
                this.RaisePropertyChanged("Expression");
            }
        }
    }
}
