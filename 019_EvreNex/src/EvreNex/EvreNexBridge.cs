/*
 * Static entry points that set up native-side services. Init fetches the NXIClrObjHelper and
 * returns 0 if there is none. Otherwise it allocates and constructs an EvreNexIntfImpl, hands it
 * to the helper, calls GetLog and returns 1. The three Init* helpers each call one native getter
 * and return true once it returns.
 */
namespace ElterixAPI
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class ElterixAPIBridge
    {

        public static unsafe int Init(string param)
        {
            int setManagedInfoResult;
            NXIClrObjHelper* g_CLROBjPtr;
            g_CLROBjPtr = Module1.COM2CLR__NXIClrObjHelper();
            if (g_CLROBjPtr == null)
            {
                setManagedInfoResult = 0;
            }
            else
            {
                EvreNexIntfImpl* evreNexIntf;
                // Raw native allocation of 4 bytes. If construction throws, the finally frees the
                // block with the same size. If the allocation returned null, construction is
                // skipped and a null interface pointer is passed to the helper.
                evreNexIntf = (EvreNexIntfImpl*)Module1.@new(4u);
                EvreNexIntfImpl* p_evreNexIntf;
                bool constructed;
                constructed = false;
                try
                {
                    p_evreNexIntf = (evreNexIntf != null) ? Module1.EvreNexIntfImpl_Construct(evreNexIntf) : null;
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete((void*)evreNexIntf, 4u);
                    }
                }
                Module1.CLR2COM__NXIClrObjHelper(g_CLROBjPtr, (EvreNexIntf*)p_evreNexIntf);
                // Called for its effect only; the result is discarded.
                Module1.GetLog();
                setManagedInfoResult = 1;
            }
            return setManagedInfoResult;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool InitLogger()
        {
            Module1.GetLog();
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool InitUsageTracker()
        {
            Module1.GetTracker();
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool InitClrImageHelper()
        {
            Module1.GetClrImageHelper();
            return true;
        }
    }
}
