using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeldeTia.OAGI1 {
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class StatusType : StatusABIEType {
        
        private UserAreaType userAreaField;
        
        [XmlElementAttribute(Order=0)]
        public UserAreaType UserArea {
            get {
                return this.userAreaField;
            }
            set {
                this.userAreaField = value;
                this.RaisePropertyChanged("UserArea");
            }
        }
    }
}
