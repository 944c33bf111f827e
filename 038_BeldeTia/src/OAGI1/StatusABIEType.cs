using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeldeTia.OAGI1 {
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(StatusType))]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class StatusABIEType : StatusBasisType {
        
        private CodeType1 ciscoType4OAGIField;
        
        [XmlElementAttribute(Order=0)]
        public CodeType1 CiscoType4OAGI {
            get {
                return this.ciscoType4OAGIField;
            }
            set {
                this.ciscoType4OAGIField = value;
                this.RaisePropertyChanged("CiscoType4OAGI");
            }
        }
    }
}
