// Client proxy of Cisco's CDS transaction service as wsdl.exe writes it (the generated file was missing;
// the event-handler delegates are in Reference.cs beside it), on the suite's CDSASynchWebService.
namespace CDSAPI.TransactionService {
    using System.Web.Services.Protocols;
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TransactionService_2_0SoapBinding", Namespace="urn:suta")]
    public partial class TransactionService_2_0 : CDSAPI.CDSASynchWebService {

        private System.Threading.SendOrPostCallback createNewTransaction_2_0OperationCompleted;
        public event createNewTransaction_2_0CompletedEventHandler createNewTransaction_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("createNewTransaction", RequestElementName="createNewTransaction", RequestNamespace="urn:suta", ResponseElementName="createNewTransactionResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("createNewTransactionReturn", IsNullable=true)]
        public string createNewTransaction_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string registrationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string serviceType, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string ktnReportRequested) {
            object[] results = this.Invoke("createNewTransaction_2_0", new object[] {applicationId, registrationId, transactionName, serviceType, ktnReportRequested});
            return ((string)(results[0]));
        }

        public void createNewTransaction_2_0Async(string applicationId, string registrationId, string transactionName, string serviceType, string ktnReportRequested) {
            this.createNewTransaction_2_0Async(applicationId, registrationId, transactionName, serviceType, ktnReportRequested, null);
        }

        public void createNewTransaction_2_0Async(string applicationId, string registrationId, string transactionName, string serviceType, string ktnReportRequested, object userState) {
            if ((this.createNewTransaction_2_0OperationCompleted == null)) {
                this.createNewTransaction_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateNewTransaction_2_0OperationCompleted);
            }
            this.InvokeAsync("createNewTransaction_2_0", new object[] {applicationId, registrationId, transactionName, serviceType, ktnReportRequested}, this.createNewTransaction_2_0OperationCompleted, userState);
        }

