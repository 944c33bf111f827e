namespace BeldeTia.OAGI2 {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EWS_ewsShareEstimatePortTypeClient : System.ServiceModel.ClientBase<EWS_ewsShareEstimatePortType>, EWS_ewsShareEstimatePortType {
        
        private System.ServiceModel.ClientBase<EWS_ewsShareEstimatePortType>.BeginOperationDelegate onBeginewsShareEstimateDelegate;
        private System.ServiceModel.ClientBase<EWS_ewsShareEstimatePortType>.EndOperationDelegate onEndewsShareEstimateDelegate;
        private System.Threading.SendOrPostCallback onewsShareEstimateCompletedDelegate;
        
        public EWS_ewsShareEstimatePortTypeClient() {
        }
        
        public EWS_ewsShareEstimatePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EWS_ewsShareEstimatePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EWS_ewsShareEstimatePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EWS_ewsShareEstimatePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<ewsShareEstimateCompletedEventArgs> ewsShareEstimateCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsShareEstimateResponse EWS_ewsShareEstimatePortType.ewsShareEstimate(ewsShareEstimateRequest request) {
            return base.Channel.ewsShareEstimate(request);
        }
        
        public AcknowledgeQuoteType ewsShareEstimate(ref Messaging Messaging, ProcessQuoteType ProcessQuote) {
            ewsShareEstimateRequest inValue = new ewsShareEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessQuote = ProcessQuote;
            ewsShareEstimateResponse retVal = ((EWS_ewsShareEstimatePortType)(this)).ewsShareEstimate(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeQuote;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult EWS_ewsShareEstimatePortType.BeginewsShareEstimate(ewsShareEstimateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginewsShareEstimate(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginewsShareEstimate(Messaging Messaging, ProcessQuoteType ProcessQuote, System.AsyncCallback callback, object asyncState) {
            ewsShareEstimateRequest inValue = new ewsShareEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessQuote = ProcessQuote;
            return ((EWS_ewsShareEstimatePortType)(this)).BeginewsShareEstimate(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsShareEstimateResponse EWS_ewsShareEstimatePortType.EndewsShareEstimate(System.IAsyncResult result) {
            return base.Channel.EndewsShareEstimate(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging EndewsShareEstimate(System.IAsyncResult result, out AcknowledgeQuoteType AcknowledgeQuote) {
            ewsShareEstimateResponse retVal = ((EWS_ewsShareEstimatePortType)(this)).EndewsShareEstimate(result);
            AcknowledgeQuote = retVal.AcknowledgeQuote;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginewsShareEstimate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging mIdValue3 = ((Messaging)(inValues[0]));
            ProcessQuoteType setVerValue3 = ((ProcessQuoteType)(inValues[1]));
            return this.BeginewsShareEstimate(mIdValue3, setVerValue3, callback, asyncState);
        }
        
        private object[] OnEndewsShareEstimate(System.IAsyncResult result) {
            AcknowledgeQuoteType AcknowledgeQuote1 = this.GetDefaultValueForInitialization<AcknowledgeQuoteType>();
            Messaging retVal = this.EndewsShareEstimate(result, out AcknowledgeQuote1);
            return new object[] {
                    AcknowledgeQuote1,
                    retVal};
        }
        
        private void OnewsShareEstimateCompleted(object state) {
            if ((this.ewsShareEstimateCompleted != null)) {
                System.ServiceModel.ClientBase<EWS_ewsShareEstimatePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<EWS_ewsShareEstimatePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.ewsShareEstimateCompleted(this, new ewsShareEstimateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ewsShareEstimateAsync(Messaging Messaging, ProcessQuoteType ProcessQuote) {
            this.ewsShareEstimateAsync(Messaging, ProcessQuote, null);
        }
        
        public void ewsShareEstimateAsync(Messaging Messaging, ProcessQuoteType ProcessQuote, object userState) {
            if ((this.onBeginewsShareEstimateDelegate == null)) {
                this.onBeginewsShareEstimateDelegate = new System.ServiceModel.ClientBase<EWS_ewsShareEstimatePortType>.BeginOperationDelegate(this.OnBeginewsShareEstimate);
            }
            if ((this.onEndewsShareEstimateDelegate == null)) {
                this.onEndewsShareEstimateDelegate = new System.ServiceModel.ClientBase<EWS_ewsShareEstimatePortType>.EndOperationDelegate(this.OnEndewsShareEstimate);
            }
            if ((this.onewsShareEstimateCompletedDelegate == null)) {
                this.onewsShareEstimateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnewsShareEstimateCompleted);
            }
            base.InvokeAsync(this.onBeginewsShareEstimateDelegate, new object[] {
                        Messaging,
                        ProcessQuote}, this.onEndewsShareEstimateDelegate, this.onewsShareEstimateCompletedDelegate, userState);
        }
    }
}
