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
    [XmlRoot("AttentionOfName", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = true)]
    [XmlInclude(typeof(OpenNameType))]
    [DataContract(Name = "NameType", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class NameType : NameType_02FC2Z
    {
        private string _sequenceNumber;

        ///<remarks/>
        [XmlAttribute(DataType = "integer")]
        [DataMember]
        public string sequenceNumber
        {
            get
            {
                return this._sequenceNumber;
            }
            set
            {
                this._sequenceNumber = value;
            }
        }
    }
}
