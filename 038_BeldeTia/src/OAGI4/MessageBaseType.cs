namespace BeldeTia.OAGI4
{
    using System.Xml.Serialization;
    


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MessageType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageBaseType", Namespace="http://www.openapplications.org/oagis/10")]
    public partial class MessageBaseType : IdentificationType
    {
        
        private IDType nounInstanceIDField;
        
        private CodeType processingResultCodeField;
        
        private ExpressionType[] sourceLocationExpressionField;
        
        private DescriptionType[] descriptionField;
        
        private NoteType[] noteField;
        
        private CodeType reasonCodeField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType NounInstanceID
        {
            get
            {
                return this.nounInstanceIDField;
            }
            set
            {
                this.nounInstanceIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType ProcessingResultCode
        {
            get
            {
                return this.processingResultCodeField;
            }
            set
            {
                this.processingResultCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SourceLocationExpression")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ExpressionType[] SourceLocationExpression
        {
            get
            {
                return this.sourceLocationExpressionField;
            }
            set
            {
                this.sourceLocationExpressionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Description", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DescriptionType[] Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Note", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NoteType[] Note
        {
            get
            {
                return this.noteField;
            }
            set
            {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType ReasonCode
        {
            get
            {
                return this.reasonCodeField;
            }
            set
            {
                this.reasonCodeField = value;
            }
        }
    }
}
