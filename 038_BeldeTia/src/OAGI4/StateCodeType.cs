using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    /// <summary>
    /// <para xml:lang="en">A code specifying a state.</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en">Source: OAGIS 10 CodeLists</para>
    /// <para>AKA protectedList = yes</para>
    /// <para>AKA ModificationAllowedIndicator = false</para>
    /// <para>AKA DirectQualification = false</para>
    /// <para>Last Change: OAGIS 10.4</para>
    /// <para>Business Term(s):</para>
    /// <para>Region Code, State Code</para>
    /// <para />
    /// <para xml:lang="en">This defines the code type for State Code.</para>
    /// </remarks>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlRootAttribute("FromStateCode", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    [DataContract(Name = "StateCodeType", Namespace = "http://www.openapplications.org/oagis/10")]
    public class StateCodeType
    {
        private string _listID;
        private string _listAgencyID;
        private string _listVersionID;
        private string _value;
        [XmlAttributeAttribute(DataType = "normalizedString")]
        [DataMember]
        public string listID
        {
            get
            {
                return _listID;
            }
            set
            {
                _listID = value;
            }
        }
        [XmlAttributeAttribute()]
        [DataMember]
        public string listAgencyID
        {
            get
            {
                return _listAgencyID;
            }
            set
            {
                _listAgencyID = value;
            }
        }
        [XmlAttributeAttribute(DataType = "normalizedString")]
        [DataMember]
        public string listVersionID
        {
            get
            {
                return _listVersionID;
            }
            set
            {
                _listVersionID = value;
            }
        }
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
