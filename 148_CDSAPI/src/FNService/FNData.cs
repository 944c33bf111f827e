// Data types of Cisco's CDS field-notice service as the proxy generator writes them (the generated file was
// missing), the same schema types the service agent (100) uses.
namespace CDSAPI.FNService {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.fn2_0.suta.sts.cisco.com")]
    public partial class FN {
        [System.Xml.Serialization.XmlElementAttribute("deviceFN", Order=0)]
        public DeviceFN[] deviceFN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string partyRefId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string transactionId { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.fn2_0.suta.sts.cisco.com")]
    public partial class DeviceFN {
        [System.Xml.Serialization.XmlElementAttribute("fnId", Order=0)]
        public string[] fnId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("matchConfidence", Order=1)]
        public string[] matchConfidence { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("matchReason", Order=2)]
        public string[] matchReason { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valueobject.fn2_0.suta.sts.cisco.com")]
    public partial class FNDetails {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string distributionCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string fieldNoticeName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string fieldNoticeURL { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<System.DateTime> firstPublishDate { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string fnId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<System.DateTime> lastRevisionDate { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string publishUserId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string status { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string caveat { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public string fieldNoticeTypeCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public string isSerialNumberAvailableCode { get; set; }
    }

    #pragma warning restore 1591
}
