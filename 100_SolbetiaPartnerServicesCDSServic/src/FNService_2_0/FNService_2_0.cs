// Service contract of the field-notice service, written as svcutil writes it (the generated file
// was missing), after the PSIRT service's.
namespace Solbetia.PartnerServices.CDS.ServiceAgent.FNService_2_0
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:suta", ConfigurationName="FNService_2_0.FNService_2_0")]
    public interface FNService_2_0
    {
        [System.ServiceModel.OperationContractAttribute(Action="getFN", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getFN_2_0Response getFN_2_0(getFN_2_0Request request);

        [System.ServiceModel.OperationContractAttribute(Action="getFNDetails", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getFNDetails_2_0Response getFNDetails_2_0(getFNDetails_2_0Request request);
    }

    #pragma warning restore 1591
}
