namespace BeldeTia.OAGI1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class B2BNGCService_b2b_config_updateConfigurationsetPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_updateConfigurationsetPortType>, B2BNGCService_b2b_config_updateConfigurationsetPortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_updateConfigurationsetPortType>.BeginOperationDelegate onBeginb2bngcUpdateConfigsetDelegate;

        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_updateConfigurationsetPortType>.EndOperationDelegate onEndb2bngcUpdateConfigsetDelegate;

        private System.Threading.SendOrPostCallback onb2bngcUpdateConfigsetCompletedDelegate;

        public event System.EventHandler<b2bngcUpdateConfigsetCompletedEventArgs> b2bngcUpdateConfigsetCompleted;

        public B2BNGCService_b2b_config_updateConfigurationsetPortTypeClient() {
        }

        public B2BNGCService_b2b_config_updateConfigurationsetPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public B2BNGCService_b2b_config_updateConfigurationsetPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_updateConfigurationsetPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_updateConfigurationsetPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcUpdateConfigsetResponse B2BNGCService_b2b_config_updateConfigurationsetPortType.b2bngcUpdateConfigset(b2bngcUpdateConfigsetRequest request) {
            return base.Channel.b2bngcUpdateConfigset(request);
        }

        public AcknowledgeConfigurationType b2bngcUpdateConfigset(ref Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            b2bngcUpdateConfigsetRequest inValue = new b2bngcUpdateConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            b2bngcUpdateConfigsetResponse retVal = ((B2BNGCService_b2b_config_updateConfigurationsetPortType)(this)).b2bngcUpdateConfigset(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeConfiguration;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_updateConfigurationsetPortType.Beginb2bngcUpdateConfigset(b2bngcUpdateConfigsetRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcUpdateConfigset(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcUpdateConfigset(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcUpdateConfigsetRequest inValue = new b2bngcUpdateConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            return ((B2BNGCService_b2b_config_updateConfigurationsetPortType)(this)).Beginb2bngcUpdateConfigset(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcUpdateConfigsetResponse B2BNGCService_b2b_config_updateConfigurationsetPortType.Endb2bngcUpdateConfigset(System.IAsyncResult result) {
            return base.Channel.Endb2bngcUpdateConfigset(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcUpdateConfigset(System.IAsyncResult result, out AcknowledgeConfigurationType AcknowledgeConfiguration) {
            b2bngcUpdateConfigsetResponse retVal = ((B2BNGCService_b2b_config_updateConfigurationsetPortType)(this)).Endb2bngcUpdateConfigset(result);
            AcknowledgeConfiguration = retVal.AcknowledgeConfiguration;
            return retVal.Messaging;
        }

        private System.IAsyncResult OnBeginb2bngcUpdateConfigset(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            ProcessConfigurationType ProcessConfiguration = ((ProcessConfigurationType)(inValues[1]));
            return this.Beginb2bngcUpdateConfigset(Messaging, ProcessConfiguration, callback, asyncState);
        }

        private object[] OnEndb2bngcUpdateConfigset(System.IAsyncResult result) {
            AcknowledgeConfigurationType AcknowledgeConfiguration = base.GetDefaultValueForInitialization<AcknowledgeConfigurationType>();
            Messaging _result = this.Endb2bngcUpdateConfigset(result, out AcknowledgeConfiguration);
            return new object[] {
                    AcknowledgeConfiguration,
                    _result};
        }

        private void Onb2bngcUpdateConfigsetCompleted(object state) {
            if ((this.b2bngcUpdateConfigsetCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_updateConfigurationsetPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_updateConfigurationsetPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcUpdateConfigsetCompleted(this, new b2bngcUpdateConfigsetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void b2bngcUpdateConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.b2bngcUpdateConfigsetAsync(Messaging, ProcessConfiguration, null);
        }

        public void b2bngcUpdateConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, object userState) {
            if ((this.onBeginb2bngcUpdateConfigsetDelegate == null)) {
                this.onBeginb2bngcUpdateConfigsetDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_updateConfigurationsetPortType>.BeginOperationDelegate(this.OnBeginb2bngcUpdateConfigset);
            }
            if ((this.onEndb2bngcUpdateConfigsetDelegate == null)) {
                this.onEndb2bngcUpdateConfigsetDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_updateConfigurationsetPortType>.EndOperationDelegate(this.OnEndb2bngcUpdateConfigset);
            }
            if ((this.onb2bngcUpdateConfigsetCompletedDelegate == null)) {
                this.onb2bngcUpdateConfigsetCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcUpdateConfigsetCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcUpdateConfigsetDelegate, new object[] {
                        Messaging,
                        ProcessConfiguration}, this.onEndb2bngcUpdateConfigsetDelegate, this.onb2bngcUpdateConfigsetCompletedDelegate, userState);
        }
    }
}
