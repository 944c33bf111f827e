namespace BeldeTia.OAGI2
{
    using System.Xml.Serialization;
    using System.ServiceModel;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EWS_ewsAcquireEstimatePortTypeClient : System.ServiceModel.ClientBase<EWS_ewsAcquireEstimatePortType>, EWS_ewsAcquireEstimatePortType
    {
        
        private BeginOperationDelegate onBeginewsAcquireEstimateDelegate;
        
        private EndOperationDelegate onEndewsAcquireEstimateDelegate;
        
        private System.Threading.SendOrPostCallback onewsAcquireEstimateCompletedDelegate;
        
        public EWS_ewsAcquireEstimatePortTypeClient()
        {
        }
        
        public EWS_ewsAcquireEstimatePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public EWS_ewsAcquireEstimatePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EWS_ewsAcquireEstimatePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EWS_ewsAcquireEstimatePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public event System.EventHandler<ewsAcquireEstimateCompletedEventArgs> ewsAcquireEstimateCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsAcquireEstimateResponse EWS_ewsAcquireEstimatePortType.ewsAcquireEstimate(ewsAcquireEstimateRequest request)
        {
            return base.Channel.ewsAcquireEstimate(request);
        }
        
        public AcknowledgeQuoteType ewsAcquireEstimate(ref Messaging Messaging, ProcessQuoteType ProcessQuote)
        {
            ewsAcquireEstimateRequest inValue = new ewsAcquireEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessQuote = ProcessQuote;
            ewsAcquireEstimateResponse retVal = ((EWS_ewsAcquireEstimatePortType)(this)).ewsAcquireEstimate(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeQuote;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult EWS_ewsAcquireEstimatePortType.BeginewsAcquireEstimate(ewsAcquireEstimateRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginewsAcquireEstimate(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginewsAcquireEstimate(Messaging Messaging, ProcessQuoteType ProcessQuote, System.AsyncCallback callback, object asyncState)
        {
            ewsAcquireEstimateRequest inValue = new ewsAcquireEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessQuote = ProcessQuote;
            return ((EWS_ewsAcquireEstimatePortType)(this)).BeginewsAcquireEstimate(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsAcquireEstimateResponse EWS_ewsAcquireEstimatePortType.EndewsAcquireEstimate(System.IAsyncResult result)
        {
            return base.Channel.EndewsAcquireEstimate(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging EndewsAcquireEstimate(System.IAsyncResult result, out AcknowledgeQuoteType AcknowledgeQuote)
        {
            ewsAcquireEstimateResponse retVal = ((EWS_ewsAcquireEstimatePortType)(this)).EndewsAcquireEstimate(result);
            AcknowledgeQuote = retVal.AcknowledgeQuote;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginewsAcquireEstimate(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Messaging messaging = ((Messaging)(inValues[0]));
            ProcessQuoteType processQuote = ((ProcessQuoteType)(inValues[1]));
            return this.BeginewsAcquireEstimate(messaging, processQuote, callback, asyncState);
        }
        
        private object[] OnEndewsAcquireEstimate(System.IAsyncResult result)
        {
            AcknowledgeQuoteType acknowledgeQuote = this.GetDefaultValueForInitialization<AcknowledgeQuoteType>();
            Messaging retVal = this.EndewsAcquireEstimate(result, out acknowledgeQuote);
            return new object[] {
                    acknowledgeQuote,
                    retVal};
        }
        
        private void OnewsAcquireEstimateCompleted(object state)
        {
            if ((this.ewsAcquireEstimateCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ewsAcquireEstimateCompleted(this, new ewsAcquireEstimateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ewsAcquireEstimateAsync(Messaging Messaging, ProcessQuoteType ProcessQuote)
        {
            this.ewsAcquireEstimateAsync(Messaging, ProcessQuote, null);
        }
        
        public void ewsAcquireEstimateAsync(Messaging Messaging, ProcessQuoteType ProcessQuote, object userState)
        {
            if ((this.onBeginewsAcquireEstimateDelegate == null))
            {
                this.onBeginewsAcquireEstimateDelegate = new BeginOperationDelegate(this.OnBeginewsAcquireEstimate);
            }
            if ((this.onEndewsAcquireEstimateDelegate == null))
            {
                this.onEndewsAcquireEstimateDelegate = new EndOperationDelegate(this.OnEndewsAcquireEstimate);
            }
            if ((this.onewsAcquireEstimateCompletedDelegate == null))
            {
                this.onewsAcquireEstimateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnewsAcquireEstimateCompleted);
            }
            base.InvokeAsync(this.onBeginewsAcquireEstimateDelegate, new object[] {
                        Messaging,
                        ProcessQuote}, this.onEndewsAcquireEstimateDelegate, this.onewsAcquireEstimateCompletedDelegate, userState);
        }
    }
}
