using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Request
{

[GeneratedCode("xsd", "4.6.1055.0")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.openapplications.org/oagis/10")]
[XmlRoot("Expression", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
public partial class ExpressionType {
    
    private string expressionLanguageField;
    
    private string valueField;
    
    [XmlAttributeAttribute(DataType="token")]
    public string expressionLanguage {
        get {
            return this.expressionLanguageField;
        }
        set {
            this.expressionLanguageField = value;
        }
    }
    
    [XmlTextAttribute(DataType="token")]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}
}
