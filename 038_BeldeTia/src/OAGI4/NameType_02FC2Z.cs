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
    [XmlInclude(typeof(NameType))]
    [XmlInclude(typeof(OpenNameType))]
    [DataContract(Name = "NameType_02FC2Z", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class NameType_02FC2Z
    {
        private string _languageCode;

        private string _value;

        ///<remarks/>
        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string languageCode
        {
            get
            {
                return this._languageCode;
            }
            set
            {
                this._languageCode = value;
            }
        }

        ///<remarks/>
        [XmlText]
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
