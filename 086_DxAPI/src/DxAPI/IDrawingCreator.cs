/*
 * Wraps any raw source pointer in a new Drawing without checking its type.
 */
using ElterixAPI;

namespace DxAPI
{
    internal class IDrawingCreator : IObjectCreator
    {
        public override unsafe object Create(void* pSorceObj)
        {
            return new Drawing((NXIBase*)pSorceObj);
        }
    }
}
