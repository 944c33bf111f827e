namespace BeldeTia.OAGI1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class B2BNGCService_b2b_config_deleteConfigsetPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_deleteConfigsetPortType>, B2BNGCService_b2b_config_deleteConfigsetPortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_deleteConfigsetPortType>.BeginOperationDelegate onBeginb2bngcDeleteConfigsetDelegate;

        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_deleteConfigsetPortType>.EndOperationDelegate onEndb2bngcDeleteConfigsetDelegate;

        private System.Threading.SendOrPostCallback onb2bngcDeleteConfigsetCompletedDelegate;

        public event System.EventHandler<b2bngcDeleteConfigsetCompletedEventArgs> b2bngcDeleteConfigsetCompleted;

        public B2BNGCService_b2b_config_deleteConfigsetPortTypeClient() {
        }

        public B2BNGCService_b2b_config_deleteConfigsetPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public B2BNGCService_b2b_config_deleteConfigsetPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_deleteConfigsetPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_deleteConfigsetPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcDeleteConfigsetResponse B2BNGCService_b2b_config_deleteConfigsetPortType.b2bngcDeleteConfigset(b2bngcDeleteConfigsetRequest request) {
            return base.Channel.b2bngcDeleteConfigset(request);
        }

        public AcknowledgeConfigurationType b2bngcDeleteConfigset(ref Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            b2bngcDeleteConfigsetRequest inValue = new b2bngcDeleteConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            b2bngcDeleteConfigsetResponse retVal = ((B2BNGCService_b2b_config_deleteConfigsetPortType)(this)).b2bngcDeleteConfigset(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeConfiguration;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_deleteConfigsetPortType.Beginb2bngcDeleteConfigset(b2bngcDeleteConfigsetRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcDeleteConfigset(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcDeleteConfigset(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcDeleteConfigsetRequest inValue = new b2bngcDeleteConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            return ((B2BNGCService_b2b_config_deleteConfigsetPortType)(this)).Beginb2bngcDeleteConfigset(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcDeleteConfigsetResponse B2BNGCService_b2b_config_deleteConfigsetPortType.Endb2bngcDeleteConfigset(System.IAsyncResult result) {
            return base.Channel.Endb2bngcDeleteConfigset(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcDeleteConfigset(System.IAsyncResult result, out AcknowledgeConfigurationType AcknowledgeConfiguration) {
            b2bngcDeleteConfigsetResponse retVal = ((B2BNGCService_b2b_config_deleteConfigsetPortType)(this)).Endb2bngcDeleteConfigset(result);
            AcknowledgeConfiguration = retVal.AcknowledgeConfiguration;
            return retVal.Messaging;
        }

        private System.IAsyncResult OnBeginb2bngcDeleteConfigset(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            ProcessConfigurationType ProcessConfiguration = ((ProcessConfigurationType)(inValues[1]));
            return this.Beginb2bngcDeleteConfigset(Messaging, ProcessConfiguration, callback, asyncState);
        }

        private object[] OnEndb2bngcDeleteConfigset(System.IAsyncResult result) {
            AcknowledgeConfigurationType AcknowledgeConfiguration = base.GetDefaultValueForInitialization<AcknowledgeConfigurationType>();
            Messaging _result = this.Endb2bngcDeleteConfigset(result, out AcknowledgeConfiguration);
            return new object[] {
                    AcknowledgeConfiguration,
                    _result};
        }

        private void Onb2bngcDeleteConfigsetCompleted(object state) {
            if ((this.b2bngcDeleteConfigsetCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_deleteConfigsetPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_deleteConfigsetPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcDeleteConfigsetCompleted(this, new b2bngcDeleteConfigsetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void b2bngcDeleteConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.b2bngcDeleteConfigsetAsync(Messaging, ProcessConfiguration, null);
        }

        public void b2bngcDeleteConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, object userState) {
            if ((this.onBeginb2bngcDeleteConfigsetDelegate == null)) {
                this.onBeginb2bngcDeleteConfigsetDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_deleteConfigsetPortType>.BeginOperationDelegate(this.OnBeginb2bngcDeleteConfigset);
            }
            if ((this.onEndb2bngcDeleteConfigsetDelegate == null)) {
                this.onEndb2bngcDeleteConfigsetDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_deleteConfigsetPortType>.EndOperationDelegate(this.OnEndb2bngcDeleteConfigset);
            }
            if ((this.onb2bngcDeleteConfigsetCompletedDelegate == null)) {
                this.onb2bngcDeleteConfigsetCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcDeleteConfigsetCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcDeleteConfigsetDelegate, new object[] {
                        Messaging,
                        ProcessConfiguration}, this.onEndb2bngcDeleteConfigsetDelegate, this.onb2bngcDeleteConfigsetCompletedDelegate, userState);
        }
    }
}
