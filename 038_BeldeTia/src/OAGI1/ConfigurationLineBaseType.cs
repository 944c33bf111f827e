using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BeldeTia.OAGI1 {
    [GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlIncludeAttribute(typeof(ConfigurationLineType))]
    [XmlTypeAttribute(Namespace="urn:cisco:b2b:bod:services:1.0")]
    public class ConfigurationLineBaseType : INotifyPropertyChanged {
        
        private IdentifierType1 lineNumberField;
        
        private ConfiguredItemType[] configuredItemField;
        
        [XmlElementAttribute(Namespace="http://www.openapplications.org/oagis/9", Order=0)]
        public IdentifierType1 LineNumber {
            get {
                return this.lineNumberField;
            }
            set {
                this.lineNumberField = value;
                this.RaisePropertyChanged("LineNumber");
            }
        }
        
        [XmlElementAttribute("ConfiguredItem", Order=1)]
        public ConfiguredItemType[] ConfiguredItem {
            get {
                return this.configuredItemField;
            }
            set {
                this.configuredItemField = value;
                this.RaisePropertyChanged("ConfiguredItem");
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
