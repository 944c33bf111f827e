/*
 * Defines the hierarchical option group contract and its subscription variants.
 * ExtendedOptionalGroup nests child groups and options, and can point at a slots tree and service
 * data. The two XAAS subclasses add term, renewal, billing and date members, using the small
 * DateTime, Bool and ranged entity types defined below. Known-type lists on the base classes allow
 * any of these groups to appear where ExtendedOptionalGroup or OptionalGroup is declared,
 * including inside Children.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    /// <summary>
    /// Listing both XAAS subclasses lets a Children list, or any ExtendedOptionalGroup-typed
    /// member, carry subscription groups through serialization.
    /// </summary>
    [DataContract]
    [KnownType(typeof(XAASExtendedOptionGroup))]
    [KnownType(typeof(XAASSubscriptionExtendedOptionGroup))]
	    
    public class ExtendedOptionalGroup : OptionalGroup
    {
        /// <summary>
        /// Both lists start empty so code can append straight away; deserialization does not run
        /// this constructor.
        /// </summary>
        public ExtendedOptionalGroup() : base()
        {
            Children = new List<ExtendedOptionalGroup>();
            Options = new List<Option>();
        }

        [DataMember]
        public List<ExtendedOptionalGroup> Children { get; set; }
        [DataMember]
        public List<Option> Options { get; set; }
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Links a group to a consolidated tree item, so a serialized group can embed a whole tree
        /// that in turn may hold further option groups.
        /// </summary>
        [DataMember]
        public ConsolidatedTreeItem SlotsTree { get; set; }
		[DataMember]
		public ServiceAdditionalDataInfo ServiceData { get; set; }

        [DataMember]
        public Boolean IsReadOnly { get; set; }

        [DataMember]
        public Boolean IsUsage { get; set; }

        [DataMember]
        public string UnitOfMeasure { get; set; }

        [DataMember]
        public MainExtendedOptionalGroupType MainType { get; set; }

        [DataMember]
        public string WarnDisclaimer { get; set; }
    }

    /// <summary>
    /// Subscription group whose terms and billing model are themselves option groups, with a
    /// separate disclaimer string for each term.
    /// </summary>
    [DataContract]
    public class XAASExtendedOptionGroup : ExtendedOptionalGroup
    {
        [DataMember]
        public ExtendedOptionalGroup InitialTerm { get; set; }

        [DataMember]
        public string InitialTermDisclaimer { get; set; }

        [DataMember]
        public ExtendedOptionalGroup AutoRenewalTerm { get; set; }

        [DataMember]
        public string AutoRenewalTermDisclaimer { get; set; }

        [DataMember]
        public ExtendedOptionalGroup BillingModel { get; set; }

        [DataMember]
        public DateTimeEntity RequestedStartDate { get; set; }

        [DataMember]
        public string ServiceToCountry { get; set; }
    }

    /// <summary>
    /// Value sits between From and To only if whoever fills them keeps it so; no check is made
    /// here, and ValueEnabled is a separate flag.
    /// </summary>
    [DataContract]
    public class DateTimeEntity : ConfigurationItem
    {
        [DataMember]
        public Boolean ValueEnabled { get; set; }

        [DataMember]
        public DateTime Value { get; set; }

        [DataMember]
        public DateTime From { get; set; }

        [DataMember]
        public DateTime To { get; set; }
    }

    [DataContract]
    public class BoolEntity : ConfigurationItem
    {
        [DataMember]
        public Boolean Value { get; set; }

        [DataMember]
        public Boolean IsUpdatable { get; set; }
    }

    /// <summary>
    /// Adds a checked flag that carries its own updatable state.
    /// </summary>
    [DataContract]
    public class DateTimeEntityEx : DateTimeEntity
    {
        [DataMember]
        public BoolEntity IsChecked { get; set; }
    }

    /// <summary>
    /// Start and end are each checked and bounded separately; nothing here enforces that start
    /// precedes end.
    /// </summary>
    [DataContract]
    public class DateTimeRangeEntity : ConfigurationItem
    {
        [DataMember]
        public DateTimeEntityEx StartDate { get; set; }

        [DataMember]
        public DateTimeEntityEx EndtDate { get; set; }
    }

    /// <summary>
    /// Derives from Option, so a ranged value also carries Qty, price, slots and every other Option
    /// member; the min and max bounds and QtyStr are stored side by side without being reconciled.
    /// </summary>
    [DataContract]
    public class RangedEntity : Option
    {
        [DataMember]
        public Int32 MinRangeValue { get; set; }

        [DataMember]
        public Int32 MaxRangeValue { get; set; }

        [DataMember]
        public String QtyStr { get; set; }

        [DataMember]
        public Boolean IsEnabled { get; set; }
    }

    /// <summary>
    /// Differs from XAASExtendedOptionGroup in that its initial term is a ranged numeric entity
    /// rather than an option group, and its dates are a range.
    /// </summary>
    [DataContract]
    public class XAASSubscriptionExtendedOptionGroup : ExtendedOptionalGroup
    {
        [DataMember]
        public RangedEntity InitialTerm { get; set; }

        [DataMember]
        public ExtendedOptionalGroup AutoRenewalTerm { get; set; }

        [DataMember]
        public ExtendedOptionalGroup BillingModel { get; set; }

        [DataMember]
        public DateTimeRangeEntity DateRange { get; set; }
    }
}
