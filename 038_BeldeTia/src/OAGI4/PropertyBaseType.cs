using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">The data that describes a property of an object.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.4</para>
    /// <para />
    /// <para xml:lang="en">Property construction describes a property that may be associated with an item. A property represents additional properties relevant to an item.</para>
    /// </remarks>
    [XmlIncludeAttribute(typeof(PropertyType))]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [DataContract(Name = "PropertyBaseType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class PropertyBaseType : IdentificationType
    {
        private IDType _parentID;
        private NameValuePairType _nameValue;
        private DescriptionType[] _description;
        private NoteType[] _note;
        private EffectivityType[] _effectivity;
        private TimePeriodType _effectiveTimePeriod;
        private TextType _key;
        private string _sequenceNumber;
        /// <summary>
        /// <para xml:lang="en">An identifier for the parent of this property, to track structural relationship.</para>
        /// </summary>
        [XmlElementAttribute(IsNullable = true)]
        [DataMember]
        public IDType ParentID
        {
            get
            {
                return _parentID;
            }
            set
            {
                _parentID = value;
            }
        }
        [DataMember]
        public NameValuePairType NameValue
        {
            get
            {
                return _nameValue;
            }
            set
            {
                _nameValue = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A textual annotation to this property.</para>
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
        /// <para xml:lang="en">Information provided by one person and made available to others to describe this property.</para>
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
        [XmlElementAttribute("Effectivity")]
        [DataMember]
        public EffectivityType[] Effectivity
        {
            get
            {
                return _effectivity;
            }
            set
            {
                _effectivity = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A period of time in which the property, pricing information, condition, or other characteristic is effective.</para>
        /// </summary>
        [DataMember]
        public TimePeriodType EffectiveTimePeriod
        {
            get
            {
                return _effectiveTimePeriod;
            }
            set
            {
                _effectiveTimePeriod = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A value used as a searching parameter for this property.</para>
        /// </summary>
        [XmlElementAttribute(IsNullable = true)]
        [DataMember]
        public TextType Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }
        [XmlAttributeAttribute(DataType = "integer")]
        [DataMember]
        public string sequenceNumber
        {
            get
            {
                return _sequenceNumber;
            }
            set
            {
                _sequenceNumber = value;
            }
        }
    }
}
