using System;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Response
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Sender", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public partial class SenderType
    {
        private IDType logicalIDField;

        private IDType componentIDField;

        private IDType taskIDField;

        private IDType referenceIDField;

        private ConfirmationCodesType confirmationCodesField;

        private IDType authorizationIDField;

        private OpenIDType[] idField;

        private string typeCodeField;

        private string partyRoleCodeField;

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
        public IDType TaskID
        {
            get
            {
                return this.taskIDField;
            }
            set
            {
                this.taskIDField = value;
            }
        }

        /// <remarks/>
        public IDType ReferenceID
        {
            get
            {
                return this.referenceIDField;
            }
            set
            {
                this.referenceIDField = value;
            }
        }

        /// <remarks/>
        public ConfirmationCodesType ConfirmationCodes
        {
            get
            {
                return this.confirmationCodesField;
            }
            set
            {
                this.confirmationCodesField = value;
            }
        }

        /// <remarks/>
        public IDType AuthorizationID
        {
            get
            {
                return this.authorizationIDField;
            }
            set
            {
                this.authorizationIDField = value;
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
    }

}
