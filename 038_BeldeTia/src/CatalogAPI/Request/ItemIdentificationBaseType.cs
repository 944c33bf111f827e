using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Request
{

[XmlInclude(typeof(ItemType))]
[XmlInclude(typeof(ItemBaseType))]
[XmlInclude(typeof(ItemIdentificationType))]
[GeneratedCode("xsd", "4.6.1055.0")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.openapplications.org/oagis/10")]
public partial class ItemIdentificationBaseType {
    
    private OpenIDType idField;
    
    private IDType revisionIDField;
    
    private IDType variationIDField;
    
    private IDSetType[] itemIDSetField;
    
    private string typeCodeField;
    
    private string actionCodeField;
    
    public OpenIDType ID {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    public IDType RevisionID {
        get {
            return this.revisionIDField;
        }
        set {
            this.revisionIDField = value;
        }
    }
    
    public IDType VariationID {
        get {
            return this.variationIDField;
        }
        set {
            this.variationIDField = value;
        }
    }
    
    [XmlElementAttribute("ItemIDSet")]
    public IDSetType[] ItemIDSet {
        get {
            return this.itemIDSetField;
        }
        set {
            this.itemIDSetField = value;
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
    
    [XmlAttributeAttribute()]
    public string actionCode {
        get {
            return this.actionCodeField;
        }
        set {
            this.actionCodeField = value;
        }
    }
}
}
