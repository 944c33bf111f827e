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
    [XmlRoot("ChangeStatus", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [DataContract(Name = "ChangeStatusType", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class ChangeStatusType : ChangeStatusBaseType
    {
        private ChangeStatusExtensionType[] _extension;

        ///<remarks/>
        [XmlElement("Extension")]
        [DataMember]
        public ChangeStatusExtensionType[] Extension
        {
            get
            {
                return this._extension;
            }
            set
            {
                this._extension = value;
            }
        }
    }
}
