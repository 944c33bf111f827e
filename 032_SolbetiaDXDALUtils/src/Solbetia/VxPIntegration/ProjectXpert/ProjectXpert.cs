// The ProjectXpert service reference (IProjectXpert, DataFormat and ProjectXpertClient), written as
// a generated proxy would be, with the operation ProjectXpert.UploadToProjectXpert calls.
namespace Solbetia.DX.DAL.Utils.Solbetia.VxPIntegration.ProjectXpert {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataFormat", Namespace="http://schemas.datacontract.org/2004/07/ProjectXpert")]
    public enum DataFormat : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Xml = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Zip = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Solbetia.VxPIntegration.ProjectXpert.IProjectXpert")]
    public interface IProjectXpert {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProjectXpert/UploadFile", ReplyAction="http://tempuri.org/IProjectXpert/UploadFileResponse")]
        bool UploadFile(byte[] data, DataFormat format, string md5, string password, string license);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IProjectXpertChannel : IProjectXpert, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ProjectXpertClient : System.ServiceModel.ClientBase<IProjectXpert>, IProjectXpert {
        
        public ProjectXpertClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool UploadFile(byte[] data, DataFormat format, string md5, string password, string license) {
            return base.Channel.UploadFile(data, format, md5, password, license);
        }
    }
}
