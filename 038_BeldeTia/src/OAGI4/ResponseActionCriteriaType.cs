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
    [XmlRoot("ResponseCriteria", Namespace = "http://www.openapplications.org/oagis/10", IsNullable = false)]
    [DataContract(Name = "ResponseActionCriteriaType", Namespace = "http://www.openapplications.org/oagis/10")]
    public partial class ResponseActionCriteriaType
    {
        private ResponseExpressionType _responseExpression;

        private ChangeStatusType _changeStatus;

        ///<remarks/>
        [DataMember]
        public ResponseExpressionType ResponseExpression
        {
            get
            {
                return this._responseExpression;
            }
            set
            {
                this._responseExpression = value;
            }
        }

        ///<remarks/>
        [DataMember]
        public ChangeStatusType ChangeStatus
        {
            get
            {
                return this._changeStatus;
            }
            set
            {
                this._changeStatus = value;
            }
        }
    }
}
