// Message contracts of the Medianet service, written as svcutil writes them (the generated
// file was missing): the operations the contract names, with the members the agent sets and reads.
namespace Solbetia.PartnerServices.CDS.ServiceAgent.MedianetService {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getInfoForMedianetAssessment", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getInfoForMedianetAssessmentRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        public getInfoForMedianetAssessmentRequest() {
        }
        public getInfoForMedianetAssessmentRequest(string applicationId, string transactionId) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getInfoForMedianetAssessmentResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getInfoForMedianetAssessmentResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public deviceList @return;
        public getInfoForMedianetAssessmentResponse() {
        }
        public getInfoForMedianetAssessmentResponse(deviceList @return) {
            this.@return = @return;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMedianetCustomerReport", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getMedianetCustomerReportRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=2)]
        public reportFormat format;
        public getMedianetCustomerReportRequest() {
        }
        public getMedianetCustomerReportRequest(string applicationId, string transactionId, reportFormat format) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
            this.format = format;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMedianetCustomerReportResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getMedianetCustomerReportResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public byte[] @return;
        public getMedianetCustomerReportResponse() {
        }
        public getMedianetCustomerReportResponse(byte[] @return) {
            this.@return = @return;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMedianetReport", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getMedianetReportRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        public getMedianetReportRequest() {
        }
        public getMedianetReportRequest(string applicationId, string transactionId) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMedianetReportResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getMedianetReportResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public deviceList @return;
        public getMedianetReportResponse() {
        }
        public getMedianetReportResponse(deviceList @return) {
            this.@return = @return;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMedianetSalesReport", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getMedianetSalesReportRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=2)]
        public reportFormat format;
        public getMedianetSalesReportRequest() {
        }
        public getMedianetSalesReportRequest(string applicationId, string transactionId, reportFormat format) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
            this.format = format;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getMedianetSalesReportResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getMedianetSalesReportResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return")]
        public byte[] @return;
        public getMedianetSalesReportResponse() {
        }
        public getMedianetSalesReportResponse(byte[] @return) {
            this.@return = @return;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="runMedianetAssessment", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class runMedianetAssessmentRequest1 {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public runMedianetAssessmentRequest runMedianetAssessmentRequest;
        public runMedianetAssessmentRequest1() {
        }
        public runMedianetAssessmentRequest1(runMedianetAssessmentRequest runMedianetAssessmentRequest) {
            this.runMedianetAssessmentRequest = runMedianetAssessmentRequest;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="runMedianetAssessmentResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class runMedianetAssessmentResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string runMedianetAssessmentStatus;
        public runMedianetAssessmentResponse() {
        }
        public runMedianetAssessmentResponse(string runMedianetAssessmentStatus) {
            this.runMedianetAssessmentStatus = runMedianetAssessmentStatus;
        }
    }
    #pragma warning restore 1591
}
