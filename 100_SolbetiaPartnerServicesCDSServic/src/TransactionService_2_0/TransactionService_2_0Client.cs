namespace Solbetia.PartnerServices.CDS.ServiceAgent.TransactionService_2_0
{
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TransactionService_2_0Client : System.ServiceModel.ClientBase<TransactionService_2_0>, TransactionService_2_0
    {
        
        public TransactionService_2_0Client()
        {
        }
        
        public TransactionService_2_0Client(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public TransactionService_2_0Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public TransactionService_2_0Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public TransactionService_2_0Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        abortTransaction_2_0Response TransactionService_2_0.abortTransaction_2_0(abortTransaction_2_0Request request)
        {
            return base.Channel.abortTransaction_2_0(request);
        }
        
        public string abortTransaction_2_0(string applicationId, string transactionId, string requestType)
        {
            abortTransaction_2_0Request inValue = new abortTransaction_2_0Request();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            inValue.requestType = requestType;
            abortTransaction_2_0Response retVal = ((TransactionService_2_0)(this)).abortTransaction_2_0(inValue);
            return retVal.abortTransactionReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        createNewTransaction_2_0Response TransactionService_2_0.createNewTransaction_2_0(createNewTransaction_2_0Request request)
        {
            return base.Channel.createNewTransaction_2_0(request);
        }
        
        public string createNewTransaction_2_0(string applicationId, string registrationId, string transactionName, string serviceType, string ktnReportRequested)
        {
            createNewTransaction_2_0Request inValue = new createNewTransaction_2_0Request();
            inValue.applicationId = applicationId;
            inValue.registrationId = registrationId;
            inValue.transactionName = transactionName;
            inValue.serviceType = serviceType;
            inValue.ktnReportRequested = ktnReportRequested;
            createNewTransaction_2_0Response retVal = ((TransactionService_2_0)(this)).createNewTransaction_2_0(inValue);
            return retVal.createNewTransactionReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPendingDevicesProcessingTime_2_0Response TransactionService_2_0.getPendingDevicesProcessingTime_2_0(getPendingDevicesProcessingTime_2_0Request request)
        {
            return base.Channel.getPendingDevicesProcessingTime_2_0(request);
        }
        
        public PendingDevice getPendingDevicesProcessingTime_2_0(string applicationId, string transactionId)
        {
            getPendingDevicesProcessingTime_2_0Request inValue = new getPendingDevicesProcessingTime_2_0Request();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            getPendingDevicesProcessingTime_2_0Response retVal = ((TransactionService_2_0)(this)).getPendingDevicesProcessingTime_2_0(inValue);
            return retVal.getPendingDevicesProcessingTimeReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getTransactionData_2_0Response TransactionService_2_0.getTransactionData_2_0(getTransactionData_2_0Request request)
        {
            return base.Channel.getTransactionData_2_0(request);
        }
        
        public DeviceData[] getTransactionData_2_0(string applicationId, string transactionId, string[] partyReferenceIds, string downloadType)
        {
            getTransactionData_2_0Request inValue = new getTransactionData_2_0Request();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            inValue.partyReferenceIds = partyReferenceIds;
            inValue.downloadType = downloadType;
            getTransactionData_2_0Response retVal = ((TransactionService_2_0)(this)).getTransactionData_2_0(inValue);
            return retVal.getTransactionDataReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getTransactions_2_0Response TransactionService_2_0.getTransactions_2_0(getTransactions_2_0Request request)
        {
            return base.Channel.getTransactions_2_0(request);
        }
        
        public TransactionsList[] getTransactions_2_0(string userId)
        {
            getTransactions_2_0Request inValue = new getTransactions_2_0Request();
            inValue.userId = userId;
            getTransactions_2_0Response retVal = ((TransactionService_2_0)(this)).getTransactions_2_0(inValue);
            return retVal.getTransactionsReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getTransactionStatus_2_0Response TransactionService_2_0.getTransactionStatus_2_0(getTransactionStatus_2_0Request request)
        {
            return base.Channel.getTransactionStatus_2_0(request);
        }
        
        public TransactionStatusResponse getTransactionStatus_2_0(string applicationId, string transactionId)
        {
            getTransactionStatus_2_0Request inValue = new getTransactionStatus_2_0Request();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            getTransactionStatus_2_0Response retVal = ((TransactionService_2_0)(this)).getTransactionStatus_2_0(inValue);
            return retVal.getTransactionStatusReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getTransactionSummary_2_0Response TransactionService_2_0.getTransactionSummary_2_0(getTransactionSummary_2_0Request request)
        {
            return base.Channel.getTransactionSummary_2_0(request);
        }
        
        public TransactionSummary[] getTransactionSummary_2_0(string applicationId, string userId, string customerName)
        {
            getTransactionSummary_2_0Request inValue = new getTransactionSummary_2_0Request();
            inValue.applicationId = applicationId;
            inValue.userId = userId;
            inValue.customerName = customerName;
            getTransactionSummary_2_0Response retVal = ((TransactionService_2_0)(this)).getTransactionSummary_2_0(inValue);
            return retVal.getTransactionSummaryReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getValidVersions_2_0Response TransactionService_2_0.getValidVersions_2_0(getValidVersions_2_0Request request)
        {
            return base.Channel.getValidVersions_2_0(request);
        }
        
        public string[] getValidVersions_2_0(string applicationId)
        {
            getValidVersions_2_0Request inValue = new getValidVersions_2_0Request();
            inValue.applicationId = applicationId;
            getValidVersions_2_0Response retVal = ((TransactionService_2_0)(this)).getValidVersions_2_0(inValue);
            return retVal.getValidVersionsReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isValidVersion_2_0Response TransactionService_2_0.isValidVersion_2_0(isValidVersion_2_0Request request)
        {
            return base.Channel.isValidVersion_2_0(request);
        }
        
        public bool isValidVersion_2_0(string applicationId, string versionNo)
        {
            isValidVersion_2_0Request inValue = new isValidVersion_2_0Request();
            inValue.applicationId = applicationId;
            inValue.versionNo = versionNo;
            isValidVersion_2_0Response retVal = ((TransactionService_2_0)(this)).isValidVersion_2_0(inValue);
            return retVal.isValidVersionReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        purgeTransactionData_2_0Response TransactionService_2_0.purgeTransactionData_2_0(purgeTransactionData_2_0Request request)
        {
            return base.Channel.purgeTransactionData_2_0(request);
        }
        
        public string purgeTransactionData_2_0(string applicationId, string transactionId)
        {
            purgeTransactionData_2_0Request inValue = new purgeTransactionData_2_0Request();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            purgeTransactionData_2_0Response retVal = ((TransactionService_2_0)(this)).purgeTransactionData_2_0(inValue);
            return retVal.purgeTransactionDataReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        reProfileTransaction_2_0Response TransactionService_2_0.reProfileTransaction_2_0(reProfileTransaction_2_0Request request)
        {
            return base.Channel.reProfileTransaction_2_0(request);
        }
        
        public string reProfileTransaction_2_0(string applicationId, string transactionId)
        {
            reProfileTransaction_2_0Request inValue = new reProfileTransaction_2_0Request();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            reProfileTransaction_2_0Response retVal = ((TransactionService_2_0)(this)).reProfileTransaction_2_0(inValue);
            return retVal.reProfileTransactionReturn;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uploadComplete_2_0Response TransactionService_2_0.uploadComplete_2_0(uploadComplete_2_0Request request)
        {
            return base.Channel.uploadComplete_2_0(request);
        }
        
        public string uploadComplete_2_0(string applicationId, string transactionId)
        {
            uploadComplete_2_0Request inValue = new uploadComplete_2_0Request();
            inValue.applicationId = applicationId;
            inValue.transactionId = transactionId;
            uploadComplete_2_0Response retVal = ((TransactionService_2_0)(this)).uploadComplete_2_0(inValue);
            return retVal.uploadCompleteReturn;
        }
    }
}
