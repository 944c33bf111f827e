// The client of the SharePoint UserGroup web service, declared as the web-reference generator declares it,
// with the operations the connector calls.
namespace SharePointConnector.SharePointUserGroupWebService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UserGroupSoap", Namespace="http://schemas.microsoft.com/sharepoint/soap/directory/")]
    public partial class UserGroup : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public UserGroup() {
            this.Url = global::SharePointConnector.Properties.Settings.Default.SharePointConnector_SharePointUserGroupWebService_UserGroup;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sharepoint/soap/directory/GetAllUserCollectionFromWeb", RequestNamespace="http://schemas.microsoft.com/sharepoint/soap/directory/", ResponseNamespace="http://schemas.microsoft.com/sharepoint/soap/directory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetAllUserCollectionFromWeb() {
            object[] results = this.Invoke("GetAllUserCollectionFromWeb", new object[0]);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sharepoint/soap/directory/GetUserInfo", RequestNamespace="http://schemas.microsoft.com/sharepoint/soap/directory/", ResponseNamespace="http://schemas.microsoft.com/sharepoint/soap/directory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetUserInfo(string userLoginName) {
            object[] results = this.Invoke("GetUserInfo", new object[] {
                        userLoginName});
            return ((System.Xml.XmlNode)(results[0]));
        }
    }
}
