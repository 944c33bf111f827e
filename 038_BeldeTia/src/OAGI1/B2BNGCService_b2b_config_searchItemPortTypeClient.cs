namespace BeldeTia.OAGI1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class B2BNGCService_b2b_config_searchItemPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_searchItemPortType>, B2BNGCService_b2b_config_searchItemPortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_searchItemPortType>.BeginOperationDelegate onBeginb2bngcSearchItemDelegate;

        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_searchItemPortType>.EndOperationDelegate onEndb2bngcSearchItemDelegate;

        private System.Threading.SendOrPostCallback onb2bngcSearchItemCompletedDelegate;

        public event System.EventHandler<b2bngcSearchItemCompletedEventArgs> b2bngcSearchItemCompleted;

        public B2BNGCService_b2b_config_searchItemPortTypeClient() {
        }

        public B2BNGCService_b2b_config_searchItemPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public B2BNGCService_b2b_config_searchItemPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_searchItemPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public B2BNGCService_b2b_config_searchItemPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcSearchItemResponse B2BNGCService_b2b_config_searchItemPortType.b2bngcSearchItem(b2bngcSearchItemRequest request) {
            return base.Channel.b2bngcSearchItem(request);
        }

        public ShowConfigurationType b2bngcSearchItem(ref Messaging Messaging, GetConfigurationType GetConfiguration) {
            b2bngcSearchItemRequest inValue = new b2bngcSearchItemRequest();
            inValue.Messaging = Messaging;
            inValue.GetConfiguration = GetConfiguration;
            b2bngcSearchItemResponse retVal = ((B2BNGCService_b2b_config_searchItemPortType)(this)).b2bngcSearchItem(inValue);
            Messaging = retVal.Messaging;
            return retVal.ShowConfiguration;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_searchItemPortType.Beginb2bngcSearchItem(b2bngcSearchItemRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcSearchItem(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcSearchItem(Messaging Messaging, GetConfigurationType GetConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcSearchItemRequest inValue = new b2bngcSearchItemRequest();
            inValue.Messaging = Messaging;
            inValue.GetConfiguration = GetConfiguration;
            return ((B2BNGCService_b2b_config_searchItemPortType)(this)).Beginb2bngcSearchItem(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcSearchItemResponse B2BNGCService_b2b_config_searchItemPortType.Endb2bngcSearchItem(System.IAsyncResult result) {
            return base.Channel.Endb2bngcSearchItem(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcSearchItem(System.IAsyncResult result, out ShowConfigurationType ShowConfiguration) {
            b2bngcSearchItemResponse retVal = ((B2BNGCService_b2b_config_searchItemPortType)(this)).Endb2bngcSearchItem(result);
            ShowConfiguration = retVal.ShowConfiguration;
            return retVal.Messaging;
        }

        private System.IAsyncResult OnBeginb2bngcSearchItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            GetConfigurationType GetConfiguration = ((GetConfigurationType)(inValues[1]));
            return this.Beginb2bngcSearchItem(Messaging, GetConfiguration, callback, asyncState);
        }

        private object[] OnEndb2bngcSearchItem(System.IAsyncResult result) {
            ShowConfigurationType ShowConfiguration = this.GetDefaultValueForInitialization<ShowConfigurationType>();
            Messaging retVal = this.Endb2bngcSearchItem(result, out ShowConfiguration);
            return new object[] {
                    ShowConfiguration,
                    retVal};
        }

        private void Onb2bngcSearchItemCompleted(object state) {
            if ((this.b2bngcSearchItemCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_searchItemPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_searchItemPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcSearchItemCompleted(this, new b2bngcSearchItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void b2bngcSearchItemAsync(Messaging Messaging, GetConfigurationType GetConfiguration) {
            this.b2bngcSearchItemAsync(Messaging, GetConfiguration, null);
        }

        public void b2bngcSearchItemAsync(Messaging Messaging, GetConfigurationType GetConfiguration, object userState) {
            if ((this.onBeginb2bngcSearchItemDelegate == null)) {
                this.onBeginb2bngcSearchItemDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_searchItemPortType>.BeginOperationDelegate(this.OnBeginb2bngcSearchItem);
            }
            if ((this.onEndb2bngcSearchItemDelegate == null)) {
                this.onEndb2bngcSearchItemDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_searchItemPortType>.EndOperationDelegate(this.OnEndb2bngcSearchItem);
            }
            if ((this.onb2bngcSearchItemCompletedDelegate == null)) {
                this.onb2bngcSearchItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcSearchItemCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcSearchItemDelegate, new object[] {
                        Messaging,
                        GetConfiguration}, this.onEndb2bngcSearchItemDelegate, this.onb2bngcSearchItemCompletedDelegate, userState);
        }
    }
}
