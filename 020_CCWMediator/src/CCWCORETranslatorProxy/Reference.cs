namespace CCWMediator.CCWCORETranslatorProxy
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CCWCORETranslatorProxy.ICORETranslator")]
    public interface ICORETranslatorImpl : Solbetia.CiscoCORE.Translator.Contracts.ICORETranslator {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICORETranslator/Translate", ReplyAction="http://tempuri.org/ICORETranslator/TranslateResponse")]
        System.IAsyncResult BeginTranslate(Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequest request, System.AsyncCallback callback, object asyncState);
        
        Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponse EndTranslate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICORETranslator/TranslateCompound", ReplyAction="http://tempuri.org/ICORETranslator/TranslateCompoundResponse")]
        System.IAsyncResult BeginTranslateCompound(Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequestCompound request, System.AsyncCallback callback, object asyncState);
        
        Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponseCompound EndTranslateCompound(System.IAsyncResult result);
    }
}

namespace CCWMediator.CCWCORETranslatorProxy
{
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CORETranslatorClient : System.ServiceModel.ClientBase<CCWMediator.CCWCORETranslatorProxy.ICORETranslatorImpl>, CCWMediator.CCWCORETranslatorProxy.ICORETranslatorImpl {
        
        private BeginOperationDelegate onBeginTranslateDelegate;
        
        private EndOperationDelegate onEndTranslateDelegate;
        
        private System.Threading.SendOrPostCallback onTranslateCompletedDelegate;
        
        private BeginOperationDelegate onBeginTranslateCompoundDelegate;
        
        private EndOperationDelegate onEndTranslateCompoundDelegate;
        
        private System.Threading.SendOrPostCallback onTranslateCompoundCompletedDelegate;
        
        public CORETranslatorClient() {
        }
        
        public CORETranslatorClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CORETranslatorClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CORETranslatorClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CORETranslatorClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<TranslateCompletedEventArgs> TranslateCompleted;
        
        public event System.EventHandler<TranslateCompoundCompletedEventArgs> TranslateCompoundCompleted;
        
        public Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponse Translate(Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequest request) {
            return base.Channel.Translate(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTranslate(Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTranslate(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponse EndTranslate(System.IAsyncResult result) {
            return base.Channel.EndTranslate(result);
        }
        
        private System.IAsyncResult OnBeginTranslate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequest request = ((Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequest)(inValues[0]));
            return this.BeginTranslate(request, callback, asyncState);
        }
        
        private object[] OnEndTranslate(System.IAsyncResult result) {
            Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponse retVal = this.EndTranslate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTranslateCompleted(object state) {
            if ((this.TranslateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TranslateCompleted(this, new TranslateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TranslateAsync(Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequest request) {
            this.TranslateAsync(request, null);
        }
        
        public void TranslateAsync(Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequest request, object userState) {
            if ((this.onBeginTranslateDelegate == null)) {
                this.onBeginTranslateDelegate = new BeginOperationDelegate(this.OnBeginTranslate);
            }
            if ((this.onEndTranslateDelegate == null)) {
                this.onEndTranslateDelegate = new EndOperationDelegate(this.OnEndTranslate);
            }
            if ((this.onTranslateCompletedDelegate == null)) {
                this.onTranslateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTranslateCompleted);
            }
            base.InvokeAsync(this.onBeginTranslateDelegate, new object[] {
                        request}, this.onEndTranslateDelegate, this.onTranslateCompletedDelegate, userState);
        }
        
        public Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponseCompound TranslateCompound(Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequestCompound request) {
            return base.Channel.TranslateCompound(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTranslateCompound(Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequestCompound request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTranslateCompound(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponseCompound EndTranslateCompound(System.IAsyncResult result) {
            return base.Channel.EndTranslateCompound(result);
        }
        
        private System.IAsyncResult OnBeginTranslateCompound(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequestCompound request = ((Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequestCompound)(inValues[0]));
            return this.BeginTranslateCompound(request, callback, asyncState);
        }
        
        private object[] OnEndTranslateCompound(System.IAsyncResult result) {
            Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponseCompound retVal = this.EndTranslateCompound(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTranslateCompoundCompleted(object state) {
            if ((this.TranslateCompoundCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TranslateCompoundCompleted(this, new TranslateCompoundCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TranslateCompoundAsync(Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequestCompound request) {
            this.TranslateCompoundAsync(request, null);
        }
        
        public void TranslateCompoundAsync(Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorRequestCompound request, object userState) {
            if ((this.onBeginTranslateCompoundDelegate == null)) {
                this.onBeginTranslateCompoundDelegate = new BeginOperationDelegate(this.OnBeginTranslateCompound);
            }
            if ((this.onEndTranslateCompoundDelegate == null)) {
                this.onEndTranslateCompoundDelegate = new EndOperationDelegate(this.OnEndTranslateCompound);
            }
            if ((this.onTranslateCompoundCompletedDelegate == null)) {
                this.onTranslateCompoundCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTranslateCompoundCompleted);
            }
            base.InvokeAsync(this.onBeginTranslateCompoundDelegate, new object[] {
                        request}, this.onEndTranslateCompoundDelegate, this.onTranslateCompoundCompletedDelegate, userState);
        }
    }
}
