using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;

using System.Xml;

#pragma warning disable 1591

namespace BeldeTia.CatalogAPI.Request {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Title", Namespace="http://www.openapplications.org/oagis/10", IsNullable=true)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SequencedTextType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DescriptionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoteType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpenTextType))]
    public partial class TextType : TextType_62S0B4 {
    }
}

#pragma warning restore 1591
