/*
 * Defines the data contracts for a communication service, serialized with
 * System.Runtime.Serialization. They cover product-tree pricing, BOM optimization, CCW uploads,
 * order lists and analytics, user profiles, repository loading and per-node updates. Only
 * [DataMember] properties are written, and each property name becomes its element name on the
 * wire. Shared fields come through inheritance: the product-tree requests extend
 * BaseProductTreeListRequest, three CCW requests extend CCWRequest, and several responses extend
 * BaseProductTreeListResponse. RepositorySource is a polymorphic slot whose concrete subclasses
 * must be registered with KnownType.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Configurator;

namespace Solbetia.Foundation.CommunicationServiceContract
{
 /// <summary>
 /// Base for the product-tree requests: BomOptimizerRequest, PricingRequest and both
 /// Update...ProductTreeListRequest classes inherit these five members. The serializer writes base
 /// members before derived ones, so these come first in each derived message.
 /// </summary>
 [DataContract]
    public class BaseProductTreeListRequest
    {
        /// <summary>
        /// The serializer does not run constructors or initializers, so any member the sender omits
        /// deserializes as null; readers of PayLoad, PriceLists, ProductIds and the nested objects
        /// must allow for that.
        /// </summary>
        [DataMember]
        public List<ProductTreeItem> PayLoad { set; get; }

        [DataMember]
        public CCWParameters CiscoParameters { set; get; }

        [DataMember]
        public List<NVendorPriceList> PriceLists { set; get; }

        [DataMember]
        public SpecRequestParams SpecParams { set; get; }

        [DataMember]
        public List<int> ProductIds { set; get; }
    }

    /// <summary>
    /// Shared response shape holding the returned tree plus CiscoTokenViolated; PricingResponse
    /// (and through it CCWPricingResponse), CCWUploadResponse and both
    /// Update...ProductTreeListResponse classes extend it.
    /// </summary>
    [DataContract]
    public class BaseProductTreeListResponse
    {
        [DataMember]
        public List<ProductTreeItem> PayLoad { set; get; }

        [DataMember]
        public bool CiscoTokenViolated { set; get; }
    }

    /// <summary>
    /// Pairs one source tree item with suggested products given as plain name strings, not as
    /// ProductTreeItem objects.
    /// </summary>
    [DataContract]
    public class BomOptimizerItem
    {
        [DataMember]
        public ProductTreeItem Source { set; get; }

        [DataMember]
        public List<String> SuggestedProducts { set; get; }
    }

    /// <summary>
    /// Adds no members, so its wire content is exactly that of BaseProductTreeListRequest under its
    /// own contract name.
    /// </summary>
    [DataContract]
    public class BomOptimizerRequest : BaseProductTreeListRequest
    {
    }

   
    [DataContract]
    public class BomOptimizerResponse
    { 
        [DataMember]
        public List<BomOptimizerItem> Results { set; get; }
    }

    /// <summary>
    /// The whole input document travels as one string member, which the serializer escapes as text
    /// rather than embedding as XML elements.
    /// </summary>
    [DataContract]
    public class BomOptimizerXMLRequest
    {
        [DataMember]
        public String InputXML { set; get; }

        [DataMember]
        public bool EntireSearch { set; get; }

        [DataMember]
        public int CiscoPLID { set; get; }
    }


    [DataContract]
    public class BomOptimizerXMLResponse
    {
        [DataMember]
        public String OutputXML { set; get; }

        [DataMember]
        public String ErrorMessage { set; get; }
    }

    /// <summary>
    /// One of the four subclasses registered on RepositorySource; it carries its source content
    /// inline as a string.
    /// </summary>
    [DataContract]
    public class BufferBasedRepositorySource : RepositorySource
    {
        [DataMember]
        public string Buffer { set; get; }
     }

    /// <summary>
    /// Status and message pair reused by CCWBufferResponse, OrderAnalyticResponse and both
    /// repository responses.
    /// </summary>
    [DataContract]
    public class CCWBufferError
    {
     [DataMember]
        public CCWBufferErrorStatus Status { set; get; }

     [DataMember]
     public string ErrMsg { set; get; }
    } 

    [DataContract]
    public class CCWBufferResponse
    {
        [DataMember]
        public string Buffer { set; get; }

        /// <summary>
        /// DateTime is a value type, so an unset value is sent as DateTime.MinValue rather than
        /// omitted; the bool member after it travels as a separate flag.
        /// </summary>
        [DataMember]
        public DateTime LastModificationDateTime { set; get; }

        [DataMember]
        public bool LastModificationDateTimeSupported { set; get; }

        [DataMember]
        public DateTime DocumentDateTime { set; get; }

        [DataMember]
        public bool DocumentDateTimeSupported { set; get; }

        [DataMember]
        public string CreatedBy { set; get; }

        /// <summary>
        /// The property name is the wire element name exactly as written; renaming it changes the
        /// contract unless a DataMember Name keeps the old one.
        /// </summary>
        [DataMember]
        public string LastModifydBy { set; get; }

        [DataMember]
        public string QuoteOwner { set; get; }

        [DataMember]
        public CCWBufferError Error { set; get; }
    }

    /// <summary>
    /// Holds the same three members as CCWRequest, but as an object nested in other requests
    /// (CiscoParameters) rather than inherited.
    /// </summary>
    [DataContract]
    public class CCWParameters
    {
        /// <summary>
        /// The serializer builds instances without calling this constructor, so setup placed here
        /// would run only for objects created in code.
        /// </summary>
        public CCWParameters()
        {
        }

        [DataMember]
        public UserCridentials Cridentials { set; get; }

        [DataMember]
        public string InstallCountryCode { set; get; }

        [DataMember]
        public int VendorPriceListID { set; get; }
    }

   
    /// <summary>
    /// Adds nothing to CCWRequest, so it sends credentials, country code, price list ID and payload
    /// under its own contract name.
    /// </summary>
    [DataContract]
    public class CCWPricingRequest : CCWRequest
    {
    }



    /// <summary>
    /// Inherits PayLoad and CiscoTokenViolated through PricingResponse and adds nothing.
    /// </summary>
    public class CCWPricingResponse : PricingResponse
    {
    }

    /// <summary>
    /// CCWPricingRequest, CCWUploadRequest and OrderListRequest inherit these members, so each
    /// carries credentials, country code, price list ID and a payload list.
    /// </summary>
    [DataContract]
    public class CCWRequest
    {
        [DataMember]
        public UserCridentials Cridentials { set; get; }

        [DataMember]
        public string InstallCountryCode { set; get; }

        [DataMember]
        public int VendorPriceListID { set; get; }

        [DataMember]
        public List<ProductTreeItem> PayLoad { set; get; }
   }


    /// <summary>
    /// Adds upload settings to CCWRequest; the two bools stay false when the sender omits them.
    /// </summary>
    [DataContract]
    public class CCWUploadRequest : CCWRequest
    {
        [DataMember]
        public string ID { set; get; }

        [DataMember]
        public string ConfigSetName { set; get; }

        [DataMember]
        public string DealID { set; get; }

        [DataMember]
        public bool TakeDiscount { set; get; }

        [DataMember]
        public bool SyncWithCCW { set; get; }
    }

    /// <summary>
    /// Inherits CiscoTokenViolated from the base and also declares its own TokenViolated, so the
    /// message holds two independent flags with nothing here linking them.
    /// </summary>
    [DataContract]
    public class CCWUploadResponse : BaseProductTreeListResponse
    {
        [DataMember]
        public string ID { set; get; }

        [DataMember]
        public string AccessKey { set; get; }
        
        [DataMember]
        public String ErrorMessage { set; get; }

        [DataMember]
        public bool TokenViolated { set; get; }
    }

    /// <summary>
    /// Returns the profile fields together with a list of PriceListInfoType entries and a
    /// TokenViolated flag.
    /// </summary>
    [DataContract]
    public class CCWUserProfileResponse
    {
        [DataMember]
        public string CCOID { set; get; }

        [DataMember]
        public string FirstName { set; get; }

        [DataMember]
        public string LastName { set; get; }

        [DataMember]
        public List<PriceListInfoType> PriceLists { set; get; }

        [DataMember]
        public bool TokenViolated { set; get; }
    }

    /// <summary>
    /// Carries only credentials, with no payload or price list.
    /// </summary>
    [DataContract]
    public class CCWUserProfileRequest
    {
        [DataMember]
        public UserCridentials Cridentials { set; get; }
    }



    /// <summary>
    /// Registered RepositorySource subclass whose source is a string in the CCWResponse member.
    /// </summary>
    [DataContract]
    public class EstimateBufferRepositorySource : RepositorySource
    {
        [DataMember]
        public string CCWResponse { set; get; }
    }

    /// <summary>
    /// Registered RepositorySource subclass that identifies its source by an EstimateID string.
    /// </summary>
    [DataContract]
    public class EstimateIDRepositorySource : RepositorySource
    {
        [DataMember]
        public string EstimateID { set; get; }
    }

    /// <summary>
    /// Shares CiscoParameters, PriceLists and SpecParams with BaseProductTreeListRequest without
    /// inheriting it; it takes a single SourceTree and a ProductName instead of a payload list, and
    /// adds LayoutSetting.
    /// </summary>
    [DataContract]
    public class ExtendedProductInfoRequest
    {
        [DataMember]
        public CCWParameters CiscoParameters { set; get; }

        [DataMember]
        public List<NVendorPriceList> PriceLists { set; get; }

        [DataMember]
        public SpecRequestParams SpecParams { set; get; }

        [DataMember]
        public LayoutEnvelopRequest LayoutSetting { set; get; }

        [DataMember]
        public ProductTreeItem SourceTree { set; get; }
 
        [DataMember]
        public string ProductName { set; get; }
    }

    [DataContract]
    public class ExtendedProductInfoResponse
    {
        [DataMember]
        public ExtendedProductInfo Info { set; get; }
    }

    /// <summary>
    /// Pairs a product tree with its layout envelope; RepositoryResponse returns a list of these.
    /// </summary>
    [DataContract]
    public class ExtendedProductResponseNode
    {
        [DataMember]
        public ProductTreeItem ProductTree { set; get; }

        [DataMember]
        public LayoutEnvelopResponse LayoutInfo { set; get; }
    }

    /// <summary>
    /// Registered RepositorySource subclass keyed by an ID string.
    /// </summary>
    [DataContract]
    public class IDBasedRepositorySource : RepositorySource
    {
        [DataMember]
        public string ID { set; get; }
    }

    /// <summary>
    /// Analytic view of one order: header fields, the line items in OrderContent, locations and an
    /// error slot; OptimizeAnalyticcResponse extends it with one more string.
    /// </summary>
    [DataContract]
    public class OrderAnalyticResponse
    {
        [DataMember]
        public string OrderID { set; get; }

       [DataMember]
       public string Name { set; get; }

       [DataMember]
       public string Status { set; get; }

       [DataMember]
       public DateTime LastModificationDateTime { set; get; }

       [DataMember]
       public bool LastModificationDateTimeSupported { set; get; }

       [DataMember]
       public DateTime DocumentDateTime { set; get; }

       [DataMember]
       public bool DocumentDateTimeSupported { set; get; }

       [DataMember]
       public string PriceListName { set; get; }

       [DataMember]
       public string PriceListDescripton { set; get; }

       [DataMember]
       public string PriceListCurrency { set; get; }

       [DataMember]
       public string CreatedBy { set; get; }

       [DataMember]
       public string LastModifydBy { set; get; }

       [DataMember]
       public List<OrderAnalyticItem> OrderContent { set; get; }

       [DataMember]
       public NLocationSet Locations { set; get; }

       [DataMember]
       public CCWBufferError Error { set; get; }

       /// <summary>
       /// Status is carried as both ConfigurationSetStatusInt and ConfigurationSetStatusString;
       /// they are independent members, and nothing here keeps them in step.
       /// </summary>
       [DataMember]
       public Int32 ConfigurationSetStatusInt { set; get; }

       [DataMember]
       public string ConfigurationSetStatusString { set; get; }

        [DataMember]
        public string DealID { set; get; }

        [DataMember]
        public string QuoteOwner { set; get; }

        [DataMember]
        public string EndCustomerName { set; get; }

        /// <summary>
        /// Same pattern as the other dates: unset means DateTime.MinValue, with the following bool
        /// sent alongside.
        /// </summary>
        [DataMember]
        public DateTime NetPriceProtectionDate { set; get; }

        [DataMember]
        public bool NetPriceProtectionDateSupported { set; get; }
    }

    /// <summary>
    /// Adds BufferToUpload to the full OrderAnalyticResponse contract; the base members are written
    /// first.
    /// </summary>
    [DataContract]
    public class OptimizeAnalyticcResponse : OrderAnalyticResponse
    {
        [DataMember]
        public String BufferToUpload { set; get; }
    }

    /// <summary>
    /// One order line. Line identity appears in two forms with no conversion between them here:
    /// decimal LineNumberID and ParentID, and strings CCWLineNumber, CCWID and CCWParentID.
    /// </summary>
    [DataContract]
    public class OrderAnalyticItem
    {
        [DataMember]
        public string ProductName { set; get; }

        [DataMember]
        public int Qty { set; get; }

        [DataMember]
        public bool IsSystemSelected { set; get; }

        /// <summary>
        /// These prices are decimal; QuotingInfo carries a second price set with its own Supported
        /// flags.
        /// </summary>
        [DataMember]
        public decimal UnitPrice { set; get; }

        [DataMember]
        public decimal ExtendedPrice { set; get; }

        [DataMember]
        public decimal LineNumberID { set; get; }

        [DataMember]
        public decimal ParentID { set; get; }

        [DataMember]
        public OrderAnalyticCategory AnalyticCategory { set; get; }

       [DataMember]
       public string CCWLineNumber { set; get; }

        [DataMember]
        public string Description { set; get; }

        [DataMember]
        public decimal DiscountPercent { set; get; }

        [DataMember]
        public decimal DurationPrice { set; get; }

        /// <summary>
        /// Product type is sent both as an Int32 and as a string, as two independent members.
        /// </summary>
        [DataMember]
        public Int32 ProductTypeInt { set; get; }

        [DataMember]
        public string ProductTypeString { set; get; }

        [DataMember]
        public NLocationSet Locations { set; get; }

        [DataMember]
        public QuotingInfoExType QuotingInfo { set; get; }

        [DataMember]
        public String CCWID { set; get; }

        [DataMember]
        public String CCWParentID { set; get; }

        [DataMember]
        public String BuyMethod { set; get; }

        [DataMember]
        public String GroupName { set; get; }

        [DataMember]
        public PeriodInfoType SKUDuration { set; get; }

        [DataMember]
        public List<PriceAlert> PriceAlerts { set; get; }
    }

    /// <summary>
    /// Adds a date window and paging to CCWRequest. From and To are plain DateTime and always sent,
    /// while the paging members are nullable, so null stays distinct from 0.
    /// </summary>
    [DataContract]
    public class OrderListRequest : CCWRequest
    {
        [DataMember]
        public DateTime From { set; get; }

        [DataMember]
        public DateTime To { set; get; }

        [DataMember]
        public Nullable<Int32> MaxNumberOfItems { set; get; }

        [DataMember]
        public Nullable<Int32> StartIndex { set; get; }
    }

    /// <summary>
    /// Returns one OrderListResponseItem per order plus the CiscoTokenViolated flag.
    /// </summary>
    [DataContract]
    public class OrderListResponse
    {
        [DataMember]
        public List<OrderListResponseItem> Data { set; get; }

        [DataMember]
        public bool CiscoTokenViolated { set; get; }
    }

    /// <summary>
    /// Unlike PriceListInfoType, the price list here is a flat string with its description and
    /// currency as separate strings.
    /// </summary>
    [DataContract]
    public class OrderListResponseItem
    {
        [DataMember]
        public string ID { set; get; }

        [DataMember]
        public string Name { set; get; }

        [DataMember]
        public string Status { set; get; }

        [DataMember]
        public DateTime LastModificationDateTime { set; get; }

        [DataMember]
        public string PriceList { set; get; }

        [DataMember]
        public string CreatedBy { set; get; }

        [DataMember]
        public string PriceListDescription { set; get; }

        [DataMember]
        public DateTime CreateDateTime { set; get; }

        [DataMember]
        public string PriceListCurrency { set; get; }

        [DataMember]
        public string DealID { set; get; }

        [DataMember]
        public decimal DealConsumption { set; get; }

        [DataMember]
        public decimal DealTotal { set; get; }

        [DataMember]
        public string DealType { set; get; }
    }

    /// <summary>
    /// Carries two separate int identifiers, PLID and NFXPLID, plus an IsDefault flag.
    /// </summary>
    [DataContract]
    public class PriceListInfoType
    {
        [DataMember]
        public int PLID { set; get; }

        [DataMember]
        public string ShortDescription { set; get; }

        [DataMember]
        public string Description { set; get; }

        [DataMember]
        public string Currency { set; get; }

        [DataMember]
        public string Name { set; get; }

        [DataMember]
        public int NFXPLID { set; get; }

        [DataMember]
        public bool IsDefault { set; get; }
    }

    /// <summary>
    /// Adds no members; its wire content is BaseProductTreeListRequest under its own contract name.
    /// </summary>
    [DataContract]
    public class PricingRequest : BaseProductTreeListRequest
    {
    }
 
    /// <summary>
    /// Adds no members; CCWPricingResponse extends it.
    /// </summary>
    [DataContract]
    public class PricingResponse : BaseProductTreeListResponse
    { 
    }

    #region Pricing
    /// <summary>
    /// The discount is sent both as a string Value and as a decimal DecimalValue, as independent
    /// members.
    /// </summary>
    [DataContract]
    public class DiscountInfoExType
    {
        [DataMember]
        public string Name { set; get; }

        [DataMember]
        public string Value { set; get; }

        [DataMember]
        public decimal DecimalValue { set; get; }
    }

    /// <summary>
    /// An allowance amount as decimal with its currency kept beside it as a string.
    /// </summary>
    [DataContract]
    public class AllowanceInfoExType
    {
        [DataMember]
        public string Name { set; get; }

        [DataMember]
        public decimal Value { set; get; }

        [DataMember]
        public string Currency { set; get; }
    }

    /// <summary>
    /// NetPrice is a string, while each decimal price has a bool Supported member beside it;
    /// decimal cannot be null, so an unset price is sent as 0.
    /// </summary>
    [DataContract]
    public class QuotingInfoExType
    {
        [DataMember]
        public List<DiscountInfoExType> Discounts { set; get; }

        [DataMember]
        public List<AllowanceInfoExType> Allowances { set; get; }

        [DataMember]
        public string NetPrice { set; get; }

        [DataMember]
        public decimal TotalPrice { set; get; }

        [DataMember]
        public bool TotalPriceSupported { set; get; }

        [DataMember]
        public decimal UnitPrice { set; get; }

        [DataMember]
        public bool UnitPriceSupported { set; get; }

        [DataMember]
        public decimal ExtendedPrice { set; get; }

        [DataMember]
        public bool ExtendedPriceSupported { set; get; }
    }
    #endregion

    /// <summary>
    /// Members typed as RepositorySource can hold any of the four listed subclasses. A new subclass
    /// must be added as another KnownType here, or the serializer rejects it.
    /// </summary>
    [DataContract]
    [KnownType(typeof(EstimateIDRepositorySource))]
    [KnownType(typeof(EstimateBufferRepositorySource))]
    [KnownType(typeof(BufferBasedRepositorySource))]
    [KnownType(typeof(IDBasedRepositorySource))]
    public class RepositorySource
    { 
    }

    /// <summary>
    /// Source is declared as the base type, so the serializer writes the concrete subclass's type
    /// into the XML and the receiver rebuilds that subclass.
    /// </summary>
    [DataContract]
    public class RepositoryRequest
    {
        [DataMember]
        public UserCridentials Cridentials { set; get; }

        [DataMember]
        public RepositorySource Source { set; get; }

        [DataMember]
        public LayoutEnvelopRequest LayoutSetting { set; get; }

        [DataMember]
        public SpecRequestParams SpecParams { set; get; }
    }

    /// <summary>
    /// This member is named Credentials, while RepositoryRequest uses Cridentials; each is its own
    /// wire name, and clients must match each as written.
    /// </summary>
    [DataContract]
    public class OptimizeRepositoryRequest
    {
        [DataMember]
        public UserCridentials Credentials { set; get; }

        [DataMember]
        public RepositorySource Source { set; get; }

        [DataMember]
        public List<string> LineNumbersToOptimize { set; get; }
    }

    /// <summary>
    /// Pairs credentials with a buffer string to upload; OptimizeAnalyticcResponse.BufferToUpload
    /// has the same name and type.
    /// </summary>
    [DataContract]
    public class UploadBufferRequest
    {
        [DataMember]
        public UserCridentials Credentials { set; get; }

        [DataMember]
        public string BufferToUpload { set; get; }
    }

    /// <summary>
    /// Returns a flat list of tree and layout pairs plus a CCW error slot.
    /// </summary>
    [DataContract]
    public class RepositoryResponse
    {
       [DataMember]
        public List<ExtendedProductResponseNode> Nodes { set; get; }

       [DataMember]
       public CCWBufferError CCWError { set; get; }
    }

    /// <summary>
    /// Groups ExtendedProductInfo nodes into segments, each tied to one install site, instead of a
    /// single flat list.
    /// </summary>
    [DataContract]
    public class RepositoryResponseEx
    {
        [DataMember]
        public List<RepositoryResponseSegment> Segments { set; get; }

        [DataMember]
        public CCWBufferError CCWError { set; get; } 
    }

    [DataContract]
    public class RepositoryResponseSegment
    {
        [DataMember]
        public List<ExtendedProductInfo> Nodes { set; get; } 

        [DataMember]
        public NLocation InstallSite { set; get; } 
    }

    /// <summary>
    /// One attribute change: name and value as strings, targeting the node whose Guid is in Id.
    /// </summary>
    [DataContract]
    public class UpdateAttributeNodeType
    {
        [DataMember]
        public String AttributeName { set; get; } 

        [DataMember]
        public String AttributeValue { set; get; }

        [DataMember]
        public Guid Id { set; get; }
    }

    /// <summary>
    /// Adds the list of attribute changes to the inherited tree payload.
    /// </summary>
    [DataContract]
    public class UpdateAttributeProductTreeListRequest : BaseProductTreeListRequest
    {
        [DataMember]
        public List<UpdateAttributeNodeType> UpdateList { set; get; }
    }

    /// <summary>
    /// Each error entry repeats the AttributeName, AttributeValue and Id members of the change and
    /// adds ErrorMessage.
    /// </summary>
    [DataContract]
    public class UpdateAttributeNodeResponseType : UpdateAttributeNodeType
    {
        [DataMember]
        public string ErrorMessage { set; get; }
    }

    /// <summary>
    /// Returns the resulting tree from the base together with one entry per reported attribute
    /// error.
    /// </summary>
    [DataContract]
    public class UpdateAttributeProductTreeListResponse : BaseProductTreeListResponse
    {
        [DataMember]
        public List<UpdateAttributeNodeResponseType> ErrorList { set; get; }
    }

    /// <summary>
    /// DiscountValue is a double, unlike the decimal prices elsewhere, so values such as 0.1 are
    /// not held exactly.
    /// </summary>
    [DataContract]
    public class UpdateDiscountNodeType
    {
        [DataMember]
        public DiscountLevelType DiscountLevel { set; get; }

        [DataMember]
        public double DiscountValue { set; get; }

        [DataMember]
        public Guid Id { set; get; }

        [DataMember]
        public bool OverideIfEqual { set; get; }
    }

    /// <summary>
    /// Adds the list of discount changes to the inherited tree payload.
    /// </summary>
    [DataContract]
    public class UpdateDiscountProductTreeListRequest : BaseProductTreeListRequest
    {
        [DataMember]
        public List<UpdateDiscountNodeType> UpdateList { set; get; }
    }

    /// <summary>
    /// Each error entry repeats all members of the discount change and adds ErrorMessage.
    /// </summary>
    [DataContract]
    public class UpdateDiscountNodeResponseType : UpdateDiscountNodeType
    {
        [DataMember]
        public string ErrorMessage { set; get; }
    }

    /// <summary>
    /// Returns the resulting tree from the base together with one entry per reported discount
    /// error.
    /// </summary>
    public class UpdateDiscountProductTreeListResponse : BaseProductTreeListResponse
    {
        [DataMember]
        public List<UpdateDiscountNodeResponseType> ErrorList { set; get; }
    }

    /// <summary>
    /// Carries a property name with both a string and a double value, and the Guid of the target
    /// node.
    /// </summary>
    [DataContract]
    public class UpdatePropertyNode
    {
        [DataMember]
        public String PropertyName { set; get; }

        [DataMember]
        public String StringValue { set; get; }

        [DataMember]
        public Double DoubleValue { set; get; }

        [DataMember]
        public Guid Id { set; get; }
    }
}
