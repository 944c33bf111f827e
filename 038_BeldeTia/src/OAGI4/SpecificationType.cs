using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">The properties (construction, dimensions, features, attributes, etc.) of an item, and details (size, length, quantity, width, condition, options, etc.) about it.</para>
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
    [XmlRootAttribute("Specification", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [DataContract(Name = "SpecificationType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class SpecificationType : SpecificationBaseType
    {
        private SpecificationExtensionType[] _extension;
        /// <summary>
        /// <para xml:lang="en">An extension to the SpecificationType, including the capability to extend any entity or object with additional elements or attributes.</para>
        /// </summary>
        [XmlElementAttribute("Extension")]
        [DataMember]
        public SpecificationExtensionType[] Extension
        {
            get
            {
                return _extension;
            }
            set
            {
                _extension = value;
            }
        }
    }
}
