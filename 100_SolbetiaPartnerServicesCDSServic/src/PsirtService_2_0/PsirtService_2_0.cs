namespace Solbetia.PartnerServices.CDS.ServiceAgent.PsirtService_2_0
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:suta", ConfigurationName="PsirtService_2_0.PsirtService_2_0")]
    public interface PsirtService_2_0
    {
        
            [System.ServiceModel.OperationContractAttribute(Action="getPSIRT", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getPSIRT_2_0Response getPSIRT_2_0(getPSIRT_2_0Request request);
        
            [System.ServiceModel.OperationContractAttribute(Action="getPSIRTDetails", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getPSIRTDetails_2_0Response getPSIRTDetails_2_0(getPSIRTDetails_2_0Request request);
    }
    
    #pragma warning restore 1591
}
