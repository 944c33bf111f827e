namespace ElterixAPI
{
    public partial class LongOperationHandler
    {
        /// <summary>
        /// Asks the host once for its handler of long operations; null when it offers none.
        /// </summary>
        protected static ILongOperationHandler GetILongOperationHandler()
        {
            if (!s_bILongOperationHandlerInited)
            {
                s_bILongOperationHandlerInited = true;
                s_pILongOperationHandler = Module1.GetLongOperationHandler() as ILongOperationHandler;
            }
            return s_pILongOperationHandler;
        }
    }
}
