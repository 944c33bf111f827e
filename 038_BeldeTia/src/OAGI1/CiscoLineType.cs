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
    public class CiscoLineType : INotifyPropertyChanged {
        
        private bool cBNConfirmedIndicatorField;
        
        private bool cBNConfirmedIndicatorFieldSpecified;
        
        private string buyMethodField;
        
        private ConfigurationReferenceType[] configurationReferenceField;
        
        private ConfiguratorInformationType configuratorInformationField;
        
        private ConfigurationMessagesType[] configurationMessagesField;
        
        [XmlElementAttribute(Order=0)]
        public bool CBNConfirmedIndicator {
            get {
                return this.cBNConfirmedIndicatorField;
            }
            set {
                this.cBNConfirmedIndicatorField = value;
                this.RaisePropertyChanged("CBNConfirmedIndicator");
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool CBNConfirmedIndicatorSpecified {
            get {
                return this.cBNConfirmedIndicatorFieldSpecified;
            }
            set {
                this.cBNConfirmedIndicatorFieldSpecified = value;
                this.RaisePropertyChanged("CBNConfirmedIndicatorSpecified");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string BuyMethod {
            get {
                return this.buyMethodField;
            }
            set {
                this.buyMethodField = value;
                this.RaisePropertyChanged("BuyMethod");
            }
        }
        
        [XmlElementAttribute("ConfigurationReference", Order=2)]
        public ConfigurationReferenceType[] ConfigurationReference {
            get {
                return this.configurationReferenceField;
            }
            set {
                this.configurationReferenceField = value;
                this.RaisePropertyChanged("ConfigurationReference");
            }
        }

        [XmlElementAttribute(Order=3)]
        public ConfiguratorInformationType ConfiguratorInformation {
            get {
                return this.configuratorInformationField;
            }
            set {
                this.configuratorInformationField = value;
                this.RaisePropertyChanged("ConfiguratorInformation");
            }
        }
        
        [XmlElementAttribute("ConfigurationMessages", Order=4)]
        public ConfigurationMessagesType[] ConfigurationMessages {
            get {
                return this.configurationMessagesField;
            }
            set {
                this.configurationMessagesField = value;
                this.RaisePropertyChanged("ConfigurationMessages");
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
