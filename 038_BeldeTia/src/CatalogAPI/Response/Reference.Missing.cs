// Types of the generated service reference that the files beside it use and that were missing,
// written from their uses (shapes taken from the same OAGIS schema types generated elsewhere in this part).
namespace BeldeTia.CatalogAPI.Response {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class AddressExtensionType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Address", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class AddressType : AddressBaseType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("TotalCostAmount", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class AmountType : AmountType_0723C8 {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class AmountType_0723C8 {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class AnyUserAreaType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ApplicationAreaExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class AttachmentBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class AttachmentExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class AttachmentType {
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class CatalogHeaderExtensionType {
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class CatalogHeaderType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class CatalogLineExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ChangeStatusBaseType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class ChangeStatusExtensionType : AllExtensionType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("ChangeStatus", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public partial class ChangeStatusType : ChangeStatusBaseType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public abstract class ClassificationBaseType : IdentificationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ClassificationDetailsBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ClassificationDetailsExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ClassificationDetailsType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ClassificationExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ClassificationSchemeBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ClassificationSchemeExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ClassificationSchemeType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("GenerationAffixCode", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public partial class CodeType : CodeType_1DEB05 {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class CodeType_1DEB05 {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class CommunicationExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class CommunicationType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ConfirmationCode", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class ConfirmationCodeType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public abstract partial class ContactABIEType : IdentificationType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ContactBaseType : ContactABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ContactExtensionType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Contact", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class ContactType : ContactBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class CoordinateExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class CoordinateType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("CountryCode", Namespace="http://www.openapplications.org/oagis/10", IsNullable=true)]
    public partial class CountryCodeType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class CurrencyCodeType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class CustomerPartyBaseType : PayerPartyBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class CustomerPartyExtensionType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("BillToParty", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class CustomerPartyType : CustomerPartyBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class DateTimeType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class DimensionExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class DimensionsABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class DimensionsBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class DimensionsType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class DocumentReferenceExtensionType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("DocumentReference", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class DocumentReferenceType : DocumentReferenceBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class EMailAddressCommunicationExtensionType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("EMailAddressCommunication", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class EMailAddressCommunicationType : EMailAddressCommunicationBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class EffectiveValueListBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class EffectiveValueListExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class EffectiveValueListType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class EffectivityExtensionType {
    }

    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Effectivity", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [SerializableAttribute()]
    public class EffectivityType : EffectivityBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ElectronicCommunicationExtensionType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("InternetAddressCommunication", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class ElectronicCommunicationType : ElectronicCommunicationBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ErrorDetailType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ExportControlBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ExportControlExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ExportControlType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public class FormattedAddressUseBaseType : IdentificationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class FormattedAddressUseExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class FormattedAddressUseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class HarmonizedTariffBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class HarmonizedTariffExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class HarmonizedTariffType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class HazardousMaterialABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class HazardousMaterialBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class HazardousMaterialExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class HazardousMaterialType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public abstract partial class HeaderBaseType : DocumentIdentificationBaseType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("AccountID", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class IDType : IDType_D995CD {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class IDType_D995CD {
        [XmlText(DataType = "normalizedString")]
        [DataMember]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ItemIdentificationExtensionType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("ItemClassIdentification", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public class ItemIdentificationType : ItemIdentificationBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ItemPriceBaseType : IdentificationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ItemPriceExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ItemPriceType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LineBaseType : LineIdentificationBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LocationExtensionType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("InstallUseLocation", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class LocationType : LocationBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LotBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LotExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LotType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class MaterialBaseType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class MeasureType : MeasureType_671290 {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class MeasureType_671290 {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("AttentionOfName", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class NameType : NameType_02FC2Z {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class NameType_02FC2Z {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class NoteType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("Amount", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenAmountType : AmountType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("Code", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenCodeType : CodeType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("DateTime", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenDateTimeType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class OpenFieldValueType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("ID", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenIDType : IDType {
        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string typeCode { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("Indicator", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenIndicatorType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("Measure", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenMeasureType : MeasureType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("CitySubDivisionName", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenNameType : NameType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class OpenNumberType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("Quantity", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenQuantityType : QuantityType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("FormattedNumber", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public partial class OpenTextType : TextType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class OpenTimeType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class OrderReferenceExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class OrderReferenceType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PackagingBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PackagingExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PackagingType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PartyExtensionType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("EndUserParty", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class PartyType : PartyBaseType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class PayerPartyBaseType : PartyBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PersonNameBaseType : IdentificationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PersonNameExtensionType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("PersonName", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class PersonNameType : PersonNameBaseType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public class PreferenceBaseType : PreferenceABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PreferenceExtensionType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Preference", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public class PreferenceType : PreferenceBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PriceABIEType : IdentificationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PriceBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PriceBreakExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PriceBreakType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PriceExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PriceType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public class PropertyBaseType : IdentificationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PropertyExtensionType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Property", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public class PropertyType : PropertyBaseType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("ConfiguredQuantity", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public partial class QuantityType : QuantityType_201330 {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class QuantityType_201330 {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class RangeExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class RangeType {
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public abstract partial class ResponseVerbType : VerbType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class SemanticClassificationExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class SemanticClassificationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class SequencedTextType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ServiceFaultType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Signature", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class SignatureType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public class SpecificationBaseType : IdentificationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class SpecificationExtensionType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Specification", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public class SpecificationType : SpecificationBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StateChangeBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StateChangeExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StateChangeType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StatusBaseType : StatusABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StatusExtensionType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ProductLeadTimeStatus", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class StatusType : StatusBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StorageLocationExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StorageLocationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class SupplierPartyExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class SupplierPartyType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class TelephoneCommunicationExtensionType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("TelephoneCommunication", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class TelephoneCommunicationType : TelephoneCommunicationBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class TextType_62S0B4 {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string languageID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class TimePeriodABIEType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("EffectiveTimePeriod", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class TimePeriodType : TimePeriodABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class TrademarkBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class TrademarkExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class TrademarkType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class UOMCodeType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    public class UsageBaseType : IdentificationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class UsageExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class UsageType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public abstract partial class VerbType {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("TimeZoneCode", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public enum clm6TimeZoneCode1_TimeZoneCodeContentType {
        
        /// <remarks/>
        M0100,
        
        /// <remarks/>
        M0100EU,
        
        /// <remarks/>
        M0200,
        
        /// <remarks/>
        M0300,
        
        /// <remarks/>
        M0300BR,
        
        /// <remarks/>
        M0300GL,
        
        /// <remarks/>
        M0300US,
        
        /// <remarks/>
        M0330US,
        
        /// <remarks/>
        M0400,
        
        /// <remarks/>
        M0400BR,
        
        /// <remarks/>
        M0400CL,
        
        /// <remarks/>
        M0400GL,
        
        /// <remarks/>
        M0400PY,
        
        /// <remarks/>
        M0400US,
        
        /// <remarks/>
        M0500,
        
        /// <remarks/>
        M0500BR,
        
        /// <remarks/>
        M0500CU,
        
        /// <remarks/>
        M0500US,
        
        /// <remarks/>
        M0600,
        
        /// <remarks/>
        M0600CL,
        
        /// <remarks/>
        M0600US,
        
        /// <remarks/>
        M0700,
        
        /// <remarks/>
        M0700US,
        
        /// <remarks/>
        M0800,
        
        /// <remarks/>
        M0800US,
        
        /// <remarks/>
        M0830,
        
        /// <remarks/>
        M0900,
        
        /// <remarks/>
        M0900US,
        
        /// <remarks/>
        M1000,
        
        /// <remarks/>
        M1000US,
        
        /// <remarks/>
        M1100,
        
        /// <remarks/>
        M1200,
        
        /// <remarks/>
        P0000,
        
        /// <remarks/>
        P0000EU,
        
        /// <remarks/>
        P0100,
        
        /// <remarks/>
        P0100EU,
        
        /// <remarks/>
        P0100NA,
        
        /// <remarks/>
        P0200,
        
        /// <remarks/>
        P0200EG,
        
        /// <remarks/>
        P0200EU,
        
        /// <remarks/>
        P0200IL,
        
        /// <remarks/>
        P0200JO,
        
        /// <remarks/>
        P0200SY,
        
        /// <remarks/>
        P0300,
        
        /// <remarks/>
        P0300EU,
        
        /// <remarks/>
        P0300IQ,
        
        /// <remarks/>
        P0330IR,
        
        /// <remarks/>
        P0400,
        
        /// <remarks/>
        P0400EU,
        
        /// <remarks/>
        P0430,
        
        /// <remarks/>
        P0500,
        
        /// <remarks/>
        P0500EU,
        
        /// <remarks/>
        P0530,
        
        /// <remarks/>
        P0545,
        
        /// <remarks/>
        P0600,
        
        /// <remarks/>
        P0600EU,
        
        /// <remarks/>
        P0630,
        
        /// <remarks/>
        P0700,
        
        /// <remarks/>
        P0700EU,
        
        /// <remarks/>
        P0800,
        
        /// <remarks/>
        P0800EU,
        
        /// <remarks/>
        P0900,
        
        /// <remarks/>
        P0900EU,
        
        /// <remarks/>
        P0930,
        
        /// <remarks/>
        P0930AUS,
        
        /// <remarks/>
        P1000,
        
        /// <remarks/>
        P1000AUS,
        
        /// <remarks/>
        P1030AUS,
        
        /// <remarks/>
        P1000EU,
        
        /// <remarks/>
        P1100,
        
        /// <remarks/>
        P1100EU,
        
        /// <remarks/>
        P1200,
        
        /// <remarks/>
        P1200EU,
        
        /// <remarks/>
        P1200NZ,
        
        /// <remarks/>
        P1245NZ,
        
        /// <remarks/>
        P1300,
        
        /// <remarks/>
        P1300EU,
        
        /// <remarks/>
        P1400,
    }

}
