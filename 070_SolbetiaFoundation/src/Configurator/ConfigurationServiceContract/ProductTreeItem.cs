/*
 * Defines the product tree. Each ProductTreeItem builds on NExtendedObject and holds its position
 * (parent id, root id, slot index, path), its selection flags, its quantity and its attributes as
 * a string. Children nest to any depth. PricingInfoType holds the pricing data for a node, and
 * SalesInfo pairs a name with a metadata token.
 */
using System;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    [DataContract]
    public class ProductTreeItem : NExtendedObject
    {
        [DataMember]
        public int ParentID { get; set; }

        [DataMember]
        public int ProductID { get; set; }

        /// <summary>
        /// The root is identified by a Guid, while the parent is identified by an int ParentID.
        /// </summary>
        [DataMember]
        public Guid RootItemId { get; set; }

        [DataMember]
        public string InstanceName { get; set; }

        [DataMember]
        public int SlotIndex{ get; set; }

        [DataMember]
        public bool IsFixed { get; set; }

        [DataMember]
        public bool IsSystemSelected { get; set; }

        [DataMember]
        public bool IsPriceIncluded { get; set; }

        [DataMember]
        public string ItemPath { get; set; }

        [DataMember]
        public int Quantity { get; set; }

        /// <summary>
        /// The attribute tree is sent as a single string, not as the structured Attribute type used
        /// by MetaInfo.
        /// </summary>
        [DataMember]
        public string AttributeTree { get; set; }
        
        /// <summary>
        /// Self-referencing and marked virtual, so a subclass can override it; recursion ends at
        /// items whose list is null or empty.
        /// </summary>
        [DataMember]
        public virtual List<ProductTreeItem> Children { get; set; }

        [DataMember]
        public PricingInfoType PricingInfo { get; set; }

        [DataMember]
        public SpecInfoType SpecInfo { get; set; }
    }

    [DataContract]
    public class PricingInfoType
    {
        /// <summary>
        /// Holds its own Quantity, separate from ProductTreeItem.Quantity; the two are not kept in
        /// step by any code here.
        /// </summary>
        [DataMember] public int Quantity { get; set; }
        [DataMember] public int AcQuantity { get; set; }

        [DataMember] public decimal UnitPrice { get; set; }

        [DataMember] public TreeSelectionType TreeSelection { get; set; }

    }

    /// <summary>
    /// A name paired with a plain BaseToken as its metadata, not with MetaInfo.
    /// </summary>
    [DataContract]
    public class SalesInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public BaseToken Metadata { get; set; }
    }
}
