// The wsdl-generated client of the SX SxTaskList.asmx web service (members SprintLegacyDAL calls).
namespace Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxTaskListWS {
    using System.Web.Services.Protocols;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "SxTaskListWSSoap", Namespace = "http://solbetia.com/SX")]
    internal class SxTaskListWS : System.Web.Services.Protocols.SoapHttpClientProtocol {

        internal SxTaskListWS() {
            this.Url = "http://devserver.example:2013/SalesExpert/WebServices/SX/SxTaskList.asmx";
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetTaskList", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool GetTaskList(string[][] filterInfo, string view, out System.Data.DataTable outputTable, out SxStatus status) {
            object[] results = this.Invoke("GetTaskList", new object[] {filterInfo, view});
            outputTable = ((System.Data.DataTable)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetTaskList(string[][] filterInfo, string view, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTaskList", new object[] {filterInfo, view}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndGetTaskList(System.IAsyncResult asyncResult, out System.Data.DataTable outputTable, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            outputTable = ((System.Data.DataTable)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/UpdateTasks", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool UpdateTasks(string userName, System.Data.DataTable tableTasksToUpdate, string[][] filterInfo, string view, System.Xml.XmlNode fileServerInfoXML, out System.Data.DataTable conflictingTasks, out System.Data.DataTable outputLogTable, out SxStatus status) {
            object[] results = this.Invoke("UpdateTasks", new object[] {userName, tableTasksToUpdate, filterInfo, view, fileServerInfoXML});
            conflictingTasks = ((System.Data.DataTable)(results[1]));
            outputLogTable = ((System.Data.DataTable)(results[2]));
            status = ((SxStatus)(results[3]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginUpdateTasks(string userName, System.Data.DataTable tableTasksToUpdate, string[][] filterInfo, string view, System.Xml.XmlNode fileServerInfoXML, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateTasks", new object[] {userName, tableTasksToUpdate, filterInfo, view, fileServerInfoXML}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndUpdateTasks(System.IAsyncResult asyncResult, out System.Data.DataTable conflictingTasks, out System.Data.DataTable outputLogTable, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            conflictingTasks = ((System.Data.DataTable)(results[1]));
            outputLogTable = ((System.Data.DataTable)(results[2]));
            status = ((SxStatus)(results[3]));
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/SetSubmittedDate", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool SetSubmittedDate(long nobjID, System.DateTime submittedDate, out SxStatus status) {
            object[] results = this.Invoke("SetSubmittedDate", new object[] {nobjID, submittedDate});
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginSetSubmittedDate(long nobjID, System.DateTime submittedDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetSubmittedDate", new object[] {nobjID, submittedDate}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndSetSubmittedDate(System.IAsyncResult asyncResult, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/TestGetTaskList", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool TestGetTaskList(string[][] filterInfo, string view, System.DateTime dateNow, out System.Data.DataTable outputTable, out SxStatus status) {
            object[] results = this.Invoke("TestGetTaskList", new object[] {filterInfo, view, dateNow});
            outputTable = ((System.Data.DataTable)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginTestGetTaskList(string[][] filterInfo, string view, System.DateTime dateNow, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("TestGetTaskList", new object[] {filterInfo, view, dateNow}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndTestGetTaskList(System.IAsyncResult asyncResult, out System.Data.DataTable outputTable, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            outputTable = ((System.Data.DataTable)(results[1]));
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
