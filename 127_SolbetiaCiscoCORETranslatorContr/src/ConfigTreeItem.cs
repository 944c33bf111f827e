/*
 * Defines the input configuration tree. Each ConfigTreeItem names a product with its quantity,
 * inclusion, sync key, optional service and subscription items, IPToCPInfo mapping, flags and XAAS
 * data. Each item owns its children through a ConfigTreeItemLinkedList. That list type adds Add
 * overloads which append a single item or a whole list at the end and drop nulls, so building a
 * tree through them never inserts a null child.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    public class IPToCPInfo
    {
        [DataMember]
        public string ItemPath { get; set; }
        [DataMember]
        public bool IsBundle { get; set; }
        [DataMember]
        public string StoredConfigPath { get; set; }
        [DataMember]
        public int StoredSequence { get; set; }
        [DataMember]
        public bool MarkedAsUnresolved { get; set; }
    }

    [DataContract]
    public class ConfigTreeItem
    {
       /// <summary>
       /// ServiceItem is null by default anyway. DataContractSerializer does not run this
       /// constructor when it deserializes.
       /// </summary>
       public ConfigTreeItem():base()
        {
            ServiceItem = null;
        }

        [DataMember]
        public ConfigTreeItemLinkedList Children { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public int Quantity { get; set; }

        [DataMember]
        public bool IsIncluded { get; set; }

        [DataMember]
        public string SyncKey { get; set; }

        [DataMember]
        public ServiceItem ServiceItem { get; set; }

        [DataMember]
        public ServiceItem SubscriptionItem { get; set; }

        [DataMember]
        public IPToCPInfo IPToCPInfo { get; set; }

        [DataMember]
        public CCWSpecialFlags CCWFlags { get; set; }

        [DataMember]
        public bool CouldProceedNonCoreLogic { get; set; }

        [DataMember]
        public decimal DiscountPercent { get; set; }

        [DataMember]
        public string XAASJson { get; set; }

        [DataMember]
        public string InstallCountry { get; set; }

        [DataMember]
        public string XAASRequest { get; set; }

    }

    [CollectionDataContract]
    public class ConfigTreeItemLinkedList : LinkedList<ConfigTreeItem>
    {
        /// <summary>
        /// Appends the items of list in order through the single-item overload, so null entries
        /// inside list are dropped as well; a null list changes nothing. Example: adding [a, null,
        /// b] to [x] gives [x, a, b].
        /// </summary>
        public void Add(ConfigTreeItemLinkedList list)
        {
            if (null == list)
                return;

            foreach (ConfigTreeItem item in list)
                this.Add(item);
        }

        /// <summary>
        /// Null items are ignored, not stored; any other item goes to the end through AddLast.
        /// </summary>
        public void Add(ConfigTreeItem item)
        {
            if (null == item)
                return;

            this.AddLast(item);
        }
    }
}
