using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">The details about an item, and details (size, length, quantity, width, condition, options, etc.) for specifying an item.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.4</para>
    /// <para />
    /// <para xml:lang="en">Specification specifies what properties (construction, dimensions, features, attributes, etc.) are supported by an item, and the details (size, length, quantity, width, condition, options, etc.) that a sender or a receiver of an item is allowed to specify or constrained from specifying, as additional information relevant to an item.</para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlInclude(typeof(SpecificationType))]
    [DataContract(Name = "SpecificationBaseType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class SpecificationBaseType : IdentificationType
    {
        private PropertyType[] _property;
        /// <summary>
        /// <para xml:lang="en">Component used for specifying properties which are associated with an item.</para>
        /// </summary>
        [XmlElementAttribute("Property")]
        [DataMember]
        public PropertyType[] Property
        {
            get
            {
                return _property;
            }
            set
            {
                _property = value;
            }
        }
    }
}
