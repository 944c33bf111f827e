namespace BeldeTia.OAGI1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class B2BNGCService_b2b_config_getConfigurationsetPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getConfigurationsetPortType>, B2BNGCService_b2b_config_getConfigurationsetPortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getConfigurationsetPortType>.BeginOperationDelegate onBeginb2bngcGetConfigsetDelegate;

        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getConfigurationsetPortType>.EndOperationDelegate onEndb2bngcGetConfigsetDelegate;

        private System.Threading.SendOrPostCallback onb2bngcGetConfigsetCompletedDelegate;

        public event System.EventHandler<b2bngcGetConfigsetCompletedEventArgs> b2bngcGetConfigsetCompleted;

        public B2BNGCService_b2b_config_getConfigurationsetPortTypeClient() {
        }

        public B2BNGCService_b2b_config_getConfigurationsetPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public B2BNGCService_b2b_config_getConfigurationsetPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_getConfigurationsetPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_getConfigurationsetPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcGetConfigsetResponse B2BNGCService_b2b_config_getConfigurationsetPortType.b2bngcGetConfigset(b2bngcGetConfigsetRequest request) {
            return base.Channel.b2bngcGetConfigset(request);
        }

        public AcknowledgeConfigurationType b2bngcGetConfigset(ref Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            b2bngcGetConfigsetRequest inValue = new b2bngcGetConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            b2bngcGetConfigsetResponse retVal = ((B2BNGCService_b2b_config_getConfigurationsetPortType)(this)).b2bngcGetConfigset(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeConfiguration;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_getConfigurationsetPortType.Beginb2bngcGetConfigset(b2bngcGetConfigsetRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcGetConfigset(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcGetConfigset(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcGetConfigsetRequest inValue = new b2bngcGetConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            return ((B2BNGCService_b2b_config_getConfigurationsetPortType)(this)).Beginb2bngcGetConfigset(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcGetConfigsetResponse B2BNGCService_b2b_config_getConfigurationsetPortType.Endb2bngcGetConfigset(System.IAsyncResult result) {
            return base.Channel.Endb2bngcGetConfigset(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcGetConfigset(System.IAsyncResult result, out AcknowledgeConfigurationType AcknowledgeConfiguration) {
            b2bngcGetConfigsetResponse retVal = ((B2BNGCService_b2b_config_getConfigurationsetPortType)(this)).Endb2bngcGetConfigset(result);
            AcknowledgeConfiguration = retVal.AcknowledgeConfiguration;
            return retVal.Messaging;
        }

        private System.IAsyncResult OnBeginb2bngcGetConfigset(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            ProcessConfigurationType ProcessConfiguration = ((ProcessConfigurationType)(inValues[1]));
            return this.Beginb2bngcGetConfigset(Messaging, ProcessConfiguration, callback, asyncState);
        }

        private object[] OnEndb2bngcGetConfigset(System.IAsyncResult result) {
            AcknowledgeConfigurationType AcknowledgeConfiguration = this.GetDefaultValueForInitialization<AcknowledgeConfigurationType>();
            Messaging retVal = this.Endb2bngcGetConfigset(result, out AcknowledgeConfiguration);
            return new object[] {
                    AcknowledgeConfiguration,
                    retVal};
        }

        private void Onb2bngcGetConfigsetCompleted(object state) {
            if ((this.b2bngcGetConfigsetCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getConfigurationsetPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getConfigurationsetPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcGetConfigsetCompleted(this, new b2bngcGetConfigsetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void b2bngcGetConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.b2bngcGetConfigsetAsync(Messaging, ProcessConfiguration, null);
        }

        public void b2bngcGetConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, object userState) {
            if ((this.onBeginb2bngcGetConfigsetDelegate == null)) {
                this.onBeginb2bngcGetConfigsetDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getConfigurationsetPortType>.BeginOperationDelegate(this.OnBeginb2bngcGetConfigset);
            }
            if ((this.onEndb2bngcGetConfigsetDelegate == null)) {
                this.onEndb2bngcGetConfigsetDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getConfigurationsetPortType>.EndOperationDelegate(this.OnEndb2bngcGetConfigset);
            }
            if ((this.onb2bngcGetConfigsetCompletedDelegate == null)) {
                this.onb2bngcGetConfigsetCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcGetConfigsetCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcGetConfigsetDelegate, new object[] {
                        Messaging,
                        ProcessConfiguration}, this.onEndb2bngcGetConfigsetDelegate, this.onb2bngcGetConfigsetCompletedDelegate, userState);
        }
    }
}
