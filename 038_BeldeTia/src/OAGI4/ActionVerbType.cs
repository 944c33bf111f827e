namespace BeldeTia.OAGI4
{
    using System.Xml.Serialization;
    
    
        
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActionVerbType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ActionVerbType : VerbType {
        
        private ActionCriteriaType[] actionCriteriaField;
        
        private string recordSetStartNumberField;
        
        private string recordSetCountNumberField;
        
        private string recordSetTotalNumberField;
        
        private bool recordSetCompleteIndicatorField;
        
        private string recordSetReferenceIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ActionCriteria")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ActionCriteriaType[] ActionCriteria {
            get {
                return this.actionCriteriaField;
            }
            set {
                this.actionCriteriaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string recordSetStartNumber {
            get {
                return this.recordSetStartNumberField;
            }
            set {
                this.recordSetStartNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string recordSetCountNumber {
            get {
                return this.recordSetCountNumberField;
            }
            set {
                this.recordSetCountNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string recordSetTotalNumber {
            get {
                return this.recordSetTotalNumberField;
            }
            set {
                this.recordSetTotalNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool recordSetCompleteIndicator {
            get {
                return this.recordSetCompleteIndicatorField;
            }
            set {
                this.recordSetCompleteIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string recordSetReferenceID {
            get {
                return this.recordSetReferenceIDField;
            }
            set {
                this.recordSetReferenceIDField = value;
            }
        }
    }
}
