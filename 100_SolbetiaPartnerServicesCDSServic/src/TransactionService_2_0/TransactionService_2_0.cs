namespace Solbetia.PartnerServices.CDS.ServiceAgent.TransactionService_2_0
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:suta", ConfigurationName="TransactionService_2_0.TransactionService_2_0")]
    public interface TransactionService_2_0
    {
        
            [System.ServiceModel.OperationContractAttribute(Action="abortTransaction", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            abortTransaction_2_0Response abortTransaction_2_0(abortTransaction_2_0Request request);

            [System.ServiceModel.OperationContractAttribute(Action="createNewTransaction", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            createNewTransaction_2_0Response createNewTransaction_2_0(createNewTransaction_2_0Request request);
        
            [System.ServiceModel.OperationContractAttribute(Action="getPendingDevicesProcessingTime", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getPendingDevicesProcessingTime_2_0Response getPendingDevicesProcessingTime_2_0(getPendingDevicesProcessingTime_2_0Request request);
        
            [System.ServiceModel.OperationContractAttribute(Action="getTransactionData", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getTransactionData_2_0Response getTransactionData_2_0(getTransactionData_2_0Request request);
        
            [System.ServiceModel.OperationContractAttribute(Action="getTransactions", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getTransactions_2_0Response getTransactions_2_0(getTransactions_2_0Request request);

            [System.ServiceModel.OperationContractAttribute(Action="getTransactionStatus", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getTransactionStatus_2_0Response getTransactionStatus_2_0(getTransactionStatus_2_0Request request);
        
            [System.ServiceModel.OperationContractAttribute(Action="getTransactionSummary", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getTransactionSummary_2_0Response getTransactionSummary_2_0(getTransactionSummary_2_0Request request);
        
            [System.ServiceModel.OperationContractAttribute(Action="getValidVersions", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getValidVersions_2_0Response getValidVersions_2_0(getValidVersions_2_0Request request);
        
            [System.ServiceModel.OperationContractAttribute(Action="isValidVersion", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            isValidVersion_2_0Response isValidVersion_2_0(isValidVersion_2_0Request request);
        
            [System.ServiceModel.OperationContractAttribute(Action="purgeTransactionData", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            purgeTransactionData_2_0Response purgeTransactionData_2_0(purgeTransactionData_2_0Request request);

            [System.ServiceModel.OperationContractAttribute(Action="reProfileTransaction", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            reProfileTransaction_2_0Response reProfileTransaction_2_0(reProfileTransaction_2_0Request request);
        
            [System.ServiceModel.OperationContractAttribute(Action="uploadComplete", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            uploadComplete_2_0Response uploadComplete_2_0(uploadComplete_2_0Request request);
    }
    
    #pragma warning restore 1591
}
