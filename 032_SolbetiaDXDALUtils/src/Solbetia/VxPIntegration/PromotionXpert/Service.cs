// The PromotionXpert service reference (IService and its ServiceClient), written as a generated
// proxy would be, with the operations PromotionXpert calls.
namespace Solbetia.DX.DAL.Utils.Solbetia.VxPIntegration.PromotionXpert {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Solbetia.VxPIntegration.PromotionXpert.IService")]
    public interface IService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCustomerName", ReplyAction="http://tempuri.org/IService/GetCustomerNameResponse")]
        string GetCustomerName(string sn);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/LastUpdate", ReplyAction="http://tempuri.org/IService/LastUpdateResponse")]
        string LastUpdate(string sn);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCombinedAlternateBySN", ReplyAction="http://tempuri.org/IService/GetCombinedAlternateBySNResponse")]
        byte[] GetCombinedAlternateBySN(string sn);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IServiceChannel : IService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceClient : System.ServiceModel.ClientBase<IService>, IService {
        
        public ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetCustomerName(string sn) {
            return base.Channel.GetCustomerName(sn);
        }
        
        public string LastUpdate(string sn) {
            return base.Channel.LastUpdate(sn);
        }
        
        public byte[] GetCombinedAlternateBySN(string sn) {
            return base.Channel.GetCombinedAlternateBySN(sn);
        }
    }
}
