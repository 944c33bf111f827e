/*
 * Enumerations for the configuration service contracts, serialized by name through EnumMember
 * values that match each member's name. Several enums pin their integer values explicitly, so each
 * name keeps its number even if members are reordered.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract;




/// <summary>
/// ByQuantity is 0 and so the default when no value is set.
/// </summary>
[DataContract]
public enum DynPriceType
{
    [EnumMember(Value = "ByQuantity")]
    ByQuantity,

    [EnumMember(Value = "ByParentQuantity")]
    ByParentQuantity,

    [EnumMember(Value = "ByParentQuantityAndQuantity")]
    ByParentQuantityAndQuantity
}

/// <summary>
/// RegularItem is 0 and so the default ConsolidatedTreeItemType.
/// </summary>
[DataContract]
public enum ConsolidatedTreeItemType
{
    [EnumMember(Value = "RegularItem")]
    RegularItem,

    [EnumMember(Value = "OptionGroup")]
    OptionGroup,

    [EnumMember(Value = "ServiceItem")]
    ServiceItem,

    [EnumMember(Value = "UnresolvedItem")]
    UnresolvedItem,

    [EnumMember(Value = "PrivateContentItem")]
    PrivateContentItem,

    [EnumMember(Value = "SoftwareItem")]
    SoftwareItem,

    [EnumMember(Value = "ContainerItem")]
    ContainerItem,

    [EnumMember(Value = "ExtendedGroupItem")]
    ExtendedGroupItem
}

/// <summary>
/// Inline is 0, so it is the default, and Dropdown is pinned to 1.
/// </summary>
public enum ExtendedAttributeBehaviorType
{
    [EnumMember(Value = "Inline")]
    Inline = 0,

    [EnumMember(Value = "Dropdown")]
    Dropdown = 1
}

[DataContract]
public enum ConfigurationTreeType
{
    [EnumMember(Value = "PhysicalTreeType")]
    PhysicalTreeType = 0,

    [EnumMember(Value = "ConsolidatedTreeType")]
    ConsolidatedTreeType = 1
}

/// <summary>
/// Values are fixed from None = 0 to MultiSelectQtySingleInst = 13, so casting the integer 5 gives
/// Hierarchical whatever the declaration order; None is the default.
/// </summary>
[DataContract]
public enum BehaviorType
{
    [EnumMember(Value = "None")]
    None = 0,

    [EnumMember(Value = "SingleSelect")]
    SingleSelect = 1,

    [EnumMember(Value = "SingleSelectQty")]
    SingleSelectQty = 2,

    [EnumMember(Value = "MultiSelect")]
    MultiSelect = 3,

    [EnumMember(Value = "MultiSelectQty")]
    MultiSelectQty = 4,

    [EnumMember(Value = "Hierarchical")]
    Hierarchical = 5,

    [EnumMember(Value = "Hidden")]
    Hidden = 6,

    [EnumMember(Value = "Service")]
    Service = 7,

    [EnumMember(Value = "FixedBundle")]
    FixedBundle = 8,

    [EnumMember(Value = "NumericTextBox")]
    NumericTextBox = 9,

    [EnumMember(Value = "CheckBox")]
    CheckBox = 10,

    [EnumMember(Value = "RadioButton")]
    RadioButton = 11,

    [EnumMember(Value = "MultiSelectSingleInst")]
    MultiSelectSingleInst = 12,

    [EnumMember(Value = "MultiSelectQtySingleInst")]
    MultiSelectQtySingleInst = 13,
}

/// <summary>
/// Members take 0 through 6 in declaration order, with Front as 0 and the default.
/// </summary>
[DataContract]
public enum DeviceViewID
{
    [EnumMember(Value = "Front")]
    Front,

    [EnumMember(Value = "Rear")]
    Rear,

    [EnumMember(Value = "Schematic")]
    Schematic,

    [EnumMember(Value = "Custom1")]
    Custom1,

    [EnumMember(Value = "Custom2")]
    Custom2,

    [EnumMember(Value = "SchematicFront")]
    SchematicFront,

    [EnumMember(Value = "SchematicRear")]
    SchematicRear
}
