namespace CiscoHashCodeHelper.CiscoICTWService
{
    using System;

    /// <summary>
    /// WCF service contract of Cisco's ICTWS, the same operations as the web-service proxy in
    /// CiscoICTWebService: each takes one XML document as a string and answers one.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.cisco.com/gct/sparx/services/ICTWS", ConfigurationName = "CiscoICTWService.ICTWSPortType")]
    public interface ICTWSPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        prepareConfigSetResponse prepareConfigSet(prepareConfigSetRequest request);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "", ReplyAction = "*")]
        System.IAsyncResult BeginprepareConfigSet(prepareConfigSetRequest request, System.AsyncCallback callback, object asyncState);

        prepareConfigSetResponse EndprepareConfigSet(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        manageConfigSetResponse manageConfigSet(manageConfigSetRequest request);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "", ReplyAction = "*")]
        System.IAsyncResult BeginmanageConfigSet(manageConfigSetRequest request, System.AsyncCallback callback, object asyncState);

        manageConfigSetResponse EndmanageConfigSet(System.IAsyncResult result);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class prepareConfigSetRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.cisco.com/gct/sparx/services/ICTWS", Order = 0)]
        public string prepareConfigSetReq;

        public prepareConfigSetRequest()
        {
        }

        public prepareConfigSetRequest(string prepareConfigSetReq)
        {
            this.prepareConfigSetReq = prepareConfigSetReq;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class prepareConfigSetResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.cisco.com/gct/sparx/services/ICTWS", Order = 0)]
        public string prepareConfigSetResp;

        public prepareConfigSetResponse()
        {
        }

        public prepareConfigSetResponse(string prepareConfigSetResp)
        {
            this.prepareConfigSetResp = prepareConfigSetResp;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class manageConfigSetRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.cisco.com/gct/sparx/services/ICTWS", Order = 0)]
        public string manageConfigSetReq;

        public manageConfigSetRequest()
        {
        }

        public manageConfigSetRequest(string manageConfigSetReq)
        {
            this.manageConfigSetReq = manageConfigSetReq;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class manageConfigSetResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.cisco.com/gct/sparx/services/ICTWS", Order = 0)]
        public string manageConfigSetResp;

        public manageConfigSetResponse()
        {
        }

        public manageConfigSetResponse(string manageConfigSetResp)
        {
            this.manageConfigSetResp = manageConfigSetResp;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class prepareConfigSetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public prepareConfigSetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class manageConfigSetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public manageConfigSetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
