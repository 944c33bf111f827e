// Message contracts of the TransactionService_2_0 service, written as svcutil writes them from the client's
// convenience methods (the generated file was missing).
namespace Solbetia.PartnerServices.CDS.ServiceAgent.TransactionService_2_0 {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="abortTransactionResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class abortTransaction_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string abortTransactionReturn;
        public abortTransaction_2_0Response() {
        }
        public abortTransaction_2_0Response(string abortTransactionReturn) {
            this.abortTransactionReturn = abortTransactionReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPendingDevicesProcessingTime", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getPendingDevicesProcessingTime_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        public getPendingDevicesProcessingTime_2_0Request() {
        }
        public getPendingDevicesProcessingTime_2_0Request(string applicationId, string transactionId) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPendingDevicesProcessingTimeResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getPendingDevicesProcessingTime_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public PendingDevice getPendingDevicesProcessingTimeReturn;
        public getPendingDevicesProcessingTime_2_0Response() {
        }
        public getPendingDevicesProcessingTime_2_0Response(PendingDevice getPendingDevicesProcessingTimeReturn) {
            this.getPendingDevicesProcessingTimeReturn = getPendingDevicesProcessingTimeReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getTransactionData", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getTransactionData_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("partyReferenceIds")]
        public string[] partyReferenceIds;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=3)]
        public string downloadType;
        public getTransactionData_2_0Request() {
        }
        public getTransactionData_2_0Request(string applicationId, string transactionId, string[] partyReferenceIds, string downloadType) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
            this.partyReferenceIds = partyReferenceIds;
            this.downloadType = downloadType;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getTransactionDataResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getTransactionData_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getTransactionDataReturn")]
        public DeviceData[] getTransactionDataReturn;
        public getTransactionData_2_0Response() {
        }
        public getTransactionData_2_0Response(DeviceData[] getTransactionDataReturn) {
            this.getTransactionDataReturn = getTransactionDataReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getTransactions", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getTransactions_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string userId;
        public getTransactions_2_0Request() {
        }
        public getTransactions_2_0Request(string userId) {
            this.userId = userId;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getTransactionsResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getTransactions_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getTransactionsReturn")]
        public TransactionsList[] getTransactionsReturn;
        public getTransactions_2_0Response() {
        }
        public getTransactions_2_0Response(TransactionsList[] getTransactionsReturn) {
            this.getTransactionsReturn = getTransactionsReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getTransactionStatus", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getTransactionStatus_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        public getTransactionStatus_2_0Request() {
        }
        public getTransactionStatus_2_0Request(string applicationId, string transactionId) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getTransactionStatusResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getTransactionStatus_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public TransactionStatusResponse getTransactionStatusReturn;
        public getTransactionStatus_2_0Response() {
        }
        public getTransactionStatus_2_0Response(TransactionStatusResponse getTransactionStatusReturn) {
            this.getTransactionStatusReturn = getTransactionStatusReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getTransactionSummary", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getTransactionSummary_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string userId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=2)]
        public string customerName;
        public getTransactionSummary_2_0Request() {
        }
        public getTransactionSummary_2_0Request(string applicationId, string userId, string customerName) {
            this.applicationId = applicationId;
            this.userId = userId;
            this.customerName = customerName;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getTransactionSummaryResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getTransactionSummary_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getTransactionSummaryReturn")]
        public TransactionSummary[] getTransactionSummaryReturn;
        public getTransactionSummary_2_0Response() {
        }
        public getTransactionSummary_2_0Response(TransactionSummary[] getTransactionSummaryReturn) {
            this.getTransactionSummaryReturn = getTransactionSummaryReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getValidVersions", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getValidVersions_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        public getValidVersions_2_0Request() {
        }
        public getValidVersions_2_0Request(string applicationId) {
            this.applicationId = applicationId;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getValidVersionsResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getValidVersions_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getValidVersionsReturn")]
        public string[] getValidVersionsReturn;
        public getValidVersions_2_0Response() {
        }
        public getValidVersions_2_0Response(string[] getValidVersionsReturn) {
            this.getValidVersionsReturn = getValidVersionsReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="isValidVersion", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class isValidVersion_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string versionNo;
        public isValidVersion_2_0Request() {
        }
        public isValidVersion_2_0Request(string applicationId, string versionNo) {
            this.applicationId = applicationId;
            this.versionNo = versionNo;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="isValidVersionResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class isValidVersion_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public bool isValidVersionReturn;
        public isValidVersion_2_0Response() {
        }
        public isValidVersion_2_0Response(bool isValidVersionReturn) {
            this.isValidVersionReturn = isValidVersionReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="purgeTransactionData", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class purgeTransactionData_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        public purgeTransactionData_2_0Request() {
        }
        public purgeTransactionData_2_0Request(string applicationId, string transactionId) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="purgeTransactionDataResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class purgeTransactionData_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string purgeTransactionDataReturn;
        public purgeTransactionData_2_0Response() {
        }
        public purgeTransactionData_2_0Response(string purgeTransactionDataReturn) {
            this.purgeTransactionDataReturn = purgeTransactionDataReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="reProfileTransaction", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class reProfileTransaction_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        public reProfileTransaction_2_0Request() {
        }
        public reProfileTransaction_2_0Request(string applicationId, string transactionId) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="reProfileTransactionResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class reProfileTransaction_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string reProfileTransactionReturn;
        public reProfileTransaction_2_0Response() {
        }
        public reProfileTransaction_2_0Response(string reProfileTransactionReturn) {
            this.reProfileTransactionReturn = reProfileTransactionReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadComplete", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class uploadComplete_2_0Request {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        public uploadComplete_2_0Request() {
        }
        public uploadComplete_2_0Request(string applicationId, string transactionId) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadCompleteResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class uploadComplete_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string uploadCompleteReturn;
        public uploadComplete_2_0Response() {
        }
        public uploadComplete_2_0Response(string uploadCompleteReturn) {
            this.uploadCompleteReturn = uploadCompleteReturn;
        }
    }
    #pragma warning restore 1591
}
