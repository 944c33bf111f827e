/*
 * Wraps a typed field value, with a non-generic base that exposes it as object and as text. Only
 * Value, Source, OriginalItem and Description are DataMembers, so GenericValue and TextValue are
 * computed views that are never serialized. The KnownType list lets a FieldValueBase slot carry
 * FieldValue of int, string, double, bool or DateTime.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Solbetia.Foundation.Advisor.Infra.Contracts;

[DataContract]
[KnownType(typeof(FieldValue<int>))]
[KnownType(typeof(FieldValue<string>))]
[KnownType(typeof(FieldValue<double>))]
[KnownType(typeof(FieldValue<bool>))]
[KnownType(typeof(FieldValue<DateTime>))]
public class FieldValueBase
{
    public virtual object GenericValue
    {
        get { return null; }
        set { }
    }

    public virtual string TextValue
    {
        get { return ""; }
        set { }
    }

    [DataMember]
    public Configurator.ConfigurationServiceContract.ItemIdentifier OriginalItem { get; set; }

    [DataMember]
    public string Description { get; set; }
}

[DataContract]
public class FieldValue<T> : FieldValueBase
{
    public FieldValue()
    {
    }

    public FieldValue(T val)
    {
        Value = val;
    }

    [DataMember]
    public T Value { get; set; }

    public override object GenericValue
    {
        // String values that are null, empty, a single space or the word None read as null; any
        // other value, such as 42 for FieldValue<int>, comes back boxed.
        get { return Value switch
        {
            null => null,
            not null when Value.GetType() == typeof(string) || Value.GetType() == typeof(string) => (Value as string) switch
            {
                string s when string.IsNullOrEmpty(s) => null,
                string s when s == AdvisorConstants.emptyValue1 || s == AdvisorConstants.emptyValue2 => null,
                _ => Value
            },
            _ => Value
        }; }
        // The cast needs a boxed T; a value of any other type throws InvalidCastException.
        set { Value = (T) value; }
    }

    public override string TextValue
    {
        get { return Value is null ? "" : Value.ToString(); }
        set
        {
            // Parses text through the type's converter, so "42" becomes 42 for int; text the
            // converter cannot parse makes ConvertFrom throw.
            TypeConverter c = TypeDescriptor.GetConverter(typeof(T));
            if (c != null)
                Value = (T) c.ConvertFrom(value);
        }
    }

    [DataMember]
    public DataSource Source { get; set; }
}
