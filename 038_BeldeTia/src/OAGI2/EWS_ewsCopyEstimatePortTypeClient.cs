namespace BeldeTia.OAGI2 {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EWS_ewsCopyEstimatePortTypeClient : System.ServiceModel.ClientBase<EWS_ewsCopyEstimatePortType>, EWS_ewsCopyEstimatePortType {
        
        private System.ServiceModel.ClientBase<EWS_ewsCopyEstimatePortType>.BeginOperationDelegate onBeginewsCopyEstimateDelegate;
        private System.ServiceModel.ClientBase<EWS_ewsCopyEstimatePortType>.EndOperationDelegate onEndewsCopyEstimateDelegate;
        private System.Threading.SendOrPostCallback onewsCopyEstimateCompletedDelegate;
        
        public EWS_ewsCopyEstimatePortTypeClient() {
        }
        
        public EWS_ewsCopyEstimatePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EWS_ewsCopyEstimatePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EWS_ewsCopyEstimatePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EWS_ewsCopyEstimatePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<ewsCopyEstimateCompletedEventArgs> ewsCopyEstimateCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsCopyEstimateResponse EWS_ewsCopyEstimatePortType.ewsCopyEstimate(ewsCopyEstimateRequest request) {
            return base.Channel.ewsCopyEstimate(request);
        }
        
        public AcknowledgeQuoteType ewsCopyEstimate(ref Messaging Messaging, ProcessQuoteType ProcessQuote) {
            ewsCopyEstimateRequest inValue = new ewsCopyEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessQuote = ProcessQuote;
            ewsCopyEstimateResponse retVal = ((EWS_ewsCopyEstimatePortType)(this)).ewsCopyEstimate(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeQuote;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult EWS_ewsCopyEstimatePortType.BeginewsCopyEstimate(ewsCopyEstimateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginewsCopyEstimate(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginewsCopyEstimate(Messaging Messaging, ProcessQuoteType ProcessQuote, System.AsyncCallback callback, object asyncState) {
            ewsCopyEstimateRequest inValue = new ewsCopyEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessQuote = ProcessQuote;
            return ((EWS_ewsCopyEstimatePortType)(this)).BeginewsCopyEstimate(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsCopyEstimateResponse EWS_ewsCopyEstimatePortType.EndewsCopyEstimate(System.IAsyncResult result) {
            return base.Channel.EndewsCopyEstimate(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging EndewsCopyEstimate(System.IAsyncResult result, out AcknowledgeQuoteType AcknowledgeQuote) {
            ewsCopyEstimateResponse retVal = ((EWS_ewsCopyEstimatePortType)(this)).EndewsCopyEstimate(result);
            AcknowledgeQuote = retVal.AcknowledgeQuote;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginewsCopyEstimate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging mIdValue2 = ((Messaging)(inValues[0]));
            ProcessQuoteType setVerValue2 = ((ProcessQuoteType)(inValues[1]));
            return this.BeginewsCopyEstimate(mIdValue2, setVerValue2, callback, asyncState);
        }
        
        private object[] OnEndewsCopyEstimate(System.IAsyncResult result) {
            AcknowledgeQuoteType AcknowledgeQuote1 = this.GetDefaultValueForInitialization<AcknowledgeQuoteType>();
            Messaging retVal = this.EndewsCopyEstimate(result, out AcknowledgeQuote1);
            return new object[] {
                    AcknowledgeQuote1,
                    retVal};
        }
        
        private void OnewsCopyEstimateCompleted(object state) {
            if ((this.ewsCopyEstimateCompleted != null)) {
                System.ServiceModel.ClientBase<EWS_ewsCopyEstimatePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<EWS_ewsCopyEstimatePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.ewsCopyEstimateCompleted(this, new ewsCopyEstimateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ewsCopyEstimateAsync(Messaging Messaging, ProcessQuoteType ProcessQuote) {
            this.ewsCopyEstimateAsync(Messaging, ProcessQuote, null);
        }
        
        public void ewsCopyEstimateAsync(Messaging Messaging, ProcessQuoteType ProcessQuote, object userState) {
            if ((this.onBeginewsCopyEstimateDelegate == null)) {
                this.onBeginewsCopyEstimateDelegate = new System.ServiceModel.ClientBase<EWS_ewsCopyEstimatePortType>.BeginOperationDelegate(this.OnBeginewsCopyEstimate);
            }
            if ((this.onEndewsCopyEstimateDelegate == null)) {
                this.onEndewsCopyEstimateDelegate = new System.ServiceModel.ClientBase<EWS_ewsCopyEstimatePortType>.EndOperationDelegate(this.OnEndewsCopyEstimate);
            }
            if ((this.onewsCopyEstimateCompletedDelegate == null)) {
                this.onewsCopyEstimateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnewsCopyEstimateCompleted);
            }
            base.InvokeAsync(this.onBeginewsCopyEstimateDelegate, new object[] {
                        Messaging,
                        ProcessQuote}, this.onEndewsCopyEstimateDelegate, this.onewsCopyEstimateCompletedDelegate, userState);
        }
    }
}
