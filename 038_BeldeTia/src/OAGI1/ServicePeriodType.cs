using System.Xml.Serialization;

namespace BeldeTia.OAGI1 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:cisco:b2bngc:services:1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ServicePeriodType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.DateTime serviceStartDateField;
        
        private string serviceDurationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime ServiceStartDate {
            get {
                return this.serviceStartDateField;
            }
            set {
                this.serviceStartDateField = value;
                this.RaisePropertyChanged("ServiceStartDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ServiceDuration {
            get {
                return this.serviceDurationField;
            }
            set {
                this.serviceDurationField = value;
                this.RaisePropertyChanged("ServiceDuration");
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
