using System;
using System.Xml.Serialization;

namespace BeldeTia.CatalogAPI.Response
{
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApplicationAreaType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.openapplications.org/oagis/10")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public partial class ApplicationAreaBaseType
    {
        private SenderType senderField;

        private IntermediaryType[] intermediaryField;

        private ReceiverType[] receiverField;

        private string creationDateTimeField;

        private SignatureType signatureField;

        private IDType scenarioIDField;

        private IDType correlationIDField;

        private IDType bODIDField;

        /// <remarks/>
        public SenderType Sender
        {
            get
            {
                return this.senderField;
            }
            set
            {
                this.senderField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Intermediary")]
        public IntermediaryType[] Intermediary
        {
            get
            {
                return this.intermediaryField;
            }
            set
            {
                this.intermediaryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Receiver")]
        public ReceiverType[] Receiver
        {
            get
            {
                return this.receiverField;
            }
            set
            {
                this.receiverField = value;
            }
        }

        /// <remarks/>
        public string CreationDateTime
        {
            get
            {
                return this.creationDateTimeField;
            }
            set
            {
                this.creationDateTimeField = value;
            }
        }

        /// <remarks/>
        public SignatureType Signature
        {
            get
            {
                return this.signatureField;
            }
            set
            {
                this.signatureField = value;
            }
        }

        /// <remarks/>
        public IDType ScenarioID
        {
            get
            {
                return this.scenarioIDField;
            }
            set
            {
                this.scenarioIDField = value;
            }
        }

        /// <remarks/>
        public IDType CorrelationID
        {
            get
            {
                return this.correlationIDField;
            }
            set
            {
                this.correlationIDField = value;
            }
        }

        /// <remarks/>
        public IDType BODID
        {
            get
            {
                return this.bODIDField;
            }
            set
            {
                this.bODIDField = value;
            }
        }
    }
}
