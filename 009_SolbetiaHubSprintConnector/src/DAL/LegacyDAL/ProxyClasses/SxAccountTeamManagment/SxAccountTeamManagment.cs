// The wsdl-generated client of the SX SxAccountTeamManagment.asmx web service (members SprintLegacyDAL calls).
namespace Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxAccountTeamManagment {
    using System.Web.Services.Protocols;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "SxAccountTeamManagmentSoap", Namespace = "http://solbetia.com/SX")]
    internal class SxAccountTeamManagment : System.Web.Services.Protocols.SoapHttpClientProtocol {

        internal SxAccountTeamManagment() {
            this.Url = "http://devserver.example:2013/SalesExpert/WebServices/SX/SxAccountTeamManagment.asmx";
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/DoesUserExistInDC", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool DoesUserExistInDC(string userName, string fileServerURL, out SxStatus status) {
            object[] results = this.Invoke("DoesUserExistInDC", new object[] {userName, fileServerURL});
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginDoesUserExistInDC(string userName, string fileServerURL, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DoesUserExistInDC", new object[] {userName, fileServerURL}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndDoesUserExistInDC(System.IAsyncResult asyncResult, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/FindUserRelatedProjects", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool FindUserRelatedProjects(string userEmail, out System.Xml.XmlNode xmlOutput, out SxStatus status) {
            object[] results = this.Invoke("FindUserRelatedProjects", new object[] {userEmail});
            xmlOutput = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginFindUserRelatedProjects(string userEmail, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FindUserRelatedProjects", new object[] {userEmail}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndFindUserRelatedProjects(System.IAsyncResult asyncResult, out System.Xml.XmlNode xmlOutput, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            xmlOutput = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/UpdateUserRelatedProjectsInfo", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool UpdateUserRelatedProjectsInfo(string userEmail, System.Xml.XmlNode relevantDesignsXML, string fileServerURL, string userName, out System.Xml.XmlNode xmlOutput, out SxStatus status) {
            object[] results = this.Invoke("UpdateUserRelatedProjectsInfo", new object[] {userEmail, relevantDesignsXML, fileServerURL, userName});
            xmlOutput = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginUpdateUserRelatedProjectsInfo(string userEmail, System.Xml.XmlNode relevantDesignsXML, string fileServerURL, string userName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateUserRelatedProjectsInfo", new object[] {userEmail, relevantDesignsXML, fileServerURL, userName}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndUpdateUserRelatedProjectsInfo(System.IAsyncResult asyncResult, out System.Xml.XmlNode xmlOutput, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            xmlOutput = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }
    }

    /// <summary>Status of an SX call, as the service's WSDL declares it.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://solbetia.com/SX")]
    public partial class SxStatus {
        public int m_status;
        public int m_detailedStatus;
        public string m_detailedStatusStr;
        public string m_logMsg;
        public string m_userMsg;
    }

}
