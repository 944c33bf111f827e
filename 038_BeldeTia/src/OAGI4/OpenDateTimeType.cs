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
    [XmlRoot("DateTime", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    [DataContract(Name = "OpenDateTimeType", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class OpenDateTimeType
    {
        private string _typeCode;

        private string _value;

        ///<remarks/>
        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string typeCode
        {
            get
            {
                return this._typeCode;
            }
            set
            {
                this._typeCode = value;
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
