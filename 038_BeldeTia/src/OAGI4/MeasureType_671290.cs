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
    [XmlInclude(typeof(MeasureType))]
    [XmlInclude(typeof(OpenMeasureType))]
    [DataContract(Name = "MeasureType_671290", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class MeasureType_671290
    {
        private string _unitCode;

        private decimal _value;

        ///<remarks/>
        [XmlAttribute(DataType = "normalizedString")]
        [DataMember]
        public string unitCode
        {
            get
            {
                return this._unitCode;
            }
            set
            {
                this._unitCode = value;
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
