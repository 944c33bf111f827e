using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">An abstract type, containing attributes and components of an item.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.4</para>
    /// <para />
    /// <para xml:lang="en">Item is defined to enable OAGIS content to describe a product that is a distinct instance of an item sold by an organization, or an expression of interest, or an offer to supply, an item of interest to operations that are within or external to the scope of a given organization's operations.  </para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlInclude(typeof(ItemType))]
    [DataContract(Name = "ItemBaseType", Namespace = "http://www.openapplications.org/oagis/10")]
    public abstract class ItemBaseType : ItemIdentificationBaseType
    {
        private DescriptionType[] _description;
        private NoteType[] _note;
        private ClassificationType[] _classification;
        private SpecificationType[] _specification;
        private CountryCodeType _countryOfOriginCode;
        private IDType _rFID;
        private IDType[] _serialNumberID;
        private bool _serviceIndicator;
        /// <summary>
        /// <para xml:lang="en">A text describing an item's features.</para>
        /// </summary>
        [XmlElementAttribute("Description", IsNullable = true)]
        [DataMember]
        public DescriptionType[] Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Information provided by one person and made available to others to describe an item's features.</para>
        /// </summary>
        [XmlElementAttribute("Note", IsNullable = true)]
        [DataMember]
        public NoteType[] Note
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Specifies what classification codes are supported by the item. A classification code is used to specify a classification of an item that may be assigned to an item for a specific purpose.</para>
        /// <para xml:lang="en">Component that holds a schema for specifying classification codes applied to an item.</para>
        /// </summary>
        [XmlElementAttribute("Classification")]
        [DataMember]
        public ClassificationType[] Classification
        {
            get
            {
                return _classification;
            }
            set
            {
                _classification = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">Specifies what properties (construction, dimensions, features, attributes, etc.) are supported by an item, and the details (size, length, quantity, width, condition, options, etc.) that a sender or a receiver of an item is allowed to specify or constrained from specifying, as additional information relevant to an item.</para>
        /// <para xml:lang="en">Component used for specifying properties that may be assigned to an item for a specific purpose.</para>
        /// </summary>
        [XmlElementAttribute("Specification")]
        [DataMember]
        public SpecificationType[] Specification
        {
            get
            {
                return _specification;
            }
            set
            {
                _specification = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A code specifying the country of origin for an item, or its components.</para>
        /// </summary>
        [XmlElementAttribute(IsNullable = true)]
        [DataMember]
        public CountryCodeType CountryOfOriginCode
        {
            get
            {
                return _countryOfOriginCode;
            }
            set
            {
                _countryOfOriginCode = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">An identifier for an item's Radio Frequency Identification (RFID) tag. (Deprecated: use SerialNumberID)</para>
        /// </summary>
        [XmlElementAttribute(IsNullable = true)]
        [DataMember]
        public IDType RFID
        {
            get
            {
                return _rFID;
            }
            set
            {
                _rFID = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">An identifier assigned to an item that is typically unique within a unique identifier, beyond the unique identifier itself, for example, a lot number assigned to this individual item as part of a larger lot.</para>
        /// </summary>
        [XmlElementAttribute("SerialNumberID", IsNullable = true)]
        [DataMember]
        public IDType[] SerialNumberID
        {
            get
            {
                return _serialNumberID;
            }
            set
            {
                _serialNumberID = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">An indicator provides information as to whether the item set defined by the item elements is for goods or service. (Default is item is set is for goods.)</para>
        /// </summary>
        [XmlAttributeAttribute()]
        [DataMember]
        public bool serviceIndicator
        {
            get
            {
                return _serviceIndicator;
            }
            set
            {
                _serviceIndicator = value;
            }
        }
    }
}
