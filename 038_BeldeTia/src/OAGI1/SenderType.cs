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
    [XmlTypeAttribute(Namespace="http://www.openapplications.org/oagis/9")]
    public class SenderType : INotifyPropertyChanged {
        
        private IdentifierType1 logicalIDField;
        
        private IdentifierType1 componentIDField;
        
        private IdentifierType1 referenceIDField;

        private IdentifierType1 authorizationIDField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public IdentifierType1 LogicalID {
            get {
                return this.logicalIDField;
            }
            set {
                this.logicalIDField = value;
                this.RaisePropertyChanged("LogicalID");
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public IdentifierType1 ComponentID {
            get {
                return this.componentIDField;
            }
            set {
                this.componentIDField = value;
                this.RaisePropertyChanged("ComponentID");
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public IdentifierType1 ReferenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
                this.RaisePropertyChanged("ReferenceID");
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3)]
        public IdentifierType1 AuthorizationID {
            get {
                return this.authorizationIDField;
            }
            set {
                this.authorizationIDField = value;
                this.RaisePropertyChanged("AuthorizationID");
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
