#pragma warning disable 1591

namespace BeldeTia.OAGI1 {
    using System.Diagnostics;
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class B2BNGCService_b2b_config_userProfilePortTypeClient : System.ServiceModel.ClientBase<BeldeTia.OAGI1.B2BNGCService_b2b_config_userProfilePortType>, B2BNGCService_b2b_config_userProfilePortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_userProfilePortType>.BeginOperationDelegate onBeginb2bngcUserProfileDelegate;

        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_userProfilePortType>.EndOperationDelegate onEndb2bngcUserProfileDelegate;

        private System.Threading.SendOrPostCallback onb2bngcUserProfileCompletedDelegate;

        public B2BNGCService_b2b_config_userProfilePortTypeClient() {
        }
        
        public B2BNGCService_b2b_config_userProfilePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public B2BNGCService_b2b_config_userProfilePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public B2BNGCService_b2b_config_userProfilePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public B2BNGCService_b2b_config_userProfilePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<b2bngcUserProfileCompletedEventArgs> b2bngcUserProfileCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BeldeTia.OAGI1.b2bngcUserProfileResponse BeldeTia.OAGI1.B2BNGCService_b2b_config_userProfilePortType.b2bngcUserProfile(BeldeTia.OAGI1.b2bngcUserProfileRequest request) {
            return base.Channel.b2bngcUserProfile(request);
        }
        
