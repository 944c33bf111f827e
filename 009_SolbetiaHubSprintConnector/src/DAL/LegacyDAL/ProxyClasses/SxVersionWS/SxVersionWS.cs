// The wsdl-generated client of the SX SxVersion.asmx web service (members SprintLegacyDAL calls).
namespace Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxVersionWS {
    using System.Web.Services.Protocols;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "SxVersionWSSoap", Namespace = "http://solbetia.com/SX")]
    internal class SxVersionWS : System.Web.Services.Protocols.SoapHttpClientProtocol {

        internal SxVersionWS() {
            this.Url = "http://devserver.example:2013/SalesExpert/WebServices/SX/SxVersion.asmx";
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetVersion", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public string GetVersion() {
            object[] results = this.Invoke("GetVersion", new object[0]);
            return ((string)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersion", new object[0], callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public string EndGetVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }

}
