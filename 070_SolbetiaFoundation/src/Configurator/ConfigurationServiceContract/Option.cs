/*
 * Defines a selectable configuration option and the option group base class. Option carries
 * quantity, pricing, slots, date range and error-prevention data, and nests child options through
 * Children. Its constructor defaults an option to an add of a physical source; deserialized
 * options keep the values sent instead.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    /// <summary>
    /// GuidedOption must be listed so it can travel where an Option is declared, such as in
    /// Children or ExtendedOptionalGroup.Options.
    /// </summary>
    [DataContract]
    [KnownType(typeof(GuidedOption))]
    public class Option : ConfigurationItem
    {
        public Option() : base()
        {
            // Defaults to an add operation with a physical source; since the serializer skips
            // constructors, an incoming option whose sender omitted these members gets the enum
            // zero values instead.
            Type = OptionType.OptionAdd;
            SourceType = OptionSourceType.Physical;
        }

        [DataMember]
        public Int32 Qty { get; set; }
        [DataMember]
        public Boolean RedundancyAvailable { get; set; }
        [DataMember]
        public Boolean IsRedundent { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public Int32 ReadOnlyQuantity { get; set; }
        [DataMember]
        public Int32 LeadTime { get; set; }
        [DataMember]
        public Decimal Price { get; set; }
        /// <summary>
        /// Recursive: each child option may have its own children, so one option serializes as a
        /// subtree; null when unset.
        /// </summary>
        [DataMember]
        public List<Option> Children { get; set; }
        [DataMember]
        public Boolean AddSupported { get; set; }
        [DataMember]
        public string QuantityTooltip { get; set; }
        [DataMember]
        public List<SlotInfo> AvailableSlots { get; set; }
        [DataMember]
        public List<SlotInfo> SuitableSlots { get; set; }
        /// <summary>
        /// Decimal rather than integer, so an option may take a fractional share of slot places.
        /// </summary>
        [DataMember]
        public Decimal RequiredSlotPlaces { get; set; }
        [DataMember]
        public List<SalesInfo> SalesInfoList { get; set; }
        [DataMember]
        public ErrorPreventionData ErrorPreventionInfo { get; set; }
        [DataMember]
        public OptionType Type { get; set; }

        [DataMember]
        public NGInfoType NGInfo { get; set; }

        [DataMember]
        public DateRangeInfo DateRange { get; set; }

        [DataMember]
        public Boolean DateRangeSupported { get; set; }

        [DataMember]
        public Int32 DateRangeOffset { get; set; }

        [DataMember]
        public OptionalValuesBase OptionalValues { get; set; }

        [DataMember]
        public OptionSourceType SourceType { get; set; }

        [DataMember]
        public List<ExtendedSlotInfo> Slots { get; set; }

        [DataMember]
        public DynPriceInfoType DynPriceInfo { get; set; }

        [DataMember]
        public int VendorID { get; set; }

        [DataMember]
        public bool IsUsage { get; set; }

        [DataMember]
        public string UnitOfMeasure { get; set; }

        [DataMember]
        public int DefaultQty { get; set; }
    }

    /// <summary>
    /// These known types let ExtendedOptionalGroup and both XAAS variants be sent where an
    /// OptionalGroup is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ExtendedOptionalGroup))]
    [KnownType(typeof(XAASExtendedOptionGroup))]
    [KnownType(typeof(XAASSubscriptionExtendedOptionGroup))]
    public class OptionalGroup : ConfigurationItem
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public Boolean IsSingleSelection { get; set; }
        [DataMember]
        public Boolean IsServicesContainer { get; set; }

        [DataMember]
        public List<ConfigProprerty> ConfigProperties { get; set; }

        [DataMember]
        public BehaviorType Behavior { get; set; }
    }
}
