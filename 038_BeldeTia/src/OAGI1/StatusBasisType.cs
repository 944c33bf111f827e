using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeldeTia.OAGI1 {
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(StatusABIEType))]
    [XmlIncludeAttribute(typeof(StatusType))]
    [XmlIncludeAttribute(typeof(ChangeStatusType))]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class StatusBasisType : INotifyPropertyChanged {
        
        private CodeType1 codeField;
        
        private DescriptionType descriptionField;
        
        private SequencedTextType[] reasonField;

        [XmlElementAttribute(Order=0)]
        public CodeType1 Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("Code");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public DescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        [XmlElementAttribute("Reason", Order=2)]
        public SequencedTextType[] Reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
                this.RaisePropertyChanged("Reason");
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
