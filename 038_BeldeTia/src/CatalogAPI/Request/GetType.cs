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
[XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
[XmlRoot("Get", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
public partial class GetType : RequestVerbType {
    
    private bool uniqueIndicatorField;
    
    private bool uniqueIndicatorFieldSpecified;
    
    private string maxItemsField;
    
    private bool recordSetSaveIndicatorField;
    
    private bool recordSetSaveIndicatorFieldSpecified;
    
    private string recordSetStartNumberField;
    
    private string recordSetReferenceIDField;
    
    [XmlAttributeAttribute()]
    public bool uniqueIndicator {
        get {
            return this.uniqueIndicatorField;
        }
        set {
            this.uniqueIndicatorField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool uniqueIndicatorSpecified {
        get {
            return this.uniqueIndicatorFieldSpecified;
        }
        set {
            this.uniqueIndicatorFieldSpecified = value;
        }
    }
    
    [XmlAttributeAttribute(DataType="positiveInteger")]
    public string maxItems {
        get {
            return this.maxItemsField;
        }
        set {
            this.maxItemsField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public bool recordSetSaveIndicator {
        get {
            return this.recordSetSaveIndicatorField;
        }
        set {
            this.recordSetSaveIndicatorField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool recordSetSaveIndicatorSpecified {
        get {
            return this.recordSetSaveIndicatorFieldSpecified;
        }
        set {
            this.recordSetSaveIndicatorFieldSpecified = value;
        }
    }
    
    [XmlAttributeAttribute(DataType="positiveInteger")]
    public string recordSetStartNumber {
        get {
            return this.recordSetStartNumberField;
        }
        set {
            this.recordSetStartNumberField = value;
        }
    }
    
    [XmlAttributeAttribute(DataType="normalizedString")]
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
