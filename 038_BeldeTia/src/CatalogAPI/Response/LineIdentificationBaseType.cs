using System;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Response
{
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogLineBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineBaseType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public partial class LineIdentificationBaseType
    {
        private OpenIDType lineNumberIDField;

        private IDSetType[] lineIDSetField;

        private string typeCodeField;

        private string actionCodeField;

        /// <remarks/>
        public OpenIDType LineNumberID
        {
            get
            {
                return this.lineNumberIDField;
            }
            set
            {
                this.lineNumberIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LineIDSet")]
        public IDSetType[] LineIDSet
        {
            get
            {
                return this.lineIDSetField;
            }
            set
            {
                this.lineIDSetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string typeCode
        {
            get
            {
                return this.typeCodeField;
            }
            set
            {
                this.typeCodeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string actionCode
        {
            get
            {
                return this.actionCodeField;
            }
            set
            {
                this.actionCodeField = value;
            }
        }
    }


}
