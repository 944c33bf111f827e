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
    [XmlIncludeAttribute(typeof(ShowConfigurationType))]
    [XmlIncludeAttribute(typeof(GetConfigurationType))]
    [XmlIncludeAttribute(typeof(ShowCustomerPartyMasterType))]
    [XmlIncludeAttribute(typeof(GetCustomerPartyMasterType))]
    [XmlIncludeAttribute(typeof(ShowConfigurationSetType))]
    [XmlIncludeAttribute(typeof(GetConfigurationSetType))]
    [XmlIncludeAttribute(typeof(AcknowledgeConfigurationType))]
    [XmlIncludeAttribute(typeof(ProcessConfigurationType))]
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class BusinessObjectDocumentType : INotifyPropertyChanged {
        
        private ApplicationAreaType applicationAreaField;
        
        private string releaseIDField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public ApplicationAreaType ApplicationArea {
            get {
                return this.applicationAreaField;
            }
            set {
                this.applicationAreaField = value;
                this.RaisePropertyChanged("ApplicationArea");
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute(DataType="normalizedString")]
        public string releaseID {
            get {
                return this.releaseIDField;
            }
            set {
                this.releaseIDField = value;
                this.RaisePropertyChanged("releaseID");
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
