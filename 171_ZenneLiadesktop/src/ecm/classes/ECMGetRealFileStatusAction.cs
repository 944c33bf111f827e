/*
 * Fetches the current ECM status of a file URL through the publish handler reachable from a
 * connector's login handler. GetRealFileStatus returns true only when that handler's query
 * succeeds. When the query fails or an exception occurs, realFileStatus is reset to null. A
 * missing login or publish handler returns false with an empty status object in place.
 */
using System;
using ZenneLia.desktop.ecm.interfaces;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using JalreTix.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
    internal class ECMGetRealFileStatusAction : IECMGetRealFileStatusAction
    {
        IECMConnector _connector;

        IECMLoginHandler _loginHandler;
        /// <summary>
        /// Taken lazily from the connector on first read. If the connector has none yet, the field
        /// stays null and the next read asks again. A value assigned through the setter overrides
        /// the connector's.
        /// </summary>
        public IECMLoginHandler LoginHandler
        {
            get
            {
                if (_loginHandler == null)
                {
                    _loginHandler = _connector.LoginHandler;
                    return _loginHandler;
                }
                else
                    return _loginHandler;
            }
            set
            {
                _loginHandler = value;
            }
        }

        public IECMPublishHandler DependencyPublishHandler { get; set; }
        public ILogger DependencyLogger { get; set; }

        public ECMGetRealFileStatusAction(IECMConnector connector)
        {
            _connector = connector;
        }

        public bool GetRealFileStatus(string fileUrl, ref Consts.ECMFileInfo realFileStatus, ref string errMsg, ref Consts.ReturnCode rc)
        {
            try
            {
                // A fresh, empty status is assigned first; it is what the caller gets back when
                // the login or publish handler is missing.
                realFileStatus = new Consts.ECMFileInfo();
                // Receives the file id reported by the handler; it is not returned to the caller.
                long fileId = 0;

                if (LoginHandler == null)
                {
                    if (JalreTix.ElterixLogger.Instance.DefaultLogger != null)
                        JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("LoginHandler is null");
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("LoginHandler is null");
                    return false;
                }

                IECMPublishHandler publishHandler = null;

                // An assigned DependencyPublishHandler bypasses the lookup through the login
                // handler.
                if (DependencyPublishHandler != null)
                    publishHandler = DependencyPublishHandler;
                else
                    publishHandler = LoginHandler.GetECMPublishHandler(ref errMsg, ref rc);

                if (publishHandler == null)
                {
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("PublishHandler is null");
                    return false;
                }

                if (!publishHandler.GetRealFileStatus(fileUrl, ref fileId, ref realFileStatus, ref errMsg, ref rc))
                {
                    realFileStatus = null;
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                if (JalreTix.ElterixLogger.Instance.DefaultLogger != null)
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(e);
                realFileStatus = null;
                return false;
            }
        }
    }
}
