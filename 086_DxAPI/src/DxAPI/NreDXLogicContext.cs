/*
 * Wraps a native logic object in a managed context. It keeps a reference on the logic and links it
 * to a native holder, whose handle slot then points back to the new context.
 */
using System.Runtime.InteropServices;
using NXAPI;
using NreAPI;
using NreLogicAPI;

namespace DxAPI
{
    [NreManagedReplaceAttribute("NreDXLogicContext")]
    unsafe public partial class NreDXLogicContext
    {
        public static NreDXLogicContext GenerateFromLogic(NreDXLogic* pLogic)
        {
            if (pLogic == null)
            {
                return null;
            }

            // The extra reference keeps the logic alive while the holder points to it through
            // mp_logic.
            NreDXLogic.addRefNative(pLogic);
            NreDXLogicContextHolderImpl* pNativeHolder = NreDXLogicContextHolderImpl.CreateNative();

            NreDXLogic.registerHolderNative(pLogic, (CObject*)pNativeHolder);
            pNativeHolder->mp_logic = pLogic;
            // The holder's handle slot must already hold a valid GCHandle, because FromIntPtr
            // assumes it.
            GCHandle contextHandle = GCHandle.FromIntPtr(pNativeHolder->mp_logicContext);

            contextHandle.Target = new NreDXLogicContext(pNativeHolder);
            return (NreDXLogicContext)contextHandle.Target;
        }
    }
}
