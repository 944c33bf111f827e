// Message contracts of the EoXService_2_0 service, written as svcutil writes them from the client's
// convenience methods (the generated file was missing).
namespace Solbetia.PartnerServices.CDS.ServiceAgent.EoXService_2_0 {
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getHardwareEoXResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getHardwareEoX_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getHardwareEoXReturn")]
        public HardwareEoX[] getHardwareEoXReturn;
        public getHardwareEoX_2_0Response() {
        }
        public getHardwareEoX_2_0Response(HardwareEoX[] getHardwareEoXReturn) {
            this.getHardwareEoXReturn = getHardwareEoXReturn;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getHWEoxMigrationPIDsResponse", WrapperNamespace="urn:suta", IsWrapped=true)]
    public partial class getHWEoxMigrationPIDs_2_0Response {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:suta", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("getHWEoxMigrationPIDsReturn")]
        public HardwareEoXMigPIDDetails[] getHWEoxMigrationPIDsReturn;
        public getHWEoxMigrationPIDs_2_0Response() {
        }
        public getHWEoxMigrationPIDs_2_0Response(HardwareEoXMigPIDDetails[] getHWEoxMigrationPIDsReturn) {
            this.getHWEoxMigrationPIDsReturn = getHWEoxMigrationPIDsReturn;
        }
    }
    #pragma warning restore 1591
}
