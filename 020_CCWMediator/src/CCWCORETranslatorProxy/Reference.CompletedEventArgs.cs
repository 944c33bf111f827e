namespace CCWMediator.CCWCORETranslatorProxy
{
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TranslateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TranslateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponse)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TranslateCompoundCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TranslateCompoundCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponseCompound Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponseCompound)(this.results[0]));
            }
        }
    }
}
