using System;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    /// <summary>
    /// Every operation takes the current envelope and returns a new one, so callers must keep using
    /// the returned envelope rather than the one they sent.
    /// </summary>
    [ServiceContract]
    public interface IConfigurationService
    {
        /// <summary>
        /// WCF needs a unique operation name per contract, so each overload below that shares a C#
        /// name carries an explicit Name; adding another overload without one fails when the
        /// service is hosted.
        /// </summary>
        [OperationContract]
        ConfigurationEnvelop GetIntialEnvelop(ConfigurationToken token);

        [OperationContract]
        ConfigurationEnvelop GetIntialEnvelopEx(ConfigurationToken token, bool bFinalize);

        [OperationContract]
        ConfigurationEnvelop GetIntialEnvelopEx1(ConfigurationToken token, bool bFinalize, BasicRequest request);

        /// <summary>
        /// Builds an envelope from an error description, so a failure can be handed back through
        /// the same envelope type the other operations return.
        /// </summary>
        [OperationContract]
        ConfigurationEnvelop GetEnvelopeFromError(string error, string errCode, bool isConnectivityError);

        [OperationContract]
        ConfigurationEnvelop Attach(ConfigurationEnvelop envelop, Option option, int quantity);

        [OperationContract]
        ConfigurationEnvelop Detach(ConfigurationEnvelop envelop, Option option, int quantity);

        [OperationContract]
        ConfigurationEnvelop ChangeActiveConsolidatedTreeItem(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem);

        [OperationContract]
        ConfigurationEnvelop ChangeActiveOptionalGroup(ConfigurationEnvelop envelop, OptionalGroup optionalGroup);

        [OperationContract]
        ConfigurationEnvelop SetQuantity(ConfigurationEnvelop envelop, Option option, int quantity);

        /// <summary>
        /// Exposed on the wire as "SetQuantityForConfigTreeItem"; clients generated from the
        /// contract see that name, not SetQuantity.
        /// </summary>
        [OperationContract(Name = "SetQuantityForConfigTreeItem")]
        ConfigurationEnvelop SetQuantity(ConfigurationEnvelop envelop, ConsolidatedTreeItem option, int quantity);

        [OperationContract]
        ConfigurationEnvelop SetRedundancy(ConfigurationEnvelop envelop, Option option, bool isRedundant);

        [OperationContract]
        ConfigurationEnvelop SetDateRange(ConfigurationEnvelop envelop, ItemIdentifier orgID, DateRangeInfo rangeInfo);

        /// <summary>
        /// The ByID overloads take an ItemIdentifier in place of the full object, which keeps the
        /// request small; their wire names must stay distinct from the object-based operations.
        /// </summary>
        [OperationContract(Name = "AttachByID")]
        ConfigurationEnvelop Attach(ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity);

        [OperationContract(Name = "DetachByID")]
        ConfigurationEnvelop Detach(ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity);

        [OperationContract(Name = "ChangeActiveConsolidatedTreeItemByID")]
        ConfigurationEnvelop ChangeActiveConsolidatedTreeItem(ConfigurationEnvelop envelop, ItemIdentifier treeItemId);

        [OperationContract(Name = "ChangeActiveOptionalGroupByID")]
        ConfigurationEnvelop ChangeActiveOptionalGroup(ConfigurationEnvelop envelop, ItemIdentifier optionalGroupId);

        [OperationContract]
        ConfigurationEnvelop SetQuantityForOption(ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity);

        [OperationContract]
        ConfigurationEnvelop SetQuantityForTreeItem(ConfigurationEnvelop envelop, ItemIdentifier treeItemId, int quantity);

        [OperationContract(Name = "SetRedundancyByID")]
        ConfigurationEnvelop SetRedundancy(ConfigurationEnvelop envelop, ItemIdentifier optionId, bool isRedundant);

        [OperationContract]
        ConfigurationEnvelop NavigateToMessageSource(ConfigurationEnvelop envelop, ItemIdentifier messageSourceID);
        
        [OperationContract]
        ConfigurationEnvelop RemoveConsolidatedTreeItem(ConfigurationEnvelop envelop, ItemIdentifier treeItemID);

        [OperationContract]
        ConfigurationEnvelop ClearActiveOptions(ConfigurationEnvelop envelop);

        /// <summary>
        /// Qty is the number of copies to create of the tree item named by treeItemID.
        /// </summary>
        [OperationContract]
        ConfigurationEnvelop CloneTreeItem(ConfigurationEnvelop envelop, ItemIdentifier treeItemID, int Qty);
        
        [OperationContract]
        ConfigurationEnvelop TranslateToCiscoOne(ConfigurationEnvelop envelop);

        [OperationContract]
        ConfigurationEnvelop Validate(ConfigurationEnvelop envelop);

        [OperationContract]
        ConfigurationEnvelop ResetConfiguration(ConfigurationEnvelop envelop);

        [OperationContract]
        ConfigurationEnvelop ClearServices(ConfigurationEnvelop envelop);

        [OperationContract]
        ConfigurationEnvelop ClearSubscriptions(ConfigurationEnvelop envelop);

        /// <summary>
        /// priceListID selects which price list the generated envelope is priced against.
        /// </summary>
        [OperationContract]
        ConfigurationEnvelop GenerateEnvelop(string productName, int priceListID);

        [OperationContract]
        ConfigurationEnvelop GenerateEnvelopEx(string productName, int priceListID, BasicRequest request);

        [OperationContract]
        ConfigurationEnvelop XMLToEnvelop(string xml, int priceListID);

        /// <summary>
        /// These two members carry no OperationContract, so they are not exposed by WCF and can be
        /// called only on an in-process implementation.
        /// </summary>
        void AsyncGetCiscoOneCandidate(ConfigurationEnvelop envelop, Func<string, bool> method);

        /// <summary>
        /// Task-based form of the callback overload above.
        /// </summary>
        System.Threading.Tasks.Task<string> AsyncGetCiscoOneCandidate(ConfigurationEnvelop envelop);
    }

    /// <summary>
    /// The EnumMember values are the wire strings; renaming one breaks clients that still send or
    /// expect the old text, even when the C# name stays the same.
    /// </summary>
    [DataContract]
    public enum ItemCreatorType
    {
        [EnumMember(Value = "User")]
        User = 0,
        [EnumMember(Value = "System")]
        System = 1,
        [EnumMember(Value = "Auto")]
        Auto = 2,
        /// <summary>
        /// Last is an ordinary serialized member with value 3, so it must stay last if it is used
        /// as an upper bound.
        /// </summary>
        [EnumMember(Value = "Last")]
        Last = 3
    }

    [DataContract]
    public enum MainExtendedOptionalGroupType
    {
        [EnumMember(Value = "Unknown")]
        Unknown = 0,

        /// <summary>
        /// Represents a XAAS Extended Option Group.
        /// </summary>
        [EnumMember(Value = "XAASExtendedOptionGroup")]
        XAASExtendedOptionGroup = 1,

        /// <summary>
        /// Represents an XAAS Subscription Extended Option Group.
        /// </summary>
        [EnumMember(Value = "XAASSubscriptionExtendedOptionGroup")]
        XAASSubscriptionExtendedOptionGroup = 2,

        /// <summary>
        /// Guided is listed after the XAAS group types; new members should take fresh numbers so
        /// stored or sent values keep their meaning.
        /// </summary>
        [EnumMember(Value = "Guided")]
        Guided = 3
    }

    [DataContract]
    public enum MessageType
    {
        /// <summary>
        /// Indicates the message type is Regular Error.
        /// </summary>
        [EnumMember(Value = "Regular Error")]
        RegularError = 0,

        /// <summary>
        /// The wire value contains a space, so clients must match "Violation Error" exactly.
        /// </summary>
        [EnumMember(Value = "Violation Error")]
        ViolationError = 1,

        /// <summary>
        /// Indicates the message type is Warning.
        /// </summary>
        [EnumMember(Value = "Warning")]
        Warning = 2,

        /// <summary>
        /// Indicates the message type is Informational.
        /// </summary>
        [EnumMember(Value = "Info")]
        Info = 3,

        /// <summary>
        /// Indicates the message type is Suggestion.
        /// </summary>
        [EnumMember(Value = "Suggestion")]
        Suggestion = 4
    }

    [DataContract]
    public enum NContactRole
    {
        [EnumMember(Value = "CUSTOMER")]
        CUSTOMER = 0,
        [EnumMember(Value = "SE")]
        SE = 1
    }

    [DataContract]
    public enum OptionSourceType
    {
        /// <summary>
        /// OptionSourceType is a physical product
        /// </summary>
        [EnumMember(Value = "Physical")]
        Physical = 0,

        /// <summary>
        /// OptionSourceType is a Service
        /// </summary>
        [EnumMember(Value = "Service")]
        Service = 1,

        /// <summary>
        /// OptionSourceType is a Subscription
        /// </summary>
        [EnumMember(Value = "Subscription")]
        Subscription = 2,
    }

    /// <summary>
    /// The wire values differ in case ("Option Add" as against "Option remove"), so they must be
    /// matched exactly as written.
    /// </summary>
    [DataContract]
    public enum OptionType
    {
        /// <summary>
        /// Indicates the Option Type is Option Add.
        /// </summary>
        [EnumMember(Value = "Option Add")]
        OptionAdd = 0,

        /// <summary>
        /// Indicates the Option Type is Option Remove.
        /// </summary>
        [EnumMember(Value = "Option remove")]
        OptionRemove = 1,
    }
    /// <summary>
    /// Used for getting option list in flat format or in hierarchical format.
    /// </summary>
    [DataContract]
    public enum OptionsRetrievalMode
    {
        [EnumMember(Value = "Flat")]
        Flat = 0,
        [EnumMember(Value = "Hierarchical")]
        Hierarchical = 1,
    }

    [DataContract]
    public enum SkipRules
    {
        /// <summary>
        /// Zero is the default, so a request that leaves this field out runs every rule.
        /// </summary>
        [EnumMember(Value = "DoNotSkip")]
        DoNotSkip = 0,

        /// <summary>
        /// Indicates the skip rule option is selected.
        /// </summary>
        [EnumMember(Value = "SkipSuggestions")]
        SkipSuggestions = 1,

        [EnumMember(Value = "SkipAllNonErrorRules")]
        SkipAllNonErrorRules = 2
    }

    [DataContract]
    public enum SlotStatusType
    {
        /// <summary>
        /// Wire values keep the "Type" suffix, so clients compare against the full names.
        /// </summary>
        [EnumMember(Value = "UnOccupiedType")]
        UnOccupiedType = 0,
        [EnumMember(Value = "OccupiedButAvailableType")]
        OccupiedButAvailableType = 1,
        [EnumMember(Value = "OccupiedType")]
        OccupiedType = 2,
        [EnumMember(Value = "OccupiedByMeType")]
        OccupiedByMeType = 3
    }

    [DataContract]
    public enum TreeDisplayMode
    {
        [EnumMember(Value = "PhysicalTree")]
        PhysicalTree = 0,

        [EnumMember(Value = "CategoryTree")]
        CategoryTree = 1
    }
    /// <summary>
    /// Enumerate the mechanisms of how a new item appears in the configuration tree.
    /// </summary>
    [DataContract]
    public enum TreeSelectionType
    {
        /// <summary>
        /// The item is selected by user.
        /// </summary>
        [EnumMember(Value = "UserSelectedType")]
        UserSelectedType = 0,

        /// <summary>
        /// The item is selected by the system as required or recommended option because it
        /// is priced on the system
        /// when its parents are selected by user, for the purpose of having those options
        /// priced.
        /// </summary>
        [EnumMember(Value = "SystemSelectedPriceOnMeType")]
        SystemSelectedPriceOnMeType = 1,

        /// <summary>
        /// The item is selected by the system for other purposes rather than the two scenarios
        /// defined above.
        /// </summary>
        [EnumMember(Value = "SystemSelectedType")]
        SystemSelectedType = 2
    }

    /// <summary>
    /// The numbers fix the order, and changing them alters what already-stored integers mean.
    /// </summary>
    [DataContract]
    public enum UploadProjectStatus
    {
        [EnumMember(Value = "NoPermissions")]
        NoPermissions = 0,

        [EnumMember(Value = "Busy")]
        Busy = 1,

        [EnumMember(Value = "Ready")]
        Ready = 2,

        [EnumMember(Value = "Success")]
        Success = 3
    }

    /// <summary>
    /// No DataContract attribute is present, so this type is for in-process use only.
    /// </summary>
    public enum LibrarySyncActionType
    {
        FixedItemNotFixed,
        IncludedItemNotIncluded,
        FixedOrIncludedItemAdded,
        ItemShouldNotBeInSlot,
        ItemNotInAttachability
    }
}
