namespace BeldeTia.OAGI4
{
    using System.Xml.Serialization;
    


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConfiguratorPathType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfiguratorPathBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ConfiguratorPathBaseType : IdentificationType
    {
        
        private ExpressionType pathExpressionField;
        
        private ExpressionType pathReferenceExpressionField;
        
        private CodeType selectCodeField;
        
        private string validationDateTimeField;
        
        private string sequenceNumberField;
        
        private bool validationIndicatorField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExpressionType PathExpression
        {
            get
            {
                return this.pathExpressionField;
            }
            set
            {
                this.pathExpressionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExpressionType PathReferenceExpression
        {
            get
            {
                return this.pathReferenceExpressionField;
            }
            set
            {
                this.pathReferenceExpressionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType SelectCode
        {
            get
            {
                return this.selectCodeField;
            }
            set
            {
                this.selectCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValidationDateTime
        {
            get
            {
                return this.validationDateTimeField;
            }
            set
            {
                this.validationDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sequenceNumber
        {
            get
            {
                return this.sequenceNumberField;
            }
            set
            {
                this.sequenceNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool validationIndicator
        {
            get
            {
                return this.validationIndicatorField;
            }
            set
            {
                this.validationIndicatorField = value;
            }
        }
    }
}
