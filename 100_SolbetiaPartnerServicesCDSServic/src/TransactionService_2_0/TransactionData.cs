// Data types of the transaction service that the generated file was missing, written as
// svcutil writes them, with the members the agent reads.
namespace Solbetia.PartnerServices.CDS.ServiceAgent.TransactionService_2_0 {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class DeviceData {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string partyReferenceId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public Physical physical { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string urlInfo { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class TransactionStatusResponse {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string transactionId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string transactionStatus { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class TransactionSummary {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string transactionId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string transactionName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string transactionStatus { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class TransactionsList {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string transactionId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string transactionName { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class PendingDevice {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string pendingDeviceCount { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string processingTime { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class Software {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string softwareType { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string softwareVersion { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.transaction2_0.suta.sts.cisco.com")]
    public partial class SoftwareSummary {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string softwareType { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string softwareVersion { get; set; }
    }

    #pragma warning restore 1591
}
