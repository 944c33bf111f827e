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
    /// <para xml:lang="en">Preference is an abstract construct that is based on Abstract AIBE. It is a relative value provided by a supplier, buyer or other party to guide manufacturing and/or supply network entities in favoring specific Associations with the containing construct when planning manufacturing or supply networks; higher values represent higher level of preference. It has an attribute that is used to assess the level of allowed changes to an assessed item and a description of the preference.</para>
    /// </remarks>
    [XmlIncludeAttribute(typeof(PreferenceType))]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [DataContract(Name = "PreferenceBaseType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class PreferenceBaseType : PreferenceABIEType
    {
        private DescriptionType[] _description;
        private NoteType[] _note;
        /// <summary>
        /// <para xml:lang="en">A text description of the degree of desirability of this association instance.</para>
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
        /// <para xml:lang="en">Information provided by one person and made available to others to describe the degree of desirability of this association instance.</para>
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
    }
}
