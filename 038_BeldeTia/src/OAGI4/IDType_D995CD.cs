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
    [XmlInclude(typeof(IDType))]
    [XmlInclude(typeof(OpenIDType))]
    [DataContract(Name = "IDType_D995CD", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class IDType_D995CD
    {
        private string _schemeID;

        private string _schemeVersionID;

        private string _schemeAgencyID;

        private string _value;

        ///<remarks/>
        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string schemeID
        {
            get
            {
                return this._schemeID;
            }
            set
            {
                this._schemeID = value;
            }
        }

        ///<remarks/>
        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string schemeVersionID
        {
            get
            {
                return this._schemeVersionID;
            }
            set
            {
                this._schemeVersionID = value;
            }
        }

        ///<remarks/>
        [XmlAttribute]
        [DataMember]
        public string schemeAgencyID
        {
            get
            {
                return this._schemeAgencyID;
            }
            set
            {
                this._schemeAgencyID = value;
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
