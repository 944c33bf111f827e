/*
 * WCF message contracts for a getServiceStatus call. The request wraps customerName and
 * transactionId in a getServiceStatus element in the urn:suta namespace. The reply arrives as a
 * getServiceStatusResponse wrapper whose return element holds the three status strings, and a
 * separate contract describes a fault detail that carries an error code.
 */
using System.ServiceModel;
using System.Xml.Serialization;

namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    [MessageContract(IsWrapped = true, WrapperName = "getServiceStatus", WrapperNamespace = "urn:suta")]
    public class GetServiceStatusRequest
    {
        [MessageBodyMember(Namespace = "urn:suta", Name = "customerName")]
        public string CustomerName { get; set; }

        /// <summary>
        /// An empty namespace makes transactionId serialize unqualified inside the urn:suta
        /// wrapper, unlike customerName.
        /// </summary>
        [MessageBodyMember(Namespace = "", Name = "transactionId")]
        public string TransactionId { get; set; }
    }

    [ServiceKnownType(typeof(GetServiceStatusResponse))]
    [MessageContract(IsWrapped = true, WrapperName = "getServiceStatusResponse", WrapperNamespace = "urn:suta")]
    public class GetServiceStatusResponseWrapper
    {
        [MessageBodyMember(Name = "return", Namespace = "")]
        public GetServiceStatusResponse ServiceStatusResponse { get; set; }
    }

    [MessageContract]
    public class GetServiceStatusResponse
    {
        /// <summary>
        /// The XmlElement names and Order values take effect only when this contract is serialized
        /// with XmlSerializer.
        /// </summary>
        [MessageBodyMember]
        [XmlElement(ElementName = "cosStatus", Order = 0)]
        public string CosStatus { get; set; }

        [XmlElement(ElementName = "ipv6Status", Order = 1)]
        [MessageBodyMember]
        public string IPv6Status { get; set; }

        [MessageBodyMember]
        [XmlElement(ElementName = "medianetStatus", Order = 2)]
        public string MedianetStatus { get; set; }
    }

    [MessageContract(WrapperName = "detail", WrapperNamespace = "urn:suta")]
    public class ServiceStatusFaultException
    {
        [MessageBodyMember]
        [XmlElement(ElementName = "errorCode", Order = 0)]
        public string ErrorCode { get; set; }
    }
}
