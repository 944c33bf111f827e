/*
 * Describes a content item for data-contract serialization: its name, description, price, catalog
 * entry, slot size, bundle flag, tags and slots. The constructor starts Slots as an empty list and
 * Tags as an empty hash set, so neither is null after construction until a setter replaces it.
 * Slots are added one at a time through AddSlotInfo, which appends to that list.
 */
using Solbetia.Foundation.Catalog.Model;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public class ContentItemInfo
    {
        private CatalogItem catalogItem;

        [DataMember]
        public CatalogItem CatalogItem
        {
            get { return catalogItem; }
            set { catalogItem = value; }
        }

        string name;

        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        int price;

        [DataMember]
        public int Price
        {
            get { return price; }
            set { price = value; }
        }

        string description;

        [DataMember]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        IEnumerable<ContentSlotInfo> slots;

        [DataMember]
        public IEnumerable<ContentSlotInfo> Slots
        {
            get { return slots; }
            set { slots = value; }
        }

        float slotSize;

        [DataMember]
        public float SlotSize
        {
            get { return slotSize; }
            set { slotSize = value; }
        }

        bool isBundle;

        [DataMember]
        public bool IsBundle
        {
            get { return isBundle; }
            set { isBundle = value; }
        }

        IEnumerable<string> tags;

        [DataMember]
        public IEnumerable<string> Tags
        {
            get { return tags; }
            set { tags = value; }
        }

        /// <summary>
        /// CatalogItem, SlotSize and IsBundle are not set here and keep their type defaults until
        /// assigned.
        /// </summary>
        public ContentItemInfo(string name
            , string description
            , int price)
        {
            this.Name = name;
            this.Description = description;
            this.Price = price;
            this.Slots = new List<ContentSlotInfo>();
            // Being a HashSet, Tags would hold each distinct string once if filled through its
            // set.
            this.Tags = new HashSet<string>();
        }

        /// <summary>
        /// Requires Slots to still hold the List&lt;ContentSlotInfo&gt; made by the constructor,
        /// since the add goes through that cast; a null slot is rejected before anything is added.
        /// </summary>
        public void AddSlotInfo(ContentSlotInfo slotInfo)
        {
            if (slotInfo == null)
                throw new ArgumentNullException("slotInfo");

            (this.Slots as List<ContentSlotInfo>).Add(slotInfo);
        }

    }
}
