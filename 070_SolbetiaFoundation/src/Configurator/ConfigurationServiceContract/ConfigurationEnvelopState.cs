#pragma warning disable 1591

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Security.AccessControl;
    using System.ServiceModel;

    /// <summary>
    /// Holds only a TaskList of ProductTreeItem, with the same member name and type as in
    /// BcxAdvisorRequest, so both share one wire shape for that list.
    /// </summary>
    [DataContract]
    public class BcxAdvisorResponse
    {
        [DataMember]
        public List<ProductTreeItem> TaskList { get; set; }
    }

    [DataContract]
    public class BcxAdvisorRequest
    {
        /// <summary>
        /// DeviceTreeItem entries give product ids with quantities and flags; a HardwareList left
        /// out by the sender deserializes as null, not as an empty list.
        /// </summary>
        [DataMember]
        public List<DeviceTreeItem> HardwareList { get; set; }

        [DataMember]
        public List<ProductTreeItem> TaskList { get; set; }
     }

    /// <summary>
    /// Uses public fields rather than properties; DataContractSerializer handles both, and the
    /// names Key and Value become the element names on the wire.
    /// </summary>
    [DataContract]
    public class StringKeyValuePair
    {
        [DataMember]
        public string Key;

        [DataMember]
        public string Value;
    }

    [DataContract]
    public class BaseToken
    {
        /// <summary>
        /// A list of pairs, not a dictionary, so the order is kept and nothing here stops two
        /// entries from sharing one Key.
        /// </summary>
        [DataMember]
        public List <StringKeyValuePair> KeyValueList;
    }


    /// <summary>
    /// Base of request envelopes such as LayoutEnvelopRequest; each derived request inherits
    /// ConfigurationFilter and serializes it before its own members.
    /// </summary>
    [DataContract]
    public class BasicRequest
    {
        /// <summary>
        /// Holds the tenant filter and credentials for the call; like any reference-type member, it
        /// is null after deserialization if the sender left it out.
        /// </summary>
        [DataMember]
        public ConfigurationFilterInfo ConfigurationFilter
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Groups a numeric code with a short and a long text; BasicResponse.OperationError carries one
    /// instance per response.
    /// </summary>
    [DataContract]
    public class ErrorInfo
    {
        /// <summary>
        /// Marked [DataMember], so DataContractSerializer sends ErrorCode as the service set it.
        /// </summary>
        [DataMember]
        public int ErrorCode
        {
            get;
            set;
        }

        /// <summary>
        /// A data member too: ShortErrorText is sent to the far side of a WCF call.
        /// </summary>
        [DataMember]
        public string ShortErrorText
        {
            get;
            set;
        }

        /// <summary>
        /// A data member: LongErrorText is kept in serialization.
        /// </summary>
        [DataMember]
        public string LongErrorText
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Base of responses such as LayoutEnvelopResponse, which inherit OperationError and so report
    /// failures in one shared shape.
    /// </summary>
    [DataContract]
    public class BasicResponse
    {
        /// <summary>
        /// The ErrorInfo object crosses the wire together with its code and texts.
        /// </summary>
        [DataMember]
        public ErrorInfo OperationError
        {
            get;
            set;
        }
    }


    /// <summary>
    /// Carries the whole configuration session state in one object: bundle header, selections,
    /// extra nodes, the active item and group, token, fixed items, price lists, links and behaviour
    /// flags. LayoutEnvelopRequest embeds it as State. DataContractSerializer orders members
    /// alphabetically by name, so renaming one changes its element name, and a peer that still uses
    /// the old name reads the default value instead.
    /// </summary>
    [DataContract]
    public class ConfigurationEnvelopState
    {
        /// <summary>
        /// A public field, not a property like the rest of the class; both serialize the same way,
        /// and an absent value reads as false.
        /// </summary>
        [DataMember]
        public bool UseNreLibLightDevice;

        [DataMember]
        public COREBundleHeader BundleHeader
        {
            get;
            set;
        }

        [DataMember]
        public List<CORESelections> Selections
        {
            get;
            set;
        }

        [DataMember]
        public List<ConsolidatedTreeItem> AdditionalNodes
        {
            get;
            set;
        }

        [DataMember]
        public List<ConsolidatedTreeItem> DateRangeSubscriptions
        {
            get;
            set;
        }

        /// <summary>
        /// ItemIdentifier marks the current tree item here and the active optional group below;
        /// either one is null when the sender omits it.
        /// </summary>
        [DataMember]
        public ItemIdentifier ActiveConsolidatedTreeItem
        {
            get;
            set;
        }

        [DataMember]
        public ItemIdentifier ActiveOptionalGroup
        {
            get;
            set;
        }

        /// <summary>
        /// The validation date travels as a string, so its format is whatever the two sides agree
        /// on; this type does no parsing.
        /// </summary>
        [DataMember]
        public string ValidationDate
        {
            get;
            set;
        }

        [DataMember]
        public ConfigurationToken Token
        {
            get;
            set;
        }

        [DataMember]
        public FixedItemsInfo FixedInfo
        {
            get;
            set;
        }

        /// <summary>
        /// This flag and the other bool flags below read as false when omitted, because
        /// DataContractSerializer runs no constructor or initializer on deserialization, and false
        /// is the bool default.
        /// </summary>
        [DataMember]
        public bool IsNreMode
        {
            get;
            set;
        }

        [DataMember]
        public bool UseErrorPrevention
        {
            get;
            set;
        }

        [DataMember]
        public TreeDisplayMode DisplayMode
        {
            get;
            set;
        }

        [DataMember]
        public bool PerformValidation
        {
            get;
            set;
        }

        [DataMember]
        public SkipRules HandleSkipRules
        {
            get;
            set;
        }

        [DataMember]
        public bool ShowInvalidOptions
        {
            get;
            set;
        }

        [DataMember]
        public List<NVendorPriceList> PriceLists
        {
            get;
            set;
        }

        [DataMember]
        public bool AvoidEOL
        {
            get;
            set;
        }

        [DataMember]
        public bool CreateExtendedGroups
        {
            get;
            set;
        }

        /// <summary>
        /// Holds autoprovisioning tuning, an EOL skip flag plus two int limits; it is null if not
        /// sent.
        /// </summary>
        [DataMember]
        public AutoprovisionInfoType AutoprovisionInfo
        {
            get;
            set;
        }

        [DataMember]
        public bool IsGuided
        {
            get;
            set;
        }

        [DataMember]
        public List<string> AttributeList
        {
            get;
            set;
        }

        /// <summary>
        /// Each NLink joins two NLinkEndpoint values; NProject.Links uses the same type.
        /// </summary>
        [DataMember]
        public List<NLink> ConnectedLinks
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One group of selections under a COREHeader; ConfigurationEnvelopState.Selections holds a
    /// list of these.
    /// </summary>
    [DataContract]
    public class CORESelections
    {
        [DataMember]
        public COREHeader Header { get; set; }

        [DataMember]
        public List<CORESelect> Selects { get; set; }

        /// <summary>
        /// COREXaasterms also appears on COREHeader and on each CORESelect, so terms can be
        /// attached at group, header or single-select level.
        /// </summary>
        [DataMember]
        public COREXaasterms XAASItems { get; set; }
    }

    [DataContract]
    public class HeaderElement
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }

    /// <summary>
    /// Describes a product by ProductModel and PLID, plus free-form Name/Value HeaderElement pairs;
    /// COREBundleHeader and CORESelections both reuse it.
    /// </summary>
    [DataContract]
    public class COREHeader
    {
        [DataMember]
        public string ProductModel { get; set; }

        [DataMember]
        public string PLID { get; set; }

        [DataMember]
        public COREXaasterms XAASItems { get; set; }

        [DataMember]
        public List<HeaderElement> Elements { get; set; }        
    }

    /// <summary>
    /// Pairs a header with a single CORESelect for the bundle, whereas CORESelections holds a list
    /// of selects.
    /// </summary>
    [DataContract]
    public class COREBundleHeader
    {
        [DataMember]
        public COREHeader Header { get; set; }

        [DataMember]
        public CORESelect Select { get; set; }
    }

    [DataContract]
    public class COREXaasterms
    {
        [DataMember]
        public CORETerms Terms { get; set; }

        [DataMember]
        public COREStartdate Startdate { get; set; }

        [DataMember]
        public COREServicetocountry ServiceToCountry { get; set; }

        /// <summary>
        /// Enddate reuses the COREStartdate type, so both dates travel as a Requested string.
        /// </summary>
        [DataMember]
        public COREStartdate Enddate { get; set; }
    }

    /// <summary>
    /// All four term settings are strings, so any numeric value in them arrives as text.
    /// </summary>
    [DataContract]
    public class CORETerms
    {
        [DataMember]
        public string Initial { get; set; }

        [DataMember]
        public string PrePay { get; set; }

        [DataMember]
        public string BillingModel { get; set; }

        [DataMember]
        public string AutoRenewal { get; set; }
    }

    [DataContract]
    public class COREInitial
    {
        [DataMember]
        public int Selected { get; set; }
    }

    [DataContract]
    public class COREPrepay
    {
        [DataMember]
        public string Selected { get; set; }
    }

    [DataContract]
    public class COREBillingmodel
    {
        [DataMember]
        public string Selected { get; set; }
    }

    [DataContract]
    public class CORERenewal
    {
        [DataMember]
        public int Selected { get; set; }
    }

    [DataContract]
    public class COREStartdate
    {
        [DataMember]
        public string Requested { get; set; }
    }

    [DataContract]
    public class COREEndtdate
    {
        [DataMember]
        public string Requested { get; set; }
    }

    [DataContract]
    public class COREServicetocountry
    {
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// One selected item, named by the Path and Mapping strings and counted by Quantity;
    /// SelectionType, Redundency, Subscription and its own XAAS terms add detail to it.
    /// </summary>
    [DataContract]
    public class CORESelect
    {
        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string Mapping { get; set; }

        [DataMember]
        public int Quantity { get; set; }

        [DataMember]
        public string SelectionType { get; set; }

        [DataMember]
        public bool Redundency { get; set; }

        [DataMember]
        public CORESelectSubscription Subscription { get; set; }

        [DataMember]
        public COREXaasterms XAASItems { get; set; }
    }

    /// <summary>
    /// A service level string with an int Duration; this type does not fix the unit of Duration.
    /// </summary>
    [DataContract]
    public class CORESelectSubscription
    {
        [DataMember]
        public string SericeLevel { get; set; }

        [DataMember]
        public int Duration { get; set; }
    }

    /// <summary>
    /// Qty is a string, unlike the int quantities in CORESelect and DeviceTreeItem, so the value is
    /// carried as text.
    /// </summary>
    [DataContract]
    public class FixedItemNode
    {
        [DataMember]
        public string ConfigPath { get; set; }

        [DataMember]
        public string CompoundPath { get; set; }

        [DataMember]
        public string Qty { get; set; }        
    }

    /// <summary>
    /// Names a bundle and lists its FixedItemNode entries; ConfigurationEnvelopState.FixedInfo
    /// carries it.
    /// </summary>
    [DataContract]
    public class FixedItemsInfo
    {
        [DataMember]
        public string BundleName { get; set; }

        [DataMember]
        public List<FixedItemNode> Nodes { get; set; }
    }

    //------------------ Components********************//

    [DataContract]
    public class ConfigurationFilterInfo
    {
        /// <summary>
        /// List of configuration services (Providers) supported by calling tenant
        /// </summary>
        [DataMember]
        public List<int> SupportedTenantIds { get; set; }

        /// <summary>
        /// Cisco login credentials
        /// </summary>
        [DataMember]
        public CridentialsInfo CiscoCridentals { get; set; }
    }

    /// <summary>
    /// A user name and password pair; it reaches the service inside ConfigurationFilterInfo, which
    /// BasicRequest carries.
    /// </summary>
    [DataContract]
    public class CridentialsInfo
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }
    }

    /// <summary>
    /// DateTime is a value type, so an omitted StartDate or EndDate reads as DateTime.MinValue,
    /// never null; EndDateSupported is a separate flag rather than a nullable date.
    /// </summary>
    [DataContract]
    public class DateRangeInfo
    {
        [DataMember]
        public DateTime StartDate
        {
            get;
            set;
        }

        [DataMember]
        public DateTime EndDate
        {
            get;
            set;
        }

        [DataMember]
        public bool EndDateSupported
        {
            get;
            set;
        }
    }

    /// <summary>
    /// This class is used to describe term length.
    /// </summary>
    [DataContract]
    public class PeriodInfoType
    {
        /// <summary>
        /// Duration of the service in months.
        /// </summary>
        [DataMember]
        public int Duration;

        /// <summary>
        /// Start and end dates for the service term.
        /// </summary>
        [DataMember]
        public DateRangeInfo DateRange { get; set; }

        /// <summary>
        /// Defines from which entity this period has been inherited.
        /// </summary>
        [DataMember]
        public string InheritedFromID { get; set; }
    }



    /// <summary>
    /// This entity is used to describe dynamic pricing coming from backend.
    /// </summary>
    [DataContract]
    public class DynPriceInfoType
    {
        /// <summary>
        /// Prices to be used for quantities falling between ranges specified in this instance.
        /// </summary>
        [DataMember]
        public List<DynPriceInfoItem> Items { get; set; }

        /// <summary>
        /// Indicates whether returned prices should be calculated on the total count of parent and
        /// current options, or on the count of only current options.
        /// </summary>
        [DataMember]
        public bool IsVolumePrice { get; set; }

        /// <summary>
        /// Indicates whether any item in DynPriceInfoItem.Items has DynPriceType.EndRangeParentQty or DynPriceType.EndRangeCurrentQty restricted count ranges.
        /// </summary>
        [DataMember]
        public bool IsRestrictedQty { get; set; }

        /// <summary>
        /// Indicates whether any item in DynPriceInfoItem.Items has DynPriceType.MinimumParentQty or DynPriceType.MinimumCurrentQty
        /// restricted count values.
        /// </summary>
        [DataMember]
        public bool IsMultiDimensionDP { get; set; }
    }

    /// <summary>
    /// This entity is used to describe an item in DynPriceInfoType.Items list.
    /// </summary>
    [DataContract]
    public class DynPriceInfoItem
    {
        /// <summary>
        /// Restricts of the lowest quantity of the list item to be applied.
        /// </summary>
        [DataMember]
        public int MinimumQty { get; set; }

        /// <summary>
        /// Restricts of the lowest parent quantity of the list item to be applied.
        /// </summary>
        [DataMember]
        public int MinimumParentQty { get; set; }

        /// <summary>
        /// Restricts of the lowest current quantity of the list item to be applied.
        /// </summary>
        [DataMember]
        public int MinimumCurrentQty { get; set; }

        /// <summary>
        /// Restricts of the highest parent quantity of the list item to be applied.
        /// </summary>
        [DataMember]
        public int EndRangeParentQty { get; set; }

        /// <summary>
        /// Restricts of the highest current quantity of the list item to be applied.
        /// </summary>
        [DataMember]
        public int EndRangeCurrentQty { get; set; }

        /// <summary>
        /// Price to be applied when the item's criteria are met.
        /// </summary>
        [DataMember]
        public double Price { get; set; }

        /// <summary>
        /// Type of dynamic pricing defined by this entity.
        /// </summary>
        [DataMember]
        public DynPriceType Type { get; set; }
    }

    /// <summary>
    /// Pairs a ConsolidatedTreeItem context node with service-specific data.
    /// </summary>
    [DataContract]
    public class AdditionalInfo
    {
        [DataMember]
        public ConsolidatedTreeItem ContextNode { get; set; }

        [DataMember]
        public ServiceAdditionalDataInfo ServiceData { get; set; }
    }

    [DataContract]
    public class AutoprovisionInfoType
    {
        [DataMember]
        public bool SkipEOLDevices { get; set; }

        /// <summary>
        /// Both int limits read as 0 when the sender omits them.
        /// </summary>
        [DataMember]
        public int MaxNumberOfActionsToCheck { get; set; }

        [DataMember]
        public int NumberOfIterations { get; set; }
    }

    /// <summary>
    /// PropertyName below has no [DataMember], so it is never serialized; it holds a value only on
    /// the side that set it and is null after deserialization.
    /// </summary>
    [DataContract]
    public class ExtendedAttribute
    {
        /// <summary>
        /// Attribute Name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Attribute display name
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Attribute value
        /// </summary>
        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// Attribute behaviors
        /// </summary>
        [DataMember]
        public ExtendedAttributeBehaviorType Behavior { get; set; }

        /// <summary>
        ///  List of attribute optional options
        /// </summary>
        [DataMember]
        public List<StringKeyValuePair> OptinalValues { get; set; }

        /// <summary>
        /// Default value
        /// </summary>
        [DataMember]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Attribute Property Name
        /// </summary>
        public string PropertyName { get; set; }
    }

    /// <summary>
    /// A titled group of ExtendedAttribute values.
    /// </summary>
    [DataContract]
    public class ExtendedAttributeGroup
    {
        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public List<ExtendedAttribute> Attributes { get; set; }
    }

    /// <summary>
    /// Extends Option with a list of ExtendedOptionalGroup; Option's members are serialized first,
    /// then OptionalGroups.
    /// </summary>
    [DataContract]
    public class GuidedOption : Option
    {
        [DataMember]
        public List<ExtendedOptionalGroup> OptionalGroups { get; set; }
    }

    /// <summary>
    /// A hardware entry sent in BcxAdvisorRequest.HardwareList: a product id, a quantity, two flags
    /// and MetaInfo metadata.
    /// </summary>
    [DataContract]
    public class DeviceTreeItem
    {
        [DataMember]
        public int ProductID { get; set; }

        [DataMember]
        public int Quantity { get; set; }

        [DataMember]
        public bool IsTopLevel { get; set; }

        [DataMember]
        public bool HasService { get; set; }

        [DataMember]
        public MetaInfo Metadata { get; set; }
    }

    /// <summary>
    /// UnitPrice is decimal here, while Bom, BomItem and DynPriceInfoItem use double, so moving a
    /// value between them needs an explicit cast.
    /// </summary>
    [DataContract]
    public class OverridePriceInfoType
    {
        [DataMember]
        public string AttributePriceString { get; set; }

        [DataMember]
        public bool IsOverridden { get; set; }

        [DataMember]
        public decimal UnitPrice { get; set; }
    }

    /// <summary>
    /// A bill of materials: BomItem lines plus one TotalPrice.
    /// </summary>
    [DataContract]
    public class Bom
    {
        [DataMember]
        public List<BomItem> items { get; set; }
        
        [DataMember]
        public double TotalPrice { get; set; }
        
        /// <summary>
        /// Creates an empty items list so code building a Bom can call Add right away.
        /// DataContractSerializer does not call this constructor when deserializing, so a received
        /// Bom whose items element is absent has items set to null.
        /// </summary>
        public Bom()
        {
            items = new List<BomItem>();
        }
    }

    /// <summary>
    /// ExtendedPrice and UnitPrice are separate members; nothing in this type derives one from the
    /// other or from Quantity.
    /// </summary>
    [DataContract]
    public class BomItem
    {
        [DataMember]
        public string Id { get; set; }
        
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Quantity { get; set; }

        [DataMember]
        public double ExtendedPrice { get; set; }

        [DataMember]
        public double UnitPrice { get; set; }

        [DataMember]
        public ItemCreatorType ItemCreator { get; set; }

        [DataMember]
        public int VendorID { get; set; }
    }
    
    /// <summary>
    /// KnownType lets DataContractSerializer accept a BooleanConfigProperty where a ConfigProprerty
    /// is declared; a new subclass needs its own KnownType entry here, or sending it raises a
    /// SerializationException.
    /// </summary>
    [DataContract]
    [KnownType(typeof(BooleanConfigProperty))]
    public class ConfigProprerty : ConfigurationItem
    {
        [DataMember]
        public string Description { get; set; }
    }

    [DataContract]
    public class BooleanConfigProperty : ConfigProprerty
    {
        [DataMember]
        public bool Value { get; set; }
    }

    /// <summary>
    /// Bundles a product tree with its layout views and price list info in one result.
    /// </summary>
    [DataContract]
    public class ExtendedProductInfo
    {
        [DataMember]
        public ProductTreeItem ProductTree { get; set; }

        [DataMember]
        public List<LayoutEnvelopResponse> Views { get; set; }

        [DataMember]
        public List<NVendorPriceListInfo> PriceLists { get; set; }
    }
    

    /// <summary>
    /// Inherits Id, ClientID and Attributes from NObject, and these are serialized before the
    /// contact fields.
    /// </summary>
    [DataContract]
    public class NContact : NObject
    {
        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Fax { get; set; }
        
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Role is a public field, not a property; it still serializes like the properties.
        /// </summary>
        [DataMember]
        public NContactRole Role;
    }

    /// <summary>
    /// Joins two NLinkEndpoint objects; MethodName and AttributeTree are plain strings.
    /// </summary>
    [DataContract]
    public class NLink : NObject
    {
        [DataMember]
        public NLinkEndpoint EndPoint1 { get; set; }

        [DataMember]
        public NLinkEndpoint EndPoint2 { get; set; }

        [DataMember]
        public string MethodName { get; set; }

        [DataMember]
        public string AttributeTree { get; set; }
    }


    /// <summary>
    /// OwnerId and OwnerClientID have the same types as NObject's Id and ClientID, so an endpoint
    /// can name its owner by either value.
    /// </summary>
    [DataContract]
    public class NLinkEndpoint : NObject
    {
        [DataMember]
        public Guid OwnerId { get; set; }

        [DataMember]
        public string OwnerClientID { get; set; }

        [DataMember]
        public string LocatorKey { get; set; }
    }

    /// <summary>
    /// Marking the member virtual lets a derived proxy type override Locations; serialization
    /// treats it like any other property.
    /// </summary>
    [DataContract]
    public class NLocationSet : NObject
    {
        [DataMember]
        public virtual ICollection<NLocation> Locations { get; set; }
    }

    /// <summary>
    /// A composite of four values; it does not derive from NObject, so it has no Guid Id.
    /// </summary>
    [DataContract]
    public class NPortKey
    {
        [DataMember]
        public int FuncID { get; set; }

        [DataMember]
        public string InstName { get; set; }

        [DataMember]
        public int SubProtID { get; set; }

        [DataMember]
        public int PortNum { get; set; }
    }

    /// <summary>
    /// The top container, holding configurations, solutions, locations, links and contacts as
    /// collections.
    /// </summary>
    [DataContract]
    public class NProject : NExtendedObject
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; } 
              
        [DataMember]
        public bool IsProtected { get; set; }
        
        [DataMember]
        public virtual ICollection<ProductTreeItem> ProjectConfigurations { get; set; }
        
        [DataMember]
        public virtual ICollection<NSolution> ProjectSolutions { get; set; }
        
        [DataMember]
        public virtual ICollection<NLocation> ProjectLocations { get; set; }
        
        [DataMember]
        public virtual ICollection<NLink> Links { get; set; }

        [DataMember]
        public ICollection<NContact> Contacts { get; set; }
        
        [DataMember]
        public string CustomVersion { get; set; }
    }

    /// <summary>
    /// A named group of ProductTreeItem configurations with a description.
    /// </summary>
    [DataContract]
    public class NSolution : NExtendedObject
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public virtual ICollection<ProductTreeItem> Configurations { get; set; }
    }

    /// <summary>
    /// Requests a device image: the full ConfigurationEnvelopState plus the view, size, background
    /// colour, quality and output flags.
    /// </summary>
    [DataContract]
    public class LayoutEnvelopRequest : BasicRequest
    {
        [DataMember]
        public ConfigurationEnvelopState State { get; set; }

        [DataMember]
        public DeviceViewID DeviceView { get; set; }

        /// <summary>
        /// System.Drawing.Size is a struct, so an omitted value reads as 0 by 0.
        /// </summary>
        [DataMember]
        public Size Dimensions { get; set; }

        [DataMember]
        public RGB BackgroundColor { get; set; }

        [DataMember]
        public long ImageQuality { get; set; }

        [DataMember]
        public bool VectorGraphics { get; set; }
        
        [DataMember]
        public bool SolbetiaLogo { get; set; }

        [DataMember]
        public bool UseFrontViewIfMissing { get; set; }
    }

    [DataContract]
    public class LayoutEnvelopResponse : BasicResponse
    {
        /// <summary>
        /// Starts GraphicalSlots empty for responses built in code; deserialization skips this
        /// constructor, so a missing element leaves GraphicalSlots null.
        /// </summary>
        public LayoutEnvelopResponse()
        {
            GraphicalSlots = new List<GraphicalSlotInfo>();
        }

        [DataMember]
        public string ImageB64 { get; set; }

        [DataMember]
        public double AspectRatio { get; set; }

        [DataMember]
        public List<GraphicalSlotInfo> GraphicalSlots { get; set; }

        [DataMember]
        public DeviceViewID DeviceView { get; set; }
    }

    /// <summary>
    /// A postal address with a Street member alongside Street1 to Street3, plus building, floor and
    /// room details.
    /// </summary>
    [DataContract]
    public class NAddress : NObject
    {
        [DataMember]
        public string Street { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Street1 { get; set; }

        [DataMember]
        public string Street2 { get; set; }

        [DataMember]
        public string Street3 { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string StateOrProvince { get; set; }

        [DataMember]
        public string ZipCode { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public string Floor { get; set; }

        [DataMember]
        public string Room { get; set; }

        [DataMember]
        public string Building { get; set; }

        [DataMember]
        public string AddressNotes { get; set; }
    }

    /// <summary>
    /// A key/value attribute with its own Guid Id marked as the entity key; it does not derive from
    /// NObject.
    /// </summary>
    [DataContract]
    public class NAttribute
    {
        [DataMember]
        [System.ComponentModel.DataAnnotations.Key]
        public Guid Id { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }

    /// <summary>
    /// TypeId is a plain Guid while AddressId is Guid?, so a location may lack an address id but
    /// always has a type id value, Guid.Empty if unset.
    /// </summary>
    [DataContract]
    public class NLocation : NObject
    {
        [DataMember]
        public NAddress Address { get; set; }

        [DataMember]
        public NLocationType Type { get; set; }

        [DataMember]
        public Guid TypeId { get; set; }

        [DataMember]
        public Guid? AddressId { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }
    }

    /// <summary>
    /// Base of NContact, NLink, NLinkEndpoint, NLocationSet, NAddress and NLocation: a Guid Id
    /// marked with the DataAnnotations Key attribute, a string ClientID and an attribute
    /// collection, which derived types serialize before their own members.
    /// </summary>
    [DataContract]
    public class NObject
    {
        [DataMember]                
        [System.ComponentModel.DataAnnotations.Key]
        public Guid Id { get; set; }

        [DataMember]
        public string ClientID { get; set; }        
        
        /// <summary>
        /// Each NAttribute carries its own Id, so an object and its attributes are keyed
        /// separately.
        /// </summary>
        [DataMember]
        public virtual ICollection<NAttribute> Attributes { get; set; }
    }

}
