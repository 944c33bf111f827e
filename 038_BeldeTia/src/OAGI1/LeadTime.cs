using System.Xml.Serialization;

namespace BeldeTia.OAGI1 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LeadTime : object, System.ComponentModel.INotifyPropertyChanged {
        
        private MinimumLeadTime minimumLeadTimeField;
        
        private MaximumLeadTime maximumLeadTimeField;
        
        private Status statusField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public MinimumLeadTime MinimumLeadTime {
            get {
                return this.minimumLeadTimeField;
            }
            set {
                this.minimumLeadTimeField = value;
                this.RaisePropertyChanged("MinimumLeadTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MaximumLeadTime MaximumLeadTime {
            get {
                return this.maximumLeadTimeField;
            }
            set {
                this.maximumLeadTimeField = value;
                this.RaisePropertyChanged("MaximumLeadTime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Status Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
