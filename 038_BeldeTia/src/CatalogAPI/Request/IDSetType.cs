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
[XmlRoot("DocumentIDSet", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
public partial class IDSetType {
    
    private OpenIDType[] idField;
    
    private string schemeIDField;
    
    private string schemeVersionIDField;
    
    private string schemeAgencyIDField;
    
    private string typeCodeField;
    
    [XmlElementAttribute("ID")]
    public OpenIDType[] ID {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    [XmlAttributeAttribute(DataType="normalizedString")]
    public string schemeID {
        get {
            return this.schemeIDField;
        }
        set {
            this.schemeIDField = value;
        }
    }
    
    [XmlAttributeAttribute(DataType="normalizedString")]
    public string schemeVersionID {
        get {
            return this.schemeVersionIDField;
        }
        set {
            this.schemeVersionIDField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public string schemeAgencyID {
        get {
            return this.schemeAgencyIDField;
        }
        set {
            this.schemeAgencyIDField = value;
        }
    }
    
    [XmlAttributeAttribute(DataType="token")]
    public string typeCode {
        get {
            return this.typeCodeField;
        }
        set {
            this.typeCodeField = value;
        }
    }
}
}
