namespace BeldeTia.OAGI4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ActionCriteria", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActionCriteriaType", Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class ActionCriteriaType {
        
        private ActionExpressionType[] _actionExpression;
        
        private ChangeStatusType _changeStatus;
        
        [System.Xml.Serialization.XmlElementAttribute("ActionExpression")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ActionExpressionType[] ActionExpression {
            get {
                return this._actionExpression;
            }
            set {
                this._actionExpression = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ChangeStatusType ChangeStatus {
            get {
                return this._changeStatus;
            }
            set {
                this._changeStatus = value;
            }
        }
    }

}
