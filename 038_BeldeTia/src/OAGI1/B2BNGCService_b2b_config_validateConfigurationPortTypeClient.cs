namespace BeldeTia.OAGI1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class B2BNGCService_b2b_config_validateConfigurationPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_validateConfigurationPortType>, B2BNGCService_b2b_config_validateConfigurationPortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_validateConfigurationPortType>.BeginOperationDelegate onBeginb2bngcValidateConfigurationDelegate;

        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_validateConfigurationPortType>.EndOperationDelegate onEndb2bngcValidateConfigurationDelegate;

        private System.Threading.SendOrPostCallback onb2bngcValidateConfigurationCompletedDelegate;

        public event System.EventHandler<b2bngcValidateConfigurationCompletedEventArgs> b2bngcValidateConfigurationCompleted;

        public B2BNGCService_b2b_config_validateConfigurationPortTypeClient() {
        }

        public B2BNGCService_b2b_config_validateConfigurationPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public B2BNGCService_b2b_config_validateConfigurationPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_validateConfigurationPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_validateConfigurationPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcValidateConfigurationResponse B2BNGCService_b2b_config_validateConfigurationPortType.b2bngcValidateConfiguration(b2bngcValidateConfigurationRequest request) {
            return base.Channel.b2bngcValidateConfiguration(request);
        }

        public AcknowledgeConfigurationType b2bngcValidateConfiguration(ref Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            b2bngcValidateConfigurationRequest inValue = new b2bngcValidateConfigurationRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            b2bngcValidateConfigurationResponse retVal = ((B2BNGCService_b2b_config_validateConfigurationPortType)(this)).b2bngcValidateConfiguration(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeConfiguration;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_validateConfigurationPortType.Beginb2bngcValidateConfiguration(b2bngcValidateConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcValidateConfiguration(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcValidateConfiguration(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcValidateConfigurationRequest inValue = new b2bngcValidateConfigurationRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            return ((B2BNGCService_b2b_config_validateConfigurationPortType)(this)).Beginb2bngcValidateConfiguration(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcValidateConfigurationResponse B2BNGCService_b2b_config_validateConfigurationPortType.Endb2bngcValidateConfiguration(System.IAsyncResult result) {
            return base.Channel.Endb2bngcValidateConfiguration(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcValidateConfiguration(System.IAsyncResult result, out AcknowledgeConfigurationType AcknowledgeConfiguration) {
            b2bngcValidateConfigurationResponse retVal = ((B2BNGCService_b2b_config_validateConfigurationPortType)(this)).Endb2bngcValidateConfiguration(result);
            AcknowledgeConfiguration = retVal.AcknowledgeConfiguration;
            return retVal.Messaging;
        }

        private System.IAsyncResult OnBeginb2bngcValidateConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            ProcessConfigurationType ProcessConfiguration = ((ProcessConfigurationType)(inValues[1]));
            return this.Beginb2bngcValidateConfiguration(Messaging, ProcessConfiguration, callback, asyncState);
        }

        private object[] OnEndb2bngcValidateConfiguration(System.IAsyncResult result) {
            AcknowledgeConfigurationType AcknowledgeConfiguration = base.GetDefaultValueForInitialization<AcknowledgeConfigurationType>();
            Messaging _result = this.Endb2bngcValidateConfiguration(result, out AcknowledgeConfiguration);
            return new object[] {
                    AcknowledgeConfiguration,
                    _result};
        }

        private void Onb2bngcValidateConfigurationCompleted(object state) {
            if ((this.b2bngcValidateConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_validateConfigurationPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_validateConfigurationPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcValidateConfigurationCompleted(this, new b2bngcValidateConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void b2bngcValidateConfigurationAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.b2bngcValidateConfigurationAsync(Messaging, ProcessConfiguration, null);
        }

        public void b2bngcValidateConfigurationAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, object userState) {
            if ((this.onBeginb2bngcValidateConfigurationDelegate == null)) {
                this.onBeginb2bngcValidateConfigurationDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_validateConfigurationPortType>.BeginOperationDelegate(this.OnBeginb2bngcValidateConfiguration);
            }
            if ((this.onEndb2bngcValidateConfigurationDelegate == null)) {
                this.onEndb2bngcValidateConfigurationDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_validateConfigurationPortType>.EndOperationDelegate(this.OnEndb2bngcValidateConfiguration);
            }
            if ((this.onb2bngcValidateConfigurationCompletedDelegate == null)) {
                this.onb2bngcValidateConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcValidateConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcValidateConfigurationDelegate, new object[] {
                        Messaging,
                        ProcessConfiguration}, this.onEndb2bngcValidateConfigurationDelegate, this.onb2bngcValidateConfigurationCompletedDelegate, userState);
        }
    }
}
