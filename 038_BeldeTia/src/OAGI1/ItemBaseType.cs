using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeldeTia.OAGI1 {
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(ItemType))]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public abstract class ItemBaseType : INotifyPropertyChanged {
        [XmlElementAttribute("ItemID", Order=0)]
        public ItemIDType[] ItemID {
            get {
                return this.itemIDField;
            }
            set {
                this.itemIDField = value;
                this.RaisePropertyChanged("ItemID");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public bool ServiceIndicator {
            get {
                return this.serviceIndicatorField;
            }
            set {
                this.serviceIndicatorField = value;
                this.RaisePropertyChanged("ServiceIndicator");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool ServiceIndicatorSpecified {
            get {
                return this.serviceIndicatorFieldSpecified;
            }
            set {
                this.serviceIndicatorFieldSpecified = value;
                this.RaisePropertyChanged("ServiceIndicatorSpecified");
            }
        }
        
        [XmlElementAttribute("Description", Order=2)]
        public DescriptionType[] Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        [XmlElementAttribute("Note", Order=3)]
        public NoteType[] Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
                this.RaisePropertyChanged("Note");
            }
        }
        
        [XmlElementAttribute("Classification", Order=4)]
        public ClassificationType[] Classification {
            get {
                return this.classificationField;
            }
            set {
                this.classificationField = value;
                this.RaisePropertyChanged("Classification");
            }
        }
        
        [XmlElementAttribute("Specification", Order=5)]
        public SpecificationType[] Specification {
            get {
                return this.specificationField;
            }
            set {
                this.specificationField = value;
                this.RaisePropertyChanged("Specification");
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private ItemIDType[] itemIDField;
        
        private bool serviceIndicatorField;
        
        private bool serviceIndicatorFieldSpecified;
        
        private DescriptionType[] descriptionField;
        
        private NoteType[] noteField;
        
        private ClassificationType[] classificationField;

        private SpecificationType[] specificationField;
    }
}
