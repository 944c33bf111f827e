/*
 * Rectangle shape over a native drawing instance, passed on to RectShape.
 */
namespace DxAPI
{
    public class DrawingShape : RectShape
    {
        public unsafe DrawingShape(GDrawingInst* pSource) : base((GRect*)pSource) { }
        public DrawingShape() { }
    }
}
