/*
 * Holds the plain data types and WCF message contracts the service agent uses for its SOAP calls:
 * report submission, IPv6 scorecard and IPv6 assessment report requests with their responses, plus
 * credential, PSIRT match and field notice holders. The XML shape on the wire comes from the
 * attributes, not the property names. MessageContract sets each wrapper element, and
 * MessageBodyMember fixes each child's name, namespace and order. Response wrappers sit in the
 * "urn:suta" namespace and return their payload in an unqualified "return" element.
 */
namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    using System;
    using System.Security;
    using System.ServiceModel.Dispatcher;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Xml;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Xml.Serialization;
    using Solbetia.PartnerServices.CDS.Entities;
    using Solbetia.PartnerServices.CDS.Utils;
    using Solbetia.PartnerServices.CDS.IServiceAgent;

    /// <summary>
    /// Carries a username and password as given, with no checks on either value.
    /// </summary>
    public class Credentials
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Every match field is kept as a string, including confidence, so no parsing or range check
    /// happens here.
    /// </summary>
    public class PsirtDeviceData : IPsirtDeviceData
    {
        /// <summary>
        /// Item ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Reason for match made
        /// </summary>
        public string MatchReason { get; set; }

        /// <summary>
        /// Confidence of match
        /// </summary>
        public string MatchConfidence { get; set; }
    }

    /// <summary>
    /// Both dates are nullable, so a notice that lacks a publish or revision date keeps null
    /// instead of a default DateTime.
    /// </summary>
    public class FNInfo : IFNInfo
    {
        /// <summary>
        /// DDTS ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Distribution Code
        /// </summary>
        public string DistributionCode { get; set; }

        /// <summary>
        /// The name of the field notice
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The URL to the field notice document
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Field Notice first publish date
        /// </summary>
        public Nullable<DateTime> FirstPublishDate { get; set; }

        /// <summary>
        /// Last revision date
        /// </summary>
        public Nullable<DateTime> LastRevision { get; set; }

        /// <summary>
        /// Published user
        /// </summary>
        public string PublishUser { get; set; }

        /// <summary>
        /// Status of the field notice
        /// </summary>
        public string Status { get; set; }
    }

    /// <summary>
    /// Serializes as a submitReport element whose only body part is the request object.
    /// ServiceKnownType lets the serializer resolve that nested type.
    /// </summary>
    [MessageContract(WrapperName = "submitReport")]
    [ServiceKnownType(typeof(SubmitReportRequestObject))]
    public class SubmitReportRequestObjectWrapper
    {
        /// <summary>
        /// Leaves IPv6ReportSubmissionRequest null, so a caller using this constructor must set it
        /// before the message is sent.
        /// </summary>
        public SubmitReportRequestObjectWrapper ()
        {
        }

        /// <summary>
        /// A null userId or customerId becomes "?", so the userId and customerName elements always
        /// carry text. For example, ("app", "tx") yields UserId "?" and CustomerName "?". Note that
        /// customerId fills CustomerName.
        /// </summary>
        public SubmitReportRequestObjectWrapper (string applicationId, string transactionId, string userId = null,
            string customerId = null)
        {
            this.IPv6ReportSubmissionRequest = new SubmitReportRequestObject
            {
                ApplicationId = applicationId,
                TransactionId = transactionId,
                UserId = (userId == null ? "?" : userId),
                CustomerName = (customerId == null ? "?" : customerId)
            };

        }

        /// <summary>
        /// The empty namespace makes ipv6ReportSubmissionRequest an unqualified child of the
        /// submitReport wrapper.
        /// </summary>
        [MessageBodyMember(Name = "ipv6ReportSubmissionRequest", Namespace = "")]
        public SubmitReportRequestObject IPv6ReportSubmissionRequest { get; set; }
    }

    [MessageContract]
    public class SubmitReportRequestObject
    {
        /// <summary>
        /// Each property carries both XmlElement and MessageBodyMember, so the lowercase element
        /// name is the same under either serializer. Order fixes the sequence as applicationId,
        /// transactionId, userId, customerName.
        /// </summary>
        [XmlElement(ElementName = "applicationId")]
        [MessageBodyMember(Name = "applicationId", Order = 0)]
        public string ApplicationId
        {
            get;
            set;
        }

        [XmlElement(ElementName = "transactionId")]
        [MessageBodyMember(Name = "transactionId", Order = 1)]
        public string TransactionId
        {
            get;
            set;
        }

        [XmlElement(ElementName = "userId")]
        [MessageBodyMember(Name = "userId", Order = 2)]
        public string UserId
        {
            get;
            set;
        }

        [XmlElement(ElementName = "customerName")]
        [MessageBodyMember(Name = "customerName", Order = 3)]
        public string CustomerName
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The status comes back in an unqualified "return" element inside a submitReportResponse
    /// wrapper in "urn:suta".
    /// </summary>
    [MessageContract(WrapperNamespace = "urn:suta", WrapperName = "submitReportResponse")]
    public class SubmitReportResponse
    {
        [MessageBodyMember(Name = "return", Namespace = "")]
        public SubmitReportResponseStatus Status { get; set; }
    }

    /// <summary>
    /// Sends the same identifiers as a submission except customerName. Its unqualified elements
    /// follow the order applicationId, transactionId, userId.
    /// </summary>
    [MessageContract(WrapperName = "getIpv6Scorecard")]
    public class IPv6ScorecardRequest
    {
        [XmlElement(ElementName = "applicationId")]
        [MessageBodyMember(Name = "applicationId", Namespace = "", Order = 0)]
        public string ApplicationId
        {
            get;
            set;
        }

        [XmlElement(ElementName = "transactionId")]
        [MessageBodyMember(Name = "transactionId", Namespace = "", Order = 1)]
        public string TransactionId
        {
            get;
            set;
        }

        [XmlElement(ElementName = "userId")]
        [MessageBodyMember(Name = "userId", Namespace = "", Order = 2)]
        public string UserId
        {
            get;
            set;
        }
    }

    /// <summary>
    /// ServiceKnownType lets the returned IPv6ScorecardResponse inside "return" be resolved when
    /// the reply is read.
    /// </summary>
    [MessageContract(WrapperNamespace = "urn:suta", WrapperName = "getIpv6ScorecardResponse")]
    [ServiceKnownType(typeof(IPv6ScorecardResponse))]
    public class IPv6ScorecardResponseWrapper
    {
        [MessageBodyMember(Name = "return", Namespace = "")]
        public IPv6ScorecardResponse Response { get; set; }
    }

    /// <summary>
    /// WrapperName is the operation element name the service receives, so changing its text changes
    /// the request on the wire.
    /// </summary>
    [MessageContract(WrapperName = "getIpv6AssesmentReport")]
    public class IPv6AssesmentReportRequestObject
    {
        [XmlElement(ElementName = "applicationId")]
        [MessageBodyMember(Name = "applicationId", Namespace = "", Order = 0)]
        public string ApplicationId
        {
            get;
            set;
        }

        [XmlElement(ElementName = "transactionId")]
        [MessageBodyMember(Name = "transactionId", Namespace = "", Order = 1)]
        public string TransactionId
        {
            get;
            set;
        }

        [XmlElement(ElementName = "userId")]
        [MessageBodyMember(Name = "userId", Namespace = "", Order = 2)]
        public string UserId
        {
            get;
            set;
        }
    }

    [MessageContract(WrapperNamespace = "urn:suta", WrapperName = "getIpv6AssesmentReportResponse")]
    public class IPv6AssesmentReportResponse
    {
        /// <summary>
        /// The report arrives as base64 text in "return", and the serializer decodes it into raw
        /// bytes here.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        [MessageBodyMember(Name = "return", Namespace = "")]
        public byte[] WordReport { get; set; }
    }
}
