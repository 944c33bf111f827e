/*
 * Defines data contracts for an offer-details exchange: a request listing price lists, each with a
 * code type and item identifiers, and a response that carries uuid, creator, status, an optional
 * error and per-item details. Each item detail nests price points, and each price point holds a
 * list price and determinants with from and to strings. No member sets a DataMember Name, so each
 * property name is its case-sensitive wire name. Values are kept as received; nothing here parses
 * or checks them.
 */
namespace BeldeTia.OfferDetails {
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Order 1 to 4 makes DataContractSerializer write uuid, createdDateTime, createdBy and
    /// priceList in that sequence rather than alphabetically.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class OfferDetailsRequest {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string uuid {get;set;}

        /// <summary>
        /// Kept as text here, while OfferDetailsResponse holds createdDateTime as a long, so the
        /// two cannot be assigned to each other directly.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string createdDateTime {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string createdBy {get;set;}
        
        /// <summary>
        /// Each entry names one price list and the items listed under it; a null or empty array
        /// passes through unchecked.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public Pricelist[] priceList {get;set;}
    }
    
    [System.Runtime.Serialization.DataContractAttribute()]
    public class Pricelist {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string priceListId {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string codeType {get;set;}
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string[] itemList {get;set;}
    }
    
    /// <summary>
    /// With no Order set, DataContractSerializer writes these alphabetically: createdBy,
    /// createdDateTime, error, itemDetails, status, uuid. Members missing from the input keep their
    /// defaults, so error and itemDetails are null and createdDateTime is 0.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class OfferDetailsResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string uuid {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string createdBy {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long createdDateTime {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string status {get;set;}

        /// <summary>
        /// Has the same two fields as Itemdetail.errorMessage but is a distinct type, so one cannot
        /// be assigned to the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Error error {get;set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Itemdetail[] itemDetails {get;set;}
    }    
    
    [System.Runtime.Serialization.DataContractAttribute()]
    public class Error {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string messageCode {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string messageText {get;set;}
    }
    
    /// <summary>
    /// Flags and amounts such as smartLicensingEnabled, upfrontDiscount and decimalExpansionValue
    /// are strings, so a caller that needs numbers or booleans must parse them and handle null or
    /// empty.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class Itemdetail {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string productDescription {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string erpFamily {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string productType {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string productSubGroup {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string itemCatalogCategory {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string erpPriceListID {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string baseDiscountCategory {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string upfrontDiscount {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string subscriptionType {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string deliveryMethod {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string smartAccount {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string smartLicensingEnabled {get;set;}

        /// <summary>
        /// billingModel, initialStandardTerm and initialRenewalTerm are string arrays beside single
        /// default values; nothing here ensures that a default appears in its array.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] billingModel {get;set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string graceWindowForRenewal {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string provisioningInfoRequired {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string changeSubscriptionEnabled {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] initialStandardTerm {get;set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string defaultStandardTerm {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] initialRenewalTerm {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string defaultRenewalTerm {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string productID {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string currencyCode {get;set;}
        
        /// <summary>
        /// Each entry pairs a listPrice string with its determinants; the array is null when the
        /// input omits it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Pricepoint[] pricePoints {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string unitOfMeasure {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string qtyUnitOfMeasure {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string chargeType {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string decimalExpansionValue {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Errormessage errorMessage {get;set;}
    }
    
    [System.Runtime.Serialization.DataContractAttribute()]
    public class Errormessage {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string messageCode {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string messageText {get;set;}
    }
    
    /// <summary>
    /// listPrice stays text, so no currency or rounding is applied here; the owning Itemdetail's
    /// currencyCode is the only currency field shown.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class Pricepoint {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string listPrice {get;set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Determinant[] determinants {get;set;}
    }
    
    /// <summary>
    /// determinantType labels the pair, and from and to are plain strings that are neither compared
    /// nor ordered here, so a from above its to is not rejected.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class Determinant {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string determinantType {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string from {get;set;}

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string to {get;set;}
    }
}
