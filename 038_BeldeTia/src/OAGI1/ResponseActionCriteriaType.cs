using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BeldeTia.OAGI1
{
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class ResponseActionCriteriaType : INotifyPropertyChanged {
        
        private ChangeStatusType changeStatusField;

        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public ChangeStatusType ChangeStatus {
            get {
                return this.changeStatusField;
            }
            set {
                this.changeStatusField = value;
                this.RaisePropertyChanged("ChangeStatus");
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
