using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Request
{

[XmlInclude(typeof(ItemType))]
[GeneratedCode("xsd", "4.6.1055.0")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.openapplications.org/oagis/10")]
public abstract partial class ItemBaseType : ItemIdentificationBaseType {
    
    private ItemIdentificationType customerItemIdentificationField;
    
    private ItemIdentificationType manufacturerItemIdentificationField;
    
    private ItemIdentificationType supplierItemIdentificationField;
    
    private IDType uPCIDField;
    
    private IDType ePCIDField;
    
    private IDType gTINIDField;
    
    private DescriptionType[] descriptionField;
    
    private NoteType[] noteField;
    
    private ClassificationType[] classificationField;
    
    private SpecificationType[] specificationField;
    
    private HazardousMaterialType[] hazardousMaterialField;
    
    private PackagingType[] packagingField;
    
    private DimensionsType[] dimensionsField;
    
    private ExportControlType[] exportControlField;
    
    private HarmonizedTariffType[] harmonizedTariffField;
    
    private TrademarkType[] trademarkField;
    
    private CountryCodeType countryOfOriginCodeField;
    
    private IDType rFIDField;
    
    private IDType[] serialNumberIDField;
    
    private LotType[] lotField;
    
    private PartyType manufacturingPartyField;
    
    private PartyType[] partyField;
    
    private bool serviceIndicatorField;
    
    private bool serviceIndicatorFieldSpecified;
    
    public ItemIdentificationType CustomerItemIdentification {
        get {
            return this.customerItemIdentificationField;
        }
        set {
            this.customerItemIdentificationField = value;
        }
    }
    
    public ItemIdentificationType ManufacturerItemIdentification {
        get {
            return this.manufacturerItemIdentificationField;
        }
        set {
            this.manufacturerItemIdentificationField = value;
        }
    }
    
    public ItemIdentificationType SupplierItemIdentification {
        get {
            return this.supplierItemIdentificationField;
        }
        set {
            this.supplierItemIdentificationField = value;
        }
    }
    
    public IDType UPCID {
        get {
            return this.uPCIDField;
        }
        set {
            this.uPCIDField = value;
        }
    }
    
    public IDType EPCID {
        get {
            return this.ePCIDField;
        }
        set {
            this.ePCIDField = value;
        }
    }
    
    public IDType GTINID {
        get {
            return this.gTINIDField;
        }
        set {
            this.gTINIDField = value;
        }
    }
    
    [XmlElementAttribute("Description")]
    public DescriptionType[] Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }
    
    [XmlElementAttribute("Note")]
    public NoteType[] Note {
        get {
            return this.noteField;
        }
        set {
            this.noteField = value;
        }
    }
    
    [XmlElementAttribute("Classification")]
    public ClassificationType[] Classification {
        get {
            return this.classificationField;
        }
        set {
            this.classificationField = value;
        }
    }
    
    [XmlElementAttribute("Specification")]
    public SpecificationType[] Specification {
        get {
            return this.specificationField;
        }
        set {
            this.specificationField = value;
        }
    }
    
    [XmlElementAttribute("HazardousMaterial")]
    public HazardousMaterialType[] HazardousMaterial {
        get {
            return this.hazardousMaterialField;
        }
        set {
            this.hazardousMaterialField = value;
        }
    }
    
    [XmlElementAttribute("Packaging")]
    public PackagingType[] Packaging {
        get {
            return this.packagingField;
        }
        set {
            this.packagingField = value;
        }
    }
    
    [XmlElementAttribute("Dimensions")]
    public DimensionsType[] Dimensions {
        get {
            return this.dimensionsField;
        }
        set {
            this.dimensionsField = value;
        }
    }
    
    [XmlElementAttribute("ExportControl")]
    public ExportControlType[] ExportControl {
        get {
            return this.exportControlField;
        }
        set {
            this.exportControlField = value;
        }
    }
    
    [XmlElementAttribute("HarmonizedTariff")]
    public HarmonizedTariffType[] HarmonizedTariff {
        get {
            return this.harmonizedTariffField;
        }
        set {
            this.harmonizedTariffField = value;
        }
    }
    
    [XmlElementAttribute("Trademark")]
    public TrademarkType[] Trademark {
        get {
            return this.trademarkField;
        }
        set {
            this.trademarkField = value;
        }
    }
    
    public CountryCodeType CountryOfOriginCode {
        get {
            return this.countryOfOriginCodeField;
        }
        set {
            this.countryOfOriginCodeField = value;
        }
    }
    
    public IDType RFID {
        get {
            return this.rFIDField;
        }
        set {
            this.rFIDField = value;
        }
    }
    
    [XmlElementAttribute("SerialNumberID")]
    public IDType[] SerialNumberID {
        get {
            return this.serialNumberIDField;
        }
        set {
            this.serialNumberIDField = value;
        }
    }
    
    [XmlElementAttribute("Lot")]
    public LotType[] Lot {
        get {
            return this.lotField;
        }
        set {
            this.lotField = value;
        }
    }
    
    public PartyType ManufacturingParty {
        get {
            return this.manufacturingPartyField;
        }
        set {
            this.manufacturingPartyField = value;
        }
    }
    
    [XmlElementAttribute("Party")]
    public PartyType[] Party {
        get {
            return this.partyField;
        }
        set {
            this.partyField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public bool serviceIndicator {
        get {
            return this.serviceIndicatorField;
        }
        set {
            this.serviceIndicatorField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool serviceIndicatorSpecified {
        get {
            return this.serviceIndicatorFieldSpecified;
        }
        set {
            this.serviceIndicatorFieldSpecified = value;
        }
    }
}
}
