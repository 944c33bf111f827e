/*
 * Context reads the managed object behind the holder's GCHandle, as stored by
 * NreDXLogicContext.GenerateFromLogic.
 */
using NXAPI;
using System.Runtime.InteropServices;

namespace DxAPI
{
    [NreManagedReplaceAttribute("NreDXLogicContextHolder")]
    unsafe public partial struct NreDXLogicContextHolderImpl
    {
        public NreDXLogicContext Context
        {
            get { return (NreDXLogicContext)GCHandle.FromIntPtr(mp_logicContext).Target; }
        }
    }
}
