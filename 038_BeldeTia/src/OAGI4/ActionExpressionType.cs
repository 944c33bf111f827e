namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ActionExpression", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActionExpressionType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class ActionExpressionType {
        
        private string _actionCode;
        
        private string _expressionLanguage;
        
        private string _value;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string actionCode {
            get {
                return this._actionCode;
            }
            set {
                this._actionCode = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string expressionLanguage {
            get {
                return this._expressionLanguage;
            }
            set {
                this._expressionLanguage = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
            }
        }
    }

}
