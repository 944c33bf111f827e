namespace BeldeTia.OAGI1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class B2BNGCService_b2b_config_getServiceLevelDetailsPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getServiceLevelDetailsPortType>, B2BNGCService_b2b_config_getServiceLevelDetailsPortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getServiceLevelDetailsPortType>.BeginOperationDelegate onBeginb2bngcGetServiceLevelDetailsDelegate;

        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getServiceLevelDetailsPortType>.EndOperationDelegate onEndb2bngcGetServiceLevelDetailsDelegate;

        private System.Threading.SendOrPostCallback onb2bngcGetServiceLevelDetailsCompletedDelegate;

        public event System.EventHandler<b2bngcGetServiceLevelDetailsCompletedEventArgs> b2bngcGetServiceLevelDetailsCompleted;

        public B2BNGCService_b2b_config_getServiceLevelDetailsPortTypeClient() {
        }

        public B2BNGCService_b2b_config_getServiceLevelDetailsPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public B2BNGCService_b2b_config_getServiceLevelDetailsPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_getServiceLevelDetailsPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_getServiceLevelDetailsPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcGetServiceLevelDetailsResponse B2BNGCService_b2b_config_getServiceLevelDetailsPortType.b2bngcGetServiceLevelDetails(b2bngcGetServiceLevelDetailsRequest request) {
            return base.Channel.b2bngcGetServiceLevelDetails(request);
        }

        public ShowConfigurationType b2bngcGetServiceLevelDetails(ref Messaging Messaging, GetConfigurationType GetConfiguration) {
            b2bngcGetServiceLevelDetailsRequest inValue = new b2bngcGetServiceLevelDetailsRequest();
            inValue.Messaging = Messaging;
            inValue.GetConfiguration = GetConfiguration;
            b2bngcGetServiceLevelDetailsResponse retVal = ((B2BNGCService_b2b_config_getServiceLevelDetailsPortType)(this)).b2bngcGetServiceLevelDetails(inValue);
            Messaging = retVal.Messaging;
            return retVal.ShowConfiguration;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_getServiceLevelDetailsPortType.Beginb2bngcGetServiceLevelDetails(b2bngcGetServiceLevelDetailsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcGetServiceLevelDetails(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcGetServiceLevelDetails(Messaging Messaging, GetConfigurationType GetConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcGetServiceLevelDetailsRequest inValue = new b2bngcGetServiceLevelDetailsRequest();
            inValue.Messaging = Messaging;
            inValue.GetConfiguration = GetConfiguration;
            return ((B2BNGCService_b2b_config_getServiceLevelDetailsPortType)(this)).Beginb2bngcGetServiceLevelDetails(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcGetServiceLevelDetailsResponse B2BNGCService_b2b_config_getServiceLevelDetailsPortType.Endb2bngcGetServiceLevelDetails(System.IAsyncResult result) {
            return base.Channel.Endb2bngcGetServiceLevelDetails(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcGetServiceLevelDetails(System.IAsyncResult result, out ShowConfigurationType ShowConfiguration) {
            b2bngcGetServiceLevelDetailsResponse retVal = ((B2BNGCService_b2b_config_getServiceLevelDetailsPortType)(this)).Endb2bngcGetServiceLevelDetails(result);
            ShowConfiguration = retVal.ShowConfiguration;
            return retVal.Messaging;
        }

        private System.IAsyncResult OnBeginb2bngcGetServiceLevelDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            GetConfigurationType GetConfiguration = ((GetConfigurationType)(inValues[1]));
            return this.Beginb2bngcGetServiceLevelDetails(Messaging, GetConfiguration, callback, asyncState);
        }

        private object[] OnEndb2bngcGetServiceLevelDetails(System.IAsyncResult result) {
            ShowConfigurationType ShowConfiguration = this.GetDefaultValueForInitialization<ShowConfigurationType>();
            Messaging retVal = this.Endb2bngcGetServiceLevelDetails(result, out ShowConfiguration);
            return new object[] {
                    ShowConfiguration,
                    retVal};
        }

        private void Onb2bngcGetServiceLevelDetailsCompleted(object state) {
            if ((this.b2bngcGetServiceLevelDetailsCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getServiceLevelDetailsPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getServiceLevelDetailsPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcGetServiceLevelDetailsCompleted(this, new b2bngcGetServiceLevelDetailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void b2bngcGetServiceLevelDetailsAsync(Messaging Messaging, GetConfigurationType GetConfiguration) {
            this.b2bngcGetServiceLevelDetailsAsync(Messaging, GetConfiguration, null);
        }

        public void b2bngcGetServiceLevelDetailsAsync(Messaging Messaging, GetConfigurationType GetConfiguration, object userState) {
            if ((this.onBeginb2bngcGetServiceLevelDetailsDelegate == null)) {
                this.onBeginb2bngcGetServiceLevelDetailsDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getServiceLevelDetailsPortType>.BeginOperationDelegate(this.OnBeginb2bngcGetServiceLevelDetails);
            }
            if ((this.onEndb2bngcGetServiceLevelDetailsDelegate == null)) {
                this.onEndb2bngcGetServiceLevelDetailsDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_getServiceLevelDetailsPortType>.EndOperationDelegate(this.OnEndb2bngcGetServiceLevelDetails);
            }
            if ((this.onb2bngcGetServiceLevelDetailsCompletedDelegate == null)) {
                this.onb2bngcGetServiceLevelDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcGetServiceLevelDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcGetServiceLevelDetailsDelegate, new object[] {
                        Messaging,
                        GetConfiguration}, this.onEndb2bngcGetServiceLevelDetailsDelegate, this.onb2bngcGetServiceLevelDetailsCompletedDelegate, userState);
        }
    }
}
