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
    public class ConfiguratorInformationType : INotifyPropertyChanged {
        
        private TextType1 configurationPathField;
        
        private TextType1 itemPathField;
        
        private TextType1 productConfigurationReferenceField;
        
        private decimal configurationSequenceField;
        
        private CodeType1 configurationSelectCodeField;
        
        public ConfiguratorInformationType() {
            this.configurationSequenceField = decimal.Parse("0");
        }
        
        [XmlElementAttribute(Order=0)]
        public TextType1 ConfigurationPath {
            get {
                return this.configurationPathField;
            }
            set {
                this.configurationPathField = value;
                this.RaisePropertyChanged("ConfigurationPath");
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public TextType1 ItemPath {
            get {
                return this.itemPathField;
            }
            set {
                this.itemPathField = value;
                this.RaisePropertyChanged("ItemPath");
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public TextType1 ProductConfigurationReference {
            get {
                return this.productConfigurationReferenceField;
            }
            set {
                this.productConfigurationReferenceField = value;
                this.RaisePropertyChanged("ProductConfigurationReference");
            }
        }

        [XmlElementAttribute(Order=3)]
        [DefaultValueAttribute(typeof(decimal), "0")]
        public decimal ConfigurationSequence {
            get {
                return this.configurationSequenceField;
            }
            set {
                this.configurationSequenceField = value;
                this.RaisePropertyChanged("ConfigurationSequence");
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public CodeType1 ConfigurationSelectCode {
            get {
                return this.configurationSelectCodeField;
            }
            set {
                this.configurationSelectCodeField = value;
                this.RaisePropertyChanged("ConfigurationSelectCode");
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
