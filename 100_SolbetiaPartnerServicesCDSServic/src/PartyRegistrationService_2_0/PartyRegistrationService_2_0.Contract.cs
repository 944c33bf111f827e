namespace Solbetia.PartnerServices.CDS.ServiceAgent.PartyRegistrationService_2_0
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:suta", ConfigurationName="PartyRegistrationService_2_0.PartyRegistrationService_2_0")]
    public interface PartyRegistrationService_2_0
    {
        
            [System.ServiceModel.OperationContractAttribute(Action="getCustomerNames", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getCustomerNames_2_0Response getCustomerNames_2_0(getCustomerNames_2_0Request request);

            [System.ServiceModel.OperationContractAttribute(Action="getMyRegistrations", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            getMyRegistrations_2_0Response getMyRegistrations_2_0(getMyRegistrations_2_0Request request);
        
            [System.ServiceModel.OperationContractAttribute(Action="registerParty", ReplyAction="*")]
            [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
            registerParty_2_0Response registerParty_2_0(registerParty_2_0Request request);
    }

    #pragma warning restore 1591
}
