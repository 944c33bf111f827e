namespace BeldeTia.OAGI4
{
    using System.Xml.Serialization;
    





    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResponseVerbType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AcknowledgeType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActionVerbType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProcessType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VerbType", Namespace="http://www.openapplications.org/oagis/10")]
    public abstract partial class VerbType
    {
    }
}
