// Client of the MedianetService service, written as svcutil writes it from the contract and its
// messages (the generated file was missing).
namespace Solbetia.PartnerServices.CDS.ServiceAgent.MedianetService {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MedianetServiceClient : System.ServiceModel.ClientBase<MedianetService>, MedianetService {

        public MedianetServiceClient() {
        }

        public MedianetServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInfoForMedianetAssessmentResponse MedianetService.getInfoForMedianetAssessment(getInfoForMedianetAssessmentRequest request) {
            return base.Channel.getInfoForMedianetAssessment(request);
        }

        public deviceList getInfoForMedianetAssessment(string applicationId, string transactionId) {
            getInfoForMedianetAssessmentRequest inValue = new getInfoForMedianetAssessmentRequest();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            getInfoForMedianetAssessmentResponse retVal = ((MedianetService)(this)).getInfoForMedianetAssessment(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMedianetCustomerReportResponse MedianetService.getMedianetCustomerReport(getMedianetCustomerReportRequest request) {
            return base.Channel.getMedianetCustomerReport(request);
        }

        public byte[] getMedianetCustomerReport(string applicationId, string transactionId, reportFormat format) {
            getMedianetCustomerReportRequest inValue = new getMedianetCustomerReportRequest();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            inValue.format = format;
            getMedianetCustomerReportResponse retVal = ((MedianetService)(this)).getMedianetCustomerReport(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMedianetReportResponse MedianetService.getMedianetReport(getMedianetReportRequest request) {
            return base.Channel.getMedianetReport(request);
        }

        public deviceList getMedianetReport(string applicationId, string transactionId) {
            getMedianetReportRequest inValue = new getMedianetReportRequest();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            getMedianetReportResponse retVal = ((MedianetService)(this)).getMedianetReport(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMedianetSalesReportResponse MedianetService.getMedianetSalesReport(getMedianetSalesReportRequest request) {
            return base.Channel.getMedianetSalesReport(request);
        }

        public byte[] getMedianetSalesReport(string applicationId, string transactionId, reportFormat format) {
            getMedianetSalesReportRequest inValue = new getMedianetSalesReportRequest();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            inValue.format = format;
            getMedianetSalesReportResponse retVal = ((MedianetService)(this)).getMedianetSalesReport(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        runMedianetAssessmentResponse MedianetService.runMedianetAssessment(runMedianetAssessmentRequest1 request) {
            return base.Channel.runMedianetAssessment(request);
        }

        public string runMedianetAssessment(runMedianetAssessmentRequest runMedianetAssessmentRequest) {
            runMedianetAssessmentRequest1 inValue = new runMedianetAssessmentRequest1();
            inValue.runMedianetAssessmentRequest = runMedianetAssessmentRequest;
            runMedianetAssessmentResponse retVal = ((MedianetService)(this)).runMedianetAssessment(inValue);
            return retVal.runMedianetAssessmentStatus;
        }
    }

    #pragma warning restore 1591
}
