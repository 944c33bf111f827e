namespace BeldeTia.OAGI2 {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EWS_ewsListEstimatePortTypeClient : System.ServiceModel.ClientBase<EWS_ewsListEstimatePortType>, EWS_ewsListEstimatePortType {
        
        private System.ServiceModel.ClientBase<EWS_ewsListEstimatePortType>.BeginOperationDelegate onBeginewsListEstimateDelegate;
        private System.ServiceModel.ClientBase<EWS_ewsListEstimatePortType>.EndOperationDelegate onEndewsListEstimateDelegate;
        private System.Threading.SendOrPostCallback onewsListEstimateCompletedDelegate;
        
        public EWS_ewsListEstimatePortTypeClient() {
        }
        
        public EWS_ewsListEstimatePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EWS_ewsListEstimatePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EWS_ewsListEstimatePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EWS_ewsListEstimatePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<ewsListEstimateCompletedEventArgs> ewsListEstimateCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsListEstimateResponse EWS_ewsListEstimatePortType.ewsListEstimate(ewsListEstimateRequest request) {
            return base.Channel.ewsListEstimate(request);
        }
        
        public ShowQuoteType ewsListEstimate(ref Messaging Messaging, GetQuoteType GetQuote) {
            ewsListEstimateRequest inValue = new ewsListEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.GetQuote = GetQuote;
            ewsListEstimateResponse retVal = ((EWS_ewsListEstimatePortType)(this)).ewsListEstimate(inValue);
            Messaging = retVal.Messaging;
            return retVal.ShowQuote;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult EWS_ewsListEstimatePortType.BeginewsListEstimate(ewsListEstimateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginewsListEstimate(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginewsListEstimate(Messaging Messaging, GetQuoteType GetQuote, System.AsyncCallback callback, object asyncState) {
            ewsListEstimateRequest inValue = new ewsListEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.GetQuote = GetQuote;
            return ((EWS_ewsListEstimatePortType)(this)).BeginewsListEstimate(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsListEstimateResponse EWS_ewsListEstimatePortType.EndewsListEstimate(System.IAsyncResult result) {
            return base.Channel.EndewsListEstimate(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging EndewsListEstimate(System.IAsyncResult result, out ShowQuoteType ShowQuote) {
            ewsListEstimateResponse retVal = ((EWS_ewsListEstimatePortType)(this)).EndewsListEstimate(result);
            ShowQuote = retVal.ShowQuote;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginewsListEstimate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Messaging mIdValue1 = ((Messaging)(inValues[0]));
            GetQuoteType setVerValue1 = ((GetQuoteType)(inValues[1]));
            return this.BeginewsListEstimate(mIdValue1, setVerValue1, callback, asyncState);
        }
        
        private object[] OnEndewsListEstimate(System.IAsyncResult result) {
            ShowQuoteType ShowQuote1 = this.GetDefaultValueForInitialization<ShowQuoteType>();
            Messaging retVal = this.EndewsListEstimate(result, out ShowQuote1);
            return new object[] {
                    ShowQuote1,
                    retVal};
        }
        
        private void OnewsListEstimateCompleted(object state) {
            if ((this.ewsListEstimateCompleted != null)) {
                System.ServiceModel.ClientBase<EWS_ewsListEstimatePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<EWS_ewsListEstimatePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.ewsListEstimateCompleted(this, new ewsListEstimateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ewsListEstimateAsync(Messaging Messaging, GetQuoteType GetQuote) {
            this.ewsListEstimateAsync(Messaging, GetQuote, null);
        }
        
        public void ewsListEstimateAsync(Messaging Messaging, GetQuoteType GetQuote, object userState) {
            if ((this.onBeginewsListEstimateDelegate == null)) {
                this.onBeginewsListEstimateDelegate = new System.ServiceModel.ClientBase<EWS_ewsListEstimatePortType>.BeginOperationDelegate(this.OnBeginewsListEstimate);
            }
            if ((this.onEndewsListEstimateDelegate == null)) {
                this.onEndewsListEstimateDelegate = new System.ServiceModel.ClientBase<EWS_ewsListEstimatePortType>.EndOperationDelegate(this.OnEndewsListEstimate);
            }
            if ((this.onewsListEstimateCompletedDelegate == null)) {
                this.onewsListEstimateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnewsListEstimateCompleted);
            }
            base.InvokeAsync(this.onBeginewsListEstimateDelegate, new object[] {
                        Messaging,
                        GetQuote}, this.onEndewsListEstimateDelegate, this.onewsListEstimateCompletedDelegate, userState);
        }
    }
}
