namespace BeldeTia.OAGI2
{
    using System.Xml.Serialization;
    using System.ServiceModel;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EWS_ewsCreateEstimatePortTypeClient : System.ServiceModel.ClientBase<EWS_ewsCreateEstimatePortType>, EWS_ewsCreateEstimatePortType
    {
        
        private BeginOperationDelegate onBeginewsCreateEstimateDelegate;
        
        private EndOperationDelegate onEndewsCreateEstimateDelegate;
        
        private System.Threading.SendOrPostCallback onewsCreateEstimateCompletedDelegate;
        
        public EWS_ewsCreateEstimatePortTypeClient()
        {
        }
        
        public EWS_ewsCreateEstimatePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public EWS_ewsCreateEstimatePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EWS_ewsCreateEstimatePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EWS_ewsCreateEstimatePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public event System.EventHandler<ewsCreateEstimateCompletedEventArgs> ewsCreateEstimateCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsCreateEstimateResponse EWS_ewsCreateEstimatePortType.ewsCreateEstimate(ewsCreateEstimateRequest request)
        {
            return base.Channel.ewsCreateEstimate(request);
        }
        
        public AcknowledgeQuoteType ewsCreateEstimate(ref Messaging Messaging, ProcessQuoteType ProcessQuote)
        {
            ewsCreateEstimateRequest inValue = new ewsCreateEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessQuote = ProcessQuote;
            ewsCreateEstimateResponse retVal = ((EWS_ewsCreateEstimatePortType)(this)).ewsCreateEstimate(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeQuote;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult EWS_ewsCreateEstimatePortType.BeginewsCreateEstimate(ewsCreateEstimateRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginewsCreateEstimate(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginewsCreateEstimate(Messaging Messaging, ProcessQuoteType ProcessQuote, System.AsyncCallback callback, object asyncState)
        {
            ewsCreateEstimateRequest inValue = new ewsCreateEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessQuote = ProcessQuote;
            return ((EWS_ewsCreateEstimatePortType)(this)).BeginewsCreateEstimate(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsCreateEstimateResponse EWS_ewsCreateEstimatePortType.EndewsCreateEstimate(System.IAsyncResult result)
        {
            return base.Channel.EndewsCreateEstimate(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging EndewsCreateEstimate(System.IAsyncResult result, out AcknowledgeQuoteType AcknowledgeQuote)
        {
            ewsCreateEstimateResponse retVal = ((EWS_ewsCreateEstimatePortType)(this)).EndewsCreateEstimate(result);
            AcknowledgeQuote = retVal.AcknowledgeQuote;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginewsCreateEstimate(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Messaging messaging = ((Messaging)(inValues[0]));
            ProcessQuoteType processQuote = ((ProcessQuoteType)(inValues[1]));
            return this.BeginewsCreateEstimate(messaging, processQuote, callback, asyncState);
        }
        
        private object[] OnEndewsCreateEstimate(System.IAsyncResult result)
        {
            AcknowledgeQuoteType acknowledgeQuote = this.GetDefaultValueForInitialization<AcknowledgeQuoteType>();
            Messaging retVal = this.EndewsCreateEstimate(result, out acknowledgeQuote);
            return new object[] {
                    acknowledgeQuote,
                    retVal};
        }
        
        private void OnewsCreateEstimateCompleted(object state)
        {
            if ((this.ewsCreateEstimateCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ewsCreateEstimateCompleted(this, new ewsCreateEstimateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ewsCreateEstimateAsync(Messaging Messaging, ProcessQuoteType ProcessQuote)
        {
            this.ewsCreateEstimateAsync(Messaging, ProcessQuote, null);
        }
        
        public void ewsCreateEstimateAsync(Messaging Messaging, ProcessQuoteType ProcessQuote, object userState)
        {
            if ((this.onBeginewsCreateEstimateDelegate == null))
            {
                this.onBeginewsCreateEstimateDelegate = new BeginOperationDelegate(this.OnBeginewsCreateEstimate);
            }
            if ((this.onEndewsCreateEstimateDelegate == null))
            {
                this.onEndewsCreateEstimateDelegate = new EndOperationDelegate(this.OnEndewsCreateEstimate);
            }
            if ((this.onewsCreateEstimateCompletedDelegate == null))
            {
                this.onewsCreateEstimateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnewsCreateEstimateCompleted);
            }
            base.InvokeAsync(this.onBeginewsCreateEstimateDelegate, new object[] {
                        Messaging,
                        ProcessQuote}, this.onEndewsCreateEstimateDelegate, this.onewsCreateEstimateCompletedDelegate, userState);
        }
    }
}