        private void OncreateNewTransaction_2_0OperationCompleted(object arg) {
            if ((this.createNewTransaction_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createNewTransaction_2_0Completed(this, new createNewTransaction_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback reProfileTransaction_2_0OperationCompleted;
        public event reProfileTransaction_2_0CompletedEventHandler reProfileTransaction_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("reProfileTransaction", RequestElementName="reProfileTransaction", RequestNamespace="urn:suta", ResponseElementName="reProfileTransactionResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("reProfileTransactionReturn", IsNullable=true)]
        public string reProfileTransaction_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId) {
            object[] results = this.Invoke("reProfileTransaction_2_0", new object[] {applicationId, transactionId});
            return ((string)(results[0]));
        }

        public void reProfileTransaction_2_0Async(string applicationId, string transactionId) {
            this.reProfileTransaction_2_0Async(applicationId, transactionId, null);
        }

        public void reProfileTransaction_2_0Async(string applicationId, string transactionId, object userState) {
            if ((this.reProfileTransaction_2_0OperationCompleted == null)) {
                this.reProfileTransaction_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnreProfileTransaction_2_0OperationCompleted);
            }
            this.InvokeAsync("reProfileTransaction_2_0", new object[] {applicationId, transactionId}, this.reProfileTransaction_2_0OperationCompleted, userState);
        }

        private void OnreProfileTransaction_2_0OperationCompleted(object arg) {
            if ((this.reProfileTransaction_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.reProfileTransaction_2_0Completed(this, new reProfileTransaction_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback uploadComplete_2_0OperationCompleted;
        public event uploadComplete_2_0CompletedEventHandler uploadComplete_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("uploadComplete", RequestElementName="uploadComplete", RequestNamespace="urn:suta", ResponseElementName="uploadCompleteResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("uploadCompleteReturn", IsNullable=true)]
        public string uploadComplete_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId) {
            object[] results = this.Invoke("uploadComplete_2_0", new object[] {applicationId, transactionId});
            return ((string)(results[0]));
        }

        public void uploadComplete_2_0Async(string applicationId, string transactionId) {
            this.uploadComplete_2_0Async(applicationId, transactionId, null);
        }

        public void uploadComplete_2_0Async(string applicationId, string transactionId, object userState) {
            if ((this.uploadComplete_2_0OperationCompleted == null)) {
                this.uploadComplete_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnuploadComplete_2_0OperationCompleted);
            }
            this.InvokeAsync("uploadComplete_2_0", new object[] {applicationId, transactionId}, this.uploadComplete_2_0OperationCompleted, userState);
        }

        private void OnuploadComplete_2_0OperationCompleted(object arg) {
            if ((this.uploadComplete_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadComplete_2_0Completed(this, new uploadComplete_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getTransactionStatus_2_0OperationCompleted;
        public event getTransactionStatus_2_0CompletedEventHandler getTransactionStatus_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getTransactionStatus", RequestElementName="getTransactionStatus", RequestNamespace="urn:suta", ResponseElementName="getTransactionStatusResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getTransactionStatusReturn", IsNullable=true)]
        public TransactionStatusResponse getTransactionStatus_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId) {
            object[] results = this.Invoke("getTransactionStatus_2_0", new object[] {applicationId, transactionId});
            return ((TransactionStatusResponse)(results[0]));
        }

        public void getTransactionStatus_2_0Async(string applicationId, string transactionId) {
            this.getTransactionStatus_2_0Async(applicationId, transactionId, null);
        }

        public void getTransactionStatus_2_0Async(string applicationId, string transactionId, object userState) {
            if ((this.getTransactionStatus_2_0OperationCompleted == null)) {
                this.getTransactionStatus_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTransactionStatus_2_0OperationCompleted);
            }
            this.InvokeAsync("getTransactionStatus_2_0", new object[] {applicationId, transactionId}, this.getTransactionStatus_2_0OperationCompleted, userState);
        }

        private void OngetTransactionStatus_2_0OperationCompleted(object arg) {
            if ((this.getTransactionStatus_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTransactionStatus_2_0Completed(this, new getTransactionStatus_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getTransactionData_2_0OperationCompleted;
        public event getTransactionData_2_0CompletedEventHandler getTransactionData_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getTransactionData", RequestElementName="getTransactionData", RequestNamespace="urn:suta", ResponseElementName="getTransactionDataResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getTransactionDataReturn")]
        public DeviceData[] getTransactionData_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId, [System.Xml.Serialization.XmlElementAttribute("partyReferenceIds")] string[] partyReferenceIds, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string downloadType) {
            object[] results = this.Invoke("getTransactionData_2_0", new object[] {applicationId, transactionId, partyReferenceIds, downloadType});
            return ((DeviceData[])(results[0]));
        }

        public void getTransactionData_2_0Async(string applicationId, string transactionId, string[] partyReferenceIds, string downloadType) {
            this.getTransactionData_2_0Async(applicationId, transactionId, partyReferenceIds, downloadType, null);
        }

        public void getTransactionData_2_0Async(string applicationId, string transactionId, string[] partyReferenceIds, string downloadType, object userState) {
            if ((this.getTransactionData_2_0OperationCompleted == null)) {
                this.getTransactionData_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTransactionData_2_0OperationCompleted);
            }
            this.InvokeAsync("getTransactionData_2_0", new object[] {applicationId, transactionId, partyReferenceIds, downloadType}, this.getTransactionData_2_0OperationCompleted, userState);
        }

        private void OngetTransactionData_2_0OperationCompleted(object arg) {
            if ((this.getTransactionData_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTransactionData_2_0Completed(this, new getTransactionData_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getTransactionSummary_2_0OperationCompleted;
        public event getTransactionSummary_2_0CompletedEventHandler getTransactionSummary_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getTransactionSummary", RequestElementName="getTransactionSummary", RequestNamespace="urn:suta", ResponseElementName="getTransactionSummaryResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getTransactionSummaryReturn")]
        public TransactionSummary[] getTransactionSummary_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string customerName) {
            object[] results = this.Invoke("getTransactionSummary_2_0", new object[] {applicationId, userId, customerName});
            return ((TransactionSummary[])(results[0]));
        }

        public void getTransactionSummary_2_0Async(string applicationId, string userId, string customerName) {
            this.getTransactionSummary_2_0Async(applicationId, userId, customerName, null);
        }

        public void getTransactionSummary_2_0Async(string applicationId, string userId, string customerName, object userState) {
            if ((this.getTransactionSummary_2_0OperationCompleted == null)) {
                this.getTransactionSummary_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTransactionSummary_2_0OperationCompleted);
            }
            this.InvokeAsync("getTransactionSummary_2_0", new object[] {applicationId, userId, customerName}, this.getTransactionSummary_2_0OperationCompleted, userState);
        }

        private void OngetTransactionSummary_2_0OperationCompleted(object arg) {
            if ((this.getTransactionSummary_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTransactionSummary_2_0Completed(this, new getTransactionSummary_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getTransactions_2_0OperationCompleted;
        public event getTransactions_2_0CompletedEventHandler getTransactions_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getTransactions", RequestElementName="getTransactions", RequestNamespace="urn:suta", ResponseElementName="getTransactionsResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getTransactionsReturn")]
        public TransactionsList[] getTransactions_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userId) {
            object[] results = this.Invoke("getTransactions_2_0", new object[] {userId});
            return ((TransactionsList[])(results[0]));
        }

        public void getTransactions_2_0Async(string userId) {
            this.getTransactions_2_0Async(userId, null);
        }

        public void getTransactions_2_0Async(string userId, object userState) {
            if ((this.getTransactions_2_0OperationCompleted == null)) {
                this.getTransactions_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTransactions_2_0OperationCompleted);
            }
            this.InvokeAsync("getTransactions_2_0", new object[] {userId}, this.getTransactions_2_0OperationCompleted, userState);
        }

        private void OngetTransactions_2_0OperationCompleted(object arg) {
            if ((this.getTransactions_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTransactions_2_0Completed(this, new getTransactions_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback abortTransaction_2_0OperationCompleted;
        public event abortTransaction_2_0CompletedEventHandler abortTransaction_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("abortTransaction", RequestElementName="abortTransaction", RequestNamespace="urn:suta", ResponseElementName="abortTransactionResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("abortTransactionReturn", IsNullable=true)]
        public string abortTransaction_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string requestType) {
            object[] results = this.Invoke("abortTransaction_2_0", new object[] {applicationId, transactionId, requestType});
            return ((string)(results[0]));
        }

        public void abortTransaction_2_0Async(string applicationId, string transactionId, string requestType) {
            this.abortTransaction_2_0Async(applicationId, transactionId, requestType, null);
        }

        public void abortTransaction_2_0Async(string applicationId, string transactionId, string requestType, object userState) {
            if ((this.abortTransaction_2_0OperationCompleted == null)) {
                this.abortTransaction_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnabortTransaction_2_0OperationCompleted);
            }
            this.InvokeAsync("abortTransaction_2_0", new object[] {applicationId, transactionId, requestType}, this.abortTransaction_2_0OperationCompleted, userState);
        }

        private void OnabortTransaction_2_0OperationCompleted(object arg) {
            if ((this.abortTransaction_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.abortTransaction_2_0Completed(this, new abortTransaction_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback purgeTransactionData_2_0OperationCompleted;
        public event purgeTransactionData_2_0CompletedEventHandler purgeTransactionData_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("purgeTransactionData", RequestElementName="purgeTransactionData", RequestNamespace="urn:suta", ResponseElementName="purgeTransactionDataResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("purgeTransactionDataReturn", IsNullable=true)]
        public string purgeTransactionData_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId) {
            object[] results = this.Invoke("purgeTransactionData_2_0", new object[] {applicationId, transactionId});
            return ((string)(results[0]));
        }

        public void purgeTransactionData_2_0Async(string applicationId, string transactionId) {
            this.purgeTransactionData_2_0Async(applicationId, transactionId, null);
        }

        public void purgeTransactionData_2_0Async(string applicationId, string transactionId, object userState) {
            if ((this.purgeTransactionData_2_0OperationCompleted == null)) {
                this.purgeTransactionData_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnpurgeTransactionData_2_0OperationCompleted);
            }
            this.InvokeAsync("purgeTransactionData_2_0", new object[] {applicationId, transactionId}, this.purgeTransactionData_2_0OperationCompleted, userState);
        }

        private void OnpurgeTransactionData_2_0OperationCompleted(object arg) {
            if ((this.purgeTransactionData_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.purgeTransactionData_2_0Completed(this, new purgeTransactionData_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getPendingDevicesProcessingTime_2_0OperationCompleted;
        public event getPendingDevicesProcessingTime_2_0CompletedEventHandler getPendingDevicesProcessingTime_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getPendingDevicesProcessingTime", RequestElementName="getPendingDevicesProcessingTime", RequestNamespace="urn:suta", ResponseElementName="getPendingDevicesProcessingTimeResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getPendingDevicesProcessingTimeReturn", IsNullable=true)]
        public PendingDevice getPendingDevicesProcessingTime_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string transactionId) {
            object[] results = this.Invoke("getPendingDevicesProcessingTime_2_0", new object[] {applicationId, transactionId});
            return ((PendingDevice)(results[0]));
        }

        public void getPendingDevicesProcessingTime_2_0Async(string applicationId, string transactionId) {
            this.getPendingDevicesProcessingTime_2_0Async(applicationId, transactionId, null);
        }

        public void getPendingDevicesProcessingTime_2_0Async(string applicationId, string transactionId, object userState) {
            if ((this.getPendingDevicesProcessingTime_2_0OperationCompleted == null)) {
                this.getPendingDevicesProcessingTime_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPendingDevicesProcessingTime_2_0OperationCompleted);
            }
            this.InvokeAsync("getPendingDevicesProcessingTime_2_0", new object[] {applicationId, transactionId}, this.getPendingDevicesProcessingTime_2_0OperationCompleted, userState);
        }

        private void OngetPendingDevicesProcessingTime_2_0OperationCompleted(object arg) {
            if ((this.getPendingDevicesProcessingTime_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPendingDevicesProcessingTime_2_0Completed(this, new getPendingDevicesProcessingTime_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback isValidVersion_2_0OperationCompleted;
        public event isValidVersion_2_0CompletedEventHandler isValidVersion_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("isValidVersion", RequestElementName="isValidVersion", RequestNamespace="urn:suta", ResponseElementName="isValidVersionResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("isValidVersionReturn")]
        public bool isValidVersion_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string versionNo) {
            object[] results = this.Invoke("isValidVersion_2_0", new object[] {applicationId, versionNo});
            return ((bool)(results[0]));
        }

        public void isValidVersion_2_0Async(string applicationId, string versionNo) {
            this.isValidVersion_2_0Async(applicationId, versionNo, null);
        }

        public void isValidVersion_2_0Async(string applicationId, string versionNo, object userState) {
            if ((this.isValidVersion_2_0OperationCompleted == null)) {
                this.isValidVersion_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnisValidVersion_2_0OperationCompleted);
            }
            this.InvokeAsync("isValidVersion_2_0", new object[] {applicationId, versionNo}, this.isValidVersion_2_0OperationCompleted, userState);
        }

        private void OnisValidVersion_2_0OperationCompleted(object arg) {
            if ((this.isValidVersion_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isValidVersion_2_0Completed(this, new isValidVersion_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private System.Threading.SendOrPostCallback getValidVersions_2_0OperationCompleted;
        public event getValidVersions_2_0CompletedEventHandler getValidVersions_2_0Completed;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("getValidVersions", RequestElementName="getValidVersions", RequestNamespace="urn:suta", ResponseElementName="getValidVersionsResponse", ResponseNamespace="urn:suta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getValidVersionsReturn")]
        public string[] getValidVersions_2_0([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string applicationId) {
            object[] results = this.Invoke("getValidVersions_2_0", new object[] {applicationId});
            return ((string[])(results[0]));
        }

        public void getValidVersions_2_0Async(string applicationId) {
            this.getValidVersions_2_0Async(applicationId, null);
        }

        public void getValidVersions_2_0Async(string applicationId, object userState) {
            if ((this.getValidVersions_2_0OperationCompleted == null)) {
                this.getValidVersions_2_0OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetValidVersions_2_0OperationCompleted);
            }
            this.InvokeAsync("getValidVersions_2_0", new object[] {applicationId}, this.getValidVersions_2_0OperationCompleted, userState);
        }

        private void OngetValidVersions_2_0OperationCompleted(object arg) {
            if ((this.getValidVersions_2_0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getValidVersions_2_0Completed(this, new getValidVersions_2_0CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class createNewTransaction_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal createNewTransaction_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class reProfileTransaction_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal reProfileTransaction_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class uploadComplete_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal uploadComplete_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getTransactionStatus_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getTransactionStatus_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public TransactionStatusResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionStatusResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getTransactionData_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getTransactionData_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public DeviceData[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DeviceData[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getTransactionSummary_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getTransactionSummary_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public TransactionSummary[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionSummary[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getTransactions_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getTransactions_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public TransactionsList[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransactionsList[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class abortTransaction_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal abortTransaction_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class purgeTransactionData_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal purgeTransactionData_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getPendingDevicesProcessingTime_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getPendingDevicesProcessingTime_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public PendingDevice Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PendingDevice)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class isValidVersion_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal isValidVersion_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public partial class getValidVersions_2_0CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getValidVersions_2_0CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }

    #pragma warning restore 1591
}
