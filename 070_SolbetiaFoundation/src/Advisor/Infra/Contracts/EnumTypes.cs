/*
 * Enumerations shared by the advisor contracts, plus the two strings that FieldValue<T> treats as
 * no value. Each enum is a data contract whose members carry an EnumMember value equal to their
 * own name, so the serializer writes the name, not the number.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Advisor.Infra.Contracts;




#region Enums
/// <summary>
/// Members have no explicit numbers, so they take 0, 1, 2 and so on in declaration order;
/// reordering changes the integer behind each name in code while the serialized text stays the
/// same, and a member added without EnumMember would not be serializable.
/// </summary>
[DataContract]
public enum AttributeType
{
    [EnumMember(Value = "StringType")]
    StringType,

    [EnumMember(Value = "FloatType")]
    FloatType,

    [EnumMember(Value = "BoolType")]
    BoolType,

    [EnumMember(Value = "DateType")]
    DateType
}

/// <summary>
/// None is the first member, so a defaulted FieldType is None (0).
/// </summary>
[DataContract]
public enum FieldType
{
    [EnumMember(Value = "None")]
    None,

    [EnumMember(Value = "IntField")]
    IntField,

    [EnumMember(Value = "TextField")]
    TextField,

    [EnumMember(Value = "DoubleField")]
    DoubleField,

    [EnumMember(Value = "TableField")]
    TableField,

    [EnumMember(Value = "BoolField")]
    BoolField,

    [EnumMember(Value = "ActionField")]
    ActionField,

    [EnumMember(Value = "GroupField")]
    GroupField,

    [EnumMember(Value = "ListField")]
    ListField,

    [EnumMember(Value = "CheckListField")]
    CheckListField,

    [EnumMember(Value = "RadioListField")]
    RadioListField,

    [EnumMember(Value = "MasterDetailsField")]
    MasterDetailsField,

    [EnumMember(Value = "LabelField")]
    LabelField
}

[DataContract]
public enum MessageType
{
    [EnumMember(Value = "Information")]
    Information,

    [EnumMember(Value = "Warning")]
    Warning,

    [EnumMember(Value = "Error")]
    Error
}

[DataContract]
public enum FilterContext
{
    [EnumMember(Value = "Attribute")]
    Attribute,

    [EnumMember(Value = "Product")]
    Product
}

[DataContract]
public enum FilterOperator
{
    [EnumMember(Value = "Equal")]
    Equal,

    [EnumMember(Value = "NotEqual")]
    NotEqual,

    [EnumMember(Value = "LessThan")]
    LessThan,

    [EnumMember(Value = "LessThanOrEqual")]
    LessThanOrEqual,

    [EnumMember(Value = "GreaterThan")]
    GreaterThan,

    [EnumMember(Value = "GreaterThanOrEqual")]
    GreaterThanOrEqual
}

[DataContract]
public enum EditControlType
{
    [EnumMember(Value = "None")]
    None,

    [EnumMember(Value = "Button")]
    Button,

    [EnumMember(Value = "Checkbox")]
    Checkbox,

    [EnumMember(Value = "Radio")]
    Radio,

    [EnumMember(Value = "NumberEdit")]
    NumberEdit,

    [EnumMember(Value = "TextEdit")]
    TextEdit,

    [EnumMember(Value = "List")]
    List
}

[DataContract]
public enum FilterSourceType
{
    [EnumMember(Value = "Name")]
    Name,

    [EnumMember(Value = "DataSource")]
    DataSource
}

/// <summary>
/// None is 0, so it is what OptionClassDataSource.BindingSource holds when never set.
/// </summary>
[DataContract]
public enum ProductBindingSource
{
    [EnumMember(Value = "None")]
    None,

    [EnumMember(Value = "ProductName")]
    ProductName,

    [EnumMember(Value = "ProductDescription")]
    ProductDescription,

    [EnumMember(Value = "CatalogNumber")]
    CatalogNumber
}

[DataContract]
public enum AdvancedSearchItemBindingSource
{
    [EnumMember(Value = "None")]
    None,

    [EnumMember(Value = "Name")]
    Name,

    [EnumMember(Value = "VendorNumber")]
    VendorNumber,

    [EnumMember(Value = "Description")]
    Description,

    [EnumMember(Value = "Price")]
    Price,

    [EnumMember(Value = "ModifyDate")]
    ModifyDate,

    [EnumMember(Value = "LegacyProductId")]
    LegacyProductId,

    [EnumMember(Value = "IsPriceCalculated")]
    IsPriceCalculated,

    [EnumMember(Value = "IsTemplate")]
    IsTemplate
}

/// <summary>
/// Ascending is 0, so a SortOrder whose Direction is never set holds Ascending.
/// </summary>
[DataContract]
public enum SortDirection
{
    [EnumMember(Value = "Ascending")]
    Ascending,

    [EnumMember(Value = "Descending")]
    Descending
}

/// <summary>
/// Any comes first, so an unset RuleTrigger defaults to Any.
/// </summary>
[DataContract]
public enum RuleTrigger
{
    [EnumMember(Value = "Any")]
    Any,

    [EnumMember(Value = "AdvisorInit")]
    AdvisorInit,

    [EnumMember(Value = "FormExit")]
    FormExit,

    [EnumMember(Value = "FormEnter")]
    FormEnter,

    [EnumMember(Value = "Save")]
    Save,

    [EnumMember(Value = "BeforeFieldChange")]
    BeforeFieldChange,

    [EnumMember(Value = "AfterFieldChange")]
    AfterFieldChange
}

/// <summary>
/// FieldValue&lt;T&gt;.GenericValue reports a string value equal to either constant, as well as
/// null or empty, as null, so a text value of a single space or the word None reads as having no
/// value.
/// </summary>
public static class AdvisorConstants
{
    public const string emptyValue1 = " ";
    public const string emptyValue2 = "None";
}
#endregion
