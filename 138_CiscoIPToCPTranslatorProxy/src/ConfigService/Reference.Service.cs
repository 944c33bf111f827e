namespace CiscoIPToCPTranslatorProxy.ConfigService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:cisco:icw:config:service", ConfigurationName="ConfigService.Config_Services_UserProfile")]
    public interface Config_Services_UserProfile {
        
        // CODEGEN: Generating message contract since the operation UserProfileHandler is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="Config_Services_UserProfile_Binder_UserProfileHandler", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceRequestType))]
        UserProfileHandlerResponse UserProfileHandler(UserProfileHandlerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Config_Services_UserProfile_Binder_UserProfileHandler", ReplyAction="*")]
        System.Threading.Tasks.Task<UserProfileHandlerResponse> UserProfileHandlerAsync(UserProfileHandlerRequest request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UserProfileHandlerRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:icw:config:service", Order=0)]
        public UserType UserProfileRequest;
        
        public UserProfileHandlerRequest() {
        }
        
        public UserProfileHandlerRequest(UserType UserProfileRequest) {
            this.UserProfileRequest = UserProfileRequest;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UserProfileHandlerResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:icw:config:service", Order=0)]
        public UserProfileType UserProfileResponse;
        
        public UserProfileHandlerResponse() {
        }
        
        public UserProfileHandlerResponse(UserProfileType UserProfileResponse) {
            this.UserProfileResponse = UserProfileResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:cisco:icw:config:service", ConfigurationName="ConfigService.Config_Services_ValidateConfigs")]
    public interface Config_Services_ValidateConfigs {
        
        // CODEGEN: Generating message contract since the operation ValidateConfigs is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="Config_Services_ValidateConfigs_Binder_ValidateConfigs", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceRequestType))]
        ValidateConfigsResponse ValidateConfigs(ValidateConfigsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Config_Services_ValidateConfigs_Binder_ValidateConfigs", ReplyAction="*")]
        System.Threading.Tasks.Task<ValidateConfigsResponse> ValidateConfigsAsync(ValidateConfigsRequest request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ValidateConfigsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:icw:config:service", Order=0)]
        public ConfigRequestType ConfigRequest;
        
        public ValidateConfigsRequest() {
        }
        
        public ValidateConfigsRequest(ConfigRequestType ConfigRequest) {
            this.ConfigRequest = ConfigRequest;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ValidateConfigsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:cisco:icw:config:service", Order=0)]
        public ConfigResponseType ConfigResponse;
        
        public ValidateConfigsResponse() {
        }
        
        public ValidateConfigsResponse(ConfigResponseType ConfigResponse) {
            this.ConfigResponse = ConfigResponse;
        }
    }
}
