// Types of the generated service reference that the files beside it use and that were missing,
// written from their uses (shapes taken from the same OAGIS schema types generated elsewhere in this part).
namespace BeldeTia.OAGI2 {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class AcknowledgeQuoteDataAreaType {
        public AcknowledgeType Acknowledge { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Quote")]
        public QuoteType[] Quote { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("AcknowledgeQuote", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class AcknowledgeQuoteType : BusinessObjectDocumentType {
        public AcknowledgeQuoteDataAreaType DataArea { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("Acknowledge", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public partial class AcknowledgeType : ResponseVerbType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public abstract partial class AddressBaseType : IdentificationType {
        [System.Xml.Serialization.XmlElementAttribute("AddressLine")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SequencedTextType[] AddressLine { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType CityName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CountryCodeType CountryCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("CountrySubDivisionCode", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CountrySubDivisionCodeType[] CountrySubDivisionCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CodeType PostalCode { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Address", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class AddressType : AddressBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class AllExtensionType : OpenUserAreaType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class AmountDiscountType {
        public OpenPercentType Percentage { get; set; }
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
        [XmlText]
        [DataMember]
        public decimal Value { get; set; }

        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string currencyCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class ApplicationAreaBaseType {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType BODID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreationDateTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Receiver")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReceiverType[] Receiver { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SenderType Sender { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ApplicationAreaExtensionType : AllExtensionType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ApplicationArea", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class ApplicationAreaType : ApplicationAreaBaseType {
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ApplicationAreaExtensionType[] Extension { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class BusinessObjectDocumentType {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ApplicationAreaType ApplicationArea { get; set; }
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
    [XmlRoot("ChangeStatus", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public partial class ChangeStatusType : ChangeStatusBaseType {
        [System.Xml.Serialization.XmlElementAttribute("Reason")]
        public SequencedTextType[] Reason { get; set; }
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
    public partial class ClassificationExtensionType : AllExtensionType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Classification", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public class ClassificationType : ClassificationBaseType {
        [XmlElementAttribute("Extension")]
        [DataMember]
        public ClassificationExtensionType[] Extension { get; set; }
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
        [XmlText(DataType = "normalizedString")]
        [DataMember]
        public string Value { get; set; }

        [XmlAttribute]
        [DataMember]
        public string listAgencyID { get; set; }

        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string listID { get; set; }

        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string listVersionID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class CollaborationInfo {
        public string Action { get; set; }

        public string ConversationId { get; set; }

        public string Service { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public abstract partial class ContactABIEType : IdentificationType {
        [System.Xml.Serialization.XmlElementAttribute("PersonName")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PersonNameType[] PersonName { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ContactBaseType : ContactABIEType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Contact", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class ContactType : ContactBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("CountryCode", Namespace="http://www.openapplications.org/oagis/10", IsNullable=true)]
    public partial class CountryCodeType {
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("CountrySubDivisionCode", Namespace="http://www.openapplications.org/oagis/10", IsNullable=true)]
    public partial class CountrySubDivisionCodeType {
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Description", Namespace=@"http://www.openapplications.org/oagis/10", IsNullable=true)]
    public class DescriptionType : TextType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class DocumentIdentificationBaseType {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public abstract partial class DocumentReferenceBaseType : DocumentIdentificationBaseType {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenIDType LineNumberID { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("DocumentReference", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class DocumentReferenceType : DocumentReferenceBaseType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public class EffectivityBaseType : IdentificationType {
        [XmlElementAttribute("EffectiveTimePeriod")]
        [DataMember]
        public TimePeriodType[] EffectiveTimePeriod { get; set; }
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
    public partial class Envelope {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class Envelope1 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("PathExpression", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class ExpressionType {
        [System.Xml.Serialization.XmlTextAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string expressionLanguage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class Fault {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class Fault1 {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class From {
        [System.Xml.Serialization.XmlElementAttribute("PartyId")]
        public PartyId[] PartyId { get; set; }

        public string Role { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class GetQuoteDataAreaType {
        public GetType Get { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Quote")]
        public QuoteType[] Quote { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("GetQuote", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class GetQuoteType : BusinessObjectDocumentType {
        public GetQuoteDataAreaType DataArea { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("Get", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class GetType : RequestVerbType {
        [XmlAttributeAttribute(DataType="positiveInteger")]
        public string maxItems { get; set; }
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

        [XmlAttribute]
        [DataMember]
        public string schemeAgencyID { get; set; }

        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string schemeID { get; set; }

        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string schemeVersionID { get; set; }
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public class IdentificationType {
        [XmlElementAttribute("ID", IsNullable = true)]
        [DataMember]
        public OpenIDType[] ID { get; set; }

        [XmlAttributeAttribute(DataType = "token")]
        [DataMember]
        public string typeCode { get; set; }
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public abstract class ItemBaseType : ItemIdentificationBaseType {
        [XmlElementAttribute("Classification")]
        [DataMember]
        public ClassificationType[] Classification { get; set; }

        [XmlElementAttribute("Description", IsNullable = true)]
        [DataMember]
        public DescriptionType[] Description { get; set; }

        [XmlElementAttribute("Specification")]
        [DataMember]
        public SpecificationType[] Specification { get; set; }
    }

    [XmlType(AnonymousType = true)]
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    public partial class ItemExtensionType : AllExtensionType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public class ItemIdentificationBaseType {
        [XmlElementAttribute(IsNullable = true)]
        [DataMember]
        public OpenIDType ID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("AssociatedItem", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class ItemType : ItemBaseType {
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ItemExtensionType[] Extension { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LineIdentificationBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LocationABIEType : IdentificationType {
        [System.Xml.Serialization.XmlElementAttribute("Address")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AddressType[] Address { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class LocationBaseType : LocationABIEType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("InstallUseLocation", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class LocationType : LocationBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class MessageBaseType : IdentificationType {
        [System.Xml.Serialization.XmlElementAttribute("Description", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DescriptionType[] Description { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class MessageExtensionType : AllExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class MessageInfo {
        public string MessageId { get; set; }

        public string Timestamp { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Message", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class MessageType : MessageBaseType {
        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MessageExtensionType[] Extension { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class Messaging : System.ComponentModel.INotifyPropertyChanged {
        [System.Xml.Serialization.XmlElementAttribute("UserMessage")]
        public UserMessage[] UserMessage { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("AttentionOfName", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class NameType : NameType_02FC2Z {
        [XmlAttribute(DataType = "integer")]
        [DataMember]
        public string sequenceNumber { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class NameType_02FC2Z {
        [XmlText]
        [DataMember]
        public string Value { get; set; }

        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string languageCode { get; set; }
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("NameValue", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public class NameValuePairType {
        [XmlTextAttribute()]
        [DataMember]
        public string Value { get; set; }

        [XmlAttributeAttribute(DataType = "normalizedString")]
        [DataMember]
        public string name { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class NotUnderstoodType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class NoteType {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string author { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string typeCode { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("Amount", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenAmountType : AmountType {
        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string typeCode { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("Code", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenCodeType : CodeType {
        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string typeCode { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("DateTime", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenDateTimeType {
        [XmlText]
        [DataMember]
        public string Value { get; set; }

        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string typeCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class OpenFieldValueType {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string typeCode { get; set; }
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
        [XmlText]
        [DataMember]
        public bool Value { get; set; }

        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string typeCode { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("CitySubDivisionName", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenNameType : NameType {
        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string typeCode { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class OpenNumberType {
        [XmlText]
        [DataMember]
        public decimal Value { get; set; }

        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string typeCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class OpenPercentType {
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string typeCode { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("Quantity", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    public partial class OpenQuantityType : QuantityType {
        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string typeCode { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class OpenUserAreaType {
        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public OpenAmountType[] Amount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Code")]
        public OpenCodeType[] Code { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("DateTime")]
        public OpenDateTimeType[] DateTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public OpenIDType[] ID { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Indicator")]
        public OpenIndicatorType[] Indicator { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public OpenNameType[] Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Number")]
        public OpenNumberType[] Number { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public OpenQuantityType[] Quantity { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ValueText")]
        public OpenFieldValueType[] ValueText { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string actionCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string sequenceNumber { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string typeCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class PartInfo {
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("Property", IsNullable=false)]
        public Property[] PartProperties { get; set; }

        public Schema Schema { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string href { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public abstract partial class PartyBaseType : PartyIdentificationType {
        [System.Xml.Serialization.XmlElementAttribute("Contact")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ContactType[] Contact { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Location")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LocationType[] Location { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class PartyId {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class PartyIdentificationType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string role { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class PartyInfo {
        public From From { get; set; }

        public To To { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("EndUserParty", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class PartyType : PartyBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PersonNameBaseType : IdentificationType {
        [System.Xml.Serialization.XmlElementAttribute("PreferredName")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NameType[] PreferredName { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("PersonName", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class PersonNameType : PersonNameBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PriceType {
        public AmountType UnitAmount { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ProcessQuote", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class ProcessQuoteType : BusinessObjectDocumentType {
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("Quote", IsNullable=false)]
        public QuoteType[] DataArea { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class Property {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public class PropertyBaseType : IdentificationType {
        [XmlElementAttribute("Effectivity")]
        [DataMember]
        public EffectivityType[] Effectivity { get; set; }

        [DataMember]
        public NameValuePairType NameValue { get; set; }

        [XmlElementAttribute(IsNullable = true)]
        [DataMember]
        public IDType ParentID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class PropertyExtensionType : AllExtensionType {
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Property", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public class PropertyType : PropertyBaseType {
        [XmlElementAttribute("Extension")]
        [DataMember]
        public PropertyExtensionType[] Extension { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class QualificationTermType {
        [System.Xml.Serialization.XmlElementAttribute("ID")]
        public OpenIDType[] ID { get; set; }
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
        [XmlText]
        [DataMember]
        public decimal Value { get; set; }

        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string unitCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class QuoteHeaderExtensionType : AllExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class QuoteHeaderType {
        public string DocumentDateTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        public QuoteHeaderExtensionType[] Extension { get; set; }

        public OpenIDType ID { get; set; }

        public string LastModificationDateTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Message")]
        public MessageType[] Message { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Party")]
        public PartyType[] Party { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("QualificationTerm")]
        public QualificationTermType[] QualificationTerm { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Status")]
        public StatusType[] Status { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class QuoteLineExtensionType : AllExtensionType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class QuoteLineType {
        public AmountDiscountType AmountDiscount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("DocumentReference")]
        public DocumentReferenceType[] DocumentReference { get; set; }

        public AmountType ExtendedAmount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Extension")]
        public QuoteLineExtensionType[] Extension { get; set; }

        public ItemType Item { get; set; }

        public OpenIDType LineNumberID { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Message")]
        public MessageType[] Message { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Note")]
        public NoteType[] Note { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Party")]
        public PartyType[] Party { get; set; }

        public PriceType UnitPrice { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class QuoteType {
        public QuoteHeaderType QuoteHeader { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("QuoteLine")]
        public QuoteLineType[] QuoteLine { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Receiver", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class ReceiverType {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType ComponentID { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ID", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenIDType[] ID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType LogicalID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string partyRoleCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string typeCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class RecordFieldValueType {
    }

    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public abstract class RequestVerbType : VerbType {
        [XmlElementAttribute("Expression", Order=0)]
        public ExpressionType[] Expression { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRoot("ResponseCriteria", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public partial class ResponseActionCriteriaType {
        [DataMember]
        public ChangeStatusType ChangeStatus { get; set; }
    }

    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public abstract partial class ResponseVerbType : VerbType {
        [XmlElement("ResponseCriteria")]
        [DataMember]
        public ResponseActionCriteriaType[] ResponseCriteria { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class Schema {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string location { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Sender", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Serializable()]
    public partial class SenderType {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType ComponentID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType LogicalID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDType ReferenceID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string partyRoleCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string typeCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class SequencedTextType : TextType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sequenceNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class ShowQuoteDataAreaType {
        [System.Xml.Serialization.XmlElementAttribute("Quote")]
        public QuoteType[] Quote { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ShowQuote", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class ShowQuoteType : BusinessObjectDocumentType {
        public ShowQuoteDataAreaType DataArea { get; set; }
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    public class SpecificationBaseType : IdentificationType {
        [XmlElementAttribute("Property")]
        [DataMember]
        public PropertyType[] Property { get; set; }
    }

    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Specification", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    public class SpecificationType : SpecificationBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StatusABIEType : IdentificationType {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OpenCodeType Code { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Reason", IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SequencedTextType[] Reason { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public partial class StatusBaseType : StatusABIEType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("ProductLeadTimeStatus", Namespace="http://www.openapplications.org/oagis/10", IsNullable=false)]
    public partial class StatusType : StatusBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.openapplications.org/oagis/10")]
    [System.Xml.Serialization.XmlRootAttribute("Title", Namespace=@"http://www.openapplications.org/oagis/10", IsNullable=true)]
    public class TextType : TextType_62S0B4 {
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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Duration { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EndDateTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StartDateTime { get; set; }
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class To {
        [System.Xml.Serialization.XmlElementAttribute("PartyId")]
        public PartyId[] PartyId { get; set; }

        public string Role { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class UserMessage {
        public CollaborationInfo CollaborationInfo { get; set; }

        public MessageInfo MessageInfo { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("Property", IsNullable=false)]
        public Property[] MessageProperties { get; set; }

        public PartyInfo PartyInfo { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("PartInfo", IsNullable=false)]
        public PartInfo[] PayloadInfo { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/10")]
    public abstract partial class VerbType {
    }

}
