using System;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Response
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class FaultResponseType
    {

        private FaultPartType faultField;

        public FaultPartType Fault
        {
            get
            {
                return this.faultField;
            }
            set
            {
                this.faultField = value;
            }
        }
    }



    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class FaultPartType
    {

        private object[] faultField;

        [System.Xml.Serialization.XmlArrayItemAttribute("ErrorDetail", typeof(ErrorDetailType), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ServiceFault", typeof(ServiceFaultType), IsNullable = false)]
        public object[] Fault
        {
            get
            {
                return this.faultField;
            }
            set
            {
                this.faultField = value;
            }
        }
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class ShowCatalogType
    {
        private ApplicationAreaType applicationAreaField;

        private CatalogResponseData dataAreaField;

        public ApplicationAreaType ApplicationArea
        {
            get
            {
                return this.applicationAreaField;
            }
            set
            {
                this.applicationAreaField = value;
            }
        }

        public CatalogResponseData DataArea
        {
            get
            {
                return dataAreaField;
            }
            set
            {
                dataAreaField = value;
            }
        }
    }

    [XmlType(TypeName = "ApplicationArea", AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class ApplicationAreaType
    {

        private SenderType senderField;

        private DateTime creationDateTimeField;

        private ReceiverType[] receiverField;

        private IDType bODIDField;


        public SenderType Sender
        {
            get
            {
                return this.senderField;
            }
            set
            {
                this.senderField = value;
            }
        }

        public DateTime CreationDateTime
        {
            get
            {
                return this.creationDateTimeField;
            }
            set
            {
                this.creationDateTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Receiver")]
        public ReceiverType[] Receiver
        {
            get
            {
                return this.receiverField;
            }
            set
            {
                this.receiverField = value;
            }
        }

        public IDType BODID
        {
            get
            {
                return this.bODIDField;
            }
            set
            {
                this.bODIDField = value;
            }
        }
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class SenderType
    {

        private IDType logicalIDField;

        private IDType componentIDField;

        private IDType referenceIDField;

        private IDType confirmationCodeField;

        private DateTimeType confirmationBODIDField;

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

        public IDType ConfirmationCode
        {
            get
            {
                return this.confirmationCodeField;
            }
            set
            {
                this.confirmationCodeField = value;
            }
        }

        public DateTimeType ConfirmationBODID
        {
            get
            {
                return this.confirmationBODIDField;
            }
            set
            {
                this.confirmationBODIDField = value;
            }
        }
    }
    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class ReceiverType
    {

        private IDType logicalIDField;

        private OpenIDType[] iDField;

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

        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public OpenIDType[] ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class CatalogResponseData
    {

        [System.Xml.Serialization.XmlElementAttribute("Catalog")]
        public CatalogType[] Catalog { get; set; }

    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class CatalogType
    {
        [System.Xml.Serialization.XmlElementAttribute("CatalogLine")]
        public CatalogLineType[] CatalogLine { get; set; }
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class CatalogLineType
    {

        private ItemType itemField;

        public ItemType Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class ItemType
    {

        private OpenIDType idField;

        private ItemExtensionType[] extensionField;

        private ClassificationType[] classificationField;

        public OpenIDType ID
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

        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        public ItemExtensionType[] Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Classification")]
        public ClassificationType[] Classification
        {
            get
            {
                return this.classificationField;
            }
            set
            {
                this.classificationField = value;
            }
        }
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class ClassificationType
    {
        private string codeField;

        private string domainCodeField;

        public string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string domainCode
        {
            get
            {
                return this.domainCodeField;
            }
            set
            {
                this.domainCodeField = value;
            }
        }
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class ItemExtensionType
    {

        private OpenIDType[] iDField;

        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public OpenIDType[] ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }
    }
}
