using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;

namespace BeldeTia.OAGI4
{
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 Model</para>
    /// <para>Last Change: OAGIS 10.0</para>
    /// <para />
    /// <para xml:lang="en">Preference is an abstract construct that is based on Abstract ABIE. It is a relative value provided by a supplier, buyer or other party to guide manufacturing and/or supply network entities in favoring specific associations with the containing construct when planning manufacturing or supply networks; higher values represent higher level of preference. It has an attribute that is used to assess the level of allowed changes to an assessed item and a description of the preference.</para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("Preference", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [DataContract(Name = "PreferenceType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class PreferenceType : PreferenceBaseType
    {
        private PreferenceExtensionType[] _extension;
        /// <summary>
        /// <para xml:lang="en">An extension of the Preference entity, including the capability to extend any entity or object with additional elements or attributes.</para>
        /// </summary>
        [XmlElementAttribute("Extension")]
        [DataMember]
        public PreferenceExtensionType[] Extension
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
