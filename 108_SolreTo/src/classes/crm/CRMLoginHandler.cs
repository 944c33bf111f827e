/*
 * Checks CRM login through an injected ICRM and hands out link, detach and utils handlers only
 * while that check passes. Each getter clears its cached handler when login fails, and otherwise
 * creates it once through the factory and reuses it. The stored Context comes from the constructor
 * and is replaced by the IsLogin overload that takes one, which changes what later context-free
 * calls check.
 */
using SolreTo.interfaces.crm;
using RenveRix.common;

namespace SolreTo.classes.crm
{
    public class CRMLoginHandler : ICRMLoginHandler
    {
        private Context _context;

        private ICRMLinkHandler _crmLinkHandler;
        private ICRMDetachHandler _crmDetachHandler;
        private ICRMUtilsHandler _crmUtilsHandler;

        private readonly ICRMHandlersFactory _handlersFactory;
        private  RenveRix.common.interfaces.ICRM _crm;


        public CRMLoginHandler(Context ctx, RenveRix.common.interfaces.ICRM crm, ICRMHandlersFactory handlersFactory)
        {
            _crm = crm;
            _context = ctx;
            _handlersFactory = handlersFactory;            
        }

        public bool IsLogin(ref string errMsg, ref Consts.ReturnCode rc)
        {
            return _crm.IsLogin(_context,ref errMsg, ref rc);
        }

        public bool IsLogin(Context ctx, ref string errMsg, ref Consts.ReturnCode rc)
        {
            _context = ctx;
            return _crm.IsLogin(ctx, ref errMsg, ref rc);
        }

        public bool Login(ref string errorMessage, ref Consts.ReturnCode rc)
        {
            return _crm.Login(_context, ref errorMessage, ref rc);
        }

        /// <summary>
        /// Resets errMsg and rc so callers start from empty and Success before IsLogin writes to
        /// them.
        /// </summary>
        public ICRMLinkHandler GetCRMLinkHandler(ref string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            rc = Consts.ReturnCode.Success;

            if (!IsLogin(ref errMsg, ref rc))
            {
                _crmLinkHandler = null;
                return _crmLinkHandler;
            }

            // Example: two logged-in calls return the same handler; a logged-out call between them
            // nulls the cache, so the next logged-in call creates a new one.
            return _crmLinkHandler ?? (_crmLinkHandler = _handlersFactory.CreateLinkHandler());
        }

        public ICRMDetachHandler GetCRMDetachHandler(ref string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            rc = Consts.ReturnCode.Success;

            if (!IsLogin(ref errMsg, ref rc))
            {
                _crmDetachHandler = null;
                return _crmDetachHandler;
            }

            // GetCRMLinkHandler repeats the login check and resets errMsg and rc again before
            // IsLinked writes to them.
            var handlerLink = GetCRMLinkHandler(ref errMsg, ref rc);
            if (handlerLink == null)
            {
                return null;
            }

            // When not linked, the cached detach handler is dropped, so a later linked call gets a
            // fresh one from the factory.
            if (handlerLink.IsLinked(ref errMsg, ref rc))
            {
                return _crmDetachHandler ?? (_crmDetachHandler = _handlersFactory.CreateDetachHandler());
            }
            else
            {
                _crmDetachHandler = null;
                return _crmDetachHandler;
            }
            
        }

        public ICRMUtilsHandler GetCRMUtilsHandler(ref string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            rc = Consts.ReturnCode.Success;

            if (!IsLogin(ref errMsg, ref rc))
            {
                _crmUtilsHandler = null;
                return _crmUtilsHandler;
            }

            return _crmUtilsHandler ?? (_crmUtilsHandler = _handlersFactory.CreateUtilsHandler());
        }

        
    }
}
