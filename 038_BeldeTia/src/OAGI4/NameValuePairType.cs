using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">The data that describes a named property of an object, enabling the user to specify the name of a property and its value.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.4</para>
    /// <para />
    /// <para xml:lang="en">The description name value pair must specify a name, a value, and accommodate definition of formal description of the intended use of the name/value pair, and an optional unit of measure associated with the value.  This information conveys for example all the information that would be associated with an specific request item entitlement quantity.</para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("NameValue", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [DataContract(Name = "NameValuePairType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class NameValuePairType
    {
        private string _name;
        private string _typeCode;
        private string _unitCode;
        private string _unitCodeListVersionID;
        private string _value;
        /// <summary>
        /// <para xml:lang="en">The name of a property of the object in context.</para>
        /// </summary>
        [XmlAttributeAttribute(DataType = "normalizedString")]
        [DataMember]
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A descriptor for the name of a property of the object in context.</para>
        /// </summary>
        [XmlAttributeAttribute(DataType = "normalizedString")]
        [DataMember]
        public string typeCode
        {
            get
            {
                return _typeCode;
            }
            set
            {
                _typeCode = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A unit of measure associated with the value in this instance; it should be unique within the context of the object in context.</para>
        /// </summary>
        [XmlAttributeAttribute()]
        [DataMember]
        public string unitCode
        {
            get
            {
                return _unitCode;
            }
            set
            {
                _unitCode = value;
            }
        }
        [XmlAttributeAttribute(DataType = "normalizedString")]
        [DataMember]
        public string unitCodeListVersionID
        {
            get
            {
                return _unitCodeListVersionID;
            }
            set
            {
                _unitCodeListVersionID = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A property found on the object in context.</para>
        /// </summary>
        [XmlTextAttribute()]
        [DataMember]
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
