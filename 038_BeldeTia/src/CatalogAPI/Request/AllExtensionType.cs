using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;

#pragma warning disable 1591

namespace BeldeTia.CatalogAPI.Request
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogLineExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemPriceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceBreakExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderReferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerPartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PriceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SemanticClassificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LotExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrademarkExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HarmonizedTariffExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExportControlExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PackagingExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DimensionExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HazardousMaterialExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemIdentificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CatalogHeaderExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierPartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StorageLocationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpecificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContactExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElectronicCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EMailAddressCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TelephoneCommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommunicationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PersonNameExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsageExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FormattedAddressUseExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CoordinateExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationSchemeExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationDetailsExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PropertyExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectivityExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RangeExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffectiveValueListExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassificationExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentReferenceExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusExtensionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApplicationAreaExtensionType))]
    public partial class AllExtensionType : OpenUserAreaType {
    }
}
#pragma warning restore 1591
