/*
 * Managed base class for shapes. GenerateAbstract delegates to NXBO.GenerateAbstract and casts, so
 * a result that is not a shape throws InvalidCastException.
 */
using NXAPI;

namespace DxAPI
{
    [NreManagedReplaceAttribute("CNreShape")]
    public class NreShape : NXICO
    {
        unsafe protected NreShape(void* pNative)
            : base(pNative)
        {
        }

        unsafe public static new NreShape GenerateAbstract(void* pNative)
        {
            return (NreShape)(NXBO.GenerateAbstract(pNative));
        }
    }
}
