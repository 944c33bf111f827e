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
    public class ApplicationAreaType : INotifyPropertyChanged {

        private SenderType senderField;

        private ReceiverType[] receiverField;

        private string creationDateTimeField;
        
        private IdentifierType1 bODIDField;
        
        private UserAreaType userAreaField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public SenderType Sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
                this.RaisePropertyChanged("Sender");
            }
        }

        /// <remarks/>
        [XmlElementAttribute("Receiver", Order=1)]
        public ReceiverType[] Receiver
        {
            get
            {
                return this.receiverField;
            }
            set
            {
                this.receiverField = value;
                this.RaisePropertyChanged("Receiver");
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public string CreationDateTime {
            get {
                return this.creationDateTimeField;
            }
            set {
                this.creationDateTimeField = value;
                this.RaisePropertyChanged("CreationDateTime");
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3)]
        public IdentifierType1 BODID {
            get {
                return this.bODIDField;
            }
            set {
                this.bODIDField = value;
                this.RaisePropertyChanged("BODID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public UserAreaType UserArea
        {
            get
            {
                return this.userAreaField;
            }
            set
            {
                this.userAreaField = value;
                this.RaisePropertyChanged("UserArea");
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
