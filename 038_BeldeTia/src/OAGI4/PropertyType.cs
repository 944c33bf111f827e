using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">The data that describes a property of an object.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.4</para>
    /// <para />
    /// <para xml:lang="en">The Property construction describes a property that may be associated with an item. A property represents additional properties relevant to an item.</para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Property", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [DataContract(Name = "PropertyType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class PropertyType : PropertyBaseType
    {
        private PropertyExtensionType[] _extension;
        /// <summary>
        /// <para xml:lang="en">An extension to the PropertyType, including the capability to extend any entity or other object with additional elements or attributes.</para>
        /// </summary>
        [XmlElementAttribute("Extension")]
        [DataMember]
        public PropertyExtensionType[] Extension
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
