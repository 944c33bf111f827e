/*
 * Managed wrapper for a native drawable complex shape, built only through its protected pointer
 * constructor.
 */
using NXAPI;

namespace DxAPI
{
    [NreManagedReplaceAttribute("NreDrawComplexShape")]
    public class NreDrawComplexShape : NreShape, NXIShape_Drawable, NXIShape_ComplexShape
    {
        unsafe protected NreDrawComplexShape(void* pNative)
            : base(pNative)
        {
        }
    }
}
