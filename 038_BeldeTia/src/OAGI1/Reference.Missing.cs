// Types of the generated service reference that the files beside it use and that were missing,
// written from their uses (shapes taken from the same OAGIS schema types generated elsewhere in this part).
namespace BeldeTia.OAGI1 {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class AcknowledgeType : ResponseVerbType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ActionVerbType : VerbType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class AlternateServiceType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class AmountPerQuantityType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class AmountType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class AmountType1 {
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string currencyID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class AttachedServicesType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public AttachedServicesTypeAttachedService AttachedService { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Effectivity", Order=101)]
        public EffectivityType[] Effectivity { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public NamedIDType SelectionMode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ServiceElements", Order=103)]
        public ServiceElementsType[] ServiceElements { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class AttachedServicesTypeAttachedService {
        [System.Xml.Serialization.XmlElementAttribute("Description", Order=100)]
        public DescriptionType[] Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Specification", Order=101)]
        public SpecificationType[] Specification { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string preference { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ChangeStatusType {
        [System.Xml.Serialization.XmlElementAttribute("Reason", Order=100)]
        public SequencedTextType[] Reason { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class CiscoExtensionsType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public CiscoHeaderType CiscoHeader { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public CiscoLineType CiscoLine { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class CiscoHeaderType {
        [System.Xml.Serialization.XmlElementAttribute("ConfigurationMessages", Order=100)]
        public ConfigurationMessagesType[] ConfigurationMessages { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ConfigurationReference", Order=101)]
        public ConfigurationReferenceType[] ConfigurationReference { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public ConfigurationSetType ConfigurationSet { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=103)]
        public CodeType1 IntendedUseCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class CiscoListBOMRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class CiscoListBOMResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ClassificationBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ClassificationType : ClassificationBaseType {
        [System.Xml.Serialization.XmlElementAttribute("Type", Order=100)]
        public CodeType1 CiscoType4OAGI { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class CodeType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class CodeType1 {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string listAgencyID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string listAgencyName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string listID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string listName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string listVersionID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class CollaborationInfo {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public string Action { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string ConversationId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public string Service { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ConfigurationLineType : ConfigurationLineBaseType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public LocationABIEType InstallUseLocation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public UserAreaType UserArea { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class ConfigurationSetManagementType {
        [System.Xml.Serialization.XmlElementAttribute("PartyIDs", Order=100)]
        public IdentifierType1[] PartyIDs { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class ConfigurationSetType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public string AccessKey { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ConfigurationSetManagement", Order=101)]
        public ConfigurationSetManagementType[] ConfigurationSetManagement { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public NameType1 ConfigurationSetName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=103)]
        public IdentifierType1 ID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class CountryCodeType {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class CountrySubDivisionCodeType {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class CountryType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class CustomerPartyMasterType {
        [System.Xml.Serialization.XmlElementAttribute("Description", Order=100)]
        public DescriptionType[] Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Location", Order=101)]
        public LocationType[] Location { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("PricingInformation", Order=102)]
        public PricingInformation[] PricingInformation { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class CustomerPartyType : PayerPartyBaseType {
        [System.Xml.Serialization.XmlElementAttribute("PartyIDs", Order=100)]
        public IdentifierType1[] PartyIDs { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class DescriptionType : TextType1 {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class DocumentIDType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public IdentifierType1 ID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class EffectivityType {
        [System.Xml.Serialization.XmlElementAttribute("EffectiveTimePeriod", typeof(TimePeriodType), Order=100)]
        public object[] Items { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Name", Order=101)]
        public NameType1[] Name { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class Envelope {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class Envelope1 {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ErrorSummaryType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ExpressionType {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string expressionLanguage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class Fault {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class Fault1 {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class From {
        [System.Xml.Serialization.XmlElementAttribute("PartyId", Order=100)]
        public PartyId[] PartyId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string Role { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class GetCustomerPartyMasterType : BusinessObjectDocumentType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public DataAreaType DataArea { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class GetType : RequestVerbType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class HeaderType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class IdentifierType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class IdentifierType1 {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemeAgencyID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemeAgencyName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemeDataURI { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemeID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemeName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemeVersionID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ItemIDType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public IdentifierType1 ID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ItemType : ItemBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ListPrices {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class LocationType : LocationABIEType {
        /// <summary>Typed descriptions of the location (OperatingUnit, Default, PartnerERP, DistiERP).</summary>
        [System.Xml.Serialization.XmlElementAttribute("Description", Order=4)]
        public DescriptionType[] Description { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class MaximumLeadTime {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class MessageInfo {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public string MessageId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string Timestamp { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class Messaging : object, System.ComponentModel.INotifyPropertyChanged {
        [System.Xml.Serialization.XmlElementAttribute("UserMessage", Order=1)]
        public UserMessage[] UserMessage { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class MinimumLeadTime {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class NameType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class NameType1 {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string languageID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class NameValuePairType {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class NamedIDType {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class NotUnderstoodType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class NoteType : TextType1 {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string author { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class PartInfo {
        [System.Xml.Serialization.XmlArrayAttribute(Order=100)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Property", IsNullable=false)]
        public Property[] PartProperties { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public Schema Schema { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string href { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class PartyBaseType {
        [System.Xml.Serialization.XmlElementAttribute("Location", Order=100)]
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

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class PartyInfo {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public From From { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public To To { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class PayLoadRes {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class PayLoadResWithoutLineItem {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class PayerPartyBaseType : PartyBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class PreferenceABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class PriceListType {
        [System.Xml.Serialization.XmlElementAttribute("Description", Order=100)]
        public DescriptionType[] Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ID", Order=101)]
        public IdentifierType1[] ID { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public NameType1 ShortName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class PricingInformation {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public AmountType1 ExtendedAmount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public PricingInformationTypePrice Price { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public PriceListType PriceList { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class PricingInformationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class PricingInformationTypePrice {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public AmountType1 Amount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Description", Order=101)]
        public DescriptionType[] Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public QuantityType1 PerQuantity { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ProductLineItemTypeServiceQuantity {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ProductQuantity {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class Property {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class PropertyType {
        [System.Xml.Serialization.XmlElementAttribute("Description", Order=100)]
        public DescriptionType[] Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public TimePeriodType EffectiveTimePeriod { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Effectivity", Order=102)]
        public EffectivityType[] Effectivity { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=103)]
        public IdentifierType1 ID { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=104)]
        public NameValuePairType NameValue { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=105)]
        public IdentifierType1 ParentID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ProprietaryInformationType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class QuantityType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class QuantityType1 {
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string unitCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class Schema {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string location { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class SeparatedDateTimeType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class SequencedTextType : TextType1 {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sequence { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public partial class ServiceElementsType {
        [System.Xml.Serialization.XmlElementAttribute("ServiceItem", Order=100)]
        public ItemType[] ServiceItem { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class SpecificationType {
        [System.Xml.Serialization.XmlElementAttribute("Property", Order=100)]
        public PropertyType[] Property { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public UserAreaType UserArea { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class Status {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class StatusEnabledHeaderType : System.ComponentModel.INotifyPropertyChanged {
        [System.Xml.Serialization.XmlElementAttribute("Description", Order=100)]
        public DescriptionType[] Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string LastModificationDateTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Note", Order=102)]
        public NoteType[] Note { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Status", Order=103)]
        public StatusType[] Status { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class TextType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class TextType1 {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string languageID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class TimePeriodABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class TimePeriodType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool InclusiveIndicator { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InclusiveIndicatorSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Duration", typeof(string), DataType="duration", Order=100)]
        [System.Xml.Serialization.XmlElementAttribute("EndDateTime", typeof(string), Order=100)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string StartDateTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class To {
        [System.Xml.Serialization.XmlElementAttribute("PartyId", Order=100)]
        public PartyId[] PartyId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string Role { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class UnitPrice {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class UserAreaType {
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cisco:b2b:bod:services:1.0", Order=100)]
        public CiscoExtensionsType CiscoExtensions { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class UserMessage {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public CollaborationInfo CollaborationInfo { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public MessageInfo MessageInfo { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute(Order=102)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Property", IsNullable=false)]
        public Property[] MessageProperties { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=103)]
        public PartyInfo PartyInfo { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute(Order=104)]
        [System.Xml.Serialization.XmlArrayItemAttribute("PartInfo", IsNullable=false)]
        public PartInfo[] PayloadInfo { get; set; }
    }

}
