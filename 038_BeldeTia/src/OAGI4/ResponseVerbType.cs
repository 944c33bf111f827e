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
    [XmlInclude(typeof(AcknowledgeType))]
    [DataContract(Name = "ResponseVerbType", Namespace = "http://www.openapplications.org/oagis/10")]
    public abstract partial class ResponseVerbType : VerbType
    {
        private ResponseActionCriteriaType[] _responseCriteria;

        ///<remarks/>
        [XmlElement("ResponseCriteria")]
        [DataMember]
        public ResponseActionCriteriaType[] ResponseCriteria
        {
            get
            {
                return this._responseCriteria;
            }
            set
            {
                this._responseCriteria = value;
            }
        }
    }
}
