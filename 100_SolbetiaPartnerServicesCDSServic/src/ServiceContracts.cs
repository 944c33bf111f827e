/*
 * Declares the WCF contracts, each with one operation, that the service agent opens channels on
 * for the CDS status and IPv6 report services. Every contract shares the urn:suta namespace, uses
 * the operation's name as its SOAP action, and serializes its messages with the XmlSerializer.
 */
namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    using System.ServiceModel;

    // Service contracts of the CDS status and IPv6 services that the agent opens channels on
    // (their files were missing); the messages are the ones in service.cs and
    // GetServiceStatusContracts.cs.

    [ServiceContract(Namespace = "urn:suta")]
    public interface IStatusServices
    {
        /// <summary>
        /// The Action string goes into each request's SOAP action header, so it must match the
        /// operation name the service expects.
        /// </summary>
        [OperationContract(Action = "getServiceStatus", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetServiceStatusResponseWrapper GetServiceStatus(GetServiceStatusRequest request);
    }

    [ServiceContract(Namespace = "urn:suta")]
    public interface IIPv6SubmitReportService
    {
        [OperationContract(Action = "submitReport", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        SubmitReportResponse SubmitReport(SubmitReportRequestObjectWrapper request);
    }

    [ServiceContract(Namespace = "urn:suta")]
    public interface IIPv6ScorecardService
    {
        /// <summary>
        /// XmlSerializerFormat with SupportFaults also serializes the operation's SOAP faults with
        /// the XmlSerializer.
        /// </summary>
        [OperationContract(Action = "getIpv6Scorecard", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        IPv6ScorecardResponseWrapper GetIpv6Scorecard(IPv6ScorecardRequest request);
    }

    [ServiceContract(Namespace = "urn:suta")]
    public interface IIPv6AssesmentReportService
    {
        [OperationContract(Action = "getIpv6AssesmentReport", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        IPv6AssesmentReportResponse GetIpv6AssesmentReport(IPv6AssesmentReportRequestObject request);
    }
}
