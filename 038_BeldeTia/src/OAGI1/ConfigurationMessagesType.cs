using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeldeTia.OAGI1 {
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public class ConfigurationMessagesType : INotifyPropertyChanged {
        
        private CodeType1 ciscoType4OAGIField;
        
        private IdentifierType1 idField;
        
        private DescriptionType descriptionField;
        
        private NoteType noteField;
        
        private SequencedTextType reasonField;
        
        [XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=0)]
        public CodeType1 CiscoType4OAGI {
            get {
                return this.ciscoType4OAGIField;
            }
            set {
                this.ciscoType4OAGIField = value;
                this.RaisePropertyChanged("CiscoType4OAGI");
            }
        }
        
        [XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=1)]
        public IdentifierType1 ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("ID");
            }
        }
        
        [XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=2)]
        public DescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        [XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=3)]
        public NoteType Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
                this.RaisePropertyChanged("Note");
            }
        }
        
        [XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=4)]
        public SequencedTextType Reason {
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
