using NreAPI;

namespace DxAPI
{
    //Serves as an initialisation point for the nre api.
    //Without the existence of such point the api is not functioning properly thus the existence of this class and it being invoked.
    public class BridgeInvoker
    {
        /// <summary>
        /// This must run before the Nre api is used, or the api does not work properly.
        /// </summary>
        static public void InitNreDXClrHelper()
        {
            Methods.InitNreBridge();
        }
    }
}
