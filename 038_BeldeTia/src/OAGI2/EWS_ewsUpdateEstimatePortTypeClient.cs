namespace BeldeTia.OAGI2
{
    using System.Xml.Serialization;
    using System.ServiceModel;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EWS_ewsUpdateEstimatePortTypeClient : System.ServiceModel.ClientBase<EWS_ewsUpdateEstimatePortType>, EWS_ewsUpdateEstimatePortType
    {
        
        private BeginOperationDelegate onBeginewsUpdateEstimateDelegate;
        
        private EndOperationDelegate onEndewsUpdateEstimateDelegate;
        
        private System.Threading.SendOrPostCallback onewsUpdateEstimateCompletedDelegate;
        
        public EWS_ewsUpdateEstimatePortTypeClient()
        {
        }
        
        public EWS_ewsUpdateEstimatePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public EWS_ewsUpdateEstimatePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EWS_ewsUpdateEstimatePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EWS_ewsUpdateEstimatePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public event System.EventHandler<ewsUpdateEstimateCompletedEventArgs> ewsUpdateEstimateCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsUpdateEstimateResponse EWS_ewsUpdateEstimatePortType.ewsUpdateEstimate(ewsUpdateEstimateRequest request)
        {
            return base.Channel.ewsUpdateEstimate(request);
        }
        
        public AcknowledgeQuoteType ewsUpdateEstimate(ref Messaging Messaging, ProcessQuoteType ProcessQuote)
        {
            ewsUpdateEstimateRequest inValue = new ewsUpdateEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessQuote = ProcessQuote;
            ewsUpdateEstimateResponse retVal = ((EWS_ewsUpdateEstimatePortType)(this)).ewsUpdateEstimate(inValue);
            Messaging = retVal.Messaging;
            return retVal.AcknowledgeQuote;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult EWS_ewsUpdateEstimatePortType.BeginewsUpdateEstimate(ewsUpdateEstimateRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginewsUpdateEstimate(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginewsUpdateEstimate(Messaging Messaging, ProcessQuoteType ProcessQuote, System.AsyncCallback callback, object asyncState)
        {
            ewsUpdateEstimateRequest inValue = new ewsUpdateEstimateRequest();
            inValue.Messaging = Messaging;
            inValue.ProcessQuote = ProcessQuote;
            return ((EWS_ewsUpdateEstimatePortType)(this)).BeginewsUpdateEstimate(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ewsUpdateEstimateResponse EWS_ewsUpdateEstimatePortType.EndewsUpdateEstimate(System.IAsyncResult result)
        {
            return base.Channel.EndewsUpdateEstimate(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Messaging EndewsUpdateEstimate(System.IAsyncResult result, out AcknowledgeQuoteType AcknowledgeQuote)
        {
            ewsUpdateEstimateResponse retVal = ((EWS_ewsUpdateEstimatePortType)(this)).EndewsUpdateEstimate(result);
            AcknowledgeQuote = retVal.AcknowledgeQuote;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginewsUpdateEstimate(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Messaging messaging = ((Messaging)(inValues[0]));
            ProcessQuoteType processQuote = ((ProcessQuoteType)(inValues[1]));
            return this.BeginewsUpdateEstimate(messaging, processQuote, callback, asyncState);
        }
        
        private object[] OnEndewsUpdateEstimate(System.IAsyncResult result)
        {
            AcknowledgeQuoteType acknowledgeQuote = this.GetDefaultValueForInitialization<AcknowledgeQuoteType>();
            Messaging retVal = this.EndewsUpdateEstimate(result, out acknowledgeQuote);
            return new object[] {
                    acknowledgeQuote,
                    retVal};
        }
        
        private void OnewsUpdateEstimateCompleted(object state)
        {
            if ((this.ewsUpdateEstimateCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ewsUpdateEstimateCompleted(this, new ewsUpdateEstimateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ewsUpdateEstimateAsync(Messaging Messaging, ProcessQuoteType ProcessQuote)
        {
            this.ewsUpdateEstimateAsync(Messaging, ProcessQuote, null);
        }
        
        public void ewsUpdateEstimateAsync(Messaging Messaging, ProcessQuoteType ProcessQuote, object userState)
        {
            if ((this.onBeginewsUpdateEstimateDelegate == null))
            {
                this.onBeginewsUpdateEstimateDelegate = new BeginOperationDelegate(this.OnBeginewsUpdateEstimate);
            }
            if ((this.onEndewsUpdateEstimateDelegate == null))
            {
                this.onEndewsUpdateEstimateDelegate = new EndOperationDelegate(this.OnEndewsUpdateEstimate);
            }
            if ((this.onewsUpdateEstimateCompletedDelegate == null))
            {
                this.onewsUpdateEstimateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnewsUpdateEstimateCompleted);
            }
            base.InvokeAsync(this.onBeginewsUpdateEstimateDelegate, new object[] {
                        Messaging,
                        ProcessQuote}, this.onEndewsUpdateEstimateDelegate, this.onewsUpdateEstimateCompletedDelegate, userState);
        }
    }
}
