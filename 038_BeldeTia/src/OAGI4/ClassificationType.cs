using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">A set of codes, sets of codes and/or text marking a classification that is applied to an item.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.0</para>
    /// <para />
    /// <para xml:lang="en">Classification is an information construct used to specify the classification of a business item snapshot that may be applied to an item construct for a specific purpose.</para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Classification", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [DataContract(Name = "ClassificationType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class ClassificationType : ClassificationBaseType
    {
        private ClassificationExtensionType[] _extension;
        /// <summary>
        /// <para xml:lang="en">An extension to the ClassificationType, including the capability to extend any entity or other object with additional elements or attributes.</para>
        /// </summary>
        [XmlElementAttribute("Extension")]
        [DataMember]
        public ClassificationExtensionType[] Extension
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
