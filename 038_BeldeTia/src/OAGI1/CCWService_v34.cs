namespace BeldeTia.OAGI1 {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class B2BNGCService_b2b_config_copyConfigsetPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_copyConfigsetPortType>, B2BNGCService_b2b_config_copyConfigsetPortType {
        
        private BeginOperationDelegate onBeginb2bngcCopyConfigsetDelegate;
        
        private EndOperationDelegate onEndb2bngcCopyConfigsetDelegate;
        
        private System.Threading.SendOrPostCallback onb2bngcCopyConfigsetCompletedDelegate;
        
        public B2BNGCService_b2b_config_copyConfigsetPortTypeClient() {
        }
        
        public B2BNGCService_b2b_config_copyConfigsetPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public B2BNGCService_b2b_config_copyConfigsetPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public B2BNGCService_b2b_config_copyConfigsetPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public B2BNGCService_b2b_config_copyConfigsetPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<b2bngcCopyConfigsetCompletedEventArgs> b2bngcCopyConfigsetCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcCopyConfigsetResponse B2BNGCService_b2b_config_copyConfigsetPortType.b2bngcCopyConfigset(b2bngcCopyConfigsetRequest request) {
            return base.Channel.b2bngcCopyConfigset(request);
        }
        
        public AcknowledgeConfigurationType b2bngcCopyConfigset(ref Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            b2bngcCopyConfigsetRequest inValue = new b2bngcCopyConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            b2bngcCopyConfigsetResponse retVal = ((B2BNGCService_b2b_config_copyConfigsetPortType)(this)).b2bngcCopyConfigset(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeConfiguration;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_copyConfigsetPortType.Beginb2bngcCopyConfigset(b2bngcCopyConfigsetRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcCopyConfigset(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcCopyConfigset(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcCopyConfigsetRequest inValue = new b2bngcCopyConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            return ((B2BNGCService_b2b_config_copyConfigsetPortType)(this)).Beginb2bngcCopyConfigset(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcCopyConfigsetResponse B2BNGCService_b2b_config_copyConfigsetPortType.Endb2bngcCopyConfigset(System.IAsyncResult result) {
            return base.Channel.Endb2bngcCopyConfigset(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcCopyConfigset(System.IAsyncResult result, out AcknowledgeConfigurationType AcknowledgeConfiguration) {
            b2bngcCopyConfigsetResponse retVal = ((B2BNGCService_b2b_config_copyConfigsetPortType)(this)).Endb2bngcCopyConfigset(result);
            AcknowledgeConfiguration = retVal.AcknowledgeConfiguration;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginb2bngcCopyConfigset(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            ProcessConfigurationType ProcessConfiguration = ((ProcessConfigurationType)(inValues[1]));
            return this.Beginb2bngcCopyConfigset(Messaging, ProcessConfiguration, callback, asyncState);
        }
        
        private object[] OnEndb2bngcCopyConfigset(System.IAsyncResult result) {
            AcknowledgeConfigurationType AcknowledgeConfiguration = this.GetDefaultValueForInitialization<AcknowledgeConfigurationType>();
            Messaging retVal = this.Endb2bngcCopyConfigset(result, out AcknowledgeConfiguration);
            return new object[] {
                    AcknowledgeConfiguration,
                    retVal};
        }
        
        private void Onb2bngcCopyConfigsetCompleted(object state) {
            if ((this.b2bngcCopyConfigsetCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcCopyConfigsetCompleted(this, new b2bngcCopyConfigsetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void b2bngcCopyConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.b2bngcCopyConfigsetAsync(Messaging, ProcessConfiguration, null);
        }
        
        public void b2bngcCopyConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, object userState) {
            if ((this.onBeginb2bngcCopyConfigsetDelegate == null)) {
                this.onBeginb2bngcCopyConfigsetDelegate = new BeginOperationDelegate(this.OnBeginb2bngcCopyConfigset);
            }
            if ((this.onEndb2bngcCopyConfigsetDelegate == null)) {
                this.onEndb2bngcCopyConfigsetDelegate = new EndOperationDelegate(this.OnEndb2bngcCopyConfigset);
            }
            if ((this.onb2bngcCopyConfigsetCompletedDelegate == null)) {
                this.onb2bngcCopyConfigsetCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcCopyConfigsetCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcCopyConfigsetDelegate, new object[] {
                        Messaging,
                        ProcessConfiguration}, this.onEndb2bngcCopyConfigsetDelegate, this.onb2bngcCopyConfigsetCompletedDelegate, userState);
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class B2BNGCService_b2b_config_listFamiliesPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_listFamiliesPortType>, B2BNGCService_b2b_config_listFamiliesPortType {
        
        private BeginOperationDelegate onBeginb2bngcListFamiliesDelegate;
        
        private EndOperationDelegate onEndb2bngcListFamiliesDelegate;
        
        private System.Threading.SendOrPostCallback onb2bngcListFamiliesCompletedDelegate;
        
        public B2BNGCService_b2b_config_listFamiliesPortTypeClient() {
        }
        
        public B2BNGCService_b2b_config_listFamiliesPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public B2BNGCService_b2b_config_listFamiliesPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public B2BNGCService_b2b_config_listFamiliesPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public B2BNGCService_b2b_config_listFamiliesPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<b2bngcListFamiliesCompletedEventArgs> b2bngcListFamiliesCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcListFamiliesResponse B2BNGCService_b2b_config_listFamiliesPortType.b2bngcListFamilies(b2bngcListFamiliesRequest request) {
            return base.Channel.b2bngcListFamilies(request);
        }
        
        public ShowConfigurationType b2bngcListFamilies(ref Messaging Messaging, GetConfigurationType GetConfiguration) {
            b2bngcListFamiliesRequest inValue = new b2bngcListFamiliesRequest();
            inValue.Messaging = Messaging;
            inValue.GetConfiguration = GetConfiguration;
            b2bngcListFamiliesResponse retVal = ((B2BNGCService_b2b_config_listFamiliesPortType)(this)).b2bngcListFamilies(inValue);
            Messaging = retVal.Messaging;
            return retVal.ShowConfiguration;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_listFamiliesPortType.Beginb2bngcListFamilies(b2bngcListFamiliesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcListFamilies(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcListFamilies(Messaging Messaging, GetConfigurationType GetConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcListFamiliesRequest inValue = new b2bngcListFamiliesRequest();
            inValue.Messaging = Messaging;
            inValue.GetConfiguration = GetConfiguration;
            return ((B2BNGCService_b2b_config_listFamiliesPortType)(this)).Beginb2bngcListFamilies(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcListFamiliesResponse B2BNGCService_b2b_config_listFamiliesPortType.Endb2bngcListFamilies(System.IAsyncResult result) {
            return base.Channel.Endb2bngcListFamilies(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcListFamilies(System.IAsyncResult result, out ShowConfigurationType ShowConfiguration) {
            b2bngcListFamiliesResponse retVal = ((B2BNGCService_b2b_config_listFamiliesPortType)(this)).Endb2bngcListFamilies(result);
            ShowConfiguration = retVal.ShowConfiguration;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginb2bngcListFamilies(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            GetConfigurationType GetConfiguration = ((GetConfigurationType)(inValues[1]));
            return this.Beginb2bngcListFamilies(Messaging, GetConfiguration, callback, asyncState);
        }
        
        private object[] OnEndb2bngcListFamilies(System.IAsyncResult result) {
            ShowConfigurationType ShowConfiguration = this.GetDefaultValueForInitialization<ShowConfigurationType>();
            Messaging retVal = this.Endb2bngcListFamilies(result, out ShowConfiguration);
            return new object[] {
                    ShowConfiguration,
                    retVal};
        }
        
        private void Onb2bngcListFamiliesCompleted(object state) {
            if ((this.b2bngcListFamiliesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcListFamiliesCompleted(this, new b2bngcListFamiliesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void b2bngcListFamiliesAsync(Messaging Messaging, GetConfigurationType GetConfiguration) {
            this.b2bngcListFamiliesAsync(Messaging, GetConfiguration, null);
        }
        
        public void b2bngcListFamiliesAsync(Messaging Messaging, GetConfigurationType GetConfiguration, object userState) {
            if ((this.onBeginb2bngcListFamiliesDelegate == null)) {
                this.onBeginb2bngcListFamiliesDelegate = new BeginOperationDelegate(this.OnBeginb2bngcListFamilies);
            }
            if ((this.onEndb2bngcListFamiliesDelegate == null)) {
                this.onEndb2bngcListFamiliesDelegate = new EndOperationDelegate(this.OnEndb2bngcListFamilies);
            }
            if ((this.onb2bngcListFamiliesCompletedDelegate == null)) {
                this.onb2bngcListFamiliesCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcListFamiliesCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcListFamiliesDelegate, new object[] {
                        Messaging,
                        GetConfiguration}, this.onEndb2bngcListFamiliesDelegate, this.onb2bngcListFamiliesCompletedDelegate, userState);
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class B2BNGCService_b2b_config_previewBTOConfigPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_previewBTOConfigPortType>, B2BNGCService_b2b_config_previewBTOConfigPortType {
        
        private BeginOperationDelegate onBeginb2bngcpreviewBTOConfigDelegate;
        
        private EndOperationDelegate onEndb2bngcpreviewBTOConfigDelegate;
        
        private System.Threading.SendOrPostCallback onb2bngcpreviewBTOConfigCompletedDelegate;
        
        public B2BNGCService_b2b_config_previewBTOConfigPortTypeClient() {
        }
        
        public B2BNGCService_b2b_config_previewBTOConfigPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public B2BNGCService_b2b_config_previewBTOConfigPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public B2BNGCService_b2b_config_previewBTOConfigPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public B2BNGCService_b2b_config_previewBTOConfigPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<b2bngcpreviewBTOConfigCompletedEventArgs> b2bngcpreviewBTOConfigCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcpreviewBTOConfigResponse B2BNGCService_b2b_config_previewBTOConfigPortType.b2bngcpreviewBTOConfig(b2bngcpreviewBTOConfigRequest request) {
            return base.Channel.b2bngcpreviewBTOConfig(request);
        }
        
        public AcknowledgeConfigurationType b2bngcpreviewBTOConfig(ref Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            b2bngcpreviewBTOConfigRequest inValue = new b2bngcpreviewBTOConfigRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            b2bngcpreviewBTOConfigResponse retVal = ((B2BNGCService_b2b_config_previewBTOConfigPortType)(this)).b2bngcpreviewBTOConfig(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeConfiguration;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_previewBTOConfigPortType.Beginb2bngcpreviewBTOConfig(b2bngcpreviewBTOConfigRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcpreviewBTOConfig(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcpreviewBTOConfig(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcpreviewBTOConfigRequest inValue = new b2bngcpreviewBTOConfigRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            return ((B2BNGCService_b2b_config_previewBTOConfigPortType)(this)).Beginb2bngcpreviewBTOConfig(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcpreviewBTOConfigResponse B2BNGCService_b2b_config_previewBTOConfigPortType.Endb2bngcpreviewBTOConfig(System.IAsyncResult result) {
            return base.Channel.Endb2bngcpreviewBTOConfig(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcpreviewBTOConfig(System.IAsyncResult result, out AcknowledgeConfigurationType AcknowledgeConfiguration) {
            b2bngcpreviewBTOConfigResponse retVal = ((B2BNGCService_b2b_config_previewBTOConfigPortType)(this)).Endb2bngcpreviewBTOConfig(result);
            AcknowledgeConfiguration = retVal.AcknowledgeConfiguration;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginb2bngcpreviewBTOConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            ProcessConfigurationType ProcessConfiguration = ((ProcessConfigurationType)(inValues[1]));
            return this.Beginb2bngcpreviewBTOConfig(Messaging, ProcessConfiguration, callback, asyncState);
        }
        
        private object[] OnEndb2bngcpreviewBTOConfig(System.IAsyncResult result) {
            AcknowledgeConfigurationType AcknowledgeConfiguration = this.GetDefaultValueForInitialization<AcknowledgeConfigurationType>();
            Messaging retVal = this.Endb2bngcpreviewBTOConfig(result, out AcknowledgeConfiguration);
            return new object[] {
                    AcknowledgeConfiguration,
                    retVal};
        }
        
        private void Onb2bngcpreviewBTOConfigCompleted(object state) {
            if ((this.b2bngcpreviewBTOConfigCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcpreviewBTOConfigCompleted(this, new b2bngcpreviewBTOConfigCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void b2bngcpreviewBTOConfigAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.b2bngcpreviewBTOConfigAsync(Messaging, ProcessConfiguration, null);
        }
        
        public void b2bngcpreviewBTOConfigAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, object userState) {
            if ((this.onBeginb2bngcpreviewBTOConfigDelegate == null)) {
                this.onBeginb2bngcpreviewBTOConfigDelegate = new BeginOperationDelegate(this.OnBeginb2bngcpreviewBTOConfig);
            }
            if ((this.onEndb2bngcpreviewBTOConfigDelegate == null)) {
                this.onEndb2bngcpreviewBTOConfigDelegate = new EndOperationDelegate(this.OnEndb2bngcpreviewBTOConfig);
            }
            if ((this.onb2bngcpreviewBTOConfigCompletedDelegate == null)) {
                this.onb2bngcpreviewBTOConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcpreviewBTOConfigCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcpreviewBTOConfigDelegate, new object[] {
                        Messaging,
                        ProcessConfiguration}, this.onEndb2bngcpreviewBTOConfigDelegate, this.onb2bngcpreviewBTOConfigCompletedDelegate, userState);
        }
    }
}
