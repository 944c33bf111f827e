namespace BeldeTia.OAGI1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class B2BNGCService_b2b_config_createConfigurationsetPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_createConfigurationsetPortType>, B2BNGCService_b2b_config_createConfigurationsetPortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_createConfigurationsetPortType>.BeginOperationDelegate onBeginb2bngcCreateConfigsetDelegate;
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_createConfigurationsetPortType>.EndOperationDelegate onEndb2bngcCreateConfigsetDelegate;
        private System.Threading.SendOrPostCallback onb2bngcCreateConfigsetCompletedDelegate;
    
        public B2BNGCService_b2b_config_createConfigurationsetPortTypeClient() {
        }
    
        public B2BNGCService_b2b_config_createConfigurationsetPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
    
        public B2BNGCService_b2b_config_createConfigurationsetPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
    
        public B2BNGCService_b2b_config_createConfigurationsetPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
    
        public B2BNGCService_b2b_config_createConfigurationsetPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    
        public event System.EventHandler<b2bngcCreateConfigsetCompletedEventArgs> b2bngcCreateConfigsetCompleted;
    
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcCreateConfigsetResponse B2BNGCService_b2b_config_createConfigurationsetPortType.b2bngcCreateConfigset(b2bngcCreateConfigsetRequest request) {
            return base.Channel.b2bngcCreateConfigset(request);
        }

        public AcknowledgeConfigurationType b2bngcCreateConfigset(ref Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            b2bngcCreateConfigsetRequest inValue = new b2bngcCreateConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            b2bngcCreateConfigsetResponse retVal = ((B2BNGCService_b2b_config_createConfigurationsetPortType)(this)).b2bngcCreateConfigset(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeConfiguration;
        }
    
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_createConfigurationsetPortType.Beginb2bngcCreateConfigset(b2bngcCreateConfigsetRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcCreateConfigset(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcCreateConfigset(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcCreateConfigsetRequest inValue = new b2bngcCreateConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            return ((B2BNGCService_b2b_config_createConfigurationsetPortType)(this)).Beginb2bngcCreateConfigset(inValue, callback, asyncState);
        }
    
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcCreateConfigsetResponse B2BNGCService_b2b_config_createConfigurationsetPortType.Endb2bngcCreateConfigset(System.IAsyncResult result) {
            return base.Channel.Endb2bngcCreateConfigset(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcCreateConfigset(System.IAsyncResult result, out AcknowledgeConfigurationType AcknowledgeConfiguration) {
            b2bngcCreateConfigsetResponse retVal = ((B2BNGCService_b2b_config_createConfigurationsetPortType)(this)).Endb2bngcCreateConfigset(result);
            AcknowledgeConfiguration = retVal.AcknowledgeConfiguration;
            return retVal.Messaging;
        }
    
        private System.IAsyncResult OnBeginb2bngcCreateConfigset(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            ProcessConfigurationType ProcessConfiguration = ((ProcessConfigurationType)(inValues[1]));
            return this.Beginb2bngcCreateConfigset(Messaging, ProcessConfiguration, callback, asyncState);
        }
    
        private object[] OnEndb2bngcCreateConfigset(System.IAsyncResult result) {
            AcknowledgeConfigurationType AcknowledgeConfiguration = base.GetDefaultValueForInitialization<AcknowledgeConfigurationType>();
            Messaging retVal = this.Endb2bngcCreateConfigset(result, out AcknowledgeConfiguration);
            return new object[] {
                    AcknowledgeConfiguration,
                    retVal};
        }
    
        private void Onb2bngcCreateConfigsetCompleted(object state) {
            if ((this.b2bngcCreateConfigsetCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_createConfigurationsetPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_createConfigurationsetPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcCreateConfigsetCompleted(this, new b2bngcCreateConfigsetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    
        public void b2bngcCreateConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.b2bngcCreateConfigsetAsync(Messaging, ProcessConfiguration, null);
        }

        public void b2bngcCreateConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, object userState) {
            if ((this.onBeginb2bngcCreateConfigsetDelegate == null)) {
                this.onBeginb2bngcCreateConfigsetDelegate = new BeginOperationDelegate(this.OnBeginb2bngcCreateConfigset);
            }
            if ((this.onEndb2bngcCreateConfigsetDelegate == null)) {
                this.onEndb2bngcCreateConfigsetDelegate = new EndOperationDelegate(this.OnEndb2bngcCreateConfigset);
            }
            if ((this.onb2bngcCreateConfigsetCompletedDelegate == null)) {
                this.onb2bngcCreateConfigsetCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcCreateConfigsetCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcCreateConfigsetDelegate, new object[] {
                        Messaging,
                        ProcessConfiguration}, this.onEndb2bngcCreateConfigsetDelegate, this.onb2bngcCreateConfigsetCompletedDelegate, userState);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class B2BNGCService_b2b_config_findServiceSkuDetailsPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_findServiceSkuDetailsPortType>, B2BNGCService_b2b_config_findServiceSkuDetailsPortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_findServiceSkuDetailsPortType>.BeginOperationDelegate onBeginb2bngcFindServiceSkuDetailsDelegate;
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_findServiceSkuDetailsPortType>.EndOperationDelegate onEndb2bngcFindServiceSkuDetailsDelegate;
        private System.Threading.SendOrPostCallback onb2bngcFindServiceSkuDetailsCompletedDelegate;
    
        public B2BNGCService_b2b_config_findServiceSkuDetailsPortTypeClient() {
        }
    
        public B2BNGCService_b2b_config_findServiceSkuDetailsPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
    
        public B2BNGCService_b2b_config_findServiceSkuDetailsPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
    
        public B2BNGCService_b2b_config_findServiceSkuDetailsPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
    
        public B2BNGCService_b2b_config_findServiceSkuDetailsPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    
        public event System.EventHandler<b2bngcFindServiceSkuDetailsCompletedEventArgs> b2bngcFindServiceSkuDetailsCompleted;
    
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcFindServiceSkuDetailsResponse B2BNGCService_b2b_config_findServiceSkuDetailsPortType.b2bngcFindServiceSkuDetails(b2bngcFindServiceSkuDetailsRequest request) {
            return base.Channel.b2bngcFindServiceSkuDetails(request);
        }

        public AcknowledgeConfigurationType b2bngcFindServiceSkuDetails(ref Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            b2bngcFindServiceSkuDetailsRequest inValue = new b2bngcFindServiceSkuDetailsRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            b2bngcFindServiceSkuDetailsResponse retVal = ((B2BNGCService_b2b_config_findServiceSkuDetailsPortType)(this)).b2bngcFindServiceSkuDetails(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeConfiguration;
        }
    
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_findServiceSkuDetailsPortType.Beginb2bngcFindServiceSkuDetails(b2bngcFindServiceSkuDetailsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcFindServiceSkuDetails(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcFindServiceSkuDetails(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcFindServiceSkuDetailsRequest inValue = new b2bngcFindServiceSkuDetailsRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            return ((B2BNGCService_b2b_config_findServiceSkuDetailsPortType)(this)).Beginb2bngcFindServiceSkuDetails(inValue, callback, asyncState);
        }
    
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcFindServiceSkuDetailsResponse B2BNGCService_b2b_config_findServiceSkuDetailsPortType.Endb2bngcFindServiceSkuDetails(System.IAsyncResult result) {
            return base.Channel.Endb2bngcFindServiceSkuDetails(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcFindServiceSkuDetails(System.IAsyncResult result, out AcknowledgeConfigurationType AcknowledgeConfiguration) {
            b2bngcFindServiceSkuDetailsResponse retVal = ((B2BNGCService_b2b_config_findServiceSkuDetailsPortType)(this)).Endb2bngcFindServiceSkuDetails(result);
            AcknowledgeConfiguration = retVal.AcknowledgeConfiguration;
            return retVal.Messaging;
        }
    
        private System.IAsyncResult OnBeginb2bngcFindServiceSkuDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            ProcessConfigurationType ProcessConfiguration = ((ProcessConfigurationType)(inValues[1]));
            return this.Beginb2bngcFindServiceSkuDetails(Messaging, ProcessConfiguration, callback, asyncState);
        }
    
        private object[] OnEndb2bngcFindServiceSkuDetails(System.IAsyncResult result) {
            AcknowledgeConfigurationType AcknowledgeConfiguration = base.GetDefaultValueForInitialization<AcknowledgeConfigurationType>();
            Messaging retVal = this.Endb2bngcFindServiceSkuDetails(result, out AcknowledgeConfiguration);
            return new object[] {
                    AcknowledgeConfiguration,
                    retVal};
        }
    
        private void Onb2bngcFindServiceSkuDetailsCompleted(object state) {
            if ((this.b2bngcFindServiceSkuDetailsCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_findServiceSkuDetailsPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_findServiceSkuDetailsPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcFindServiceSkuDetailsCompleted(this, new b2bngcFindServiceSkuDetailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    
        public void b2bngcFindServiceSkuDetailsAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.b2bngcFindServiceSkuDetailsAsync(Messaging, ProcessConfiguration, null);
        }

        public void b2bngcFindServiceSkuDetailsAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, object userState) {
            if ((this.onBeginb2bngcFindServiceSkuDetailsDelegate == null)) {
                this.onBeginb2bngcFindServiceSkuDetailsDelegate = new BeginOperationDelegate(this.OnBeginb2bngcFindServiceSkuDetails);
            }
            if ((this.onEndb2bngcFindServiceSkuDetailsDelegate == null)) {
                this.onEndb2bngcFindServiceSkuDetailsDelegate = new EndOperationDelegate(this.OnEndb2bngcFindServiceSkuDetails);
            }
            if ((this.onb2bngcFindServiceSkuDetailsCompletedDelegate == null)) {
                this.onb2bngcFindServiceSkuDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcFindServiceSkuDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcFindServiceSkuDetailsDelegate, new object[] {
                        Messaging,
                        ProcessConfiguration}, this.onEndb2bngcFindServiceSkuDetailsDelegate, this.onb2bngcFindServiceSkuDetailsCompletedDelegate, userState);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class B2BNGCService_b2b_config_shareConfigsetPortTypeClient : System.ServiceModel.ClientBase<B2BNGCService_b2b_config_shareConfigsetPortType>, B2BNGCService_b2b_config_shareConfigsetPortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_shareConfigsetPortType>.BeginOperationDelegate onBeginb2bngcShareConfigsetDelegate;
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_shareConfigsetPortType>.EndOperationDelegate onEndb2bngcShareConfigsetDelegate;
        private System.Threading.SendOrPostCallback onb2bngcShareConfigsetCompletedDelegate;
    
        public B2BNGCService_b2b_config_shareConfigsetPortTypeClient() {
        }
    
        public B2BNGCService_b2b_config_shareConfigsetPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
    
        public B2BNGCService_b2b_config_shareConfigsetPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
    
        public B2BNGCService_b2b_config_shareConfigsetPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
    
        public B2BNGCService_b2b_config_shareConfigsetPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    
        public event System.EventHandler<b2bngcShareConfigsetCompletedEventArgs> b2bngcShareConfigsetCompleted;
    
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcShareConfigsetResponse B2BNGCService_b2b_config_shareConfigsetPortType.b2bngcShareConfigset(b2bngcShareConfigsetRequest request) {
            return base.Channel.b2bngcShareConfigset(request);
        }

        public AcknowledgeConfigurationType b2bngcShareConfigset(ref Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            b2bngcShareConfigsetRequest inValue = new b2bngcShareConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            b2bngcShareConfigsetResponse retVal = ((B2BNGCService_b2b_config_shareConfigsetPortType)(this)).b2bngcShareConfigset(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeConfiguration;
        }
    
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult B2BNGCService_b2b_config_shareConfigsetPortType.Beginb2bngcShareConfigset(b2bngcShareConfigsetRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcShareConfigset(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcShareConfigset(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, System.AsyncCallback callback, object asyncState) {
            b2bngcShareConfigsetRequest inValue = new b2bngcShareConfigsetRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessConfiguration = ProcessConfiguration;
            return ((B2BNGCService_b2b_config_shareConfigsetPortType)(this)).Beginb2bngcShareConfigset(inValue, callback, asyncState);
        }
    
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        b2bngcShareConfigsetResponse B2BNGCService_b2b_config_shareConfigsetPortType.Endb2bngcShareConfigset(System.IAsyncResult result) {
            return base.Channel.Endb2bngcShareConfigset(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging Endb2bngcShareConfigset(System.IAsyncResult result, out AcknowledgeConfigurationType AcknowledgeConfiguration) {
            b2bngcShareConfigsetResponse retVal = ((B2BNGCService_b2b_config_shareConfigsetPortType)(this)).Endb2bngcShareConfigset(result);
            AcknowledgeConfiguration = retVal.AcknowledgeConfiguration;
            return retVal.Messaging;
        }
    
        private System.IAsyncResult OnBeginb2bngcShareConfigset(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging Messaging = ((Messaging)(inValues[0]));
            ProcessConfigurationType ProcessConfiguration = ((ProcessConfigurationType)(inValues[1]));
            return this.Beginb2bngcShareConfigset(Messaging, ProcessConfiguration, callback, asyncState);
        }
    
        private object[] OnEndb2bngcShareConfigset(System.IAsyncResult result) {
            AcknowledgeConfigurationType AcknowledgeConfiguration = base.GetDefaultValueForInitialization<AcknowledgeConfigurationType>();
            Messaging retVal = this.Endb2bngcShareConfigset(result, out AcknowledgeConfiguration);
            return new object[] {
                    AcknowledgeConfiguration,
                    retVal};
        }
    
        private void Onb2bngcShareConfigsetCompleted(object state) {
            if ((this.b2bngcShareConfigsetCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_shareConfigsetPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_shareConfigsetPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcShareConfigsetCompleted(this, new b2bngcShareConfigsetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    
        public void b2bngcShareConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration) {
            this.b2bngcShareConfigsetAsync(Messaging, ProcessConfiguration, null);
        }

        public void b2bngcShareConfigsetAsync(Messaging Messaging, ProcessConfigurationType ProcessConfiguration, object userState) {
            if ((this.onBeginb2bngcShareConfigsetDelegate == null)) {
                this.onBeginb2bngcShareConfigsetDelegate = new BeginOperationDelegate(this.OnBeginb2bngcShareConfigset);
            }
            if ((this.onEndb2bngcShareConfigsetDelegate == null)) {
                this.onEndb2bngcShareConfigsetDelegate = new EndOperationDelegate(this.OnEndb2bngcShareConfigset);
            }
            if ((this.onb2bngcShareConfigsetCompletedDelegate == null)) {
                this.onb2bngcShareConfigsetCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcShareConfigsetCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcShareConfigsetDelegate, new object[] {
                        Messaging,
                        ProcessConfiguration}, this.onEndb2bngcShareConfigsetDelegate, this.onb2bngcShareConfigsetCompletedDelegate, userState);
        }
    }
}
