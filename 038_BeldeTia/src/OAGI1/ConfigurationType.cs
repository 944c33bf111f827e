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
    [XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public class ConfigurationType : INotifyPropertyChanged {
        
        private ConfigurationHeaderType configurationHeaderField;
        
        private ConfigurationLineType[] configurationLineField;

        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public ConfigurationHeaderType ConfigurationHeader {
            get {
                return this.configurationHeaderField;
            }
            set {
                this.configurationHeaderField = value;
                this.RaisePropertyChanged("ConfigurationHeader");
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("ConfigurationLine", Order=1)]
        public ConfigurationLineType[] ConfigurationLine {
            get {
                return this.configurationLineField;
            }
            set {
                this.configurationLineField = value;
                this.RaisePropertyChanged("ConfigurationLine");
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
