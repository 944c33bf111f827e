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
    [XmlInclude(typeof(ClassificationType))]
    [DataContract(Name = "ClassificationBaseType", Namespace = "http://www.openapplications.org/oagis/10")]
    public abstract class ClassificationBaseType : IdentificationType
    {
        private CodeType _uNSPSCCode;
        private OpenCodeType[] _codes;
        private DescriptionType[] _description;
        private NoteType[] _note;
        /// <summary>
        /// <para xml:lang="en">A code specifying a classification by the United Nations Standard Products and Services Code (UN/SPSC).</para>
        /// </summary>
        [DataMember]
        public CodeType UNSPSCCode
        {
            get
            {
                return _uNSPSCCode;
            }
            set
            {
                _uNSPSCCode = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A code used to identify a classification.</para>
        /// </summary>
        [XmlArrayItemAttribute("Code")]
        [DataMember(Name = "Code")]
        public OpenCodeType[] Codes
        {
            get
            {
                return _codes;
            }
            set
            {
                _codes = value;
            }
        }
        /// <summary>
        /// <para xml:lang="en">A text describing a classification code.</para>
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
        /// <para xml:lang="en">Information provided by one person and made available to others to describe a classification code.</para>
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
