namespace Solbetia.PartnerServices.CDS.ServiceAgent.MedianetService
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:suta", ConfigurationName="MedianetService.MedianetService")]
    public interface MedianetService
    {
            [System.ServiceModel.OperationContractAttribute(Action="getInfoForMedianetAssessment", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getInfoForMedianetAssessmentResponse getInfoForMedianetAssessment(getInfoForMedianetAssessmentRequest request);
        
            [System.ServiceModel.OperationContractAttribute(Action="getMedianetCustomerReport", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
            getMedianetCustomerReportResponse getMedianetCustomerReport(getMedianetCustomerReportRequest request);
        
            [System.ServiceModel.OperationContractAttribute(Action="getMedianetReport", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
            getMedianetReportResponse getMedianetReport(getMedianetReportRequest request);
        
            [System.ServiceModel.OperationContractAttribute(Action="getMedianetSalesReport", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
            getMedianetSalesReportResponse getMedianetSalesReport(getMedianetSalesReportRequest request);
        
            [System.ServiceModel.OperationContractAttribute(Action="runMedianetAssessment", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            [return: System.ServiceModel.MessageParameterAttribute(Name="runMedianetAssessmentStatus")]
            runMedianetAssessmentResponse runMedianetAssessment(runMedianetAssessmentRequest1 request);
    }
    
    #pragma warning restore 1591
}
