using System;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Request
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class GetCatalogResponseType
    {

        private ApplicationAreaType applicationAreaField;

        private ResponseDataAreaType dataAreaField;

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

        public ResponseDataAreaType DataArea
        {
            get
            {
                return this.dataAreaField;
            }
            set
            {
                this.dataAreaField = value;
            }
        }
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class FaultBodyType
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
    public partial class GetCatalogType
    {

        private ApplicationAreaType applicationAreaField;

        private GetCatalogDataAreaType dataAreaField;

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

        public GetCatalogDataAreaType DataArea
        {
            get
            {
                return this.dataAreaField;
            }
            set
            {
                this.dataAreaField = value;
            }
        }
    }

    [XmlType(TypeName = "ApplicationArea", AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class ApplicationAreaType
    {

        private SenderType senderField;

        private ReceiverType[] receiverField;

        private string creationDateTimeField;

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

        public string CreationDateTime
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
    public partial class GetCatalogDataAreaType
    {

        private GetType getField;

        public GetType Get
        {
            get
            {
                return this.getField;
            }
            set
            {
                this.getField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Catalog")]
        public CatalogType[] Catalog { get; set; }

    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class CatalogType
    {

        public CatalogHeaderType CatalogHeader { get; set; }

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
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class CatalogHeaderType
    {

        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        public CatalogHeaderExtensionType[] Extension { get; set; }

    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class CatalogHeaderExtensionType
    {

        private OpenIDType[] iDField;
        private OpenIDType[] sellerIDField;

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

        [System.Xml.Serialization.XmlElementAttribute("SellerID")]
        public OpenIDType[] SellerID
        {
            get
            {
                return this.sellerIDField;
            }
            set
            {
                this.sellerIDField = value;
            }
        }


    }



    [XmlType(TypeName = "SeverityCode", AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class SeverityCodeType
    {

        private string listURIField;

        private string listVersionURIField;

        private string schemaLocationURIField;

        private string keyField;

        private string keyrefField;

        private string valueField;

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string listURI
        {
            get
            {
                return this.listURIField;
            }
            set
            {
                this.listURIField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string listVersionURI
        {
            get
            {
                return this.listVersionURIField;
            }
            set
            {
                this.listVersionURIField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string schemaLocationURI
        {
            get
            {
                return this.schemaLocationURIField;
            }
            set
            {
                this.schemaLocationURIField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string keyref
        {
            get
            {
                return this.keyrefField;
            }
            set
            {
                this.keyrefField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [XmlType(TypeName = "TypeCode", AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class TypeCodeType
    {

        private string listURIField;

        private string listVersionURIField;

        private string schemaLocationURIField;

        private string keyField;

        private string keyrefField;

        private string valueField;

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string listURI
        {
            get
            {
                return this.listURIField;
            }
            set
            {
                this.listURIField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string listVersionURI
        {
            get
            {
                return this.listVersionURIField;
            }
            set
            {
                this.listVersionURIField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string schemaLocationURI
        {
            get
            {
                return this.schemaLocationURIField;
            }
            set
            {
                this.schemaLocationURIField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        [XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.openapplications.org/oagis/10/newModel/transition")]
        public string keyref
        {
            get
            {
                return this.keyrefField;
            }
            set
            {
                this.keyrefField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
