namespace CiscoHashCodeHelper.CiscoICTWebService
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Web-service proxy of Cisco's ICTWS (configuration reference codes): prepareConfigSet and
    /// manageConfigSet each take one XML document as a string and answer one. The address is the
    /// WebServiceUrl setting CiscoHashCodeHelper_CiscoICTWebService_ICTWS.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name = "ICTWSSoapBinding", Namespace = ICTWS.Namespace)]
    public partial class ICTWS : SoapHttpClientProtocol
    {
        internal const string Namespace = "http://www.cisco.com/gct/sparx/services/ICTWS";

        private SendOrPostCallback prepareConfigSetOperationCompleted;

        private SendOrPostCallback manageConfigSetOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public ICTWS()
        {
            this.Url = global::CiscoHashCodeHelper.Properties.Settings.Default.CiscoHashCodeHelper_CiscoICTWebService_ICTWS;
            if ((this.IsLocalFileSystemWebService(this.Url) == true))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true)
                            && (this.useDefaultCredentialsSetExplicitly == false))
                            && (this.IsLocalFileSystemWebService(value) == false)))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public event prepareConfigSetCompletedEventHandler prepareConfigSetCompleted;

        /// <remarks/>
        public event manageConfigSetCompletedEventHandler manageConfigSetCompleted;

        /// <remarks/>
        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("prepareConfigSetResp", Namespace = ICTWS.Namespace)]
        public string prepareConfigSet([XmlElementAttribute(Namespace = ICTWS.Namespace)] string prepareConfigSetReq)
        {
            object[] results = this.Invoke("prepareConfigSet", new object[] {
                        prepareConfigSetReq});
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void prepareConfigSetAsync(string prepareConfigSetReq)
        {
            this.prepareConfigSetAsync(prepareConfigSetReq, null);
        }

        /// <remarks/>
        public void prepareConfigSetAsync(string prepareConfigSetReq, object userState)
        {
            if ((this.prepareConfigSetOperationCompleted == null))
            {
                this.prepareConfigSetOperationCompleted = new SendOrPostCallback(this.OnprepareConfigSetOperationCompleted);
            }
            this.InvokeAsync("prepareConfigSet", new object[] {
                        prepareConfigSetReq}, this.prepareConfigSetOperationCompleted, userState);
        }

        private void OnprepareConfigSetOperationCompleted(object arg)
        {
            if ((this.prepareConfigSetCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.prepareConfigSetCompleted(this, new prepareConfigSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethodAttribute("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElementAttribute("manageConfigSetResp", Namespace = ICTWS.Namespace)]
        public string manageConfigSet([XmlElementAttribute(Namespace = ICTWS.Namespace)] string manageConfigSetReq)
        {
            object[] results = this.Invoke("manageConfigSet", new object[] {
                        manageConfigSetReq});
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void manageConfigSetAsync(string manageConfigSetReq)
        {
            this.manageConfigSetAsync(manageConfigSetReq, null);
        }

        /// <remarks/>
        public void manageConfigSetAsync(string manageConfigSetReq, object userState)
        {
            if ((this.manageConfigSetOperationCompleted == null))
            {
                this.manageConfigSetOperationCompleted = new SendOrPostCallback(this.OnmanageConfigSetOperationCompleted);
            }
            this.InvokeAsync("manageConfigSet", new object[] {
                        manageConfigSetReq}, this.manageConfigSetOperationCompleted, userState);
        }

        private void OnmanageConfigSetOperationCompleted(object arg)
        {
            if ((this.manageConfigSetCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.manageConfigSetCompleted(this, new manageConfigSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (((url == null)
                        || (url == string.Empty)))
            {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024)
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0)))
            {
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public partial class prepareConfigSetCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal prepareConfigSetCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public partial class manageConfigSetCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal manageConfigSetCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
