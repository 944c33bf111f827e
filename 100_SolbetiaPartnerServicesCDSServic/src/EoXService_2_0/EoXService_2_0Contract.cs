// Service contract of the EoXService_2_0 service, written as svcutil writes it from the client's
// explicit members (the generated file was missing).
namespace Solbetia.PartnerServices.CDS.ServiceAgent.EoXService_2_0
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:suta", ConfigurationName="EoXService_2_0.EoXService_2_0")]
    public interface EoXService_2_0
    {
        [System.ServiceModel.OperationContractAttribute(Action="getHardwareEoX", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getHardwareEoX_2_0Response getHardwareEoX_2_0(getHardwareEoX_2_0Request request);

        [System.ServiceModel.OperationContractAttribute(Action="getHardwareEoXBulletin", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getHardwareEoXBulletin_2_0Response getHardwareEoXBulletin_2_0(getHardwareEoXBulletin_2_0Request request);

        [System.ServiceModel.OperationContractAttribute(Action="getHWEoxMigrationPIDs", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getHWEoxMigrationPIDs_2_0Response getHWEoxMigrationPIDs_2_0(getHWEoxMigrationPIDs_2_0Request request);

        [System.ServiceModel.OperationContractAttribute(Action="getSoftwareEoX", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getSoftwareEoX_2_0Response getSoftwareEoX_2_0(getSoftwareEoX_2_0Request request);

        [System.ServiceModel.OperationContractAttribute(Action="getSoftwareEoXBulletin", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getSoftwareEoXBulletin_2_0Response getSoftwareEoXBulletin_2_0(getSoftwareEoXBulletin_2_0Request request);

    }

    #pragma warning restore 1591
}
