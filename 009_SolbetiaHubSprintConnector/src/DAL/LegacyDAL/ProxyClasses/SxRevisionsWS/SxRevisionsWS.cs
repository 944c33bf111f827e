namespace Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxRevisionsWS {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Diagnostics;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "SxRevisionsWSSoap", Namespace = "http://solbetia.com/SX")]
    internal class SxRevisionsWS : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private System.Threading.SendOrPostCallback GetRevisionsOperationCompleted;

        private System.Threading.SendOrPostCallback GetRevisionsWithPredicateOperationCompleted;

        private System.Threading.SendOrPostCallback GetProjectHierarchyOperationCompleted;

        private System.Threading.SendOrPostCallback GetVersionOperationCompleted;

        private System.Threading.SendOrPostCallback GetDiffOperationCompleted;

        private System.Threading.SendOrPostCallback UpdateRevisionMetaDataOperationCompleted;

        private System.Threading.SendOrPostCallback CreateAndCheckoutOperationCompleted;

        private System.Threading.SendOrPostCallback CheckinOperationCompleted;

        private System.Threading.SendOrPostCallback PartialCheckinOperationCompleted;

        private System.Threading.SendOrPostCallback GetIsLatestVersionOperationCompleted;

        private System.Threading.SendOrPostCallback CheckoutOperationCompleted;

        private System.Threading.SendOrPostCallback UndoCheckinOperationCompleted;

        private System.Threading.SendOrPostCallback GetUserInfoOperationCompleted;

        private System.Threading.SendOrPostCallback GetUsersByDCRolesOperationCompleted;

        private System.Threading.SendOrPostCallback GetCheckoutRevStatusOperationCompleted;

        private System.Threading.SendOrPostCallback SynchronizeOperationCompleted;

        private System.Threading.SendOrPostCallback UndoCheckoutOperationCompleted;

        private System.Threading.SendOrPostCallback DeleteProjectOperationCompleted;

        private System.Threading.SendOrPostCallback GetServerTimeOperationCompleted;

        private System.Threading.SendOrPostCallback UpdateUserInfoOperationCompleted;

        private System.Threading.SendOrPostCallback CheckVersionNumOperationCompleted;

        internal SxRevisionsWS() {
            this.Url = "http://devserver.example:2013/SalesExpert/WebServices/SX/SxRevisions.asmx";
        }

        internal event GetRevisionsCompletedEventHandler GetRevisionsCompleted;

        internal event GetRevisionsWithPredicateCompletedEventHandler GetRevisionsWithPredicateCompleted;

        internal event GetProjectHierarchyCompletedEventHandler GetProjectHierarchyCompleted;

        internal event GetVersionCompletedEventHandler GetVersionCompleted;

        internal event GetDiffCompletedEventHandler GetDiffCompleted;

        internal event UpdateRevisionMetaDataCompletedEventHandler UpdateRevisionMetaDataCompleted;

        internal event CreateAndCheckoutCompletedEventHandler CreateAndCheckoutCompleted;

        internal event CheckinCompletedEventHandler CheckinCompleted;

        internal event PartialCheckinCompletedEventHandler PartialCheckinCompleted;

        internal event GetIsLatestVersionCompletedEventHandler GetIsLatestVersionCompleted;

        internal event CheckoutCompletedEventHandler CheckoutCompleted;

        internal event UndoCheckinCompletedEventHandler UndoCheckinCompleted;

        internal event GetUserInfoCompletedEventHandler GetUserInfoCompleted;

        internal event GetUsersByDCRolesCompletedEventHandler GetUsersByDCRolesCompleted;

        internal event GetCheckoutRevStatusCompletedEventHandler GetCheckoutRevStatusCompleted;

        internal event SynchronizeCompletedEventHandler SynchronizeCompleted;

        internal event UndoCheckoutCompletedEventHandler UndoCheckoutCompleted;

        internal event DeleteProjectCompletedEventHandler DeleteProjectCompleted;

        internal event GetServerTimeCompletedEventHandler GetServerTimeCompleted;

        internal event UpdateUserInfoCompletedEventHandler UpdateUserInfoCompleted;

        internal event CheckVersionNumCompletedEventHandler CheckVersionNumCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetRevisions", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool GetRevisions(long projectID, System.Xml.XmlNode options, out System.Data.DataTable revisions, out SxStatus status) {
            object[] results = this.Invoke("GetRevisions", new object[] {
                        projectID,
                        options});
            revisions = ((System.Data.DataTable)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetRevisions(long projectID, System.Xml.XmlNode options, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRevisions", new object[] {
                        projectID,
                        options}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndGetRevisions(System.IAsyncResult asyncResult, out System.Data.DataTable revisions, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            revisions = ((System.Data.DataTable)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        public void GetRevisionsAsync(long projectID, System.Xml.XmlNode options) {
            this.GetRevisionsAsync(projectID, options, null);
        }

        public void GetRevisionsAsync(long projectID, System.Xml.XmlNode options, object userState) {
            if ((this.GetRevisionsOperationCompleted == null)) {
                this.GetRevisionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRevisionsOperationCompleted);
            }
            this.InvokeAsync("GetRevisions", new object[] {
                        projectID,
                        options}, this.GetRevisionsOperationCompleted, userState);
        }

        private void OnGetRevisionsOperationCompleted(object arg) {
            if ((this.GetRevisionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRevisionsCompleted(this, new GetRevisionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetRevisionsWithPredicate", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool GetRevisionsWithPredicate(long projectID, int topRows, System.DateTime fromDate, System.DateTime toDate, int predicateMode, out System.Data.DataTable revisions, out SxStatus status) {
            object[] results = this.Invoke("GetRevisionsWithPredicate", new object[] {
                        projectID,
                        topRows,
                        fromDate,
                        toDate,
                        predicateMode});
            revisions = ((System.Data.DataTable)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetRevisionsWithPredicate(long projectID, int topRows, System.DateTime fromDate, System.DateTime toDate, int predicateMode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRevisionsWithPredicate", new object[] {
                        projectID,
                        topRows,
                        fromDate,
                        toDate,
                        predicateMode}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndGetRevisionsWithPredicate(System.IAsyncResult asyncResult, out System.Data.DataTable revisions, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            revisions = ((System.Data.DataTable)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        public void GetRevisionsWithPredicateAsync(long projectID, int topRows, System.DateTime fromDate, System.DateTime toDate, int predicateMode) {
            this.GetRevisionsWithPredicateAsync(projectID, topRows, fromDate, toDate, predicateMode, null);
        }

        public void GetRevisionsWithPredicateAsync(long projectID, int topRows, System.DateTime fromDate, System.DateTime toDate, int predicateMode, object userState) {
            if ((this.GetRevisionsWithPredicateOperationCompleted == null)) {
                this.GetRevisionsWithPredicateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRevisionsWithPredicateOperationCompleted);
            }
            this.InvokeAsync("GetRevisionsWithPredicate", new object[] {
                        projectID,
                        topRows,
                        fromDate,
                        toDate,
                        predicateMode}, this.GetRevisionsWithPredicateOperationCompleted, userState);
        }

        private void OnGetRevisionsWithPredicateOperationCompleted(object arg) {
            if ((this.GetRevisionsWithPredicateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRevisionsWithPredicateCompleted(this, new GetRevisionsWithPredicateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetProjectHierarchy", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool GetProjectHierarchy(string CurrentProject, out System.Xml.XmlNode ProjectTree, out SxStatus status) {
            object[] results = this.Invoke("GetProjectHierarchy", new object[] {
                        CurrentProject});
            ProjectTree = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetProjectHierarchy(string CurrentProject, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProjectHierarchy", new object[] {
                        CurrentProject}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndGetProjectHierarchy(System.IAsyncResult asyncResult, out System.Xml.XmlNode ProjectTree, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            ProjectTree = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        public void GetProjectHierarchyAsync(string CurrentProject) {
            this.GetProjectHierarchyAsync(CurrentProject, null);
        }

        public void GetProjectHierarchyAsync(string CurrentProject, object userState) {
            if ((this.GetProjectHierarchyOperationCompleted == null)) {
                this.GetProjectHierarchyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProjectHierarchyOperationCompleted);
            }
            this.InvokeAsync("GetProjectHierarchy", new object[] {
                        CurrentProject}, this.GetProjectHierarchyOperationCompleted, userState);
        }

        private void OnGetProjectHierarchyOperationCompleted(object arg) {
            if ((this.GetProjectHierarchyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetProjectHierarchyCompleted(this, new GetProjectHierarchyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetVersion", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool GetVersion(System.Xml.XmlNode targetRev, System.Xml.XmlNode refRev, System.Xml.XmlNode xUserInfoRequest, out System.Xml.XmlNode fullXML, out SxStatus status) {
            object[] results = this.Invoke("GetVersion", new object[] {
                        targetRev,
                        refRev,
                        xUserInfoRequest});
            fullXML = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetVersion(System.Xml.XmlNode targetRev, System.Xml.XmlNode refRev, System.Xml.XmlNode xUserInfoRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersion", new object[] {
                        targetRev,
                        refRev,
                        xUserInfoRequest}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndGetVersion(System.IAsyncResult asyncResult, out System.Xml.XmlNode fullXML, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            fullXML = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        public void GetVersionAsync(System.Xml.XmlNode targetRev, System.Xml.XmlNode refRev, System.Xml.XmlNode xUserInfoRequest) {
            this.GetVersionAsync(targetRev, refRev, xUserInfoRequest, null);
        }

        public void GetVersionAsync(System.Xml.XmlNode targetRev, System.Xml.XmlNode refRev, System.Xml.XmlNode xUserInfoRequest, object userState) {
            if ((this.GetVersionOperationCompleted == null)) {
                this.GetVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionOperationCompleted);
            }
            this.InvokeAsync("GetVersion", new object[] {
                        targetRev,
                        refRev,
                        xUserInfoRequest}, this.GetVersionOperationCompleted, userState);
        }

        private void OnGetVersionOperationCompleted(object arg) {
            if ((this.GetVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionCompleted(this, new GetVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetDiff", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool GetDiff(System.Xml.XmlNode targetRev, System.Xml.XmlNode refRev, out System.Xml.XmlNode fullXML, out SxStatus status) {
            object[] results = this.Invoke("GetDiff", new object[] {
                        targetRev,
                        refRev});
            fullXML = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetDiff(System.Xml.XmlNode targetRev, System.Xml.XmlNode refRev, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDiff", new object[] {
                        targetRev,
                        refRev}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndGetDiff(System.IAsyncResult asyncResult, out System.Xml.XmlNode fullXML, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            fullXML = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        public void GetDiffAsync(System.Xml.XmlNode targetRev, System.Xml.XmlNode refRev) {
            this.GetDiffAsync(targetRev, refRev, null);
        }

        public void GetDiffAsync(System.Xml.XmlNode targetRev, System.Xml.XmlNode refRev, object userState) {
            if ((this.GetDiffOperationCompleted == null)) {
                this.GetDiffOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDiffOperationCompleted);
            }
            this.InvokeAsync("GetDiff", new object[] {
                        targetRev,
                        refRev}, this.GetDiffOperationCompleted, userState);
        }

        private void OnGetDiffOperationCompleted(object arg) {
            if ((this.GetDiffCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDiffCompleted(this, new GetDiffCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/UpdateRevisionMetaData", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool UpdateRevisionMetaData(string RevisionIDStr, string Comments, string Label, string modeStr, out SxStatus status) {
            object[] results = this.Invoke("UpdateRevisionMetaData", new object[] {
                        RevisionIDStr,
                        Comments,
                        Label,
                        modeStr});
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginUpdateRevisionMetaData(string RevisionIDStr, string Comments, string Label, string modeStr, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateRevisionMetaData", new object[] {
                        RevisionIDStr,
                        Comments,
                        Label,
                        modeStr}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndUpdateRevisionMetaData(System.IAsyncResult asyncResult, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        public void UpdateRevisionMetaDataAsync(string RevisionIDStr, string Comments, string Label, string modeStr) {
            this.UpdateRevisionMetaDataAsync(RevisionIDStr, Comments, Label, modeStr, null);
        }

        public void UpdateRevisionMetaDataAsync(string RevisionIDStr, string Comments, string Label, string modeStr, object userState) {
            if ((this.UpdateRevisionMetaDataOperationCompleted == null)) {
                this.UpdateRevisionMetaDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateRevisionMetaDataOperationCompleted);
            }
            this.InvokeAsync("UpdateRevisionMetaData", new object[] {
                        RevisionIDStr,
                        Comments,
                        Label,
                        modeStr}, this.UpdateRevisionMetaDataOperationCompleted, userState);
        }

        private void OnUpdateRevisionMetaDataOperationCompleted(object arg) {
            if ((this.UpdateRevisionMetaDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateRevisionMetaDataCompleted(this, new UpdateRevisionMetaDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/CreateAndCheckout", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool CreateAndCheckout(string userName, string[] projNames, string baselineRev, System.Xml.XmlNode xUserInfoRequest, ref string[] OutArrProjectID, out string checkoutRev, out string newBaselineRev, out SxStatus status, out System.Xml.XmlNode xUserInfoRespnse) {
            object[] results = this.Invoke("CreateAndCheckout", new object[] {
                        userName,
                        projNames,
                        baselineRev,
                        xUserInfoRequest,
                        OutArrProjectID});
            OutArrProjectID = ((string[])(results[1]));
            checkoutRev = ((string)(results[2]));
            newBaselineRev = ((string)(results[3]));
            status = ((SxStatus)(results[4]));
            xUserInfoRespnse = ((System.Xml.XmlNode)(results[5]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginCreateAndCheckout(string userName, string[] projNames, string baselineRev, System.Xml.XmlNode xUserInfoRequest, string[] OutArrProjectID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateAndCheckout", new object[] {
                        userName,
                        projNames,
                        baselineRev,
                        xUserInfoRequest,
                        OutArrProjectID}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndCreateAndCheckout(System.IAsyncResult asyncResult, out string[] OutArrProjectID, out string checkoutRev, out string newBaselineRev, out SxStatus status, out System.Xml.XmlNode xUserInfoRespnse) {
            object[] results = this.EndInvoke(asyncResult);
            OutArrProjectID = ((string[])(results[1]));
            checkoutRev = ((string)(results[2]));
            newBaselineRev = ((string)(results[3]));
            status = ((SxStatus)(results[4]));
            xUserInfoRespnse = ((System.Xml.XmlNode)(results[5]));
            return ((bool)(results[0]));
        }

        public void CreateAndCheckoutAsync(string userName, string[] projNames, string baselineRev, System.Xml.XmlNode xUserInfoRequest, string[] OutArrProjectID) {
            this.CreateAndCheckoutAsync(userName, projNames, baselineRev, xUserInfoRequest, OutArrProjectID, null);
        }

        public void CreateAndCheckoutAsync(string userName, string[] projNames, string baselineRev, System.Xml.XmlNode xUserInfoRequest, string[] OutArrProjectID, object userState) {
            if ((this.CreateAndCheckoutOperationCompleted == null)) {
                this.CreateAndCheckoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateAndCheckoutOperationCompleted);
            }
            this.InvokeAsync("CreateAndCheckout", new object[] {
                        userName,
                        projNames,
                        baselineRev,
                        xUserInfoRequest,
                        OutArrProjectID}, this.CreateAndCheckoutOperationCompleted, userState);
        }

        private void OnCreateAndCheckoutOperationCompleted(object arg) {
            if ((this.CreateAndCheckoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateAndCheckoutCompleted(this, new CreateAndCheckoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/Checkin", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool Checkin(string userName, string baselineRev, string checkoutRev, string actionModeStr, System.Xml.XmlNode userXml, [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")] [System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel = 1)] string[][] RootProjectSpecialAttributes, string CheckinComments, string CheckinLabel, out string baselineRevOut, out System.Xml.XmlNode dcInfo, out SxStatus status) {
            object[] results = this.Invoke("Checkin", new object[] {
                        userName,
                        baselineRev,
                        checkoutRev,
                        actionModeStr,
                        userXml,
                        RootProjectSpecialAttributes,
                        CheckinComments,
                        CheckinLabel});
            baselineRevOut = ((string)(results[1]));
            dcInfo = ((System.Xml.XmlNode)(results[2]));
            status = ((SxStatus)(results[3]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginCheckin(string userName, string baselineRev, string checkoutRev, string actionModeStr, System.Xml.XmlNode userXml, string[][] RootProjectSpecialAttributes, string CheckinComments, string CheckinLabel, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Checkin", new object[] {
                        userName,
                        baselineRev,
                        checkoutRev,
                        actionModeStr,
                        userXml,
                        RootProjectSpecialAttributes,
                        CheckinComments,
                        CheckinLabel}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndCheckin(System.IAsyncResult asyncResult, out string baselineRevOut, out System.Xml.XmlNode dcInfo, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            baselineRevOut = ((string)(results[1]));
            dcInfo = ((System.Xml.XmlNode)(results[2]));
            status = ((SxStatus)(results[3]));
            return ((bool)(results[0]));
        }

        public void CheckinAsync(string userName, string baselineRev, string checkoutRev, string actionModeStr, System.Xml.XmlNode userXml, string[][] RootProjectSpecialAttributes, string CheckinComments, string CheckinLabel) {
            this.CheckinAsync(userName, baselineRev, checkoutRev, actionModeStr, userXml, RootProjectSpecialAttributes, CheckinComments, CheckinLabel, null);
        }

        public void CheckinAsync(string userName, string baselineRev, string checkoutRev, string actionModeStr, System.Xml.XmlNode userXml, string[][] RootProjectSpecialAttributes, string CheckinComments, string CheckinLabel, object userState) {
            if ((this.CheckinOperationCompleted == null)) {
                this.CheckinOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckinOperationCompleted);
            }
            this.InvokeAsync("Checkin", new object[] {
                        userName,
                        baselineRev,
                        checkoutRev,
                        actionModeStr,
                        userXml,
                        RootProjectSpecialAttributes,
                        CheckinComments,
                        CheckinLabel}, this.CheckinOperationCompleted, userState);
        }

        private void OnCheckinOperationCompleted(object arg) {
            if ((this.CheckinCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckinCompleted(this, new CheckinCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/PartialCheckin", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool PartialCheckin(string userName, string baselineRev, string checkoutRev, string actionModeStr, System.Xml.XmlNode userXml, string CheckinComments, string CheckinLabel, out SxStatus status) {
            object[] results = this.Invoke("PartialCheckin", new object[] {
                        userName,
                        baselineRev,
                        checkoutRev,
                        actionModeStr,
                        userXml,
                        CheckinComments,
                        CheckinLabel});
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginPartialCheckin(string userName, string baselineRev, string checkoutRev, string actionModeStr, System.Xml.XmlNode userXml, string CheckinComments, string CheckinLabel, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PartialCheckin", new object[] {
                        userName,
                        baselineRev,
                        checkoutRev,
                        actionModeStr,
                        userXml,
                        CheckinComments,
                        CheckinLabel}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndPartialCheckin(System.IAsyncResult asyncResult, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        public void PartialCheckinAsync(string userName, string baselineRev, string checkoutRev, string actionModeStr, System.Xml.XmlNode userXml, string CheckinComments, string CheckinLabel) {
            this.PartialCheckinAsync(userName, baselineRev, checkoutRev, actionModeStr, userXml, CheckinComments, CheckinLabel, null);
        }

        public void PartialCheckinAsync(string userName, string baselineRev, string checkoutRev, string actionModeStr, System.Xml.XmlNode userXml, string CheckinComments, string CheckinLabel, object userState) {
            if ((this.PartialCheckinOperationCompleted == null)) {
                this.PartialCheckinOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPartialCheckinOperationCompleted);
            }
            this.InvokeAsync("PartialCheckin", new object[] {
                        userName,
                        baselineRev,
                        checkoutRev,
                        actionModeStr,
                        userXml,
                        CheckinComments,
                        CheckinLabel}, this.PartialCheckinOperationCompleted, userState);
        }

        private void OnPartialCheckinOperationCompleted(object arg) {
            if ((this.PartialCheckinCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PartialCheckinCompleted(this, new PartialCheckinCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetIsLatestVersion", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool GetIsLatestVersion(string baselineRev, string actionModeStr, out bool bLatest, out string baselineRevOut, out SxStatus status) {
            object[] results = this.Invoke("GetIsLatestVersion", new object[] {
                        baselineRev,
                        actionModeStr});
            bLatest = ((bool)(results[1]));
            baselineRevOut = ((string)(results[2]));
            status = ((SxStatus)(results[3]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetIsLatestVersion(string baselineRev, string actionModeStr, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIsLatestVersion", new object[] {
                        baselineRev,
                        actionModeStr}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndGetIsLatestVersion(System.IAsyncResult asyncResult, out bool bLatest, out string baselineRevOut, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            bLatest = ((bool)(results[1]));
            baselineRevOut = ((string)(results[2]));
            status = ((SxStatus)(results[3]));
            return ((bool)(results[0]));
        }

        public void GetIsLatestVersionAsync(string baselineRev, string actionModeStr) {
            this.GetIsLatestVersionAsync(baselineRev, actionModeStr, null);
        }

        public void GetIsLatestVersionAsync(string baselineRev, string actionModeStr, object userState) {
            if ((this.GetIsLatestVersionOperationCompleted == null)) {
                this.GetIsLatestVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIsLatestVersionOperationCompleted);
            }
            this.InvokeAsync("GetIsLatestVersion", new object[] {
                        baselineRev,
                        actionModeStr}, this.GetIsLatestVersionOperationCompleted, userState);
        }

        private void OnGetIsLatestVersionOperationCompleted(object arg) {
            if ((this.GetIsLatestVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetIsLatestVersionCompleted(this, new GetIsLatestVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/Checkout", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool Checkout(string userName, string baseLineRev, string checkoutModeStr, System.Xml.XmlNode xUserInfoRequest, out string checkOutRev, out string checkoutUserList, out SxStatus status, out System.Xml.XmlNode xUserInfoResponse) {
            object[] results = this.Invoke("Checkout", new object[] {
                        userName,
                        baseLineRev,
                        checkoutModeStr,
                        xUserInfoRequest});
            checkOutRev = ((string)(results[1]));
            checkoutUserList = ((string)(results[2]));
            status = ((SxStatus)(results[3]));
            xUserInfoResponse = ((System.Xml.XmlNode)(results[4]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginCheckout(string userName, string baseLineRev, string checkoutModeStr, System.Xml.XmlNode xUserInfoRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Checkout", new object[] {
                        userName,
                        baseLineRev,
                        checkoutModeStr,
                        xUserInfoRequest}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndCheckout(System.IAsyncResult asyncResult, out string checkOutRev, out string checkoutUserList, out SxStatus status, out System.Xml.XmlNode xUserInfoResponse) {
            object[] results = this.EndInvoke(asyncResult);
            checkOutRev = ((string)(results[1]));
            checkoutUserList = ((string)(results[2]));
            status = ((SxStatus)(results[3]));
            xUserInfoResponse = ((System.Xml.XmlNode)(results[4]));
            return ((bool)(results[0]));
        }

        public void CheckoutAsync(string userName, string baseLineRev, string checkoutModeStr, System.Xml.XmlNode xUserInfoRequest) {
            this.CheckoutAsync(userName, baseLineRev, checkoutModeStr, xUserInfoRequest, null);
        }

        public void CheckoutAsync(string userName, string baseLineRev, string checkoutModeStr, System.Xml.XmlNode xUserInfoRequest, object userState) {
            if ((this.CheckoutOperationCompleted == null)) {
                this.CheckoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckoutOperationCompleted);
            }
            this.InvokeAsync("Checkout", new object[] {
                        userName,
                        baseLineRev,
                        checkoutModeStr,
                        xUserInfoRequest}, this.CheckoutOperationCompleted, userState);
        }

        private void OnCheckoutOperationCompleted(object arg) {
            if ((this.CheckoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckoutCompleted(this, new CheckoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/UndoCheckin", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool UndoCheckin(string InBaselineRev, string ModeStr, out string OutCheckoutRev, out string OutBaselineRev, out SxStatus status) {
            object[] results = this.Invoke("UndoCheckin", new object[] {
                        InBaselineRev,
                        ModeStr});
            OutCheckoutRev = ((string)(results[1]));
            OutBaselineRev = ((string)(results[2]));
            status = ((SxStatus)(results[3]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginUndoCheckin(string InBaselineRev, string ModeStr, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UndoCheckin", new object[] {
                        InBaselineRev,
                        ModeStr}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndUndoCheckin(System.IAsyncResult asyncResult, out string OutCheckoutRev, out string OutBaselineRev, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            OutCheckoutRev = ((string)(results[1]));
            OutBaselineRev = ((string)(results[2]));
            status = ((SxStatus)(results[3]));
            return ((bool)(results[0]));
        }

        public void UndoCheckinAsync(string InBaselineRev, string ModeStr) {
            this.UndoCheckinAsync(InBaselineRev, ModeStr, null);
        }

        public void UndoCheckinAsync(string InBaselineRev, string ModeStr, object userState) {
            if ((this.UndoCheckinOperationCompleted == null)) {
                this.UndoCheckinOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUndoCheckinOperationCompleted);
            }
            this.InvokeAsync("UndoCheckin", new object[] {
                        InBaselineRev,
                        ModeStr}, this.UndoCheckinOperationCompleted, userState);
        }

        private void OnUndoCheckinOperationCompleted(object arg) {
            if ((this.UndoCheckinCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UndoCheckinCompleted(this, new UndoCheckinCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetUserInfo", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool GetUserInfo(System.Xml.XmlNode xUserInfoRequest, out System.Xml.XmlNode xUserInfoResponse, out SxStatus status) {
            object[] results = this.Invoke("GetUserInfo", new object[] {
                        xUserInfoRequest});
            xUserInfoResponse = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetUserInfo(System.Xml.XmlNode xUserInfoRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUserInfo", new object[] {
                        xUserInfoRequest}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndGetUserInfo(System.IAsyncResult asyncResult, out System.Xml.XmlNode xUserInfoResponse, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            xUserInfoResponse = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        public void GetUserInfoAsync(System.Xml.XmlNode xUserInfoRequest) {
            this.GetUserInfoAsync(xUserInfoRequest, null);
        }

        public void GetUserInfoAsync(System.Xml.XmlNode xUserInfoRequest, object userState) {
            if ((this.GetUserInfoOperationCompleted == null)) {
                this.GetUserInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserInfoOperationCompleted);
            }
            this.InvokeAsync("GetUserInfo", new object[] {
                        xUserInfoRequest}, this.GetUserInfoOperationCompleted, userState);
        }

        private void OnGetUserInfoOperationCompleted(object arg) {
            if ((this.GetUserInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserInfoCompleted(this, new GetUserInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetUsersByDCRoles", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool GetUsersByDCRoles(System.Xml.XmlNode xUsersByDCRolesRequest, out System.Xml.XmlNode xUsersByDCRolesResponse, out SxStatus status) {
            object[] results = this.Invoke("GetUsersByDCRoles", new object[] {
                        xUsersByDCRolesRequest});
            xUsersByDCRolesResponse = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetUsersByDCRoles(System.Xml.XmlNode xUsersByDCRolesRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUsersByDCRoles", new object[] {
                        xUsersByDCRolesRequest}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndGetUsersByDCRoles(System.IAsyncResult asyncResult, out System.Xml.XmlNode xUsersByDCRolesResponse, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            xUsersByDCRolesResponse = ((System.Xml.XmlNode)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        public void GetUsersByDCRolesAsync(System.Xml.XmlNode xUsersByDCRolesRequest) {
            this.GetUsersByDCRolesAsync(xUsersByDCRolesRequest, null);
        }

        public void GetUsersByDCRolesAsync(System.Xml.XmlNode xUsersByDCRolesRequest, object userState) {
            if ((this.GetUsersByDCRolesOperationCompleted == null)) {
                this.GetUsersByDCRolesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUsersByDCRolesOperationCompleted);
            }
            this.InvokeAsync("GetUsersByDCRoles", new object[] {
                        xUsersByDCRolesRequest}, this.GetUsersByDCRolesOperationCompleted, userState);
        }

        private void OnGetUsersByDCRolesOperationCompleted(object arg) {
            if ((this.GetUsersByDCRolesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUsersByDCRolesCompleted(this, new GetUsersByDCRolesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetCheckoutRevStatus", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool GetCheckoutRevStatus(string userName, string checkoutRev, out string checkoutStatus, out SxStatus status) {
            object[] results = this.Invoke("GetCheckoutRevStatus", new object[] {
                        userName,
                        checkoutRev});
            checkoutStatus = ((string)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetCheckoutRevStatus(string userName, string checkoutRev, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCheckoutRevStatus", new object[] {
                        userName,
                        checkoutRev}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndGetCheckoutRevStatus(System.IAsyncResult asyncResult, out string checkoutStatus, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            checkoutStatus = ((string)(results[1]));
            status = ((SxStatus)(results[2]));
            return ((bool)(results[0]));
        }

        public void GetCheckoutRevStatusAsync(string userName, string checkoutRev) {
            this.GetCheckoutRevStatusAsync(userName, checkoutRev, null);
        }

        public void GetCheckoutRevStatusAsync(string userName, string checkoutRev, object userState) {
            if ((this.GetCheckoutRevStatusOperationCompleted == null)) {
                this.GetCheckoutRevStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCheckoutRevStatusOperationCompleted);
            }
            this.InvokeAsync("GetCheckoutRevStatus", new object[] {
                        userName,
                        checkoutRev}, this.GetCheckoutRevStatusOperationCompleted, userState);
        }

        private void OnGetCheckoutRevStatusOperationCompleted(object arg) {
            if ((this.GetCheckoutRevStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCheckoutRevStatusCompleted(this, new GetCheckoutRevStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/Synchronize", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool Synchronize(string baseLineRev, string checkOutRev, string actionModeStr, System.Xml.XmlNode curXML, out System.Xml.XmlNode outXML, out string newBaselineRev, out SxStatus status) {
            object[] results = this.Invoke("Synchronize", new object[] {
                        baseLineRev,
                        checkOutRev,
                        actionModeStr,
                        curXML});
            outXML = ((System.Xml.XmlNode)(results[1]));
            newBaselineRev = ((string)(results[2]));
            status = ((SxStatus)(results[3]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginSynchronize(string baseLineRev, string checkOutRev, string actionModeStr, System.Xml.XmlNode curXML, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Synchronize", new object[] {
                        baseLineRev,
                        checkOutRev,
                        actionModeStr,
                        curXML}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndSynchronize(System.IAsyncResult asyncResult, out System.Xml.XmlNode outXML, out string newBaselineRev, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            outXML = ((System.Xml.XmlNode)(results[1]));
            newBaselineRev = ((string)(results[2]));
            status = ((SxStatus)(results[3]));
            return ((bool)(results[0]));
        }

        public void SynchronizeAsync(string baseLineRev, string checkOutRev, string actionModeStr, System.Xml.XmlNode curXML) {
            this.SynchronizeAsync(baseLineRev, checkOutRev, actionModeStr, curXML, null);
        }

        public void SynchronizeAsync(string baseLineRev, string checkOutRev, string actionModeStr, System.Xml.XmlNode curXML, object userState) {
            if ((this.SynchronizeOperationCompleted == null)) {
                this.SynchronizeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSynchronizeOperationCompleted);
            }
            this.InvokeAsync("Synchronize", new object[] {
                        baseLineRev,
                        checkOutRev,
                        actionModeStr,
                        curXML}, this.SynchronizeOperationCompleted, userState);
        }

        private void OnSynchronizeOperationCompleted(object arg) {
            if ((this.SynchronizeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SynchronizeCompleted(this, new SynchronizeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/UndoCheckout", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool UndoCheckout(string userName, string checkoutRev, string projectName, out SxStatus status) {
            object[] results = this.Invoke("UndoCheckout", new object[] {
                        userName,
                        checkoutRev,
                        projectName});
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginUndoCheckout(string userName, string checkoutRev, string projectName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UndoCheckout", new object[] {
                        userName,
                        checkoutRev,
                        projectName}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndUndoCheckout(System.IAsyncResult asyncResult, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        public void UndoCheckoutAsync(string userName, string checkoutRev, string projectName) {
            this.UndoCheckoutAsync(userName, checkoutRev, projectName, null);
        }

        public void UndoCheckoutAsync(string userName, string checkoutRev, string projectName, object userState) {
            if ((this.UndoCheckoutOperationCompleted == null)) {
                this.UndoCheckoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUndoCheckoutOperationCompleted);
            }
            this.InvokeAsync("UndoCheckout", new object[] {
                        userName,
                        checkoutRev,
                        projectName}, this.UndoCheckoutOperationCompleted, userState);
        }

        private void OnUndoCheckoutOperationCompleted(object arg) {
            if ((this.UndoCheckoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UndoCheckoutCompleted(this, new UndoCheckoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/DeleteProject", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool DeleteProject(string ProjectName, out SxStatus status) {
            object[] results = this.Invoke("DeleteProject", new object[] {
                        ProjectName});
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginDeleteProject(string ProjectName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteProject", new object[] {
                        ProjectName}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndDeleteProject(System.IAsyncResult asyncResult, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        public void DeleteProjectAsync(string ProjectName) {
            this.DeleteProjectAsync(ProjectName, null);
        }

        public void DeleteProjectAsync(string ProjectName, object userState) {
            if ((this.DeleteProjectOperationCompleted == null)) {
                this.DeleteProjectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteProjectOperationCompleted);
            }
            this.InvokeAsync("DeleteProject", new object[] {
                        ProjectName}, this.DeleteProjectOperationCompleted, userState);
        }

        private void OnDeleteProjectOperationCompleted(object arg) {
            if ((this.DeleteProjectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteProjectCompleted(this, new DeleteProjectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/GetServerTime", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public string GetServerTime(out SxStatus status) {
            object[] results = this.Invoke("GetServerTime", new object[0]);
            status = ((SxStatus)(results[1]));
            return ((string)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginGetServerTime(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetServerTime", new object[0], callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public string EndGetServerTime(System.IAsyncResult asyncResult, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            status = ((SxStatus)(results[1]));
            return ((string)(results[0]));
        }

        public void GetServerTimeAsync() {
            this.GetServerTimeAsync(null);
        }

        public void GetServerTimeAsync(object userState) {
            if ((this.GetServerTimeOperationCompleted == null)) {
                this.GetServerTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerTimeOperationCompleted);
            }
            this.InvokeAsync("GetServerTime", new object[0], this.GetServerTimeOperationCompleted, userState);
        }

        private void OnGetServerTimeOperationCompleted(object arg) {
            if ((this.GetServerTimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServerTimeCompleted(this, new GetServerTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/UpdateUserInfo", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool UpdateUserInfo(string userName, string userFullName, out SxStatus status) {
            object[] results = this.Invoke("UpdateUserInfo", new object[] {
                        userName,
                        userFullName});
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginUpdateUserInfo(string userName, string userFullName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateUserInfo", new object[] {
                        userName,
                        userFullName}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndUpdateUserInfo(System.IAsyncResult asyncResult, out SxStatus status) {
            object[] results = this.EndInvoke(asyncResult);
            status = ((SxStatus)(results[1]));
            return ((bool)(results[0]));
        }

        public void UpdateUserInfoAsync(string userName, string userFullName) {
            this.UpdateUserInfoAsync(userName, userFullName, null);
        }

        public void UpdateUserInfoAsync(string userName, string userFullName, object userState) {
            if ((this.UpdateUserInfoOperationCompleted == null)) {
                this.UpdateUserInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUserInfoOperationCompleted);
            }
            this.InvokeAsync("UpdateUserInfo", new object[] {
                        userName,
                        userFullName}, this.UpdateUserInfoOperationCompleted, userState);
        }

        private void OnUpdateUserInfoOperationCompleted(object arg) {
            if ((this.UpdateUserInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateUserInfoCompleted(this, new UpdateUserInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://solbetia.com/SX/CheckVersionNum", RequestNamespace = "http://solbetia.com/SX", ResponseNamespace = "http://solbetia.com/SX", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [WSSoapCompression.WSCompression]
        public bool CheckVersionNum(string ClientVersion, System.DateTime VersionDate, string ClientSoftwareVersion, out string UpdateState, out SxStatus status, out string SoftwareUpdateState, out string MinSoftwareVersion) {
            object[] results = this.Invoke("CheckVersionNum", new object[] {
                        ClientVersion,
                        VersionDate,
                        ClientSoftwareVersion});
            UpdateState = ((string)(results[1]));
            status = ((SxStatus)(results[2]));
            SoftwareUpdateState = ((string)(results[3]));
            MinSoftwareVersion = ((string)(results[4]));
            return ((bool)(results[0]));
        }

        [WSSoapCompression.WSCompression]
        public System.IAsyncResult BeginCheckVersionNum(string ClientVersion, System.DateTime VersionDate, string ClientSoftwareVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckVersionNum", new object[] {
                        ClientVersion,
                        VersionDate,
                        ClientSoftwareVersion}, callback, asyncState);
        }

        [WSSoapCompression.WSCompression]
        public bool EndCheckVersionNum(System.IAsyncResult asyncResult, out string UpdateState, out SxStatus status, out string SoftwareUpdateState, out string MinSoftwareVersion) {
            object[] results = this.EndInvoke(asyncResult);
            UpdateState = ((string)(results[1]));
            status = ((SxStatus)(results[2]));
            SoftwareUpdateState = ((string)(results[3]));
            MinSoftwareVersion = ((string)(results[4]));
            return ((bool)(results[0]));
        }

        public void CheckVersionNumAsync(string ClientVersion, System.DateTime VersionDate, string ClientSoftwareVersion) {
            this.CheckVersionNumAsync(ClientVersion, VersionDate, ClientSoftwareVersion, null);
        }

        public void CheckVersionNumAsync(string ClientVersion, System.DateTime VersionDate, string ClientSoftwareVersion, object userState) {
            if ((this.CheckVersionNumOperationCompleted == null)) {
                this.CheckVersionNumOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckVersionNumOperationCompleted);
            }
            this.InvokeAsync("CheckVersionNum", new object[] {
                        ClientVersion,
                        VersionDate,
                        ClientSoftwareVersion}, this.CheckVersionNumOperationCompleted, userState);
        }

        private void OnCheckVersionNumOperationCompleted(object arg) {
            if ((this.CheckVersionNumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckVersionNumCompleted(this, new CheckVersionNumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
