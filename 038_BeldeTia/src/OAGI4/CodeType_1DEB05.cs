using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.OAGI4
{
    ///<remarks/>
    [GeneratedCode("System.Xml", "4.6.1064.2")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.openapplications.org/oagis/10")]
    [XmlInclude(typeof(CodeType))]
    [XmlInclude(typeof(OpenCodeType))]
    [DataContract(Name = "CodeType_1DEB05", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class CodeType_1DEB05
    {
        private string _listID;

        private string _listAgencyID;

        private string _listVersionID;

        private string _value;

        ///<remarks/>
        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string listID
        {
            get
            {
                return this._listID;
            }
            set
            {
                this._listID = value;
            }
        }

        ///<remarks/>
        [XmlAttribute]
        [DataMember]
        public string listAgencyID
        {
            get
            {
                return this._listAgencyID;
            }
            set
            {
                this._listAgencyID = value;
            }
        }

        ///<remarks/>
        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string listVersionID
        {
            get
            {
                return this._listVersionID;
            }
            set
            {
                this._listVersionID = value;
            }
        }

        ///<remarks/>
        [XmlText(DataType = "normalizedString")]
        [DataMember]
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }
}
