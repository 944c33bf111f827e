using System;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Response
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Intermediary", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public partial class IntermediaryType
    {
        private IDType logicalIDField;

        private IDType componentIDField;

        private OpenIDType[] idField;

        private string receivedDateTimeField;

        private string sentDateTimeField;

        private string typeCodeField;

        private string partyRoleCodeField;

        private decimal sequenceNumberField;

        private bool sequenceNumberFieldSpecified;

        /// <remarks/>
        public IDType LogicalID
        {
            get
            {
                return this.logicalIDField;
            }
            set
            {
                this.logicalIDField = value;
            }
        }

        /// <remarks/>
        public IDType ComponentID
        {
            get
            {
                return this.componentIDField;
            }
            set
            {
                this.componentIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public OpenIDType[] ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        public string ReceivedDateTime
        {
            get
            {
                return this.receivedDateTimeField;
            }
            set
            {
                this.receivedDateTimeField = value;
            }
        }

        /// <remarks/>
        public string SentDateTime
        {
            get
            {
                return this.sentDateTimeField;
            }
            set
            {
                this.sentDateTimeField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string partyRoleCode
        {
            get
            {
                return this.partyRoleCodeField;
            }
            set
            {
                this.partyRoleCodeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal sequenceNumber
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sequenceNumberSpecified
        {
            get
            {
                return this.sequenceNumberFieldSpecified;
            }
            set
            {
                this.sequenceNumberFieldSpecified = value;
            }
        }
    }

}