        public BeldeTia.OAGI1.ShowCustomerPartyMasterType b2bngcUserProfile(ref BeldeTia.OAGI1.Messaging Messaging, BeldeTia.OAGI1.GetCustomerPartyMasterType GetCustomerPartyMaster) {
            BeldeTia.OAGI1.b2bngcUserProfileRequest inValue = new BeldeTia.OAGI1.b2bngcUserProfileRequest();
            inValue.Messaging = Messaging;
            inValue.GetCustomerPartyMaster = GetCustomerPartyMaster;
            BeldeTia.OAGI1.b2bngcUserProfileResponse retVal = ((BeldeTia.OAGI1.B2BNGCService_b2b_config_userProfilePortType)(this)).b2bngcUserProfile(inValue);
            Messaging = retVal.Messaging;
            return retVal.ShowCustomerPartyMaster;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeldeTia.OAGI1.B2BNGCService_b2b_config_userProfilePortType.Beginb2bngcUserProfile(BeldeTia.OAGI1.b2bngcUserProfileRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcUserProfile(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcUserProfile(BeldeTia.OAGI1.Messaging Messaging, BeldeTia.OAGI1.GetCustomerPartyMasterType GetCustomerPartyMaster, System.AsyncCallback callback, object asyncState) {
            BeldeTia.OAGI1.b2bngcUserProfileRequest inValue = new BeldeTia.OAGI1.b2bngcUserProfileRequest();
            inValue.Messaging = Messaging;
            inValue.GetCustomerPartyMaster = GetCustomerPartyMaster;
            return ((BeldeTia.OAGI1.B2BNGCService_b2b_config_userProfilePortType)(this)).Beginb2bngcUserProfile(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BeldeTia.OAGI1.b2bngcUserProfileResponse BeldeTia.OAGI1.B2BNGCService_b2b_config_userProfilePortType.Endb2bngcUserProfile(System.IAsyncResult result) {
            return base.Channel.Endb2bngcUserProfile(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public BeldeTia.OAGI1.Messaging Endb2bngcUserProfile(System.IAsyncResult result, out BeldeTia.OAGI1.ShowCustomerPartyMasterType ShowCustomerPartyMaster) {
            BeldeTia.OAGI1.b2bngcUserProfileResponse retVal = ((BeldeTia.OAGI1.B2BNGCService_b2b_config_userProfilePortType)(this)).Endb2bngcUserProfile(result);
            ShowCustomerPartyMaster = retVal.ShowCustomerPartyMaster;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginb2bngcUserProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BeldeTia.OAGI1.Messaging Messaging = ((BeldeTia.OAGI1.Messaging)(inValues[0]));
            BeldeTia.OAGI1.GetCustomerPartyMasterType GetCustomerPartyMaster = ((BeldeTia.OAGI1.GetCustomerPartyMasterType)(inValues[1]));
            return this.Beginb2bngcUserProfile(Messaging, GetCustomerPartyMaster, callback, asyncState);
        }
        
        private object[] OnEndb2bngcUserProfile(System.IAsyncResult result) {
            BeldeTia.OAGI1.ShowCustomerPartyMasterType ShowCustomerPartyMaster = this.GetDefaultValueForInitialization<BeldeTia.OAGI1.ShowCustomerPartyMasterType>();
            BeldeTia.OAGI1.Messaging retVal = this.Endb2bngcUserProfile(result, out ShowCustomerPartyMaster);
            return new object[] {
                    ShowCustomerPartyMaster,
                    retVal};
        }
        
        private void Onb2bngcUserProfileCompleted(object state) {
            if ((this.b2bngcUserProfileCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_userProfilePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_userProfilePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcUserProfileCompleted(this, new b2bngcUserProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void b2bngcUserProfileAsync(BeldeTia.OAGI1.Messaging Messaging, BeldeTia.OAGI1.GetCustomerPartyMasterType GetCustomerPartyMaster) {
            this.b2bngcUserProfileAsync(Messaging, GetCustomerPartyMaster, null);
        }
        
        public void b2bngcUserProfileAsync(BeldeTia.OAGI1.Messaging Messaging, BeldeTia.OAGI1.GetCustomerPartyMasterType GetCustomerPartyMaster, object userState) {
            if ((this.onBeginb2bngcUserProfileDelegate == null)) {
                this.onBeginb2bngcUserProfileDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_userProfilePortType>.BeginOperationDelegate(this.OnBeginb2bngcUserProfile);
            }
            if ((this.onEndb2bngcUserProfileDelegate == null)) {
                this.onEndb2bngcUserProfileDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_userProfilePortType>.EndOperationDelegate(this.OnEndb2bngcUserProfile);
            }
            if ((this.onb2bngcUserProfileCompletedDelegate == null)) {
                this.onb2bngcUserProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcUserProfileCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcUserProfileDelegate, new object[] {
                        Messaging,
                        GetCustomerPartyMaster}, this.onEndb2bngcUserProfileDelegate, this.onb2bngcUserProfileCompletedDelegate, userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class B2BNGCService_b2b_config_listConfigSetPortTypeClient : System.ServiceModel.ClientBase<BeldeTia.OAGI1.B2BNGCService_b2b_config_listConfigSetPortType>, B2BNGCService_b2b_config_listConfigSetPortType {
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_listConfigSetPortType>.BeginOperationDelegate onBeginb2bngcListConfigSetDelegate;
        private System.ServiceModel.ClientBase<B2BNGCService_b2b_config_listConfigSetPortType>.EndOperationDelegate onEndb2bngcListConfigSetDelegate;
        private System.Threading.SendOrPostCallback onb2bngcListConfigSetCompletedDelegate;

        public B2BNGCService_b2b_config_listConfigSetPortTypeClient() {
        }
        
        public B2BNGCService_b2b_config_listConfigSetPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public B2BNGCService_b2b_config_listConfigSetPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public B2BNGCService_b2b_config_listConfigSetPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public B2BNGCService_b2b_config_listConfigSetPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public event System.EventHandler<b2bngcListConfigSetCompletedEventArgs> b2bngcListConfigSetCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BeldeTia.OAGI1.b2bngcListConfigSetResponse BeldeTia.OAGI1.B2BNGCService_b2b_config_listConfigSetPortType.b2bngcListConfigSet(BeldeTia.OAGI1.b2bngcListConfigSetRequest request) {
            return base.Channel.b2bngcListConfigSet(request);
        }
        
        public BeldeTia.OAGI1.ShowConfigurationSetType b2bngcListConfigSet(ref BeldeTia.OAGI1.Messaging Messaging, BeldeTia.OAGI1.GetConfigurationSetType GetConfigurationSet) {
            BeldeTia.OAGI1.b2bngcListConfigSetRequest inValue = new BeldeTia.OAGI1.b2bngcListConfigSetRequest();
            inValue.Messaging = Messaging;
            inValue.GetConfigurationSet = GetConfigurationSet;
            BeldeTia.OAGI1.b2bngcListConfigSetResponse retVal = ((BeldeTia.OAGI1.B2BNGCService_b2b_config_listConfigSetPortType)(this)).b2bngcListConfigSet(inValue);
            Messaging = retVal.Messaging;
            return retVal.ShowConfigurationSet;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeldeTia.OAGI1.B2BNGCService_b2b_config_listConfigSetPortType.Beginb2bngcListConfigSet(BeldeTia.OAGI1.b2bngcListConfigSetRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginb2bngcListConfigSet(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginb2bngcListConfigSet(BeldeTia.OAGI1.Messaging Messaging, BeldeTia.OAGI1.GetConfigurationSetType GetConfigurationSet, System.AsyncCallback callback, object asyncState) {
            BeldeTia.OAGI1.b2bngcListConfigSetRequest inValue = new BeldeTia.OAGI1.b2bngcListConfigSetRequest();
            inValue.Messaging = Messaging;
            inValue.GetConfigurationSet = GetConfigurationSet;
            return ((BeldeTia.OAGI1.B2BNGCService_b2b_config_listConfigSetPortType)(this)).Beginb2bngcListConfigSet(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BeldeTia.OAGI1.b2bngcListConfigSetResponse BeldeTia.OAGI1.B2BNGCService_b2b_config_listConfigSetPortType.Endb2bngcListConfigSet(System.IAsyncResult result) {
            return base.Channel.Endb2bngcListConfigSet(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public BeldeTia.OAGI1.Messaging Endb2bngcListConfigSet(System.IAsyncResult result, out BeldeTia.OAGI1.ShowConfigurationSetType ShowConfigurationSet) {
            BeldeTia.OAGI1.b2bngcListConfigSetResponse retVal = ((BeldeTia.OAGI1.B2BNGCService_b2b_config_listConfigSetPortType)(this)).Endb2bngcListConfigSet(result);
            ShowConfigurationSet = retVal.ShowConfigurationSet;
            return retVal.Messaging;
        }
        
        private System.IAsyncResult OnBeginb2bngcListConfigSet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BeldeTia.OAGI1.Messaging Messaging = ((BeldeTia.OAGI1.Messaging)(inValues[0]));
            BeldeTia.OAGI1.GetConfigurationSetType GetConfigurationSet = ((BeldeTia.OAGI1.GetConfigurationSetType)(inValues[1]));
            return this.Beginb2bngcListConfigSet(Messaging, GetConfigurationSet, callback, asyncState);
        }
        
        private object[] OnEndb2bngcListConfigSet(System.IAsyncResult result) {
            BeldeTia.OAGI1.ShowConfigurationSetType ShowConfigurationSet = this.GetDefaultValueForInitialization<BeldeTia.OAGI1.ShowConfigurationSetType>();
            BeldeTia.OAGI1.Messaging retVal = this.Endb2bngcListConfigSet(result, out ShowConfigurationSet);
            return new object[] {
                    ShowConfigurationSet,
                    retVal};
        }
        
        private void Onb2bngcListConfigSetCompleted(object state) {
            if ((this.b2bngcListConfigSetCompleted != null)) {
                System.ServiceModel.ClientBase<B2BNGCService_b2b_config_listConfigSetPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<B2BNGCService_b2b_config_listConfigSetPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.b2bngcListConfigSetCompleted(this, new b2bngcListConfigSetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void b2bngcListConfigSetAsync(BeldeTia.OAGI1.Messaging Messaging, BeldeTia.OAGI1.GetConfigurationSetType GetConfigurationSet) {
            this.b2bngcListConfigSetAsync(Messaging, GetConfigurationSet, null);
        }
        
        public void b2bngcListConfigSetAsync(BeldeTia.OAGI1.Messaging Messaging, BeldeTia.OAGI1.GetConfigurationSetType GetConfigurationSet, object userState) {
            if ((this.onBeginb2bngcListConfigSetDelegate == null)) {
                this.onBeginb2bngcListConfigSetDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_listConfigSetPortType>.BeginOperationDelegate(this.OnBeginb2bngcListConfigSet);
            }
            if ((this.onEndb2bngcListConfigSetDelegate == null)) {
                this.onEndb2bngcListConfigSetDelegate = new System.ServiceModel.ClientBase<B2BNGCService_b2b_config_listConfigSetPortType>.EndOperationDelegate(this.OnEndb2bngcListConfigSet);
            }
            if ((this.onb2bngcListConfigSetCompletedDelegate == null)) {
                this.onb2bngcListConfigSetCompletedDelegate = new System.Threading.SendOrPostCallback(this.Onb2bngcListConfigSetCompleted);
            }
            base.InvokeAsync(this.onBeginb2bngcListConfigSetDelegate, new object[] {
                        Messaging,
                        GetConfigurationSet}, this.onEndb2bngcListConfigSetDelegate, this.onb2bngcListConfigSetCompletedDelegate, userState);
        }
    }
}
#pragma warning restore 1591
