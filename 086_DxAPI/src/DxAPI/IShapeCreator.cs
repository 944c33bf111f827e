/*
 * Chooses the Shape subclass that wraps a raw source object by testing the object's runtime class
 * with CObject_IsKindOf in a fixed order and returning the first match. An object that passes
 * several tests gets the wrapper for the earliest one, so reordering the checks changes which type
 * callers receive. When no test passes, the object is still wrapped as a generic Shape.
 */
using ElterixAPI;

namespace DxAPI
{
    internal class IShapeCreator : IObjectCreator
    {
        public override unsafe object Create(void* pSourceObj)
        {
            unsafe
            {
                // This test runs before the GLabel test, so an object that passes both becomes a
                // GraphicTextShape rather than a TextShape.
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.GGraphicalLabel_GetThisClass()))
                {
                    return new GraphicTextShape((GGraphicalLabel*)pSourceObj);
                }
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.GLabel_GetThisClass()))
                {
                    return new TextShape((GLabel*)pSourceObj);
                }
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.GLink_GetThisClass()))
                {
                    return new LinkShape((GLink*)pSourceObj);
                }
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.GPoly_GetThisClass()))
                {
                    return new PolyShape((GPoly*)pSourceObj);
                }
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.GDrawingInst_GetThisClass()))
                {
                    return new DrawingShape((GDrawingInst*)pSourceObj);
                }
                // This test runs after the GDrawingInst test, so an object that passes both
                // becomes a DrawingShape rather than a DeviceShape.
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.GInst_GetThisClass()))
                {
                    return new DeviceShape((GInst*)pSourceObj);
                }
                // This test runs after the GInst test, so an object that passes both becomes a
                // DeviceShape.
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.GWiringCloset_GetThisClass()))
                {
                    return new ContainerShape((GWiringCloset*)pSourceObj);
                }
                // Objects of this class become a TextShape when the GRect_HasText test passes, using the
                // object GRect_GetText returns, and a RectShape otherwise.
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.GRect_GetThisClass()))
                {
                    if (0 != Module1.GRect_HasText((GObj*)pSourceObj))
                    {
                        return new TextShape(Module1.GRect_GetText((GObj*)pSourceObj));
                    }
                    return new RectShape((GRect*)pSourceObj);
                }
                // Fallback when every class test above returns zero.
                return new Shape((GObj*)pSourceObj);
            }
        }
    }
}
