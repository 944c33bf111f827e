#pragma warning disable 1591
// The client of the Landevo FTP-attachments web service for salesforce.com, declared as the web-reference
// generator declares it, with the operation and types the connector uses. Its address is read from the
// appSettings key SalesforceConnector_LandevoWebService_FTPAttachmentsWebService10.
namespace SalesforceConnector.LandevoWebService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="FTPAttachmentsWebService10Soap", Namespace="http://www.landevo.com/sforce/webservices/Public/FTPAttachments/10")]
    public partial class FTPAttachmentsWebService10 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private WebServiceHeader webServiceHeaderValueField;

        /// <remarks/>
        public FTPAttachmentsWebService10() {
            this.Url = System.Configuration.ConfigurationManager.AppSettings["SalesforceConnector_LandevoWebService_FTPAttachmentsWebService10"];
        }

        public WebServiceHeader WebServiceHeaderValue {
            get { return this.webServiceHeaderValueField; }
            set { this.webServiceHeaderValueField = value; }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("WebServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.landevo.com/sforce/webservices/Public/FTPAttachments/10/Attach", RequestNamespace="http://www.landevo.com/sforce/webservices/Public/FTPAttachments/10", ResponseNamespace="http://www.landevo.com/sforce/webservices/Public/FTPAttachments/10", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Result[] Attach(FTPAttachments[] attachments) {
            object[] results = this.Invoke("Attach", new object[] {
                        attachments});
            return ((Result[])(results[0]));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landevo.com/sforce/webservices/Public/FTPAttachments/10")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.landevo.com/sforce/webservices/Public/FTPAttachments/10", IsNullable=false)]
    public partial class WebServiceHeader : System.Web.Services.Protocols.SoapHeader {
        public string SFSessionID;
        public string SFUrl;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landevo.com/sforce/webservices/Public/FTPAttachments/10")]
    public partial class FTPAttachmentParent {
        public string FieldName;
        public string ID;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landevo.com/sforce/webservices/Public/FTPAttachments/10")]
    public partial class FTPAttachments {
        public string Body;
        public string Comment;
        public string FileName;
        public string Folder;
        public bool IsPublic;
        public FTPAttachmentParent[] Parents;
        public string ServerProfile;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landevo.com/sforce/webservices/Public/FTPAttachments/10")]
    public partial class Result {
        public ErrorCode ErrorCode;
        public string ErrorMsg;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public partial class AttachCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal AttachCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <remarks/>
        public Result[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public partial class DeleteAttachmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DeleteAttachmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <remarks/>
        public Result[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public partial class DownloadVersionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DownloadVersionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <remarks/>
        public Result[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public partial class DownloadLatestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal DownloadLatestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <remarks/>
        public Result[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public partial class UpdateAttachmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateAttachmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <remarks/>
        public Result[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    public partial class GetUploadStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal GetUploadStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
        /// <remarks/>
        public Result[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result[])(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
