using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    ///<remarks/>
    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("GenerationAffixCode", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [XmlInclude(typeof(OpenCodeType))]
    [DataContract(Name = "CodeType", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class CodeType : CodeType_1DEB05
    {
    }
}
