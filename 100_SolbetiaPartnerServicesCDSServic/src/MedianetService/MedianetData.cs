// Data types of the Medianet service that the generated file was missing, written as svcutil
// writes them, with the members the agent sets and reads.
namespace Solbetia.PartnerServices.CDS.ServiceAgent.MedianetService {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class runMedianetAssessmentRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string applicationId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string transactionId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public runMedianetAssessmentRequestQuestionnaire questionnaire { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class runMedianetAssessmentRequestQuestionnaire {
        [System.Xml.Serialization.XmlElementAttribute("devices", Order=0)]
        public runMedianetAssessmentRequestQuestionnaireDevice[] devices { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class runMedianetAssessmentRequestQuestionnaireDevice {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string deviceId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("focusAreas", Order=1)]
        public string[] focusAreas { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string pin { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class deviceList {
        [System.Xml.Serialization.XmlElementAttribute("devices", Order=0)]
        public deviceDTO[] devices { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:suta")]
    public partial class deviceDTO {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string deviceId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("focusArea", Order=1)]
        public string[] focusArea { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool medianetEnabled { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string pin { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string ipAddress { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string productFamily { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string recommendedPackage { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string managedDeviceId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string physicalElementId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public string softwareElementId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public string softwareVersion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public string trxnId { get; set; }
    }

    #pragma warning restore 1591
}
