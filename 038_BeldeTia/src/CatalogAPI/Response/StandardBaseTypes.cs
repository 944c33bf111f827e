namespace BeldeTia.CatalogAPI.Response
{

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RangeType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public class RangeBaseType : IdentificationType
    {

        private bool inclusiveIndicatorField;

        private bool inclusiveIndicatorFieldSpecified;

        private IDType startIDField;

        private string rangeCountNumberField;

        private IDType endIDField;

        public bool InclusiveIndicator
        {
            get
            {
                return this.inclusiveIndicatorField;
            }
            set
            {
                this.inclusiveIndicatorField = value;
            }
        }


        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InclusiveIndicatorSpecified
        {
            get
            {
                return this.inclusiveIndicatorFieldSpecified;
            }
            set
            {
                this.inclusiveIndicatorFieldSpecified = value;
            }
        }

        public IDType StartID
        {
            get
            {
                return this.startIDField;
            }
            set
            {
                this.startIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "positiveInteger")]
        public string RangeCountNumber
        {
            get
            {
                return this.rangeCountNumberField;
            }
            set
            {
                this.rangeCountNumberField = value;
            }
        }

        public IDType EndID
        {
            get
            {
                return this.endIDField;
            }
            set
            {
                this.endIDField = value;
            }
        }
    }
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageLocationType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public class StorageLocationBaseType : IdentificationType
    {

        private IDType majorDivisionIDField;

        private IDType minorDivisionIDField;

        private IDType aisleIDField;

        private IDType rackIDField;

        private IDType rackLevelIDField;

        private IDType[] subStorageLocationIDField;

        private IDType[] containerIDField;

        private IDType rFIDField;

        private IDType sealIDField;

        private CodeType inventoryPolicyCodeField;

        private UOMCodeType uOMCodeField;

        public IDType MajorDivisionID
        {
            get
            {
                return this.majorDivisionIDField;
            }
            set
            {
                this.majorDivisionIDField = value;
            }
        }

        public IDType MinorDivisionID
        {
            get
            {
                return this.minorDivisionIDField;
            }
            set
            {
                this.minorDivisionIDField = value;
            }
        }

        public IDType AisleID
        {
            get
            {
                return this.aisleIDField;
            }
            set
            {
                this.aisleIDField = value;
            }
        }

        public IDType RackID
        {
            get
            {
                return this.rackIDField;
            }
            set
            {
                this.rackIDField = value;
            }
        }

        public IDType RackLevelID
        {
            get
            {
                return this.rackLevelIDField;
            }
            set
            {
                this.rackLevelIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SubStorageLocationID")]
        public IDType[] SubStorageLocationID
        {
            get
            {
                return this.subStorageLocationIDField;
            }
            set
            {
                this.subStorageLocationIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ContainerID")]
        public IDType[] ContainerID
        {
            get
            {
                return this.containerIDField;
            }
            set
            {
                this.containerIDField = value;
            }
        }

        public IDType RFID
        {
            get
            {
                return this.rFIDField;
            }
            set
            {
                this.rFIDField = value;
            }
        }

        public IDType SealID
        {
            get
            {
                return this.sealIDField;
            }
            set
            {
                this.sealIDField = value;
            }
        }

        public CodeType InventoryPolicyCode
        {
            get
            {
                return this.inventoryPolicyCodeField;
            }
            set
            {
                this.inventoryPolicyCodeField = value;
            }
        }

        public UOMCodeType UOMCode
        {
            get
            {
                return this.uOMCodeField;
            }
            set
            {
                this.uOMCodeField = value;
            }
        }
    }
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public class LocationABIEType : IdentificationType
    {

        private IDType cAGEIDField;

        private OpenNameType[] nameField;

        private TextType[] directionsField;

        private CoordinateType[] coordinateField;

        private AddressType[] addressField;

        private ContactType[] contactField;

        private CommunicationType[] communicationField;

        public IDType CAGEID
        {
            get
            {
                return this.cAGEIDField;
            }
            set
            {
                this.cAGEIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public OpenNameType[] Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Directions")]
        public TextType[] Directions
        {
            get
            {
                return this.directionsField;
            }
            set
            {
                this.directionsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Coordinate")]
        public CoordinateType[] Coordinate
        {
            get
            {
                return this.coordinateField;
            }
            set
            {
                this.coordinateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Address")]
        public AddressType[] Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Contact")]
        public ContactType[] Contact
        {
            get
            {
                return this.contactField;
            }
            set
            {
                this.contactField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Communication")]
        public CommunicationType[] Communication
        {
            get
            {
                return this.communicationField;
            }
            set
            {
                this.communicationField = value;
            }
        }
    }
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PayerPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public class PartyIdentificationType
    {

        private OpenIDType[] idField;

        private IDSetType[] partyIDSetField;

        private IDSetType[] taxIDSetField;

        private IDType[] taxIDField;

        private IDType dUNSIDField;

        private IDType cAGEIDField;

        private IDType dODAACIDField;

        private IDType bICIDField;

        private IDType sCACIDField;

        private IDType cCRIDField;

        private string typeCodeField;

        private string roleField;

        private string actionCodeField;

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

        [System.Xml.Serialization.XmlElementAttribute("PartyIDSet")]
        public IDSetType[] PartyIDSet
        {
            get
            {
                return this.partyIDSetField;
            }
            set
            {
                this.partyIDSetField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TaxIDSet")]
        public IDSetType[] TaxIDSet
        {
            get
            {
                return this.taxIDSetField;
            }
            set
            {
                this.taxIDSetField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TaxID")]
        public IDType[] TaxID
        {
            get
            {
                return this.taxIDField;
            }
            set
            {
                this.taxIDField = value;
            }
        }

        public IDType DUNSID
        {
            get
            {
                return this.dUNSIDField;
            }
            set
            {
                this.dUNSIDField = value;
            }
        }

        public IDType CAGEID
        {
            get
            {
                return this.cAGEIDField;
            }
            set
            {
                this.cAGEIDField = value;
            }
        }

        public IDType DODAACID
        {
            get
            {
                return this.dODAACIDField;
            }
            set
            {
                this.dODAACIDField = value;
            }
        }

        public IDType BICID
        {
            get
            {
                return this.bICIDField;
            }
            set
            {
                this.bICIDField = value;
            }
        }

        public IDType SCACID
        {
            get
            {
                return this.sCACIDField;
            }
            set
            {
                this.sCACIDField = value;
            }
        }

        public IDType CCRID
        {
            get
            {
                return this.cCRIDField;
            }
            set
            {
                this.cCRIDField = value;
            }
        }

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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }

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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public class SupplierPartyBaseType : PartyBaseType
    {

        private ContactType[] salesContactField;

        private ContactType[] shippingContactField;

        private ContactType[] customerServiceContactField;

        [System.Xml.Serialization.XmlElementAttribute("SalesContact")]
        public ContactType[] SalesContact
        {
            get
            {
                return this.salesContactField;
            }
            set
            {
                this.salesContactField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ShippingContact")]
        public ContactType[] ShippingContact
        {
            get
            {
                return this.shippingContactField;
            }
            set
            {
                this.shippingContactField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CustomerServiceContact")]
        public ContactType[] CustomerServiceContact
        {
            get
            {
                return this.customerServiceContactField;
            }
            set
            {
                this.customerServiceContactField = value;
            }
        }
    }
    [System.Xml.Serialization.XmlInclude(typeof(OrderReferenceType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public class OrderReferenceBaseType : DocumentReferenceBaseType
    {

        private IDType releaseNumberIDField;

        private IDType scheduleLineNumberIDField;

        private IDType subLineNumberIDField;

        private QuantityType orderQuantityField;

        private OpenQuantityType[] quantityField;

        public IDType ReleaseNumberID
        {
            get
            {
                return this.releaseNumberIDField;
            }
            set
            {
                this.releaseNumberIDField = value;
            }
        }

        public IDType ScheduleLineNumberID
        {
            get
            {
                return this.scheduleLineNumberIDField;
            }
            set
            {
                this.scheduleLineNumberIDField = value;
            }
        }

        public IDType SubLineNumberID
        {
            get
            {
                return this.subLineNumberIDField;
            }
            set
            {
                this.subLineNumberIDField = value;
            }
        }

        public QuantityType OrderQuantity
        {
            get
            {
                return this.orderQuantityField;
            }
            set
            {
                this.orderQuantityField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public OpenQuantityType[] Quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }
    }
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderReferenceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderReferenceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentReferenceType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public abstract class DocumentReferenceBaseType : DocumentIdentificationBaseType
    {

        private string documentDateTimeField;

        private DescriptionType[] descriptionField;

        private NoteType[] noteField;

        private StatusType[] statusField;

        private OpenIDType lineNumberIDField;

        private IDSetType[] lineIDSetField;

        private string typeCodeField;

        private string actionCodeField;

        public string DocumentDateTime
        {
            get
            {
                return this.documentDateTimeField;
            }
            set
            {
                this.documentDateTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public DescriptionType[] Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Note")]
        public NoteType[] Note
        {
            get
            {
                return this.noteField;
            }
            set
            {
                this.noteField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Status")]
        public StatusType[] Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentReferenceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderReferenceBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderReferenceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentReferenceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HeaderBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogHeaderBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogHeaderType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public class DocumentIdentificationBaseType
    {

        private OpenIDType idField;

        private IDType revisionIDField;

        private IDType variationIDField;

        private IDSetType[] documentIDSetField;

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

        public IDType RevisionID
        {
            get
            {
                return this.revisionIDField;
            }
            set
            {
                this.revisionIDField = value;
            }
        }

        public IDType VariationID
        {
            get
            {
                return this.variationIDField;
            }
            set
            {
                this.variationIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DocumentIDSet")]
        public IDSetType[] DocumentIDSet
        {
            get
            {
                return this.documentIDSetField;
            }
            set
            {
                this.documentIDSetField = value;
            }
        }
    }
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogHeaderType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public class CatalogHeaderBaseType : HeaderBaseType
    {

        private OpenNameType[] nameField;

        private CurrencyCodeType currencyCodeField;

        private TimePeriodType effectiveTimePeriodField;

        private CodeType usageRestrictionCodeField;

        private ClassificationSchemeType classificationSchemeField;

        private PartyType publisherPartyField;

        private SupplierPartyType[] supplierPartyField;

        private PartyType[] partyField;

        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public OpenNameType[] Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public CurrencyCodeType CurrencyCode
        {
            get
            {
                return this.currencyCodeField;
            }
            set
            {
                this.currencyCodeField = value;
            }
        }

        public TimePeriodType EffectiveTimePeriod
        {
            get
            {
                return this.effectiveTimePeriodField;
            }
            set
            {
                this.effectiveTimePeriodField = value;
            }
        }

        public CodeType UsageRestrictionCode
        {
            get
            {
                return this.usageRestrictionCodeField;
            }
            set
            {
                this.usageRestrictionCodeField = value;
            }
        }

        public ClassificationSchemeType ClassificationScheme
        {
            get
            {
                return this.classificationSchemeField;
            }
            set
            {
                this.classificationSchemeField = value;
            }
        }

        public PartyType PublisherParty
        {
            get
            {
                return this.publisherPartyField;
            }
            set
            {
                this.publisherPartyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SupplierParty")]
        public SupplierPartyType[] SupplierParty
        {
            get
            {
                return this.supplierPartyField;
            }
            set
            {
                this.supplierPartyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Party")]
        public PartyType[] Party
        {
            get
            {
                return this.partyField;
            }
            set
            {
                this.partyField = value;
            }
        }
    }
}
