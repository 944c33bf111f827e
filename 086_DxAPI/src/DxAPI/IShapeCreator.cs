using ElterixAPI;

namespace DxAPI
{
    /// <summary>
    /// Maps a native object pointer to the most specific managed shape wrapper, testing its runtime
    /// class in a fixed order.
    /// </summary>
    internal class IShapeCreator : IObjectCreator
    {
        public override unsafe object Create(void* pSourceObj)
        {
            unsafe
            {
                // The order of these checks matters: a class that derives from another must be
                // tested before its base, or it would be wrapped as the less specific type.
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.ene()))
                {
                    return new GraphicTextShape((GGraphicalLabel*)pSourceObj);
                }
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.end()))
                {
                    return new TextShape((GLabel*)pSourceObj);
                }
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.ebn()))
                {
                    return new LinkShape((GLink*)pSourceObj);
                }
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.enc()))
                {
                    return new PolyShape((GPoly*)pSourceObj);
                }
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.enb()))
                {
                    return new DrawingShape((GDrawingInst*)pSourceObj);
                }
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.ena()))
                {
                    return new DeviceShape((GInst*)pSourceObj);
                }
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.emz()))
                {
                    return new ContainerShape((GWiringCloset*)pSourceObj);
                }
                // Objects of this class become a TextShape when the emx test passes, using the
                // object emw returns, and a RectShape otherwise.
                if (0 != Module1.CObject_IsKindOf((CObject*)pSourceObj, Module1.emy()))
                {
                    if (0 != Module1.emx((GObj*)pSourceObj))
                    {
                        return new TextShape(Module1.emw((GObj*)pSourceObj));
                    }
                    return new RectShape((GRect*)pSourceObj);
                }
                // Anything that matches none of the tests falls back to the generic Shape wrapper.
                return new Shape((GObj*)pSourceObj);
            }
        }
    }
}
