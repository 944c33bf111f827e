/*
 * Defines the serializable request, response and entity shapes that cross the advisor service
 * boundary. Each is marked with the data contract attributes, so the DataContractSerializer writes
 * only members tagged DataMember. Requests carry the advisor data, segment and active form id in,
 * and responses return the same three along with the error and message details from
 * AdvisorResponseBase. Form navigation, field change, save and provisioning calls each get a
 * request subclass that adds only the ids or values they need. Forms nest through
 * FormHeader.Children, and fields and rule actions extend FieldBase, Field<T> and RuleAction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Advisor.Infra.Contracts;


#region Advisor Interface Contract


/// <summary>
/// No member sets Name or Order, so each wire name is the member name and the serializer emits
/// members alphabetically after those of any base contract; renaming a property changes the XML or
/// JSON it reads and writes.
/// </summary>
[DataContract]
public class AdvisorRequest
{
    [DataMember]
    public AdvisorData Data { get; set; }

    [DataMember]
    public Segment Segment { get; set; }

    [DataMember]
    public Guid ActiveFormId { get; set; }
}

/// <summary>
/// Every response that can fail derives from this, so callers check HasError and ErrorMessage on
/// any of them. ErrorSource is a public field rather than a property, and DataMember on a field is
/// serialized the same way.
/// </summary>
[DataContract]
public class AdvisorResponseBase
{
    [DataMember]
    public AdvisorItem ErrorSource;

    [DataMember]
    public bool HasError { get; set; }

    [DataMember]
    public string ErrorMessage { get; set; }

    [DataMember]
    public List<Message> Messages { get; set; }
}


[DataContract]
public class AdvisorResponse : AdvisorResponseBase
{
    [DataMember]
    public AdvisorData Data { get; set; }

    [DataMember]
    public Segment Segment { get; set; }

    [DataMember]
    public Guid ActiveFormId { get; set; }
}

[DataContract]
public class InitialAdvisorRequest
{
    [DataMember]
    public string AdvisorId { get; set; }

    [DataMember]
    public Guid AdvisorRuleId { get; set; }

    [DataMember]
    public List<Segment> Segments { get; set; }

    [DataMember]
    public List<AdvisorRule> GlobalRules { get; set; }
}

[DataContract]
public class InitialAdvisorResponse : AdvisorResponseBase
{
    [DataMember]
    public AdvisorState State { get; set; }

    [DataMember]
    public Form ActiveForm { get; set; }

    [DataMember]
    public Segment ActiveSegment { get; set; }
}


/// <summary>
/// Values are typed object, so the serializer can only round-trip values whose runtime types it
/// knows, such as primitives; other types put into KeyValueList need to be made known to it.
/// </summary>
[DataContract]
public class GlobalData
{
    [DataMember]
    public Dictionary<string, object> KeyValueList;
}

[DataContract]
public class FormResponse : AdvisorResponse
{
    [DataMember]
    public Guid NextSegmentId { get; set; }
}

[DataContract]
public class FormRequest : AdvisorRequest
{
    [DataMember]
    public Guid FormId { get; set; }
}


[DataContract]
public class FieldRequest : AdvisorRequest
{
    [DataMember]
    public Guid FieldId { get; set; }

    [DataMember]
    public string KeyName { get; set; }

    [DataMember]
    public FieldValueBase NewValue { get; set; }
}

[DataContract]
public class SaveRequest
{
    [DataMember]
    public AdvisorState State { get; set; }
}

/// <summary>
/// Differs from ProvisioningRequest2 only by Root; IAdvisorEngine takes this one in
/// DoProvisioningAndAttach and the Root-less one in DoProvisioning.
/// </summary>
[DataContract]
public class ProvisioningRequest
{
    [DataMember]
    public Guid AdvisorRuleId { get; set; }

    [DataMember]
    public string AdvisorId { get; set; }

    [DataMember]
    public GlobalData GlobalData { get; set; }

    [DataMember]
    public Configurator.ConfigurationServiceContract.ProductTreeItem Root;
}

[DataContract]
public class ProvisioningRequest2
{
    [DataMember]
    public Guid AdvisorRuleId { get; set; }

    [DataMember]
    public string AdvisorId { get; set; }

    [DataMember]
    public GlobalData GlobalData { get; set; }
}

[DataContract]
public class ProvisioningResponseBase
{
    [DataMember]
    public Dictionary<string, string> Data { get; set; }
}

/// <summary>
/// ProvisioningResponse returns one product tree under Root, while ProvisioningResponse2 returns a
/// list in Products; both inherit the string-to-string Data map.
/// </summary>
[DataContract]
public class ProvisioningResponse : ProvisioningResponseBase
{
    [DataMember]
    public Configurator.ConfigurationServiceContract.ProductTreeItem Root;
}

[DataContract]
public class ProvisioningResponse2 : ProvisioningResponseBase
{
    [DataMember]
    public List<Configurator.ConfigurationServiceContract.ProductTreeItem> Products;
}




#endregion

#region Advisor Entities
[DataContract]
public enum AdvisorItemStatus
{
    [EnumMember(Value = "Visible")]
    Visible,

    [EnumMember(Value = "Hidden")]
    Hidden,

    [EnumMember(Value = "Disabled")]
    Disabled
}

[DataContract]
public class Message
{
    [DataMember]
    public MessageType Type;

    [DataMember]
    public string Text;

    [DataMember]
    public AdvisorItem Source;
}
#endregion

#region Advisor Items
[DataContract]
public class SegmentHeader : AdvisorItem
{
    [DataMember]
    public List<FormHeader> Forms { get; set; }
}

[DataContract]
public class Filter
{
    [DataMember]
    public List<FilterItem> FilterItems { get; set; }
}


/// <summary>
/// Adds no members to SegmentHeader, so it serializes the same members but under its own contract
/// name Segment.
/// </summary>
[DataContract]
public class Segment : SegmentHeader
{
}


/// <summary>
/// Headers nest through Children, so a form list can be walked recursively; Form extends this
/// header with Groups, FormRules and Filter.
/// </summary>
[DataContract]
public class FormHeader : AdvisorItem
{
    [DataMember]
    public string KeyName { get; set; }

    [DataMember]
    public Guid ParentId { get; set; }

    [DataMember]
    public string TemplateName { get; set; }

    [DataMember]
    public List<FormHeader> Children { get; set; }
}

[DataContract]
public class Form : FormHeader
{
    [DataMember]
    public List<Group> Groups { get; set; }

    [DataMember]
    public List<AdvisorRule> FormRules { get; set; }

    [DataMember]
    public Filter Filter { get; set; }
}




#region Rules
[DataContract]
public class ShowMessageAction : RuleAction
{
    [DataMember]
    public string Message { get; set; }
}


[DataContract]
public class SortOrder
{
    [DataMember]
    public SortDirection Direction { get; set; }

    [DataMember]
    public List<string> Parameters { get; set; }
}

[DataContract]
public class RemoveFilterAction : RuleAction
{
    [DataMember]
    public string FieldName { get; set; }
}

[DataContract]
public class SetFieldValueAction : RuleAction
{
    [DataMember]
    public string FieldName;

    [DataMember]
    public string Value { get; set; }
}

#endregion



#region Fields
[DataContract]
public class Row
{
    [DataMember]
    public Dictionary<string, Cell> Cells { get; set; }

    [DataMember]
    public int Index { get; set; }
}

[DataContract]
public class IntField : Field<int>
{
    [DataMember]
    public int MinValue { get; set; }

    [DataMember]
    public int MaxValue { get; set; }
}

[DataContract]
public class TextField : Field<string>
{
}

[DataContract]
public class GroupField : FieldBase
{
    [DataMember]
    public List<FieldBase> Fields { get; set; }
}

/// <summary>
/// OptionalValues is typed FieldValueBase, so the KnownType list on that class is what lets
/// concrete FieldValue&lt;T&gt; entries deserialize here, as with FieldRequest.NewValue.
/// </summary>
[DataContract]
public class ListField : FieldBase
{
    [DataMember]
    public List<FieldValueBase> OptionalValues { get; set; }
}

[DataContract]
public class TableField : FieldBase
{
    [DataMember]
    public Dictionary<string, ColumnHeader> Columns { get; set; }

    [DataMember]
    public List<ColumnHeader> ColumnList { get; set; }

    [DataMember]
    public List<Row> Rows { get; set; }
}

[DataContract]
public class OptionClassDataSource : DataSource
{
    [DataMember]
    public string LegacyProductId { get; set; }

    [DataMember]
    public ProductBindingSource BindingSource { get; set; }
}
#endregion

#endregion
