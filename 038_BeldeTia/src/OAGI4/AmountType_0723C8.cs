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
    [XmlInclude(typeof(AmountType))]
    [XmlInclude(typeof(OpenAmountType))]
    [DataContract(Name = "AmountType_0723C8", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class AmountType_0723C8
    {
        private string _currencyCode;

        private decimal _value;

        ///<remarks/>
        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string currencyCode
        {
            get
            {
                return this._currencyCode;
            }
            set
            {
                this._currencyCode = value;
            }
        }

        ///<remarks/>
        [XmlText]
        [DataMember]
        public decimal Value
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
