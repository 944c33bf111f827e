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
    [XmlIncludeAttribute(typeof(ResponseVerbType))]
    [XmlIncludeAttribute(typeof(ShowType))]
    [XmlIncludeAttribute(typeof(AcknowledgeType))]
    [XmlIncludeAttribute(typeof(RequestVerbType))]
    [XmlIncludeAttribute(typeof(GetType))]
    [XmlIncludeAttribute(typeof(ActionVerbType))]
    [XmlIncludeAttribute(typeof(ProcessType))]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class VerbType : INotifyPropertyChanged {
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
