using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">A set of data that identifies coded and non-coded attributes and features for a configured item, and that enables the user to create unique items. It also represents the hierarchical relationship among configured items.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.5</para>
    /// <para />
    /// <para xml:lang="en">A ConfiguredItem is the configurable container holding the data for an item for a specific condition. It identifies the configuration identity of an item and the configurable properties of an item enabling the user to create unique variants of an item. It also represents the hierarchical relationship among configured items, describing how it relates to its parent. An item and the associated data contain to describes what is included and what is allowed in different conditions in terms of what is supported and what are the constraints using the Specification construct.</para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlInclude(typeof(ConfiguredItemType))]
    [DataContract(Name = "ConfiguredItemBaseType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class ConfiguredItemBaseType : IdentificationType
    {
        private ItemIdentificationType _itemClassIdentification;
        private ItemType _item;
        private ParentReferenceType _parentReference;
        private QuantityType _configuredQuantity;
        private StatusType[] _productLeadTimeStatus;
        private LocationType _installUseLocation;
        private StatusType[] _status;
        private ItemType[] _associatedItem;
        private AttachedServicesType[] _attachedServices;
        private MessageType[] _message;
        private ConfiguratorPathType _configuratorPath;
        /// <summary>
        /// <para xml:lang="en">Component that holds data that uniquely identifies an item class.</para>
        /// </summary>
        [DataMember]
        public ItemIdentificationType ItemClassIdentification
        {
            get
            {
                return _itemClassIdentification;
            }
            set
            {
                _itemClassIdentification = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Component that holds data and components that describes a fully qualified item.</para>
        /// </summary>
        [DataMember]
        public ItemType Item
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Component that holds a parent's complete item identifier.</para>
        /// </summary>
        [DataMember]
        public ParentReferenceType ParentReference
        {
            get
            {
                return _parentReference;
            }
            set
            {
                _parentReference = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Component that manages the quantity of an item at a known quantity rule.</para>
        /// </summary>
        [DataMember]
        public QuantityType ConfiguredQuantity
        {
            get
            {
                return _configuredQuantity;
            }
            set
            {
                _configuredQuantity = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Component that manages the lead time status of an item at a known date.</para>
        /// </summary>
        [XmlElementAttribute("ProductLeadTimeStatus")]
        [DataMember]
        public StatusType[] ProductLeadTimeStatus
        {
            get
            {
                return _productLeadTimeStatus;
            }
            set
            {
                _productLeadTimeStatus = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Component that holds a represented consolidation location where an item is or will be sold.</para>
        /// </summary>
        [DataMember]
        public LocationType InstallUseLocation
        {
            get
            {
                return _installUseLocation;
            }
            set
            {
                _installUseLocation = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Component that manages an item’s state at a known point in time.</para>
        /// </summary>
        [XmlElementAttribute("Status")]
        [DataMember]
        public StatusType[] Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Component that manages the association of an item with another item.</para>
        /// </summary>
        [XmlElementAttribute("AssociatedItem")]
        [DataMember]
        public ItemType[] AssociatedItem
        {
            get
            {
                return _associatedItem;
            }
            set
            {
                _associatedItem = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Component that holds data that identifies an offering being item associated.</para>
        /// </summary>
        [XmlElementAttribute("AttachedServices")]
        [DataMember]
        public AttachedServicesType[] AttachedServices
        {
            get
            {
                return _attachedServices;
            }
            set
            {
                _attachedServices = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Component that specifies provided supplemental information for the item.</para>
        /// </summary>
        [XmlElementAttribute("Message")]
        [DataMember]
        public MessageType[] Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Component that holds a complete configuration path for the item.</para>
        /// </summary>
        [DataMember]
        public ConfiguratorPathType ConfiguratorPath
        {
            get
            {
                return _configuratorPath;
            }
            set
            {
                _configuratorPath = value;
            }
        }
    }
}
