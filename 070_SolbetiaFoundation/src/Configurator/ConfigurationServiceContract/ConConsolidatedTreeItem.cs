/*
 * Defines the consolidated configuration tree that the configuration service exchanges over data
 * contracts. Each ConsolidatedTreeItem carries quantities, pricing, slots and flags, and holds its
 * children in a ConsolidatedTreeItemList, so a whole tree serializes recursively from one root
 * item. UnifiedTreeItem adds option groups, slot lists and service data on top of a tree item. The
 * known-type attributes let the serializer accept a UnifiedTreeItem wherever a
 * ConsolidatedTreeItem is declared, including inside child lists. No constructor is defined, so
 * every list and reference member starts as null until a caller sets it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    /// <summary>
    /// KnownType is needed because the DataContractSerializer rejects a UnifiedTreeItem placed
    /// where a ConsolidatedTreeItem is declared unless the derived type is listed, as in
    /// TreeBasedRequest.Source or ExtendedOptionalGroup.SlotsTree.
    /// </summary>
    [DataContract]
    [KnownType(typeof(UnifiedTreeItem))]
    public class ConsolidatedTreeItem:ConfigurationItem
    {
        /// <summary>
        /// Recursion point of the tree: each child is again a ConsolidatedTreeItem or
        /// UnifiedTreeItem; a leaf has either null or an empty list here.
        /// </summary>
        [DataMember]
        public ConsolidatedTreeItemList Children { get; set; }
        [DataMember]
        public int UserQty { get; set; }
        [DataMember]
        public int SystemQty { get; set; }

        /// <summary>
        /// Kept next to UserQty and SystemQty as a separate object, so it pairs a value with a flag
        /// saying whether the system chose it.
        /// </summary>
        [DataMember]
        public QuantityInfo NonConsolidatedQty { get; set; }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public bool IsPhysical { get; set; }

        [DataMember]
        public bool IsUserQuantityEditable { get; set; }

        [DataMember]
        public ConsolidatedTreeItemType TreeItemType { get; set; }

        [DataMember]
        public bool IsRemoveEnabled { get; set; }

        [DataMember]
        public int LeadTime { get; set; }

        [DataMember]
        public decimal ExtendedPrice { get; set; }
        [DataMember]
        public bool AttentionRequired { get; set; }

        [DataMember]
        public bool IsValid { get; set; }
        [DataMember]
        public bool IsServiceable { get; set; }

        [DataMember]
        public List<SlotInfo> OccupiedSlots { get; set; }

        [DataMember]
        public List<SalesInfo> SalesInfoList { get; set; }

        [DataMember]
        public List<SlotInfo> UnoccupiedSlots { get; set; }

        [DataMember]
        public List<SlotInfo> SuitableFreeSlotsInParent { get; set; }

        [DataMember]
        public List<ExtendedSlotInfo> Slots { get; set; }

        [DataMember]
        public bool IsSubscription { get; set; }

        [DataMember]
        public bool IsCloneEnabled { get; set; }

        [DataMember]
        public PricingInfoType PricingInfo { get; set; }

        [DataMember]
        public NGInfoType NGInfo { get; set; }

        [DataMember]
        public DateRangeInfo DateRange { get; set; }

        [DataMember]
        public DynPriceInfoType DynPriceInfo { get; set; }
        [DataMember]
        public int VendorID { get; set; }

        [DataMember]
        public BaseToken HeaderInfo { get; set; }

        [DataMember]
        public string UnitOfMeasure { get; set; }

        [DataMember]
        public bool IsUsage { get; set; }

        [DataMember]
        public List<UnitOfMeasureItem> UnitOfMeasureList { get; set; }

        [DataMember]
        public OverridePriceInfoType OverridePriceInfo { get; set; }
    }
    /// <summary>
    /// Quantity paired with a system-selected flag; both default to 0 and false when unset.
    /// </summary>
    [DataContract]
    public class QuantityInfo
    {
        [DataMember]
        public int Value { get; set; }
        [DataMember]
        public bool IsSystemSelected { get; set; }
    }

    /// <summary>
    /// Derives from ConfigurationItem, so each entry carries the base item data along with its
    /// string value and selection flag.
    /// </summary>
    [DataContract]
    public class UnitOfMeasureItem : ConfigurationItem
    {
        [DataMember]
        public String Value { get; set; }

        [DataMember]
        public Boolean IsSelected { get; set; }
    }


    /// <summary>
    /// Richer tree node; because it derives from ConsolidatedTreeItem it can sit in any Children
    /// list or tree slot and keeps all base members.
    /// </summary>
    [DataContract]
    public class UnifiedTreeItem : ConsolidatedTreeItem
    {

        [DataMember]
        public List<ExtendedOptionalGroup> OptionalGroups { get; set; }

        [DataMember]
        public List<SlotInfo> AvailableSlots { get; set; }

        [DataMember]
        public List<SlotInfo> SuitableSlots { get; set; }

        [DataMember]
        public ServiceAdditionalDataInfo ServiceData { get; set; }

    }

    /// <summary>
    /// A named list type is used so the collection contract can list both element types; without
    /// these KnownType entries, UnifiedTreeItem elements inside Children would fail to deserialize.
    /// </summary>
    [CollectionDataContract]
    [KnownType(typeof(ConsolidatedTreeItem))]
    [KnownType(typeof(UnifiedTreeItem))]
    public class ConsolidatedTreeItemList : List<ConsolidatedTreeItem> { }



}
