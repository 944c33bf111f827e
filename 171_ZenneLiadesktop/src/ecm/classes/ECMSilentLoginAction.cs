/*
 * Logs in to an ECM connector without user interaction. SilentLogin checks that the connector is
 * initialised, then delegates to the login handler and returns its result. The handler is taken
 * from the connector on first read of LoginHandler and cached, unless one is injected through the
 * setter.
 */
using SolreTo.interfaces.ecm;
using static RenveRix.common.Consts;
using Consts = RenveRix.common.Consts;

namespace ZenneLia.desktop.ecm.classes
{
    internal class ECMSilentLoginAction : IECMSilentLoginAction
    {
        private readonly IECMConnector _connector;
        private IECMLoginHandler _loginHandler;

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
            set { _loginHandler = value; }
        }

        public ECMSilentLoginAction(IECMConnector connector)
        {
            _connector = connector;
        }

        /// <summary>
        /// Always resets both out values first. When the connector is not initialised, the result
        /// is ErrorCreateConnector with an empty message.
        /// </summary>
        public bool SilentLogin(ref string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            rc = Consts.ReturnCode.Success;

            if (_connector.IsConnectorInit)
            {
                // A connector that is initialised but has no login handler fails with the message
                // "Failed to login" while rc stays Success.
                if (LoginHandler == null)
                {
                    errMsg = "Failed to login";
                    return false;
                }
                return LoginHandler.Login(ref errMsg, ref rc);
            }
            rc = Consts.ReturnCode.ErrorCreateConnector;
            return false;
        }
    }
}
