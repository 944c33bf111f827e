/*
 * Wraps a rectangle or label source object as a Shape and reads that source back as a GRect
 * pointer.
 */
using ElterixAPI;

namespace DxAPI
{
    public class RectShape : Shape
    {
        public unsafe RectShape(GLabel* pSource) : base((GObj*)pSource) { }

        public unsafe RectShape(GRect* pSource) : base((GObj*)pSource) { }

        public RectShape() { }

        protected unsafe GRect* GetSource(NXIOriginator* originator)
        {
            return ((GRect*)GetSourceObject(originator));
        }

    }

}
