// Types of the generated service reference that the files beside it use and that were missing,
// written from their uses (shapes taken from the same OAGIS schema types generated elsewhere in this part).
namespace BeldeTia.OAGI3 {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class AddressBaseType : INotifyPropertyChanged {
        [XmlElementAttribute(Order=3)]
        public NameType1 CityName { get; set; }

        [XmlElementAttribute(Order=5)]
        public CountryCodeType CountryCode { get; set; }

        [XmlElementAttribute("CountrySubDivisionCode", Order=4)]
        public CountrySubDivisionCodeType[] CountrySubDivisionCode { get; set; }

        [XmlElementAttribute("AddressLine", Order=2)]
        public SequencedTextType[] Items { get; set; }

        [XmlElementAttribute(Order=6)]
        public CodeType1 PostalCode { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class AddressType : AddressBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class AllowanceChargeABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class AllowanceChargeType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public AmountType1 Amount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Type", Order=101)]
        public CodeType1[] Type { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class AmountPerQuantityType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public AmountType1 Amount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public QuantityType1 PerQuantity { get; set; }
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

    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class ApplicationAreaType : INotifyPropertyChanged {
        [XmlElementAttribute(Order=3)]
        public IdentifierType1 BODID { get; set; }

        [XmlElementAttribute(Order=2)]
        public string CreationDateTime { get; set; }

        [XmlElementAttribute("Receiver", Order=1)]
        public ReceiverType[] Receiver { get; set; }

        [XmlElementAttribute(Order=0)]
        public SenderType Sender { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class BusinessObjectDocumentType : INotifyPropertyChanged {
        [XmlElementAttribute(Order=0)]
        public ApplicationAreaType ApplicationArea { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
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

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string NetPriceProtectionDate { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("PriceList", Order=102)]
        public PriceListType[] PriceList { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public class CiscoLineType : System.ComponentModel.INotifyPropertyChanged {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public string AdditionalItemInfo { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string AutoRenewalTerm { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public string BillingModel { get; set; }

        [XmlElementAttribute(Order=1)]
        public string BuyMethod { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=103)]
        public string ChargeType { get; set; }

        [XmlElementAttribute(Order=3)]
        public ConfiguratorInformationType ConfiguratorInformation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=104)]
        public string InitialTerm { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Party", Order=105)]
        public PartyType[] Party { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=106)]
        public string RequestedStartDate { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=107)]
        public string TransactionInfoID { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=108)]
        public string UnitOfMeasurement { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=109)]
        public string XaaSEndDate { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ClassificationBaseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ClassificationType : ClassificationBaseType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public CodeType1 Type { get; set; }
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

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public class ConfigurationMessagesType : INotifyPropertyChanged {
        [XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=2)]
        public DescriptionType Description { get; set; }

        [XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=1)]
        public IdentifierType1 ID { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public class ConfiguratorInformationType : INotifyPropertyChanged {
        [XmlElementAttribute(Order=0)]
        public TextType1 ConfigurationPath { get; set; }

        [XmlElementAttribute(Order=4)]
        public CodeType1 ConfigurationSelectCode { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ContactABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ContactType {
        [System.Xml.Serialization.XmlElementAttribute("ID", Order=100)]
        public IdentifierType1[] ID { get; set; }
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
    public partial class DescriptionType : TextType1 {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class DiscountType {
        [System.Xml.Serialization.XmlElementAttribute("DiscountPercent", typeof(decimal), Order=100)]
        [System.Xml.Serialization.XmlElementAttribute("DiscountAmount", typeof(string), Order=100)]
        public object Item1 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Type", Order=101)]
        public CodeType1[] Type { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class DocumentIDType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public IdentifierType1 ID { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class DocumentReferenceBaseType : INotifyPropertyChanged {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class EffectivityType {
        [System.Xml.Serialization.XmlElementAttribute("EffectiveTimePeriod", Order=100)]
        public TimePeriodType[] Items { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public CodeType1 Type { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class Error {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string errorCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string severity { get; set; }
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class From {
        [System.Xml.Serialization.XmlElementAttribute("PartyId", Order=100)]
        public PartyId[] PartyId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string Role { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class GetQuoteDataAreaType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public GetType Get { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Quote", Order=101)]
        public QuoteType[] Quote { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    [System.Xml.Serialization.XmlRootAttribute("GetQuote", Namespace="http://www.openapplications.org/oagis/9", IsNullable=false)]
    public partial class GetQuoteType : BusinessObjectDocumentType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public GetQuoteDataAreaType DataArea { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class GetType : RequestVerbType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string maxItems { get; set; }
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

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class ItemBaseType : INotifyPropertyChanged {
        [XmlElementAttribute("Classification", Order=4)]
        public ClassificationType[] Classification { get; set; }

        [XmlElementAttribute("Description", Order=2)]
        public DescriptionType[] Description { get; set; }

        [XmlElementAttribute("ItemID", Order=0)]
        public ItemIDType[] ItemID { get; set; }

        [XmlElementAttribute("Specification", Order=5)]
        public SpecificationType[] Specification { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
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
    public partial class LineType {
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class LocationABIEType : INotifyPropertyChanged {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class LocationType {
        [System.Xml.Serialization.XmlElementAttribute("Address", Order=100)]
        public AddressType[] Address { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class MessageInfo {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public string MessageId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string RefToMessageId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public string Timestamp { get; set; }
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
    public partial class OpenAmountType {
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string currencyID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string typeCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class OpenTextType {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string typeCode { get; set; }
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string role { get; set; }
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
    public partial class PartyType : PartyBaseType {
        [System.Xml.Serialization.XmlElementAttribute("Contact", Order=100)]
        public ContactType[] Contact { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Name", Order=101)]
        public NameType1[] Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string category { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class PaymentTermType {
        [System.Xml.Serialization.XmlElementAttribute("Discount", Order=100)]
        public DiscountType[] Discount { get; set; }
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

        [System.Xml.Serialization.XmlElementAttribute("Effectivity", Order=101)]
        public EffectivityType[] Effectivity { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public NameValuePairType NameValue { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=103)]
        public IdentifierType1 ParentID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class PullRequest {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class QualificationTermType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public IdentifierType1 ID { get; set; }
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
        public string unitCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class QuoteHeaderExtensionType {
        [System.Xml.Serialization.XmlElementAttribute("Amount", Order=100)]
        public OpenAmountType[] Amount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Text", Order=101)]
        public OpenTextType[] Text { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class QuoteHeaderType {
        [System.Xml.Serialization.XmlElementAttribute("Description", Order=100)]
        public DescriptionType[] Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string DocumentDateTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public DocumentIDType DocumentID { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=103)]
        public TimePeriodType EffectiveTimePeriod { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=104)]
        public QuoteHeaderExtensionType Extension { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=105)]
        public string LastModificationDateTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Party", Order=106)]
        public PartyType[] Party { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("QualificationTerm", Order=107)]
        public QualificationTermType[] QualificationTerm { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Status", Order=108)]
        public StatusType[] Status { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=109)]
        public UserAreaType UserArea { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class QuoteLineType {
        [System.Xml.Serialization.XmlElementAttribute("Allowance", Order=100)]
        public AllowanceChargeType[] Allowance { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public AmountType1 ExtendedAmount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public ItemType Item { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=103)]
        public IdentifierType1 LineNumber { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("PaymentTerm", Order=104)]
        public PaymentTermType[] PaymentTerm { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=105)]
        public QuantityType1 Quantity { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=106)]
        public AmountType1 TotalAmount { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=107)]
        public AmountPerQuantityType UnitPrice { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=108)]
        public UserAreaType UserArea { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class QuoteType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public QuoteHeaderType QuoteHeader { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("QuoteLine", Order=101)]
        public QuoteLineType[] QuoteLine { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class Receipt {
    }

    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class ReceiverType : INotifyPropertyChanged {
        [XmlElementAttribute("ID", Order=2)]
        public IdentifierType1[] ID { get; set; }

        [XmlElementAttribute(Order=0)]
        public IdentifierType1 LogicalID { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class RequestVerbType : VerbType {
        [System.Xml.Serialization.XmlElementAttribute("Expression", Order=100)]
        public ExpressionType[] Expression { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ResponseType {
    }

    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class ResponseVerbType : VerbType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/ebxml-msg/ebms/v3.0/ns/core/200704/")]
    public partial class Schema {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string location { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version { get; set; }
    }

    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class SenderType : INotifyPropertyChanged {
        [XmlElementAttribute(Order=3)]
        public IdentifierType1 AuthorizationID { get; set; }

        [XmlElementAttribute(Order=1)]
        public IdentifierType1 ComponentID { get; set; }

        [XmlElementAttribute(Order=0)]
        public IdentifierType1 LogicalID { get; set; }

        [XmlElementAttribute(Order=2)]
        public IdentifierType1 ReferenceID { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ShowQuoteDataAreaType {
        [System.Xml.Serialization.XmlElementAttribute("Quote", Order=100)]
        public QuoteType[] Quote { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public ShowType Show { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    [System.Xml.Serialization.XmlRootAttribute("ShowQuote", Namespace="http://www.openapplications.org/oagis/9", IsNullable=false)]
    public partial class ShowQuoteType : BusinessObjectDocumentType {
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public ShowQuoteDataAreaType DataArea { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class ShowType : ResponseVerbType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class SpecificationType {
        [System.Xml.Serialization.XmlElementAttribute("Property", Order=100)]
        public PropertyType[] Property { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class StatusABIEType : StatusBasisType {
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class StatusBasisType : INotifyPropertyChanged {
        [XmlElementAttribute(Order=0)]
        public CodeType1 Code { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class StatusType : StatusABIEType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public partial class TermABIEType {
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

    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class VerbType : INotifyPropertyChanged {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

}
