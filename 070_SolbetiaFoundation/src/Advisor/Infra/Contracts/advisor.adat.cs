/*
 * Declares the serializable data contracts for an advisor model: fields, cells, column headers,
 * rules and the state that bundles them. Most types derive from AdvisorItemBase, then AdvisorItem,
 * then FieldBase, with Field<T> and its subclasses at the leaves. Polymorphic members are declared
 * as a base type, and the KnownType lists on each base tell DataContractSerializer which subtypes
 * may appear there. A field's value is stored once, in FieldBase.InternalValue. Field<T>.Value,
 * GenericValue and TextValue are views over that one object. ExAdvisorData is a separate
 * Guid-keyed tree of per-field values that can nest to any depth.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Advisor.Infra.Contracts
{
    /// <summary>
    /// Root of the item hierarchy: AdvisorItem, Cell and, through AdvisorItem, every FieldBase
    /// subtype inherit this Guid Id.
    /// </summary>
    [DataContract]
    public class AdvisorItemBase
    {
        [DataMember]
        public Guid Id { get; set; }
    }

    /// <summary>
    /// Declared type of FieldBase.FieldData. The int instantiations of RangeScoring and
    /// StringScoring are the only types registered here.
    /// </summary>
    [DataContract]
    [KnownType(typeof(RangeScoring<int>))]
    [KnownType(typeof(StringScoring<int>))]
    public class ApplicationData { }

    /// <summary>
    /// Top of a recursive value tree. Each entry is either a leaf ExFieldData or a collection node
    /// that carries its own Guid-keyed map, so depth is bounded only by the data.
    /// </summary>
    [DataContract]
    public class ExAdvisorData
    {
        [DataMember]
        public Dictionary<Guid, ExFieldDataBase> Data { get; set; }
    }

    [DataContract]
    public class ExFieldData : ExFieldDataBase
    {
        [DataMember]
        public FieldValueBase Value { get; set; }
    }

    /// <summary>
    /// Every node, leaf or collection, can carry a CalculatedValue alongside whatever its subtype
    /// holds.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ExFieldData))]
    [KnownType(typeof(ExCollectionFieldData))]
    [KnownType(typeof(ExMasterDetailsData))]
    public class ExFieldDataBase { [DataMember]public CalculatedFieldValue CalculatedValue { get; set; } }

    [DataContract]
    public class ExCollectionFieldData : ExFieldDataBase
    {
        [DataMember]
        public Dictionary<Guid, ExFieldDataBase> Data { get; set; }
    }

    /// <summary>
    /// Adds an active group id to a collection node; nothing here checks that it matches a key in
    /// Data.
    /// </summary>
    [DataContract]
    public class ExMasterDetailsData : ExCollectionFieldData
    {
        [DataMember]
        public Guid ActiveGroupId { get; set; }
    }

    /// <summary>
    /// Pairs a min/max range with string-keyed values of the same type T.
    /// </summary>
    [DataContract]
    public class RangeScoringItem<T>
    {
        [DataMember]
        public FieldValueRange<T> Range { get; set; }
        [DataMember]
        public Dictionary<string, T> Data { get; set; }
    }

    [DataContract]
    public class StringScoring<T> : ApplicationData
    {
        /// <summary>
        /// DataContractSerializer does not run constructors when deserializing. This empty
        /// dictionary therefore exists only for instances built in code, and a deserialized object
        /// whose payload omits Data keeps Data null.
        /// </summary>
        public StringScoring() { Data = new Dictionary<string, Dictionary<string, T>>(); }

        [DataMember]
        public Dictionary<string, Dictionary<string, T>> Data { get; set; }
    }

    [DataContract]
    public class AdvancedSearchDataSource : DataSource
    {
        [DataMember]
        public List<AdvancedSearchItem> AdvancedSearchItems { get; set; }
    }

    [DataContract]
    public class AdvancedSearchItem
    {
        [DataMember]
        public Dictionary<AdvancedSearchItemBindingSource, FieldValueBase> Data { get; set; }
    }

    /// <summary>
    /// Declared type of the CalculatedValue members; CalculatedValuesCollection&lt;int&gt; is the
    /// only subtype registered.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CalculatedValuesCollection<int>))]
    public class CalculatedFieldValue { }

    [DataContract]
    public class CalculatedValuesCollection<T> : CalculatedFieldValue
    {
        /// <summary>
        /// Required is a DataAnnotations validation rule, not DataMember.IsRequired. It is checked
        /// only when a validator runs and does not make the serializer reject a missing Data.
        /// </summary>
        [DataMember]
        [Required]
        public Dictionary<string, T> Data { set; get; }
    }

    /// <summary>
    /// Declared type of Cell.Data; ListData and NumberEditData are the registered subtypes.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ListData))]
    [KnownType(typeof(NumberEditData))]
    public class CellData
    { }

    [DataContract]
    public class DateTimeField : Field<DateTime>
    { }

    [DataContract]
    public class ListData : CellData
    {
        [DataMember]
        public List<string> OptionalValues { get; set; }
    }

    /// <summary>
    /// Declared type of ActionField.Action; GoToFormAction is its registered subtype.
    /// </summary>
    [DataContract]
    [KnownType(typeof(GoToFormAction))]
    public class FieldAction
    {
    }

    /// <summary>
    /// No ordering between MinValue and MaxValue is enforced here.
    /// </summary>
    [DataContract]
    public class FieldValueRange<T>
    {
        [DataMember]
        public T MaxValue { get; set; }
        [DataMember]
        public T MinValue { get; set; }
    }

    [DataContract]
    public class GoToFormAction : FieldAction
    {
        [DataMember]
        public string FormName { get; set; }
    }

    /// <summary>
    /// Group is itself a FieldBase and holds a list of FieldBase, so groups can nest inside groups.
    /// </summary>
    [DataContract]
    public class Group : FieldBase
    {
        [DataMember]
        public List<FieldBase> Fields { set; get; }
    }

    [DataContract]
    public class RangeScoring<T> : ApplicationData
    {
        /// <summary>
        /// As with StringScoring, this list exists only for instances built in code, not for
        /// deserialized ones.
        /// </summary>
        public RangeScoring() { Data = new List<RangeScoringItem<T>>(); }

        [DataMember]
        public List<RangeScoringItem<T>> Data { get; set; }
    }

    [DataContract]
    public class Icon
    {
        [DataMember]
        public string Id { set; get; }

        [DataMember]
        public string Link { set; get; }
    }

    [DataContract]
    public class LabelField : Field<string>
    { }

    /// <summary>
    /// ActiveGroup is a separate reference from the Groups list; nothing here requires it to be one
    /// of those entries.
    /// </summary>
    [DataContract]
    public class MasterDetailsField : FieldBase
    {
        [DataMember]
        public List<ActionField> Topics { set; get; }

        [DataMember]
        public Group ActiveGroup { set; get; }

        [DataMember]
        public List<Group> Groups { get; set; }
    }

    [DataContract]
    public class SwitchField : Field<bool>
    {
        [DataMember]
        public string StateOneDescription { set; get; }
        [DataMember]
        public string StateTwoDescription { set; get; }
    }

    [DataContract]
    public class FilterSource
    {
        [DataMember]
        public string Source { set; get; }

        [DataMember]
        public AttributeType AttributeType { set; get; }

        [DataMember]
        public FilterSourceType SourceType { set; get; }
    }

    /// <summary>
    /// Recursive tree: each node pairs a master and a details Form and repeats the shape through
    /// Children.
    /// </summary>
    [DataContract]
    public class MasterDetailsNode
    {
        [DataMember]
        public Form Master { set; get; }

        [DataMember]
        public Form Details { set; get; }

        [DataMember]
        public List<MasterDetailsNode> Children { set; get; }

        [DataMember]
        public Solbetia.Foundation.Configurator.ConfigurationServiceContract.ItemIdentifier OriginalItem { get; set; }
    }

    [DataContract]
    public class RadioListField : FieldBase
    {
        [DataMember]
        public List<FieldValueBase> OptionalValues { set; get; }
    }

    [DataContract]
    public class NumberEditData : CellData
    {
        [DataMember]
        public FieldValueBase MinValue { get; set; }
    }

    [DataContract]
    public class FilterItem
    {
        [DataMember]
        [Required]
        public FilterContext Context { set; get; }

        [DataMember]
        public string ParameterName { set; get; }

        [DataMember]
        public string ParameterValue { set; get; }

        [DataMember]
        [Required]
        public FilterOperator Operator { set; get; }

        [DataMember]
        public AttributeType AttributeType { set; get; }
    }

    /// <summary>
    /// Empty base for the action types stored in AdvisorRule.IfActions and ElseActions.
    /// </summary>
    [DataContract]
    public class RuleAction
    { }

    [DataContract]
    public class AddFilterAction : RuleAction
    {
        [DataMember]
        [Required]
        public string FieldName { set; get; }

        [DataMember]
        [Required]
        public FilterOperator Operator { set; get; }
    }

    [DataContract]
    public class SetSortDirectionAction : RuleAction
    {
        [DataMember]
        [Required]
        public SortDirection Direction { set; get; }
    }

    [DataContract]
    public class AddSortParamAction : RuleAction
    {
        [DataMember]
        [Required]
        public string Parameter { set; get; }
    }

    [DataContract]
    public class SetFieldStatusAction : RuleAction
    {
        [DataMember]
        [Required]
        public AdvisorItemStatus Status { set; get; }

        /// <summary>
        /// A public field rather than a property; DataMember still serializes it.
        /// </summary>
        [DataMember]
        [Required]
        public List<string> AffectedFields;
    }

    [DataContract]
    public class RuleExpression
    {
        [DataMember]
        [Required]
        public string Expression { set; get; }
    }

    /// <summary>
    /// Ties a context item, a trigger, a condition expression and a priority to two action lists.
    /// </summary>
    [DataContract]
    public class AdvisorRule
    {
        [DataMember]
        [Required]
        public Guid Id { set; get; }

        [DataMember]
        [Required]
        public string Name { set; get; }

        [DataMember]
        [Required]
        public string Description { set; get; }

        /// <summary>
        /// Required on a value type is met by any value, including 0, so it never fails validation.
        /// </summary>
        [DataMember]
        [Required]
        public int Priority { set; get; }

        [DataMember]
        [Required]
        public AdvisorItem Context { set; get; }

        [DataMember]
        [Required]
        public RuleTrigger Trigger { set; get; }

        [DataMember]
        [Required]
        public RuleExpression Condition { set; get; }

        [DataMember]
        [Required]
        public List<RuleAction> IfActions { set; get; }

        [DataMember]
        [Required]
        public List<RuleAction> ElseActions { set; get; }
    }

    /// <summary>
    /// Refers to its rule by AdvisorRuleId rather than embedding the AdvisorRule object.
    /// </summary>
    [DataContract]
    public class AdvisorData
    {
        [DataMember]
        [Required]
        public Guid AdvisorRuleId { set; get; }

        [DataMember]
        [Required]
        public string AdvisorId { set; get; }

        [DataMember]
        public GlobalData GlobalData { set; get; }

        [DataMember]
        [Required]
        public List<SegmentHeader> SegmentHeaders { get; set; }

        [DataMember]
        public Filter Filter { get; set; }

        [DataMember]
        public SortOrder SortOrder { get; set; }
    }

    [DataContract]
    public class AdvisorItem : AdvisorItemBase
    {
        /// <summary>
        /// These defaults hold only for instances built in code. A deserialized item takes Status
        /// and ReadOnly from the payload, or the type's default values when they are missing,
        /// because the constructor is not run.
        /// </summary>
        public AdvisorItem()
        {
            Status = AdvisorItemStatus.Visible;
            ReadOnly = false;
        }

        [DataMember]
        [Required]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public Solbetia.Foundation.Configurator.ConfigurationServiceContract.MetaInfo Metadata { get; set; }

        [DataMember]
        [Required]
        public AdvisorItemStatus Status { get; set; }

        [DataMember]
        [Required]
        public bool ReadOnly { get; set; }

        [DataMember]
        public Solbetia.Foundation.Configurator.ConfigurationServiceContract.ItemIdentifier OriginalItem { get; set; }
    }

    /// <summary>
    /// Aggregate of one AdvisorData with its segments and global rules.
    /// </summary>
    [DataContract]
    public class AdvisorState
    {
        [DataMember]
        [Required]
        public AdvisorData Data { get; set; }

        [DataMember]
        [Required]
        public List<Segment> Segments { get; set; }

        [DataMember]
        [Required]
        public List<AdvisorRule> GlobalRules { get; set; }
    }

    [DataContract]
    public class ActionField : FieldBase
    {
        [DataMember]
        public FieldAction Action { set; get; }
    }

    [DataContract]
    public class AttributeDataSource : DataSource
    {
        [DataMember]
        public string AttributeName { set; get; }

        [DataMember]
        public AttributeType AttributeType { set; get; }
    }

    [DataContract]
    public class BoolField : Field<bool>
    { }

    /// <summary>
    /// Derives from AdvisorItemBase, not AdvisorItem, so it declares its own Status and ReadOnly
    /// and links to its field only through ParentFieldId.
    /// </summary>
    [DataContract]
    public class Cell : AdvisorItemBase
    {
        [DataMember]
        [Required]
        public AdvisorItemStatus Status { set; get; }

        [DataMember]
        [Required]
        public bool ReadOnly { set; get; }

        [DataMember]
        public FieldValueBase Value { set; get; }

        [DataMember]
        public Guid ParentFieldId { get; set; }

        [DataMember]
        public EditControlType EditControlType { get; set; }

        [DataMember]
        public Icon Icon { get; set; }

        [DataMember]
        public CellData Data { get; set; }
    }

    [DataContract]
    public class ColumnHeader
    {
        [DataMember]
        [Required]
        public Guid Id { set; get; }

        [DataMember]
        [Required]
        public string Name { set; get; }

        [DataMember]
        public string Description { set; get; }

        [DataMember]
        [Required]
        public Type DataType { set; get; }

        [DataMember]
        [Required]
        public bool ReadOnly { set; get; }

        [DataMember]
        [Required]
        public int Index { set; get; }

        [DataMember]
        public ProductBindingSource BindingSource { set; get; }

        [DataMember]
        public AdvancedSearchItemBindingSource AdvancedSearchBindingSource { set; get; }

        [DataMember]
        public string KeyName { get; set; }

        [DataMember]
        public bool SortAllowed { set; get; }

        [DataMember]
        public bool FilterAllowed { set; get; }

        [DataMember]
        [Required]
        public EditControlType EditControlType { set; get; }

        [DataMember]
        public string EditControlValue { set; get; }
    }

    /// <summary>
    /// KeyValueList is a public field; the three registered subtypes may appear wherever a
    /// DataSource is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AttributeDataSource))]
    [KnownType(typeof(OptionClassDataSource))]
    [KnownType(typeof(AdvancedSearchDataSource))]
    public class DataSource { [DataMember]public List<Solbetia.Foundation.Configurator.ConfigurationServiceContract.StringKeyValuePair> KeyValueList; }

    [DataContract]
    public class DoubleField : Field<double>
    {
        [DataMember]
        public double MinValue { set; get; }
        [DataMember]
        public double MaxValue { set; get; }
    }

    /// <summary>
    /// Typed view over the untyped FieldBase.InternalValue.
    /// </summary>
    [DataContract]
    public class Field<T> : FieldBase
    {
        /// <summary>
        /// The getter uses an as-cast, so Value reads null when InternalValue is null or holds a
        /// different FieldValueBase subtype. For example, a BoolField whose InternalValue holds a
        /// FieldValue&lt;string&gt; returns a null Value, while TextValue still reads through. The
        /// setter writes the same storage, so both data members carry one object.
        /// </summary>
        [DataMember]
        public FieldValue<T> Value
        {
            get { return InternalValue as FieldValue<T>; }
            set { InternalValue = value; }
        }

        /// <summary>
        /// Supplies the empty typed value that the base class cannot create.
        /// </summary>
        public override FieldValueBase CreateFiledValue() { return new FieldValue<T>(); }
    }

    /// <summary>
    /// Every concrete field type must be listed here to travel under a FieldBase-typed member such
    /// as Group.Fields.
    /// </summary>
    [DataContract]
    [KnownType(typeof(IntField))]
    [KnownType(typeof(TextField))]
    [KnownType(typeof(DoubleField))]
    [KnownType(typeof(TableField))]
    [KnownType(typeof(BoolField))]
    [KnownType(typeof(ActionField))]
    [KnownType(typeof(GroupField))]
    [KnownType(typeof(ListField))]
    [KnownType(typeof(DateTimeField))]
    [KnownType(typeof(TextField))]
    [KnownType(typeof(RadioListField))]
    [KnownType(typeof(MasterDetailsField))]
    [KnownType(typeof(SwitchField))]
    [KnownType(typeof(LabelField))]
    [KnownType(typeof(Group))]
    public class FieldBase : AdvisorItem
    {
        [DataMember]
        [Required]
        public bool NotifyServer { get; set; }

        [DataMember]
        [Required]
        public bool IsMandatory { get; set; }

        [DataMember]
        [Required]
        public FieldType Type { set; get; }

        [DataMember]
        public DataSource Source { get; set; }

        /// <summary>
        /// The single store behind Value, GenericValue and TextValue.
        /// </summary>
        [DataMember]
        public FieldValueBase InternalValue { get; set; }

        public virtual object GenericValue => InternalValue?.GenericValue;

        public virtual string TextValue
        {
            // Reads an empty string when no value exists. A write is silently dropped in that
            // case, so assign InternalValue first, for example from CreateFiledValue.
            get { return InternalValue == null ? "" : InternalValue.TextValue; }
            set { if (InternalValue != null) { InternalValue.TextValue = value; } }
        }

        [DataMember]
        public FilterSource FilterSource { get; set; }

        /// <summary>
        /// Returns null for non-generic subtypes such as Group, so callers must handle a missing
        /// value.
        /// </summary>
        public virtual FieldValueBase CreateFiledValue() { return null; }

        [DataMember]
        public CalculatedFieldValue CalculatedValue { set; get; }

        [DataMember]
        public ApplicationData FieldData { set; get; }

        [DataMember]
        public Guid ParentId { get; set; }
    }
}
