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
    [XmlRoot("ResponseExpression", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [DataContract(Name = "ResponseExpressionType", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class ResponseExpressionType
    {
        private string _actionCode;

        private string _expressionLanguage;

        private string _value;

        ///<remarks/>
        [XmlAttribute]
        [DataMember]
        public string actionCode
        {
            get
            {
                return this._actionCode;
            }
            set
            {
                this._actionCode = value;
            }
        }

        ///<remarks/>
        [XmlAttribute(DataType = "token")]
        [DataMember]
        public string expressionLanguage
        {
            get
            {
                return this._expressionLanguage;
            }
            set
            {
                this._expressionLanguage = value;
            }
        }

        ///<remarks/>
        [XmlText(DataType = "token")]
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
