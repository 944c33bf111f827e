namespace Solbetia.PartnerServices.CDS.ServiceAgent.TransactionService_2_0 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="abortTransaction", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class abortTransaction_2_0Request {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string transactionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=2)]
        public string requestType;
        
        /// <remarks/>
        public abortTransaction_2_0Request() {
        }
        
        /// <remarks/>
        public abortTransaction_2_0Request(string applicationId, string transactionId, string requestType) {
            this.applicationId = applicationId;
            this.transactionId = transactionId;
            this.requestType = requestType;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createNewTransaction", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class createNewTransaction_2_0Request {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string applicationId;
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=1)]
        public string registrationId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=2)]
        public string transactionName;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=3)]
        public string serviceType;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=4)]
        public string ktnReportRequested;
        /// <remarks/>
        public createNewTransaction_2_0Request() {
        }
        
        /// <remarks/>
        public createNewTransaction_2_0Request(string applicationId, string registrationId, string transactionName, string serviceType, string ktnReportRequested) {
            this.applicationId = applicationId;
            this.registrationId = registrationId;
            this.transactionName = transactionName;
            this.serviceType = serviceType;
            this.ktnReportRequested = ktnReportRequested;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createNewTransactionResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class createNewTransaction_2_0Response {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        public string createNewTransactionReturn;
        
        /// <remarks/>
        public createNewTransaction_2_0Response() {
        }
        
        /// <remarks/>
        public createNewTransaction_2_0Response(string createNewTransactionReturn) {
            this.createNewTransactionReturn = createNewTransactionReturn;
        }
    }
}
