namespace CiscoHashCodeHelper.CiscoICTWService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CTWSPortTypeClient : System.ServiceModel.ClientBase<ICTWSPortType>, ICTWSPortType {
        
        private System.ServiceModel.ClientBase<ICTWSPortType>.BeginOperationDelegate onBeginprepareConfigSetDelegate;
        
        private System.ServiceModel.ClientBase<ICTWSPortType>.EndOperationDelegate onEndprepareConfigSetDelegate;
        
        private System.Threading.SendOrPostCallback onprepareConfigSetCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ICTWSPortType>.BeginOperationDelegate onBeginmanageConfigSetDelegate;
        
        private System.ServiceModel.ClientBase<ICTWSPortType>.EndOperationDelegate onEndmanageConfigSetDelegate;
        
        private System.Threading.SendOrPostCallback onmanageConfigSetCompletedDelegate;
        
        /// <remarks/>
        public CTWSPortTypeClient() {
        }
        
        /// <remarks/>
        public CTWSPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public CTWSPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public CTWSPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public CTWSPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public event System.EventHandler<prepareConfigSetCompletedEventArgs> prepareConfigSetCompleted;
        
        /// <remarks/>
        public event System.EventHandler<manageConfigSetCompletedEventArgs> manageConfigSetCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        prepareConfigSetResponse ICTWSPortType.prepareConfigSet(prepareConfigSetRequest request) {
            return base.Channel.prepareConfigSet(request);
        }
        
        public string prepareConfigSet(string prepareConfigSetReq) {
            prepareConfigSetRequest inValue = new prepareConfigSetRequest();
            inValue.prepareConfigSetReq = prepareConfigSetReq;
            prepareConfigSetResponse retVal = ((ICTWSPortType)(this)).prepareConfigSet(inValue);
            return retVal.prepareConfigSetResp;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ICTWSPortType.BeginprepareConfigSet(prepareConfigSetRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginprepareConfigSet(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginprepareConfigSet(string prepareConfigSetReq, System.AsyncCallback callback, object asyncState) {
            prepareConfigSetRequest inValue = new prepareConfigSetRequest();
            inValue.prepareConfigSetReq = prepareConfigSetReq;
            return ((ICTWSPortType)(this)).BeginprepareConfigSet(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        prepareConfigSetResponse ICTWSPortType.EndprepareConfigSet(System.IAsyncResult result) {
            return base.Channel.EndprepareConfigSet(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndprepareConfigSet(System.IAsyncResult result) {
            prepareConfigSetResponse retVal = ((ICTWSPortType)(this)).EndprepareConfigSet(result);
            return retVal.prepareConfigSetResp;
        }
        
        private System.IAsyncResult OnBeginprepareConfigSet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string prepareConfigSetReq = ((string)(inValues[0]));
            return this.BeginprepareConfigSet(prepareConfigSetReq, callback, asyncState);
        }
        
        private object[] OnEndprepareConfigSet(System.IAsyncResult result) {
            string retVal = this.EndprepareConfigSet(result);
            return new object[] {
                    retVal};
        }
        
        private void OnprepareConfigSetCompleted(object state) {
            if ((this.prepareConfigSetCompleted != null)) {
                System.ServiceModel.ClientBase<ICTWSPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICTWSPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.prepareConfigSetCompleted(this, new prepareConfigSetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void prepareConfigSetAsync(string prepareConfigSetReq) {
            this.prepareConfigSetAsync(prepareConfigSetReq, null);
        }
        
        /// <remarks/>
        public void prepareConfigSetAsync(string prepareConfigSetReq, object userState) {
            if ((this.onBeginprepareConfigSetDelegate == null)) {
                this.onBeginprepareConfigSetDelegate = new System.ServiceModel.ClientBase<ICTWSPortType>.BeginOperationDelegate(this.OnBeginprepareConfigSet);
            }
            if ((this.onEndprepareConfigSetDelegate == null)) {
                this.onEndprepareConfigSetDelegate = new System.ServiceModel.ClientBase<ICTWSPortType>.EndOperationDelegate(this.OnEndprepareConfigSet);
            }
            if ((this.onprepareConfigSetCompletedDelegate == null)) {
                this.onprepareConfigSetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnprepareConfigSetCompleted);
            }
            base.InvokeAsync(this.onBeginprepareConfigSetDelegate, new object[] {
                        prepareConfigSetReq}, this.onEndprepareConfigSetDelegate, this.onprepareConfigSetCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        manageConfigSetResponse ICTWSPortType.manageConfigSet(manageConfigSetRequest request) {
            return base.Channel.manageConfigSet(request);
        }
        
        public string manageConfigSet(string manageConfigSetReq) {
            manageConfigSetRequest inValue = new manageConfigSetRequest();
            inValue.manageConfigSetReq = manageConfigSetReq;
            manageConfigSetResponse retVal = ((ICTWSPortType)(this)).manageConfigSet(inValue);
            return retVal.manageConfigSetResp;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ICTWSPortType.BeginmanageConfigSet(manageConfigSetRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginmanageConfigSet(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginmanageConfigSet(string manageConfigSetReq, System.AsyncCallback callback, object asyncState) {
            manageConfigSetRequest inValue = new manageConfigSetRequest();
            inValue.manageConfigSetReq = manageConfigSetReq;
            return ((ICTWSPortType)(this)).BeginmanageConfigSet(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        manageConfigSetResponse ICTWSPortType.EndmanageConfigSet(System.IAsyncResult result) {
            return base.Channel.EndmanageConfigSet(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndmanageConfigSet(System.IAsyncResult result) {
            manageConfigSetResponse retVal = ((ICTWSPortType)(this)).EndmanageConfigSet(result);
            return retVal.manageConfigSetResp;
        }
        
        private System.IAsyncResult OnBeginmanageConfigSet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string manageConfigSetReq = ((string)(inValues[0]));
            return this.BeginmanageConfigSet(manageConfigSetReq, callback, asyncState);
        }
        
        private object[] OnEndmanageConfigSet(System.IAsyncResult result) {
            string retVal = this.EndmanageConfigSet(result);
            return new object[] {
                    retVal};
        }
        
        private void OnmanageConfigSetCompleted(object state) {
            if ((this.manageConfigSetCompleted != null)) {
                System.ServiceModel.ClientBase<ICTWSPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICTWSPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.manageConfigSetCompleted(this, new manageConfigSetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void manageConfigSetAsync(string manageConfigSetReq) {
            this.manageConfigSetAsync(manageConfigSetReq, null);
        }
        
        /// <remarks/>
        public void manageConfigSetAsync(string manageConfigSetReq, object userState) {
            if ((this.onBeginmanageConfigSetDelegate == null)) {
                this.onBeginmanageConfigSetDelegate = new System.ServiceModel.ClientBase<ICTWSPortType>.BeginOperationDelegate(this.OnBeginmanageConfigSet);
            }
            if ((this.onEndmanageConfigSetDelegate == null)) {
                this.onEndmanageConfigSetDelegate = new System.ServiceModel.ClientBase<ICTWSPortType>.EndOperationDelegate(this.OnEndmanageConfigSet);
            }
            if ((this.onmanageConfigSetCompletedDelegate == null)) {
                this.onmanageConfigSetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnmanageConfigSetCompleted);
            }
            base.InvokeAsync(this.onBeginmanageConfigSetDelegate, new object[] {
                        manageConfigSetReq}, this.onEndmanageConfigSetDelegate, this.onmanageConfigSetCompletedDelegate, userState);
        }
    }
}
